using Brivelin.CyNcStruct.NcNodeTypes;

namespace Brivelin.CyNcStruct
{
    public partial class NcBaseObj
    {
        // Type codes (Typ) under the names the beams of FenviVan use: the hip and valley rafters
        // (their parts' axis types) and the two cuts that shape the top of a hip or valley rafter.
        public const int NC_BAHR = AxisTyp.Timber.eHIPRAFTER;
        public const int NC_BALV = AxisTyp.Timber.eVALLEYRAFTER;
        public const int NC_TORS = CNCMachineTyp.eHIP_RIDGE_CUT;
        public const int NC_TORS_ENC = CNCMachineTyp.eVALLEY_CUT;
    }
}
