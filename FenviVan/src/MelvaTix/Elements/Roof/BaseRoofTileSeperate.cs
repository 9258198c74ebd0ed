/*
 * Builds and shows the lines that divide the roof surfaces of one crease into tile layers.
 * ConstructSolidGeometry clips rays against each surface under the parent crease and keeps the
 * clipped segments in global coordinates. The rays are placed at the axis distances of the tile
 * properties. Insert2DRep draws the segments in the top view, and Insert3DRep wraps them in one
 * cached scene node. The static tool helpers show the properties dialog, then create the
 * separation as a child of the crease or refresh the one the crease already has. On a roof with
 * drags, undo and rebuilding go through the parent roof shape.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC;


using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Tile separation lines on the roof surfaces of a crease.
	/// </summary>
	[Serializable]
	public class BaseRoofTileSeperate : AECElement, IAECTreeElement
	{
		/// <summary>
		/// Separation segments in global coordinates, rebuilt by ConstructSolidGeometry; while the
		/// list is empty both Insert methods draw nothing.
		/// </summary>
		Line3List m_Lines3 = new Line3List();
		/// <summary>
		/// Cached 3D node for m_Lines3; it is null until Insert3DRep builds it, and null again
		/// after ConstructSolidGeometry or Dispose releases it.
		/// </summary>
		private ISceneNode m_SceneNode = null;


		public BaseRoofTileSeperate(Document doc, BaseRoofSurface surface, RoofTileSeperateProperties props)
		: base(doc)
		{
			// The properties are stored in objectProps, where TileProperties finds them by type;
			// no lines exist until ConstructSolidGeometry runs.
			this.objectProps.Add(props);
		}

		public BaseRoofTileSeperate(BaseRoofTileSeperate src)
		: base(src)
		{
			// The lines are cloned, so the copy can be rebuilt apart from the source; the scene
			// node is not carried over, so the copy builds its own on its first Insert3DRep.
			if (src.m_Lines3!=null) {
				this.m_Lines3 = src.m_Lines3.Clone() as Line3List;
			}
		}

		public BaseRoofTileSeperate(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info,context);
		}

		public override object Clone()
		{
			BaseRoofTileSeperate elem = new BaseRoofTileSeperate(this);
			// A clone is a new element and gets its own Guid; CloneUndo below keeps the Guid, so
			// the undo copy stands for the same element.
			elem.objectGuid=Guid.NewGuid();
			return elem;
		}

		// for undo ops
		public override object CloneUndo()
		{
			return new BaseRoofTileSeperate(this);
		}

		// CyDialogPage references
		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			((System.Windows.Forms.Control) args.PageDialog).Text=ResourceHelper.GetString(@"strRoofTileSeperate");
			IList res=AddDialogPages(args);
			// All three dialog event kinds are set to RebuildSelf, so data edits, default resets
			// and preview changes go back to this element.
			args.PageDialog.DataEventHandling=PageEventHandlingType.RebuildSelf;
			args.PageDialog.DefaultsEventHandling=PageEventHandlingType.RebuildSelf;
			args.PageDialog.PreviewEventHandling=PageEventHandlingType.RebuildSelf;
			return res;
		}


		public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
		{
			return base.ApplyDataToObject(data,eventArgs);
		}

		// multi select support for dialog
		public override bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs)
		{
			return base.ApplyDataToObject(dataObjects, eventArgs);
		}

		private void RemoveTileSeperateFromParent(AECElement obj)
		{
			try
			{
				this.Document.ViewManRemove(obj, true);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

		internal void TransformToGlobal()
		{
			
		}

		/// <summary>
		/// Returns the roof shape above this element only when the parent crease has at least one
		/// BaseRoofDragg among its descendants. With no crease, no drags or no shape above, it
		/// returns null, and callers then handle the element on its own.
		/// </summary>
		private BaseRoofShape GetParentRoof()
		{
			BaseRoofCrease crease=FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
			if (crease!=null)
			{
				BaseObjectCollList draggs=crease.FindChildren(typeof(BaseRoofDragg), true);
				if (draggs.Count>0)
				{
					BaseRoofShape shape=FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
					if (shape!=null)
					{
						return shape;
					}
				}
			}
			return null;
		}

		protected override void InitializeUpdateUndo()
		{
			BaseRoofShape shape = GetParentRoof();
			// With drags on the roof, the undo entry records the whole parent shape as an
			// add/remove step; otherwise the base undo handling is used.
			if (shape!=null && this.objectDocument!=null && this.objectDocument.DocUndoManager!=null)
			{
				string name = ResourceHelper.GetString(@"strChangeRoofDragg");
				this.objectDocument.DocUndoManager.OpenEntry(UndoManager.UndoType.AddRemove, name);
				this.objectDocument.DocUndoManager.AddElement(shape);
			}
			else
			{
				base.InitializeUpdateUndo();
			}
		}
		// events
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			try
			{
				base.UpdateModified(eventArgs);
				BaseObjectEventDescription description = eventArgs.Description;

				// Only Changed events rebuild. When GetParentRoof finds a shape, that shape is
				// replaced in the document, with true passed when it has drags below it; otherwise
				// only these lines are recomputed.
				if (description == BaseObjectEventDescription.Changed)
				{
					BaseRoofShape parentShape=GetParentRoof();
					if (parentShape!=null)
					{
						BaseObjectCollList draggs=parentShape.FindChildren(typeof(BaseRoofDragg), true);
						if (draggs.Count>0)
						{
							parentShape.ReplaceRoofInDocument(true, null);
						}
						else
						{
							parentShape.ReplaceRoofInDocument(false, null);
						}
					}
					else
					{
						ConstructSolidGeometry();
					}
				}
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}

		// override Dispose(bool) for clean up
		protected override void Dispose(bool disposing)
		{
			try
			{
				// LockDispose is set when the node is built in Insert3DRep; it is cleared here
				// before the node goes to DisposeSceneNode, and the base Dispose runs even if that
				// fails.
				if (disposing && m_SceneNode != null)
				{
					m_SceneNode.LockDispose = false;
					SceneManager.DisposeSceneNode(this.m_SceneNode);
					m_SceneNode = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		// TreeElement support (IAECTreeElement)
		public virtual void RebuildTree(AECElement sender, object data)
		{
		}

		// accessors
		public RoofTileSeperateProperties TileProperties 
		{
			get 
			{
				return this.objectProps.GetTypedObject(typeof(RoofTileSeperateProperties)) as RoofTileSeperateProperties;
			}
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Nothing is drawn before lines exist. 2D output goes only to a top view, with each
			// segment drawn as a line with default line properties.
			if (m_Lines3.Count < 1)
			{
				return;
			}
			if ((viewMan != null) && (viewMan is ViewManTopView))
			{
				foreach(Line3 line in m_Lines3)
				{
					viewMan.InsertLineSegment(this, line.p1, line.p2, new LineProperties(), V2DObjectBehaviorFlags.all);
				}
			}
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
            if (m_Lines3.Count < 1)
            {
                return;
            }
            // The scene node is built once per set of lines; it is dropped when the lines are
            // rebuilt and in Dispose, so a later call builds it from the current lines.
            if (m_SceneNode == null)
			{
				// The node carries the element's Guid and can be selected. LockDispose is set here
				// and cleared again in ConstructSolidGeometry and Dispose before the node is
				// disposed.
				m_SceneNode = SceneManager.CreateGroupNode();
				m_SceneNode.GUID = ObjectGuid;
				m_SceneNode.LockDispose = true;
				m_SceneNode.Selectable = true;

				ColoredLine3 scLin3D;
				foreach(Line3 line in m_Lines3)
				{
					scLin3D = new ColoredLine3();
					scLin3D.Color = new Color4(0,0,0);
					scLin3D.Line.p1.CopyValuesFrom(line.p1);
					scLin3D.Line.p2.CopyValuesFrom(line.p2);
					// Each line is black and takes the element's current selection state.
					scLin3D.Selected = IsSelected;
					scLin3D.ParentNode = m_SceneNode;
					m_SceneNode.Lines3D.Add(scLin3D);
				}
				viewMan.InsertVisualizationObject(this, m_SceneNode);
			}
		}

		public override void ConstructSolidGeometry()
		{
			try
			{
				// The old visualization and scene node are dropped first, so the next Insert3DRep
				// builds a node from the new lines.
				if (this.visualizationObject != null)
				{
					DisposeVisualizationObject(false);
				}
				if (m_SceneNode != null)
				{
					m_SceneNode.LockDispose = false;
					SceneManager.DisposeSceneNode(this.m_SceneNode);
					m_SceneNode = null;
				}
				base.ClearSolidGeometry();

				//calculate lines...
				m_Lines3.Clear();
				//get the parent crease
				BaseRoofCrease crease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
				// The element takes the crease's global matrix. Its inverse, as a 3x4 matrix,
				// brings each surface into the crease's local frame, where the rays are laid out.
				Transformation.Matrix = new Matrix4(crease.GetGlobalMatrix());
				Matrix34 baseInOrg = Transformation.InverseMatrix.GetMatrix34();

				//get the surfaces under this crease
				BaseObjectCollList surfaces = crease.FindChildren(typeof(BaseRoofSurface), false);
				// A crease without surfaces throws; the catch below logs it and the line list
				// stays empty.
				if (surfaces.Count < 1)
				{
					throw new Exception("can't find surfaces under this crease");
				}
				// Layer distances are set up from the first surface only and then used for every
				// surface of the crease.
				TileProperties.InitLayerDistances(surfaces[0] as BaseRoofSurface);

				foreach(BaseRoofSurface surface in surfaces)
				{
					DoubleCollection axisDists=TileProperties.GetAxisDists();

					// A null entry ends the construction and keeps the lines gathered so far; a
					// surface whose GetRoofSurface gives null is skipped.
					if (surface==null)
						return;
					CyRoofSurface plSurf = surface.GetRoofSurface(baseInOrg);
					if (plSurf==null)
						continue;

					//rays of cutting
					RayXYZArray azz = new RayXYZArray();
					// One ray per axis distance, starting at x = distance and running along local
					// y; distances 0.3 and 0.6 give rays starting at (0.3, 0, 0) and (0.6, 0, 0).
					for(int i = 0; i < axisDists.Count; i++)
					{
						azz.Add(new RayXYZ(axisDists[i].Value, 0, 0, 0, 1, 0, null));
					}

					//object->space transformation matrix
					Matrix4 m_matrix = Transformation.Matrix;
					//cutting on plane
					RayXYZArray cutAxes = AxisClipping.ClippAxisList(azz, plSurf);
					// Clipping keeps the parts of the rays that lie on the surface; their ends are
					// mapped back to global coordinates with the crease matrix.
					if (cutAxes!=null)
					{
						foreach (RayXYZ cutAx in cutAxes.Rays)
						{
							m_Lines3.Add(new Line3(m_matrix * cutAx.Org, m_matrix * cutAx.End));
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}


		// Tool SingleCreate helper
		public static void CreateAndInsert(ToolMulti3D theTool, BaseRoofSurface surface, RoofTileSeperateProperties properties)
		{
			try
			{
				Brivelin.CyCore.Document doc = theTool.Document;
				BFoil redo = theTool.FoilRef;
				string undoText = theTool.UndoTextRef;

				// set layer properties for automatic 
				RoofTileSeperateProperties prps = properties.Clone() as RoofTileSeperateProperties;
				prps.InitLayerDistances(surface);

				BaseRoofTileSeperate tileSeperate = new BaseRoofTileSeperate(doc, surface, prps);
				if (tileSeperate != null)
				{
					// The element built here only carries the dialog. On OK its edited properties
					// go to the surface's crease; on Cancel it is disposed.
					if (System.Windows.Forms.DialogResult.OK == tileSeperate.ShowDialog(Application.MDIParent as System.Windows.Forms.IWin32Window))
					{
						Tool_CreateTileSeperateOnSurface(theTool, surface, tileSeperate.TileProperties);
					}
					else //Cancel:
					{
						tileSeperate.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}


		private static void Tool_CreateTileSeperateOnSurface(ToolMulti3D theTool, BaseRoofSurface surface, RoofTileSeperateProperties props)
		{
			try
			{
				Document doc = theTool.Document;
				BFoil foilRef = theTool.FoilRef;
				string undoTextRef = theTool.UndoTextRef;

				// A surface that is not under a crease gets no separation.
				BaseRoofCrease parentCrease = surface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
				if (parentCrease==null)
				{
					return;
				}
				// Only direct children of the crease are searched. If one exists, the first is
				// taken out of the views, takes the new values, rebuilds its lines and is put
				// back. Otherwise a new element is added to the crease, takes the crease's global
				// matrix and builds its lines.
				BaseObjectCollList layerLines = parentCrease.FindChildren(typeof(BaseRoofTileSeperate), false);

				//update the existing separation if any, otherwise create a new one
				if (layerLines.Count > 0)
				{
					BaseRoofTileSeperate axis = layerLines[0] as BaseRoofTileSeperate;
					doc.ViewManRemove(axis, true);
					axis.TileProperties.CopyValuesFrom(props);
					axis.ConstructSolidGeometry();
					doc.ViewManInsert(axis, true);
				}
				//no separation available, create as crease child
				else 
				{
					BaseRoofTileSeperate tileSeperate = new BaseRoofTileSeperate(doc, surface, props);
					parentCrease.AddChildElement(tileSeperate, false);
					tileSeperate.Transformation.Matrix = new Matrix4(parentCrease.GetGlobalMatrix());

					tileSeperate.ConstructSolidGeometry();
				}
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
			}
		}

        public static void CreateAndInsertOnRoof(ToolMulti3D theTool, BaseRoofSurface surface, RoofTileSeperateProperties properties)
        {
            // doEnable records whether the views were disabled, so the finally block re-enables
            // them only then, including after the early return below and after exceptions.
            bool doEnable = false;
            Document doc = theTool.Document;
            try
            {
                BFoil redo = theTool.FoilRef;
                string undoText = theTool.UndoTextRef;

                // set layer properties for automatic 
                RoofTileSeperateProperties prps = properties.Clone() as RoofTileSeperateProperties;
                prps.InitLayerDistances(surface);

                BaseRoofTileSeperate tileSeperate = new BaseRoofTileSeperate(doc, surface, prps);
                if (tileSeperate != null)
                {
                    if (System.Windows.Forms.DialogResult.OK == tileSeperate.ShowDialog(Application.MDIParent as System.Windows.Forms.IWin32Window))
                    {
                        // 3D and perspective views are disabled while the whole roof is rebuilt.
                        doEnable = doc.DisableAllViewMans(ViewManEnableToggleFlags.ViewMan3D | ViewManEnableToggleFlags.ViewManPersp);

						BaseRoofShape parentShape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
						if (parentShape == null)
						{
							return;
						}
						// The undo entry holds the whole roof shape, recorded before its tree is
						// taken out of the document.
						doc.DocUndoManager.OpenEntry(UndoManager.UndoType.AddRemove, undoText);
						doc.DocUndoManager.AddElement(parentShape);
						doc.DocUndoManager.CloseEntry();
						parentShape.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
						// Every surface of the shape goes through the same helper, so a crease
						// whose separation already exists has it updated instead of getting a
						// second one; the tree is then put back with the tool's foil.
						BaseObjectCollList surfaces = parentShape.FindChildren(typeof(BaseRoofSurface), true);
						foreach (IBaseObject surfacex in surfaces)
						{
							BaseRoofSurface targetSurface = (BaseRoofSurface)surfacex;
							Tool_CreateTileSeperateOnSurface(theTool, targetSurface, tileSeperate.TileProperties);
						}

						parentShape.InsertTreeToDocument(TreeArgs.defaultTreeArgs, redo, true);
                    }
                    else //Cancel:
                    {
                        tileSeperate.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }
            finally
            {
                if (doc !=null )
                {
					if (doEnable)
					{
	                    doc.EnableAllViewMans(true);
					}
                }
            }
        }

        
		public override bool IsMutableBy(Modifications modification)
		{
			// Only parameter changes are accepted; every other modification is refused.
			if (FlagSet.AnyFlagsSet(modification, Modifications.ChangeParameters))
			{
				return true;
			}
			return false;
		}
	}
}
