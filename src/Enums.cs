/*
 * Byte-backed enums for choosing a system and a program, both with None as zero.
 */
namespace AlmeVo
{
    public enum SystemEnum : byte
    {
        None = 0,
        System1,
        System2,
        System3,
        System4,
        System5,
        System6,
        System7A,
        System7B,
        System8A,
        System8B,
        /// <summary>
        /// Values count up from 0 with no gaps, so System9 is 11, not 9.
        /// </summary>
        System9,
        System10,
        System11,
        System12,
        System13,
    }

    public enum ProgramEnum : byte
    {
        None = 0,
        PokojovyTermostat = 1,
        SpinaciHodiny = 2,
        AutonomniProvoz = 3,
        PokojovyTermostatHoneywell = 4,
    }
}
