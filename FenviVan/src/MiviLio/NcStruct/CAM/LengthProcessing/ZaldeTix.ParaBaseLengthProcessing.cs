using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.LengthProcessing
{
    /// <summary>
    /// Base parameters of length processing nodes of FenviVan
    /// </summary>
    public class ParaBaseLengthProcessing : CncBasePara
    {
        public int RL;
        /// <summary>
        /// Length of processing
        /// </summary>
        public double Length
        {
            // Length, crossY and crossZ share storage with locPt, so setting them moves the
            // location point.
            get { return base.locPt.x; }
            set { base.locPt.x = value; }
        }

        /// <summary>
        /// Length of cross section
        /// </summary>
        public double crossY
        {
            get { return base.locPt.y; }
            set { base.locPt.y = value; }
        }

        /// <summary>
        /// Thickness of cross section
        /// </summary>
        public double crossZ
        {
            get { return base.locPt.z; }
            set { base.locPt.z = value; }
        }
        /// <summary>
        /// Defaults used when the caller sets nothing: depth 0.1 and processing length 1.0.
        /// </summary>
        public double dDepth = 0.1;
        public double dProcessingLength = 1.0;
    }
}
