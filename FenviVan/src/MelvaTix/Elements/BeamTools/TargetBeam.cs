/*
 * Two plain holders that each wrap one AECNcNodeElement, set once by the constructor and reachable
 * only from inside the assembly.
 */
namespace FenviVan.MelvaTix.Elements.BeamTools
{
    public class TargetBeam
    {
        internal Beams.AECNcNodeElement mBeam;

        public TargetBeam(Beams.AECNcNodeElement b)
        {
            mBeam = b;
        }
    }
    /// <summary>
    /// ビーム選択 for　is透過
    /// </summary>
    public class TransparentBeam
    {
        internal Beams.AECNcNodeElement mBeam;

        public TransparentBeam(Beams.AECNcNodeElement b)
        {
            mBeam = b;
        }
    }
}
