using System;
using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public;

/// <summary>
/// Dual COM interface for a node that holds children.
/// </summary>
[Guid("3BA7B9DB-08F5-4335-A4BE-CE2017F9341B")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComVisible(true)]
public interface IGroupNode : ISceneNode, ICloneable
{
	/// <summary>
	/// Dissolves the group and hands its children to the surrounding graph.
	/// </summary>
	void Explode();
}
