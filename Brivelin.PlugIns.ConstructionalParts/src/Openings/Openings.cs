/*
 * Provides a properties page and two wall-insertion helpers for openings. CutOutRepTopViewPage
 * fills three preview controls from the CutOutRepresentationProperties given as page data, and
 * passes their change events on to the page base. CutOutTool keeps a template BaseCutOut as its
 * cursoring object and shows it as the cursor while over a wall. On a click, it inserts a clone of
 * that template into the document as a child of the insertion wall. DoorCursor places a grouped
 * door visualization in 3D views, scaling the door and frame children by the door properties
 * relative to the model size.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Infragistics.Win.UltraWinEditors;
using Brivelin.PlugIns.ConstructionalParts.Openings;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class CutOutRepTopViewPage : CyUserDialogPage
	{
		private FillPropertiesPreview prvTopViewFillProps;

		private System.Windows.Forms.Label lblTopViewFillProps;

		private LinePropertiesPreview prvTopViewLineProps;

		private System.Windows.Forms.Label lblTopViewLineProps;

		private LinePropertiesPreview prvEdgeLineProps;

		private System.Windows.Forms.Label lblEdgeLineProps;

		private System.ComponentModel.IContainer components;

		public CutOutRepTopViewPage()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Data may be any object; if it is not cut-out representation data, the previews keep
			// their current contents, and the base initialisation still runs.
			CutOutRepresentationProperties cutOutRepresentationProperties = base.Data as CutOutRepresentationProperties;

			if (cutOutRepresentationProperties != null)
			{
				// The previews are filled before the base call, so the base step sees them already
				// set.
				prvTopViewLineProps.LineProperties = cutOutRepresentationProperties.TopViewLineProps;
				prvTopViewFillProps.FillProperties = cutOutRepresentationProperties.TopViewFillProps;
				prvEdgeLineProps.LineProperties = cutOutRepresentationProperties.InnerEdgeLineProps;
			}

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against re-entry: a nested call made while an update is running reports
			// Unchanged.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.Unchanged;
			}

			CutOutRepresentationProperties cutOutRepresentationProperties = base.Data as CutOutRepresentationProperties;

			if (cutOutRepresentationProperties == null)
			{
				return UpdateDialogDataResult.Invalid;
			}

			updatingDialogData = true;
			// Nothing is read back from the previews here. The result depends only on the flag:
			// Changed when updateDialogData is true, otherwise NotTested.
			UpdateDialogDataResult result = updateDialogData ? UpdateDialogDataResult.Changed : UpdateDialogDataResult.NotTested;

			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Shared PropertiesChanged handler for all three previews, wired up in
		/// InitializeComponent.
		/// </summary>
		private void NonVisualParamChanged(object o, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(o, e);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(CutOutRepTopViewPage));

			prvEdgeLineProps = new LinePropertiesPreview();
			lblEdgeLineProps = new System.Windows.Forms.Label();
			prvTopViewFillProps = new FillPropertiesPreview();
			lblTopViewFillProps = new System.Windows.Forms.Label();
			prvTopViewLineProps = new LinePropertiesPreview();
			lblTopViewLineProps = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			SuspendLayout();
			prvEdgeLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			componentResourceManager.ApplyResources(prvEdgeLineProps, "prvEdgeLineProps");
			prvEdgeLineProps.Name = "prvEdgeLineProps";
			prvEdgeLineProps.PropertiesChanged += new PropertiesChangedEventHandler(NonVisualParamChanged);
			componentResourceManager.ApplyResources(lblEdgeLineProps, "lblEdgeLineProps");
			lblEdgeLineProps.Name = "lblEdgeLineProps";
			prvTopViewFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
			prvTopViewFillProps.FillProperties = null;
			componentResourceManager.ApplyResources(prvTopViewFillProps, "prvTopViewFillProps");
			prvTopViewFillProps.Name = "prvTopViewFillProps";
			prvTopViewFillProps.PropertiesChanged += new PropertiesChangedEventHandler(NonVisualParamChanged);
			componentResourceManager.ApplyResources(lblTopViewFillProps, "lblTopViewFillProps");
			lblTopViewFillProps.Name = "lblTopViewFillProps";
			prvTopViewLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			componentResourceManager.ApplyResources(prvTopViewLineProps, "prvTopViewLineProps");
			prvTopViewLineProps.Name = "prvTopViewLineProps";
			prvTopViewLineProps.PropertiesChanged += new PropertiesChangedEventHandler(NonVisualParamChanged);
			componentResourceManager.ApplyResources(lblTopViewLineProps, "lblTopViewLineProps");
			lblTopViewLineProps.Name = "lblTopViewLineProps";
			Controls.Add(lblTopViewLineProps);
			Controls.Add(prvTopViewLineProps);
			Controls.Add(lblTopViewFillProps);
			Controls.Add(prvTopViewFillProps);
			Controls.Add(prvEdgeLineProps);
			Controls.Add(lblEdgeLineProps);
			Name = "CutOutRepTopViewPage";
			componentResourceManager.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class CutOutTool : WallElementTool
	{
		/// <summary>
		/// Reads and writes go through to the template cut-out. If the cursoring object is not a
		/// BaseCutOut, get falls back to the base value and set does nothing.
		/// </summary>
		public override double ElementWidth
		{
			get
			{
				BaseCutOut baseCutOut = cursoringObject as BaseCutOut;

				if (baseCutOut != null)
				{
					return baseCutOut.Width;
				}

				return base.ElementWidth;
			}
			set
			{
				BaseCutOut baseCutOut = cursoringObject as BaseCutOut;

				if (baseCutOut != null)
				{
					baseCutOut.Width = value;
				}
			}
		}

		public CutOutTool(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// Makes sure the BaseCutOut properties list at index 0 has at least one entry before
			// the template is built from it.
			BasePropertiesCollList baseProps = Application.BaseProps.FindBasePropertiesList(typeof(BaseCutOut), 0);

			if (baseProps.Count == 0)
			{
				baseProps.Add(new BaseCutOutProperties());
			}

			BaseCutOut baseCutOut = new BaseCutOut(doc, null, null, Vector3.zeroVector, baseProps, true);

			cursoringObject = baseCutOut;
			UpdateToggleOffsets();
			CutOutCursor cutOutCursor = new CutOutCursor(this);

			// The 3D cursor is a group node holding the opening solid and, when present, the arrow
			// object.
			cutOutCursor.Cursor3D = SceneManager.CreateGroupNode();
			cutOutCursor.Cursor3D.AddChild(baseCutOut.OpeningSolid.VisualizationObject(null));

			if (arrowObject != null)
			{
				cutOutCursor.Cursor3D.AddChild(arrowObject);
			}

			this.cursor = cutOutCursor;
		}

		/// <summary>
		/// Returns the z of the opening centre: working-plane z plus half the height, plus Level
		/// unless AutoHeight is set. Example: plane z 0, Level 1.0, Height 2.0 gives 2.0, or 1.0
		/// with AutoHeight.
		/// </summary>
		public override double GetInsertionLevel()
		{
			BaseCutOut baseCutOut = cursoringObject as BaseCutOut;

			if (baseCutOut != null)
			{
				if (baseCutOut.CutOutProps.AutoHeight)
				{
					return foil.WorkingPlane.PlanePoint.z + 0.5 * baseCutOut.Height;
				}
				else
				{
					return foil.WorkingPlane.PlanePoint.z + baseCutOut.Level + 0.5 * baseCutOut.Height;
				}
			}

			return base.GetInsertionLevel();
		}

		protected override void UpdateCursor()
		{
			CutOutCursor cutOutCursor = cursor as CutOutCursor;

			if (cutOutCursor == null)
			{
				return;
			}

			// With no wall or an invalid position, the lines are cleared and a plane cursor is
			// shown instead of the window outline.
			if (InsertionWall == null || !ValidPosition)
			{
				cutOutCursor.Lines3DClear();
				cutOutCursor.TypeOfCursor = CursorStandard.CursorType.Planecursor;

				return;
			}

			BaseCutOut baseCutOut = cursoringObject as BaseCutOut;

			if (baseCutOut == null)
			{
				return;
			}

			// The opening outlines and arrow edges are rotated about the Z axis through the origin
			// by RefNormalRotationZ, then replace the cursor's lines.
			Poly3ExList polys3Dr = baseCutOut.GetOpeningPolys();

			if (arrowEdges != null)
			{
				polys3Dr.AddRange(arrowEdges.Copy());
			}

			if (polys3Dr != null)
			{
				polys3Dr.Rotate(Vector3.zeroVector, Vector3.unitZ, baseCutOut.RefNormalRotationZ);
			}

			cutOutCursor.TypeOfCursor = CursorStandard.CursorType.Windowcursor;
			cutOutCursor.Lines3DClear();

			if (polys3Dr != null)
			{
				cutOutCursor.Lines3DAddPolys(polys3Dr);
			}
		}

		protected override void UpdateCursor3D()
		{
			BaseOpening baseOpening = cursoringObject as BaseOpening;

			if (baseOpening == null)
			{
				return;
			}

			// The group node is rebuilt on each call. The solid is turned by minus
			// RefNormalRotationZ only while its visualization is taken, then turned back, so the
			// stored solid ends in its previous pose.
			cursor.Cursor3D = SceneManager.CreateGroupNode();
			baseOpening.OpeningSolid.Rotate(0, 0, -baseOpening.RefNormalRotationZ);
			cursor.Cursor3D.AddChild(baseOpening.OpeningSolid.VisualizationObject(null));
			baseOpening.OpeningSolid.Rotate(0, 0, baseOpening.RefNormalRotationZ);

			if (arrowObject != null)
			{
				cursor.Cursor3D.AddChild(arrowObject);
			}
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// After the base step, nothing is inserted unless there is a wall and a valid
			// position; this case still returns OK.
			if (InsertionWall == null || !ValidPosition)
			{
				return Tool.Result.OK;
			}

			// View managers are disabled for the edit and re-enabled in finally only when this
			// call disabled them.
			bool viewManSetToggled = document.DisableAllViewMans(ViewManEnableToggleFlags.ViewMans);
			bool wallRemoved = false;

			try
			{
				// A clone is inserted, so the template stays as the cursoring object for the next
				// click.
				BaseCutOut baseCutOut = cursoringObject.Clone() as BaseCutOut;

				if (baseCutOut == null)
				{
					return Tool.Result.Cancel;
				}

				baseCutOut.SetInsertionParent(null);
				// The wall leaves the view manager before it changes and returns afterwards.
				// wallRemoved lets the catch put it back if a later step throws.
				document.ViewManRemove(InsertionWall, false);
				wallRemoved = true;
				// The transformation is rebuilt from scratch: rotated about Z first, then moved to
				// the current point plus the toggle offset.
				baseCutOut.Transformation.Reset();
				baseCutOut.Transformation.RotateZ(baseCutOut.RefNormalRotationZ);
				baseCutOut.Transformation.Move(currentPoint + ToggleOffset);
				document.Insert(baseCutOut, foil, undoText);
				InsertionWall.AddChildElement(baseCutOut, false);
				document.ViewManInsert(InsertionWall, false);
			}
			catch (System.Exception e)
			{
				Logging.Log(this, e);

				if (wallRemoved)
				{
					document.ViewManInsert(InsertionWall, false);
				}

				return Tool.Result.Cancel;
			}
			finally
			{
				if (viewManSetToggled)
				{
					document.EnableAllViewMans(true);
				}
			}

			return Tool.Result.OK;
		}
	}
}

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class DoorCursor : CursorStandard
	{
		public DoorCursor(Tool tool)
			: base(tool, CursorType.Planecursor)
		{
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (visuObject == null)
			{
				return;
			}

			ISceneNode doorObject = null;
			ISceneNode doorFrameObject = null;
			ISceneNode arrowObjectGroup = null;

			// Child 0 is the door. Child 1 is taken as the frame only when there are at least
			// three children. The last child is the arrow group when there are at least two, so
			// with exactly two children, child 1 is the arrow, not a frame.
			if (visuObject.ChildCount > 0)
			{
				doorObject = visuObject.GetChild(0);
			}

			if (visuObject.ChildCount > 2)
			{
				doorFrameObject = visuObject.GetChild(1);
			}

			if (visuObject.ChildCount > 1)
			{
				arrowObjectGroup = visuObject.GetChild(visuObject.ChildCount - 1);
			}

			WallElementTool wallElementTool = tool as WallElementTool;
			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			BaseDoor baseDoor = null;
			BaseDoorProperties baseDoorProps = null;

			if (wallElementTool != null && wallElementTool.CursoringObject != null)
			{
				baseDoor = wallElementTool.CursoringObject as BaseDoor;

				if (baseDoor != null)
				{
					baseDoorProps = baseDoor.DoorProps;
				}
			}

			double finalWidth;
			double finalHeight;
			double doorSillHgt;

			// Draws only into 3D view maps, and only for a WallElementTool that has an insertion
			// wall; otherwise nothing is added.
			if (viewMap3D != null && wallElementTool != null && wallElementTool.InsertionWall != null)
			{
				// Every transform is reset on each draw, so scales and moves from earlier calls do
				// not build up.
				visuObject.TransformControl.Reset();

				if (doorObject != null)
				{
					doorObject.TransformControl.Reset();
				}

				if (doorFrameObject != null)
				{
					doorFrameObject.TransformControl.Reset();
				}

				if (arrowObjectGroup != null)
				{
					arrowObjectGroup.TransformControl.Reset();
				}

				// The door is scaled in x and z by its final dimensions over ObjectSize and lifted
				// by the sill height. For example, final width 0.9 over ObjectSize.x 1.0 gives an
				// x scale of 0.9. The frame uses the nominal Width and Height instead.
				if ((doorObject != null) && (baseDoorProps != null) && baseDoor.ObjectSize != null)
				{
					baseDoorProps.GetFinalObjectDimensions(out finalWidth, out finalHeight, out doorSillHgt);

					doorObject.TransformControl.ScaleBy(finalWidth / baseDoor.ObjectSize.x, 1, finalHeight / baseDoor.ObjectSize.z);
					doorObject.TransformControl.MoveBy(0, 0, doorSillHgt);
				}

				if ((doorFrameObject != null) && (baseDoorProps != null) && baseDoor.ObjectSize != null)
				{
					doorFrameObject.TransformControl.ScaleBy(baseDoorProps.Width / baseDoor.ObjectSize.x, 1, baseDoorProps.Height / baseDoor.ObjectSize.z);
				}

				if (baseDoor != null)
				{
					visuObject.TransformControl.RotateZ(baseDoor.RefNormalRotationZ);
				}

				// Rotation is applied before the move, so the group turns about its own origin and
				// then goes to the point plus ToggleOffset.
				visuObject.TransformControl.MoveTo(point + tool.ToggleOffset);

				viewMap3D.AddVisuObject(visuObject);
			}
		}
	}
}
