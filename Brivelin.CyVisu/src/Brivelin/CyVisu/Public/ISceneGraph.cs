using System;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Collections;
using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// The Guid and the dual interface type fix the COM identity. Changing the Guid or the member
	/// order breaks COM clients that were built against it.
	/// </summary>
	[ComVisible(true), Guid("CA0D8509-59B2-4527-95B3-399DDC9FE9B5"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	/// <summary>
	/// ISceneGraph - A CyVisu SceneGraph holds all objects, lights and measures for a given scene.
	/// It can be clones and copie, stored to files and maintains the collections
	/// needed for rendering operations.
	/// </summary>
	public interface ISceneGraph
	{
		/// <summary>
		/// Returns a list of all lights in the scenegraph
		/// </summary>
		ISceneNodeList Lights { get; }
		/// <summary>
		/// Returns a list of all objects in the scenegraph (outermost children)
		/// </summary>
		ISceneNodeList Objects { get; }
		/// <summary>
		/// DrawableObjects holds display lists, while Objects holds scene nodes. The renderer
		/// notifications take the display-list form.
		/// </summary>
		IDisplayListList DrawableObjects { get; }
		/// <summary>
		/// Returns a list of all CyMeasure3Ds in the scenegraph
		/// </summary>
		IMeasurement3DList Measures { get; }
		/// <summary>
		/// These are the colored 3D lines of the scene. Nodes expose their own lines through
		/// ISceneNode.Lines3D.
		/// </summary>
		IColoredLine3List Lines3D { get; }
		/// <summary>
		/// Returns list of all Objects that are SnapTargets
		/// </summary>
		ISceneNodeList SnapTargets { get; }
		/// <summary>
		/// Returns list of all objects that have SnapPoints
		/// </summary>
		ISceneNodeList ObjectsWithSnapPoints { get; }
		/// <summary>
		/// Returns the bounding box of all children nodes.
		/// </summary>
		IBounds WorldBounds { get; }
		bool Empty { get; }
		/// <summary>
		/// This works like ISceneNode.LockDispose, but for the whole graph.
		/// </summary>
		bool LockDispose { get; set; }

		/// <summary>
		/// Duplicates a scenegraph and all objects within it.
		/// </summary>
		/// <returns>Copied SceneGraph</returns>
		ISceneGraph Clone();
		/// <summary>
		/// Copys all values of the source scenegraph into this one.
		/// </summary>
		/// <param name="source">Source Scenegraph</param>
		void CopyValuesFrom(ISceneGraph source);

		/// <summary>
		/// Copys all values of this scenegraph into the destination graph.
		/// </summary>
		/// <param name="destination">Destination Scenegraph</param>
		void CopyValuesTo(ISceneGraph destination);
		
		/// <summary>
		/// Adds a new node to the root of the SceneGraph.
		/// </summary>
		/// <param name="node">Node to add</param>
		void AddObject(ISceneNode node);
		
		/// <summary>
		/// Removes a node from the root of the SceneGraph.
		/// </summary>
		/// <param name="node">Node to remove</param>
		void RemoveObject(ISceneNode node);
		
		/// <summary>
		/// OBSOLETE USE SceneGraph.AddObject, SceneGraph.RemoveObject
		/// Notifies our collections that this node and all children were reparented,
		/// so we can reestablish collections.
		/// </summary>
		/// <param name="node"></param>
		void ObjectReparented(ISceneNode node);
		
		/// <summary>
		/// Removes everything from the SceneGraph.
		/// </summary>
		void ClearScene();
		
		/// <summary>
		/// Gets object under mouse
		/// </summary>
		/// <param name="r">Ray Class instance describing mouse position</param>
		/// <param name="ignoreNode">Find next object in line, ignore given object</param>
		/// <param name="node">Actual SceneNode that was clicked</param>
		/// <param name="pos">Vector3 to actual position of click</param>
		/// <param name="nrm">Vector3 normal vector to polygon</param>
		/// <param name="tex">Projected texture coordinate</param>
		/// <returns>Returns True of an object was hit</returns>
		Boolean GetRayIntersection(Ray r, ISceneNode ignoreNode, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);
		/// <summary>
		/// Nodes in ignoreNodes are skipped, so the nearest hit behind them is found. face is an
		/// out parameter and is assigned even when nothing is hit.
		/// </summary>
		Boolean GetRayIntersection(Ray r, ISceneNodeList ignoreNodes, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);
		
		/// <summary>
		/// Saves the scengraph as an CYB File
		/// </summary>
		/// <param name="filename">filename to save as</param>
		/// <returns>true if saving succeeded, false otherwise</returns>
		Boolean SaveAsObject(string filename);
		
		/// <summary>
		/// Creates a new Measure, adds it to the SceneGraph, and returns a reference to it.
		/// </summary>
		/// <returns></returns>
		Measurement3D NewMeasure();
		/// <summary>
		/// Removes the measurement at the given index. This index is the index within the Measures-Collection.
		/// </summary>
		void RemoveMeasure(int index);
		
		/// <summary>
		/// Extracts all visible Vertices within the Scenegraph and stores them in the collections.\n
		/// This method needs to be called manually, to prevent automatic recalculations while recusively reading a scenegraph from a
		/// file.
		/// </summary>
		void UpdateSnapPoints();
	}
	
	
	
}
