namespace Brivelin.CyNcStruct
{
  public partial class NcNode
  {
    /// <summary>
    /// The child nodes of this node whose type code is <paramref name="typ"/> (e.g. the pockets a
    /// panel cut for the openings of its wall), in their order; empty when there is none.
    /// </summary>
    public NcBaseObjCollection FindNodes(int typ)
    {
      NcBaseObjCollection nodes = new NcBaseObjCollection();
      foreach (NcBaseObj client in mClients)
        if (client is NcNode && client.Typ == typ)
          nodes.Add(client);
      return nodes;
    }
  }
}
