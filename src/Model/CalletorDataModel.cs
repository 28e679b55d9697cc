/*
 * Holds the state that a view binds to: input and output objects created once per instance, the
 * time data last arrived, the selected program and system, and a set of boolean flags with byte
 * min/max pairs. The auto-properties raise no change events themselves; they only keep values.
 * SystemProgramChanged compares Input.SW1 and Input.SW2 with the copies saved by the last
 * UpdateLastProgramSystem call. After acting on a change, callers must call
 * UpdateLastProgramSystem, or SystemProgramChanged keeps reporting true.
 */
using System;
using AlmeVo.Utils;

namespace AlmeVo.Model
{
    public class CalletorDataModel : ViewModelBase
    {
        /// <summary>
        /// Readonly and created inline, so every reference obtained through Input or Output stays
        /// valid for the life of the model.
        /// </summary>
        private readonly CalletorDataModelInput _input = new CalletorDataModelInput();
        public CalletorDataModelInput Input
        {
            get { return _input; }
        }

        private readonly CalletorDataModelOutput _output = new CalletorDataModelOutput();
        public CalletorDataModelOutput Output
        {
            get { return _output; }
        }

        /// <summary>
        /// The model starts with no data received, so IsProgramSystemSet is false and
        /// SystemProgramChanged is true until LastDataReceived is set.
        /// </summary>
        public CalletorDataModel()
        {
            LastDataReceived = null;
            Program = ProgramEnum.None;
            System = SystemEnum.None;
            // While LastDataReceived is null these zeros are never compared, because
            // SystemProgramChanged already returns true on the null.
            _lastProgram = 0;
            _lastSystem = 0;
        }

        /// <summary>
        /// Null means nothing has arrived yet, and both IsProgramSystemSet and SystemProgramChanged
        /// test for it.
        /// </summary>
        public DateTime? LastDataReceived { get; set; }

        public ProgramEnum Program { get; set; }

        public SystemEnum System { get; set; }

        public Boolean XPODLAHA { get; set; }

        public Int32 SavingUserDataCounter { get; set; }
        public Int32 SavingServiceDataCounter { get; set; }

        public Boolean XDOB { get; set; }

        public Boolean XTTL { get; set; }

        public Byte TTL_min { get; set; }

        public Byte TTL_max { get; set; }

        public Boolean XNPD { get; set; }
        public Boolean XNPL { get; set; }
        public Boolean XNPVP { get; set; }
        public Boolean XNTC { get; set; }
        public Boolean XCASN { get; set; }

        public Boolean XTMIN { get; set; }

        public Byte TMIN_min { get; set; }

        public Byte TMIN_max { get; set; }

        public Boolean XTMAX { get; set; }

        public Byte TMAX_min { get; set; }

        public Byte TMAX_max { get; set; }

        public Boolean XKMAX { get; set; }
        public Byte KMAX_min { get; set; }
        public Byte KMAX_max { get; set; }

        public Boolean XTVC { get; set; }
        public Byte TVC_min { get; set; }
        public Byte TVC_max { get; set; }

        public Boolean XPT { get; set; }
        public Boolean XTAS { get; set; }

        public Boolean XTVP { get; set; }

        public Boolean XDOBN { get; set; }

        //*****************************************************************
        //  OUTPUT (Calculated output data)
        //*****************************************************************

        public Boolean IsProgramSystemSet => Program != ProgramEnum.None && System != SystemEnum.None && LastDataReceived != null;

        private byte _lastProgram;
        private byte _lastSystem;
        /// <summary>
        /// Suppose the last update saved SW1=2 and SW2=1 and a new input brings SW1=3; then this
        /// returns true until UpdateLastProgramSystem saves 3.
        /// </summary>
        public bool SystemProgramChanged => !LastDataReceived.HasValue || _lastProgram != Input.SW1 || _lastSystem != Input.SW2;

        /// <summary>
        /// Saves the current switch values as the baseline that SystemProgramChanged compares
        /// against.
        /// </summary>
        public void UpdateLastProgramSystem()
        {
            _lastProgram = Input.SW1;
            _lastSystem = Input.SW2;
        }
    }
}
