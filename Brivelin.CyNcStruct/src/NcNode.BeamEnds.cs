namespace Brivelin.CyNcStruct
{
  public partial class NcNode
  {
    /// <summary>
    /// Takes the cuts off both ends of this part (see NcnReverseAllOldFlags) and drops the solids
    /// built before, so that the beam is built again with plain ends at its present length.
    /// </summary>
    public void CNC_InitBeamEnds()
    {
      NcnReverseAllOldFlags(0);
      NcnReverseAllOldFlags(1);
      InitAllSolidObjects();
    }
  }
}
