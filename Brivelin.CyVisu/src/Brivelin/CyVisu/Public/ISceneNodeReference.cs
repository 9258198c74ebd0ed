using System;
using Brivelin.CyVisu.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo.IO;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// Interface for SceneNodes that reference other scenenodes
	/// </summary>
	public interface ISceneNodeReference :	ISceneNode, ICloneable
	{
		/// <summary>
		/// This is the node this one refers to. It is settable, so the target can be swapped after
		/// creation.
		/// </summary>
		ISceneNode ReferencedNode
		{
			get;
			set;
		}
	}
}
