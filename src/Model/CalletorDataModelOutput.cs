using System;

namespace AlmeVo.Model
{
    /// <summary>
    /// Values the settings dialogs edit and the controller sends to the device. P_PRM1 marks the
    /// service block and P_PRM2 the user block as waiting to be sent; the other members are in the
    /// units the dialogs show.
    /// </summary>
    public class CalletorDataModelOutput
    {
        public Boolean P_PRM1 { get; set; }
        public Boolean P_PRM2 { get; set; }

        public Byte NTMIN { get; set; }
        public Byte NTMAX { get; set; }
        public Byte NKMAX { get; set; }
        public Byte NTVC_trans { get; set; }

        public Int32 DOBN_trans { get; set; }
        public Int32 CASN_trans { get; set; }
        public Int32 NPL_trans { get; set; }
        public Int32 NPD_trans { get; set; }
        public Int32 NPVP_trans { get; set; }
        public Byte NTC { get; set; }
        public Byte TTLN { get; set; }
    }
}
