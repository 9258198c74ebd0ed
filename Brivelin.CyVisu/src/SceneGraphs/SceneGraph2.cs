/*
 * Keeps the top-level nodes of a scene along with flat caches gathered from their subtrees:
 * lights, measurements, coloured 3D lines, drawable display lists and snap-point nodes. AddObject
 * and RemoveObject walk the given node's subtree with the recursive Find helpers, update each
 * cache while holding the SceneManager render lock, and then pass the display lists they found to
 * every renderer. World bounds are computed lazily. Adding, removing, clearing, or a node raising
 * BoundsChanged sets a dirty flag, and the next WorldBounds read rebuilds the box. Ray queries
 * first test the whole-scene box and then keep the nearest hit among the top-level objects. Nodes
 * marked internal survive ClearScene and are ignored by Empty and SaveAsObject.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.PrilaZo;

namespace SceneGraphs
{
	internal class SceneGraph2 : ISceneGraph
	{
		private SceneNodeList lights;
		private SceneNodeList objects;
		private Measurement3DList measures;
		private ColoredLine3List lines3D;
		/// <summary>
		/// Holds top-level nodes whose subtree contains at least one snap point.
		/// </summary>
		private SceneNodeList snapTargets;
		private DisplayListList drawableObjects;
		/// <summary>
		/// Holds every node inside those subtrees that has snap points of its own, which can
		/// include the top-level node itself.
		/// </summary>
		private SceneNodeList objectsWithSnapPoints;
		
		/// <summary>
		/// Starts as true so the first WorldBounds read computes the box.
		/// </summary>
		private bool boundsDirty = true;
		private IBounds bounds = new BoundingBox();
		
		private bool lockDispose = false;
		
		// constructors
		public SceneGraph2()
		{	
			lights = new SceneNodeList();
			objects = new SceneNodeList();
			drawableObjects = new DisplayListList();
			measures = new Measurement3DList();
			lines3D = new ColoredLine3List();
			snapTargets = new SceneNodeList();
			objectsWithSnapPoints = new SceneNodeList();
		}
		
		/// <summary>
		/// The lists are created before CopyValuesFrom because its ClearScene and AddObject calls
		/// iterate and fill them.
		/// </summary>
		public SceneGraph2(SceneGraph2 source)
		{	
			lights = new SceneNodeList();
			objects = new SceneNodeList();
			drawableObjects = new DisplayListList();
			measures = new Measurement3DList();
			lines3D = new ColoredLine3List();
			snapTargets = new SceneNodeList();
			objectsWithSnapPoints = new SceneNodeList();
			
			CopyValuesFrom(source);
		}
		
		// public methods
		public virtual ISceneGraph Clone()
		{
			return new SceneGraph2(this);
		}
		
		public void CopyValuesFrom(ISceneGraph source)
		{
			if(source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			
			// Copying into itself is skipped, because ClearScene would otherwise dispose the very
			// objects about to be re-added.
			if(this == source)
			{
				return ;
			}
			
			// ClearScene disposes this graph's non-internal objects through SceneManager. Each
			// source top-level node reference is then passed to AddObject, which rebuilds all the
			// caches.
			ClearScene();
			
			foreach(ISceneNode node in source.Objects)
			{
				AddObject(node);
			}
		}
		
		public virtual void CopyValuesTo(ISceneGraph destination)
		{
			if(destination == null)
			{
				throw new BaseArgumentNullException("destination");
			}
			
			if(this == destination)
			{
				return ;
			}
			
			destination.ClearScene();
			
			foreach(ISceneNode node in Objects)
			{
				destination.AddObject(node);
			}
		}
		
		/// <summary>
		/// Unlike the other Find helpers, this one does not descend into ISceneNodeReference nodes,
		/// so lights below a reference are never collected.
		/// </summary>
		private void FindLights(ISceneNode node, SceneNodeList lightList)
		{
			if (node == null) return;
			
			if (node is ILightNode)
			{
				lightList.Add(node);
			}
			
			if (! (node is ISceneNodeReference))
			{
				for(int i = 0; i < node.ChildCount; i ++)
				{
					FindLights(node.GetChild(i), lightList);
				}
			}
		}
		
		private void FindMeasures(ISceneNode node, Measurement3DList measureList)
		{
			if (node == null) return;
			
			if (node.HasMeasures)
			{
				foreach(Measurement3D measure in node.Measures)
				{
					measureList.Add(measure);
				}
			}
					
			for(int i = 0; i < node.ChildCount; i ++)
			{
				FindMeasures(node.GetChild(i), measureList);
			}
		}
		
		private void FindLines3D(ISceneNode node, ColoredLine3List line3dList)
		{
			if (node == null) return;
			
			if (node.HasLines3D)
			{
				foreach(ColoredLine3 line3D in node.Lines3D)
				{
					// Each line is stamped with the node it came from, and RemoveObject later
					// matches lines by this ParentNode.
					line3D.ParentNode =  node;
					line3dList.Add(line3D);
				}
			}
					
			for(int i = 0; i < node.ChildCount; i ++)
			{
				FindLines3D(node.GetChild(i), line3dList);
			}
		}
		
		private void FindDrawableObjects(ISceneNode node, DisplayListList drawableList)
		{
			if (node == null) return;

			if (node.DisplayList != null)
			{
				drawableList.Add(node.DisplayList);
			}
			
			for(int i = 0; i < node.ChildCount; i ++)
			{
				FindDrawableObjects(node.GetChild(i), drawableList);
			}
		}
		
		private void FindSnapObjects(ISceneNode node, SceneNodeList snapList)
		{
			if (node == null) return;
			
			if (node.HasSnapPoints)
			{
				snapList.Add(node);
			}
					
			for(int i = 0; i < node.ChildCount; i ++)
			{
				FindSnapObjects(node.GetChild(i), snapList);
			}
		}
		
		/// <summary>
		/// Stops at the first node in the subtree that has snap points, so it can be cheaper than
		/// FindSnapObjects when the answer is true.
		/// </summary>
		private bool NodeHasSnapPoints(ISceneNode node)
		{
			if (node == null) return false;
			
			if (node.HasSnapPoints)
			{
				return true;
			}
					
			for(int i = 0; i < node.ChildCount; i ++)
			{
				if (NodeHasSnapPoints(node.GetChild(i)))
				{
					return true;
				}
			}
			return false;
		}
		
		public void AddObject(ISceneNode node)
		{
			// The render lock is held for the whole update, so renderers do not see the caches
			// half-changed.
			SceneManager.GetRenderLock();

			SceneNodeList nodesWithLights = new SceneNodeList();
			FindLights(node, nodesWithLights);
			foreach (ISceneNode lightNode in nodesWithLights)
			{
				lights.Add(lightNode);
			}

			Measurement3DList measuresFound = new Measurement3DList();
			FindMeasures(node, measuresFound);
			foreach (Measurement3D measure in measuresFound)
			{
				measures.Add(measure);
			}

			ColoredLine3List line3DFound = new ColoredLine3List();
			FindLines3D(node, line3DFound);

			// The lines list is additionally guarded by a monitor on the list object itself,
			// separate from the render lock.
			lock (lines3D)
			{
				foreach (ColoredLine3 line3D in line3DFound)
				{
					lines3D.Add(line3D);
				}
			}

			if (NodeHasSnapPoints(node))
			{
				// Only the top-level node goes into snapTargets, while every snap-bearing node in
				// its subtree goes into objectsWithSnapPoints.
				snapTargets.Add(node);

				SceneNodeList nodesWithSnaps = new SceneNodeList();
				FindSnapObjects(node, nodesWithSnaps);

				foreach (ISceneNode snapNode in nodesWithSnaps)
				{
					objectsWithSnapPoints.Add(snapNode);
				}
			}

			objects.Add(node);

			DisplayListList drawablesFound = new DisplayListList();
			FindDrawableObjects(node, drawablesFound);

			foreach (IDisplayList drawable in drawablesFound)
			{
				drawableObjects.Add(drawable);
			}

			// BoundsChanged marks the cached world box dirty whenever this node's bounds later
			// change. RemoveObject detaches the handler again.
			node.BoundsChanged += new System.EventHandler(OnObjectBoundsChanged);
			boundsDirty = true;

			// give all renderers the patches to update
			foreach (IRenderer renderer in SceneManager.Renderers)
			{
				// Renderers receive only the display lists from this node's subtree, not the whole
				// scene's.
				renderer.ObjectAddedToSceneGraph(drawablesFound);
			}

			SceneManager.ReleaseRenderLock();
		}
		
		public void RemoveObject(ISceneNode node)
		{
			SceneManager.GetRenderLock();

			SceneNodeList nodesWithLights = new SceneNodeList();
			FindLights(node, nodesWithLights);
			foreach (ISceneNode lightNode in nodesWithLights)
			{
				lights.Remove(lightNode);
			}

			Measurement3DList measuresFound = new Measurement3DList();
			FindMeasures(node, measuresFound);
			foreach (Measurement3D measure in measuresFound)
			{
				measures.Remove(measure);
			}

			ColoredLine3List line3DFound = new ColoredLine3List();
			FindLines3D(node, line3DFound);
			lock (lines3D)
			{
				foreach (ColoredLine3 line3D in line3DFound)
				{
					// Matching is by ParentNode, not by line identity, and each found line removes
					// the last remaining entry with the same parent. For example, a node with 3
					// lines yields 3 found entries, which removes 3 entries stamped with that
					// node.
					for (int i = lines3D.Count - 1; i >= 0; i--)
					{
						if (lines3D[i].ParentNode == line3D.ParentNode)
						{
							lines3D.RemoveAt(i);
							break;
						}
					}
				}
			}

			if (NodeHasSnapPoints(node))
			{
				snapTargets.Remove(node);

				SceneNodeList nodesWithSnaps = new SceneNodeList();
				FindSnapObjects(node, nodesWithSnaps);

				foreach (ISceneNode snapNode in nodesWithSnaps)
				{
					objectsWithSnapPoints.Remove(snapNode);
				}
			}

			objects.Remove(node);

			DisplayListList drawablesFound = new DisplayListList();
			FindDrawableObjects(node, drawablesFound);

			foreach (IDisplayList drawable in drawablesFound)
			{
				drawableObjects.Remove(drawable);
			}

			// give all renderers the patches to update
			foreach (IRenderer renderer in SceneManager.Renderers)
			{
				renderer.ObjectRemovedFromSceneGraph(drawablesFound);
			}


			// remove any measures that might point to this node
			for (int i = measures.Count - 1; i >= 0; i--)
			{
				if (measures[i].Node1 == node || measures[i].Node2 == node)
				{
					measures.RemoveAt(i);
				}
			}

			node.BoundsChanged -= OnObjectBoundsChanged;
			boundsDirty = true;

			SceneManager.ReleaseRenderLock();
		}
		
		// event handlers			
		public void ObjectReparented(ISceneNode node)
		{
			// Only the top-level list changes, and internal nodes stay in it. The other caches and
			// the bounds flag are left as they are.
			if(objects.Contains(node) && ! node.IsInternal)
			{
				objects.Remove(node);
			}
		}
		
		public void ClearScene()
		{
			// remove objects
			ISceneNode o;
			// The loop runs backwards so RemoveAt keeps the remaining indices valid. Null entries
			// are removed, internal nodes are kept, and every other node is removed and disposed.
			for(int index = objects.Count - 1; index >= 0; index --) 
			{
				o = objects[index];
				if(o == null) 
				{
					objects.RemoveAt(index);
					// error caught, but shouldn't happen.
				} else if(o.IsInternal) 
				{
					continue;
				} else 
				{
					objects.RemoveAt(index);
					SceneManager.DisposeSceneNode(o);
				}
			}
			
			// remove lights
			for(int index = lights.Count - 1; index >= 0; index --) 
			{
				// Only non-null internal lights remain after this loop.
				if(lights[index] == null || ! lights[index].IsInternal) 
				{
					lights.RemoveAt(index);
				}
			}

			// remove measures
			foreach (Measurement3D measure in measures)
			{
				// Endpoints are nulled before the list is cleared, so measurement objects still
				// held elsewhere no longer refer to cleared nodes.
				measure.Node1 = null;
				measure.Node2 = null;
				measure.Position1 = null;
				measure.Position2 = null;
			}
			measures.Clear();

			// These caches are emptied completely, including any entries belonging to internal
			// nodes that stay in objects. UpdateSnapPoints can rebuild the snap lists from
			// objects.
			lines3D.Clear();
			snapTargets.Clear();
			objectsWithSnapPoints.Clear();
			
			drawableObjects.Clear();

			boundsDirty = true;
		}
		
		public IBounds WorldBounds
		{
			get
			{
				if (boundsDirty)
				{
					UpdateWorldBounds();
				}
				
				// The same bounds instance is returned every time and is refreshed in place.
				return bounds;
			}
		}
		
		public bool Empty
		{
			get
			{
				// The scene counts as empty when objects holds nothing, or only null or internal
				// nodes.
				foreach (ISceneNode node in objects)
				{
					if (node != null && ! node.IsInternal)
					{
						return false;
					}
				}

				return true;
			}
		}
		
		public virtual bool GetRayIntersection(Ray r, ISceneNode ignoreNode, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face)
		{	
			bool ret = false;
			face = -1;

			// If the ray misses the whole-scene box, no object is tested, node and pos stay
			// untouched, and face remains -1.
			if (! WorldBounds.IntersectsRay(r))
			{
				return false;
			}
			else
			{
				foreach (ISceneNode obj in objects)
				{
					if(obj != null && obj != ignoreNode)
					{
						// Each object is tested on a copy of the ray, and its resulting length
						// must beat r.length, which is then shortened. For example, if r.length is
						// 100 and A hits at 40, r.length becomes 40, and a later hit on B at 60 is
						// rejected. The caller's ray therefore ends up with the nearest hit's
						// length.
						Ray newray = new Ray(r);
						ISceneNode objnode = null;
						Vector3 pos2 = new Vector3();
						Vector3 nrm2 = null;
						Vector2 tex2 = null;

						// Normal and texture scratch vectors are created only when the caller
						// asked for them. pos is always written, so the caller must pass a
						// non-null pos.
						if(nrm != null)
						{
							nrm2 = new Vector3();
						}

						if(tex != null)
						{
							tex2 = new Vector2();
						}

						int face2;
						
						if(obj.GetRayIntersection(newray, ref objnode, pos2, nrm2, tex2, out face2) && objnode != null && newray.length < r.length) 
						{
							r.length = newray.length;
							node = objnode;
							face = face2;
							pos.CopyValuesFrom(pos2);
							if(nrm != null)
							{
								nrm.CopyValuesFrom(nrm2);
							}
							if(tex != null)
							{
								tex.CopyValuesFrom(tex2);
							}
							ret = true;
						}
					}
				}
			}

			return ret;
		}
		
		public virtual bool GetRayIntersection(Ray r, ISceneNodeList ignoreNodes, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face)
		{	
			bool ret = false;
			face = -1;

			if (! WorldBounds.IntersectsRay(r))
			{
				return false;
			}
			else
			{
				foreach (ISceneNode obj in objects)
				{
					if (obj != null)
					{
						// A null ignore list means nothing is ignored. Only top-level objects are
						// compared against the list.
						if (ignoreNodes == null || ignoreNodes.IndexOf(obj) < 0)
						{
							Ray newray = new Ray(r);
							ISceneNode objnode = null;
							Vector3 pos2 = new Vector3();
							Vector3 nrm2 = null;
							Vector2 tex2 = null;

							if (nrm != null)
							{
								nrm2 = new Vector3();
							}

							if (tex != null)
							{
								tex2 = new Vector2();
							}

							int face2;

							if (obj.GetRayIntersection(newray, ref objnode, pos2, nrm2, tex2, out face2) && objnode != null && newray.length < r.length)
							{
								r.length = newray.length;
								node = objnode;
								face = face2;
								pos.CopyValuesFrom(pos2);
								if (nrm != null)
								{
									nrm.CopyValuesFrom(nrm2);
								}
								if (tex != null)
								{
									tex.CopyValuesFrom(tex2);
								}
								ret = true;
							}
						}
					}
				}
			}

			return ret;
		}

		public virtual bool SaveAsObject(string filename)
		{
			int othersCount = 0;

			foreach (ISceneNode node in objects)
			{
				if (node != null && !node.IsInternal)
				{
					othersCount++;
				}
			}

			// With no non-internal objects, nothing is written and the method returns false.
			if (othersCount == 0)
			{
				return false;
			}
			else 
			{
				// With exactly one object, that node is written on its own and the method returns
				// inside the loop. The list below is therefore reached only for two or more
				// objects.
				if (othersCount == 1)
				{
					foreach (ISceneNode node in objects)
					{
						if (node != null && !node.IsInternal)
						{
							return SceneManager.WriteSceneNode(node, filename);
						}
					}
				} 
				ISceneNodeList nodes = new SceneNodeList();
				foreach (ISceneNode node in objects)
				{
					if (node != null && !node.IsInternal)
					{
						nodes.Add(node);
					}
				}
				return SceneManager.WriteSceneNode(nodes, filename);
			}

		}
		
		/// <summary>
		/// Adds a blank measurement to the scene's list and returns it for the caller to fill in.
		/// </summary>
		public virtual Measurement3D NewMeasure()
		{
			Measurement3D new_measurment3d = new Measurement3D();
			measures.Add(new_measurment3d);
			return new_measurment3d;
		}
		
		public virtual void RemoveMeasure(int Index)
		{
			// An out-of-range index is ignored silently.
			if (Index < 0 || Index >= measures.Count)
			{
				return;
			}
			
			measures.RemoveAt(Index);
		}

		/// <summary>
		/// Rebuilds both snap lists from the current top-level objects, for use after nodes gain or
		/// lose snap points since they were added.
		/// </summary>
		public virtual void UpdateSnapPoints()
		{
			snapTargets.Clear();
			objectsWithSnapPoints.Clear();

			foreach (ISceneNode node in objects)
			{
				if (NodeHasSnapPoints(node))
				{
					snapTargets.Add(node);

					SceneNodeList nodesWithSnaps = new SceneNodeList();
					FindSnapObjects(node, nodesWithSnaps);

					foreach (ISceneNode snapNode in nodesWithSnaps)
					{
						objectsWithSnapPoints.Add(snapNode);
					}
				}
			}
		}
		
		public virtual bool LockDispose
		{
			get
			{
				return lockDispose;
			}
			set
			{
				lockDispose = value;
			}
		}
		
		public ISceneNodeList Lights
		{
			get
			{
				return lights;
			}
		}
		
		public ISceneNodeList Objects
		{
			get
			{
				return objects;
			}
		}
		
		public IDisplayListList DrawableObjects
		{
			get
			{
				return drawableObjects;
			}
		}
		
		public IMeasurement3DList Measures
		{
			get
			{
				return measures;
			}
		}
		
		public IColoredLine3List Lines3D
		{
			get
			{
				return lines3D;
			}
		}
		
		public ISceneNodeList SnapTargets
		{
			get
			{
				return snapTargets;
			}
		}
		
		public ISceneNodeList ObjectsWithSnapPoints
		{
			get
			{
				return objectsWithSnapPoints;
			}
		}
		
		// private methods
		private void UpdateWorldBounds()
		{
			// This guard lets direct calls return at once when the box is already current.
			if (! boundsDirty)
				return ;
				
			// The box is rebuilt from scratch out of every object's world bounds plus the
			// endpoints of every measurement.
			bounds.Reset();

			foreach (ISceneNode node in objects)
			{
				if (node != null && node.WorldBounds != null)
				{
					bounds.AddBounds(node.WorldBounds);
				}
			}

			foreach (Measurement3D measure in measures)
			{
				if (measure.Node1 != null)
				{
					// Endpoints are transformed by their node's world matrix before being added to
					// the box.
					Vector3 v = measure.Position1.Transformed(measure.Node1.WorldTransform.Matrix);
					bounds.AddPoint(v.x,v.y,v.z);
				}
				
				if (measure.Node2 != null)
				{
					Vector3 v = measure.Position2.Transformed(measure.Node2.WorldTransform.Matrix);
					bounds.AddPoint(v.x,v.y,v.z);
				}
			}
			
			boundsDirty = false;
		}
		
		private void OnObjectBoundsChanged(object sender, EventArgs eventArgs)
		{
			boundsDirty = true;
		}
	}
}
