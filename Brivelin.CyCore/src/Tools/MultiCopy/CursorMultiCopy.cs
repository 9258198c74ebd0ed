/*
 * Draws a live preview of the pending copies for the multi-copy tool. For 2D views it caches one
 * outline per view manager, keyed by that manager's Guid, and draws it once per entry in the
 * tool's Transformations. Each drawn outline is shifted by the entry minus StartPoint and turned
 * by the angle stored in the entry's Tag. For 3D views it builds a group node with one clone of
 * the object's cursoring node per transformation and adds that group to the 3D view map. Update
 * fills these caches, Draw and Draw3D call it when a cache is missing, and Dispose releases both
 * scene nodes.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.PlugIn;
using System.Drawing;
using Brivelin.CyMath;   //	Angle, Geo3D, Vector3, Pos3D
using Brivelin.CyMath.Geo2D;	//	BBox2, Line2, Poly2
using Brivelin.CyMath.Collections;	//	IVector3Enumerator
using Brivelin.CyVisu.Public;	//	IBounds, ISceneNode

using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools.MultiCopy
{
	/// <summary>
	/// Cursor for ToolMultiCopy
	/// </summary>
	public class CursorMultiCopy : Cursor
	{
		#region Members
		/// <summary>
		/// The object being copied, set once at construction and used to fetch both the 2D outlines
		/// and the 3D cursoring node.
		/// </summary>
		private readonly BaseObject baseObjectDuplicated;
		/// <summary>
		/// Unmoved template node; each clone in visuObject is reset to its transform before being
		/// rotated and shifted, so this node itself must stay untransformed.
		/// </summary>
		private ISceneNode visuObjectDuplicated;

		/// <summary>
		/// One outline per view manager Guid; each list's Tag holds its bounding box, whose center
		/// serves as the rotation center when drawing.
		/// </summary>
		private readonly Dictionary<Guid, Line2List> cursorLines2D = new Dictionary<Guid, Line2List>();

		private bool isDisposed = false;
		#endregion

        #region Constructor
		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="tool"></param>
		/// <param name="baseObject"></param>
		/// <exception cref="BaseArgumentNullException" />
		public CursorMultiCopy(Tool tool, BaseObject baseObject)
			: base(tool)
		{
			//	Check input	
			if (baseObject == null)
				throw new BaseArgumentNullException("baseObject");

			//	Initialize
			this.baseObjectDuplicated = baseObject;
		}
        #endregion

        #region Dispose
		//	Standard IDisposable implementation based on the dispose pattern. 
		//	For more details on the correct usage and the implementation template, see:
		//	http://msdn.microsoft.com/library/en-us/cpgenref/html/cpconfinalizedispose.asp
		//	https://web.archive.org/web/20250527070438/https://learn.microsoft.com/en-us/archive/msdn-magazine/2005/october/understanding-using-and-implementing-idisposable
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!isDisposed)
				{
					if (disposing)
					{
						//	Perform dispose actions

						if (visuObjectDuplicated != null)
						{
							SceneManager.DisposeSceneNode(visuObjectDuplicated);
							visuObjectDuplicated = null;
						}

						if (visuObject != null)
						{
							SceneManager.DisposeSceneNode(visuObject);
							visuObject = null;
						}
					}
				}

				// The flag is set even when disposing is false, so the scene nodes are released at
				// most once, and only by a call with disposing true.
				isDisposed = true;
			}
			finally
			{
				// The base dispose runs even if releasing a scene node throws.
				base.Dispose(disposing);
			}
		}
        #endregion

        #region Draw[ing]
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			//	Check input
			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			if (viewMap3D != null)
			{
				//	Does cursoring object exist?
				if (visuObjectDuplicated == null)
				{
					// No template node yet: Update fetches it and builds the group of clones for
					// the current transformations.
					this.Update(viewMap.ViewMan);
				}
				
				//	Valid cursoring object
				if (visuObject != null)
				{
					viewMap3D.AddVisuObject(visuObject);
				}
			}
		}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Brivelin.CyMath.Vector3 point)
		{
			base.Draw(graphics, viewMap, point);
			
			//	Draw Line2
			Line2List cursorLines2D = null;

			ViewMan2D viewMan2D = viewMap.ViewMan as ViewMan2D;
			if (viewMan2D != null)
			{
				// First draw in this view: build and cache the outline so the indexer below finds
				// its key.
				if (!this.cursorLines2D.ContainsKey(viewMan2D.ViewManGuid))
				{
					this.Update(viewMan2D);
				}
				
				cursorLines2D = this.cursorLines2D[viewMan2D.ViewManGuid];
			}
			
			if (cursorLines2D != null)
			{
				BBox2 cursorBBox2D = cursorLines2D.Tag as BBox2;
				Vector2 rotationCenter =
					(cursorBBox2D != null) ? cursorBBox2D.GetCenter() : Vector2.zeroVector;

				foreach (Vector3 transformation in tool.Transformations)
				{
					double rotateZ =
						(transformation.Tag is double) ? (double)transformation.Tag : 0.0;

					if (!CyMath.Util.NearZero(rotateZ))
					{
						// Rotation works on a copy so the cached outline stays unrotated for the
						// next transformation and the next draw.
						Line2List rotatedLines = cursorLines2D.Copy();
						foreach (Line2 line in rotatedLines)
						{
							// Example: a Tag of 0.5 turns every line of this copy by -0.5 around
							// the outline's box center before the shift is applied.
							line.Rotate(rotationCenter, -rotateZ);
						}
						
						DrawViewManLines2D(graphics, viewMap, (transformation - tool.StartPoint), rotatedLines);
					}
					else
					{
						DrawViewManLines2D(graphics, viewMap, (transformation - tool.StartPoint), cursorLines2D);
					}
				}
			}
		}
		#endregion

        #region Update
		public void Update(ViewMan viewMan)
		{
			ViewMan2D viewMan2D = viewMan as ViewMan2D;			
			ViewMan3D viewMan3D = viewMan as ViewMan3D;

			if (viewMan2D != null)
			{
				if (!this.cursorLines2D.ContainsKey(viewMan2D.ViewManGuid))
				{
					Line2List cursorLines2D = viewMan2D.GetCursorLines(this.baseObjectDuplicated);
					cursorLines2D.Tag = cursorLines2D.GetBBox();

					this.cursorLines2D.Add(viewMan2D.ViewManGuid, cursorLines2D);
				}
			}
			
			if (viewMan3D != null)
			{
				if (visuObjectDuplicated == null)
				{
					visuObjectDuplicated = viewMan3D.GetCursoringObject(this.baseObjectDuplicated);
				}
				
				// When the number of copies changed, the child count no longer matches, so the
				// group is discarded and rebuilt below rather than patched.
				if (visuObject != null &&
					visuObject.ChildCount != tool.Transformations.Count)
				{
					SceneManager.DisposeSceneNode(visuObject);
					visuObject = null;
				}
				
				if (visuObject == null)
				{
					if (visuObjectDuplicated != null)
					{
						IGroupNode group = SceneManager.CreateGroupNode();
						foreach (Vector3 transformation in tool.Transformations)
						{
							// Each clone is rotated about its own bounding-sphere center, then
							// shifted by the transformation minus StartPoint, so clone k sits
							// where copy k will be created.
							ISceneNode clone = visuObjectDuplicated.Clone(false, false);
							
							double rotateZ =
								(transformation.Tag is double) ? (double)transformation.Tag : 0.0;
									
							if (!CyMath.Util.NearZero(rotateZ))
							{
								Vector3 center = clone.WorldBounds.SphereCenter;
								clone.TransformControl.Rotate(center, Vector3.unitZ, rotateZ);
							}
							
							clone.TransformControl.MoveBy(transformation - tool.StartPoint);
							group.AddChild(clone);
						}
						
						//	Valid cursoring object
						if (group.ChildCount > 0)
						{
							this.visuObject = group;
							return;
						}
						SceneManager.DisposeSceneNode(group);
					}
				}
				else
				{
					// Same count: the existing clones are reused, child i matching transformation
					// i.
					for (int i = 0; i < tool.Transformations.Count; i++)
					{
						if (i < visuObject.ChildCount)
						{
							ISceneNode clone = visuObject.GetChild(i);
							if (clone != null)
							{
								Vector3 trans1 = tool.Transformations[i];
								if (trans1 != null)
								{
									// Resetting to the template's transform first keeps rotations
									// and moves from piling up across repeated updates.
									clone.TransformControl.SetTransform(visuObjectDuplicated.TransformControl.GetTransform());		
									
									double rotateZ =
										(trans1.Tag is double) ? (double)trans1.Tag : 0.0;

									if (!CyMath.Util.NearZero(rotateZ))
									{
										Vector3 center = clone.WorldBounds.SphereCenter;
										clone.TransformControl.Rotate(center, Vector3.unitZ, rotateZ);
									}
									
									clone.TransformControl.MoveBy(trans1 - tool.StartPoint);
								}
							}
						}
					}
				}
			}
		}
		#endregion

        #region Private properties
		/// <summary>
		/// Typed view of the base tool; the cursor reads StartPoint and Transformations through it.
		/// </summary>
		private ToolMultiCopy tool { get { return base.tool as ToolMultiCopy; } }
		#endregion
	}
}
