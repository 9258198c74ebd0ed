/*
 * Places a dormer whose insertion point is taken relative to another point. On activation it
 * pushes a NestToolPointRelativeTo onto the document's tool stack once. It feeds that tool's mouse
 * moves into roof section picking. When a point arrives, the point is converted into the picked
 * section's reference-edge frame and a dormer is built from the dormer, wall and layout
 * properties. The dormer is edited in a tree dialog and, if confirmed, inserted into the roof and
 * the document. Cancel and ESC results pop this tool off the stack.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using Brivelin.PrilaZo;
	using Brivelin.CyCore;
	using Brivelin.CyCore.Cursors;
	using Brivelin.CyCore.Tools;
	using Brivelin.CyCore.Tools.Relative;
	using Brivelin.CyCore.Collections;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Geo3D;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyAEC;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Elements.Roof;

	#region ToolDormerShapeRelative
	public class ToolDormerShapeRelative : ToolDormerShapeOnePoint
	{
		#region constructor
		public ToolDormerShapeRelative(
			Document doc,
			BFoil foil,
			string undoText,
			Brivelin.CyCore.Cursors.Cursor cursor,
			ExclusiveMode exclusiveMode,
			eDormerTypes dormerType) : base(
			doc, foil, undoText, null, exclusiveMode, dormerType)
		{
			// The base receives no cursor; a CursorDormer bound to this tool is assigned once base
			// construction is done.
			this.cursor = new Brivelin.CyAEC.Elements.Roof.CursorDormer(this);
		}
		#endregion

		#region private
		/// <summary>
		/// Set on Cancel/ESC and by TransferPoint; OnActivate reads it to choose between pushing
		/// the nested tool and popping this one.
		/// </summary>
		private bool doCancel;
		/// <summary>
		/// Cleared after the first push, so the nested relative-point tool is pushed at most once
		/// per tool instance.
		/// </summary>
		private bool bInheritFirstTool = true;
		#endregion

		#region OnDataReceived
		public override void OnDataReceived(Tool.Result result)
		{
			doCancel = false;
			// Cancel and ESC are not passed to the base; only the flag is recorded.
			if (result == Tool.Result.eCancel || result == Tool.Result.eESC)
			{
				doCancel = true;
				return;
			}
			base.OnDataReceived(result);
		}
		#endregion

		#region OnActivate
		public override void OnActivate()
		{
			base.OnActivate();
			if (!doCancel)
			{
				Tool firstTool = base.Document.ToolStack.Peek();
				// The nested tool is pushed only when the top of the stack is not already a
				// NestToolPointRelativeTo.
				if (firstTool.GetType() != typeof(NestToolPointRelativeTo) && bInheritFirstTool)
				{
					NestToolPointRelativeTo rttool = new NestToolPointRelativeTo(
						this, base.Document, this.Foil, "Punkt relativ zu", null);
					rttool.RelativeToolMouseMove += new EventHandler(OnRelativeToolMouseMove);
					rttool.AllowToggle = false;
					base.Document.ToolStack.Push(rttool, true);
					bInheritFirstTool = false;
				}
			}
			else
			{
				// Views are redrawn before this tool is popped with ESC.
				base.Document.UpdateAllViews(ViewUpdateReason.eAllRedrawn, currentViewMap);
				base.Document.ToolStack.Pop(Tool.Result.eESC);
			}
		}
		#endregion

		#region OnRelativeToolMouseMove
		private void OnRelativeToolMouseMove(object sender, EventArgs e)
		{
			{
				IViewMapGeo viewMap = sender as IViewMapGeo;
				MouseEventArgs me = e as MouseEventArgs;
				Point point = new Point();
				// In 2D views the device point comes from currentPoint via WCtoDC; otherwise the
				// mouse position is used, and the point stays at (0,0) when neither applies.
				if (viewMap is ViewMap2D)
				{
					point = viewMap.WCtoDC(currentPoint);
				}
				else if (me != null)
				{
					point = new Point(me.X, me.Y);
				}
				#region clear roof section highlights
				IViewMapGeo viewMapGeo;
				// Old cursor visuals are cleared in every view before the section under the
				// pointer is picked again.
				foreach (IView view in document.Views)
				{
					viewMapGeo = view.ViewMap as IViewMapGeo;
					this.cursor.Clear3D(viewMapGeo);
				}
				this.UpdateAllViews(ViewUpdateReason.eNone);
				#endregion
				{
					Vector3 hitpoint = null;
					// mCurrentSection is the section TransferPoint later builds the dormer on.
					this.mCurrentSection = this.PickRoofSection(viewMap, point, ref hitpoint);
					this.OnMouseMove(sender, e as MouseEventArgs, viewMap);
				}
			}
		}
		#endregion

		#region TransferPoint
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// With doCancel set, the OnActivate call below redraws and pops this tool with ESC,
			// while the dormer is still built here.
			this.doCancel = true;

			this.OnActivate();

			try
			{
				Line3 refRefEdge = this.mCurrentSection.ReferenceEdge;
				Vector3 referenceEdgeV = refRefEdge.p2 - refRefEdge.p1;
				// Combines a translation that moves the edge start p1 to the origin with a Z
				// rotation by the edge's XY angle; an edge from (2,0,0) to (2,5,0) gives
				// Atan2(5,0), a quarter turn. The point's z is replaced by 0.
				Matrix34 referenceTransform = Matrix34.Translation(-refRefEdge.p1.x, -refRefEdge.p1.y, -refRefEdge.p1.z) * Matrix34.RotationZ(Util.Atan2(referenceEdgeV.y, referenceEdgeV.x));
				Vector2 localDormerPosition = referenceTransform.MultPointUV(point.x, point.y, 0);
				this.DormerProps.ParentSection = this.mCurrentSection;
				this.DormerProps.LocalPosition = localDormerPosition;

				// The dormer properties come first, followed by the wall and layout properties.
				BasePropertiesCollList basePropColl = new BasePropertiesCollList();
				basePropColl.Add(this.DormerProps);

				basePropColl.AddRange(this.WallProps);
				basePropColl.AddRange(this.LayoutProps);

				BaseDormer dormer = this.NewDormer(localDormerPosition, this.mCurrentSection, basePropColl, false);

				if (dormer != null)
				{
					Form parentForm = this.CurrentViewMap.View as Form;
					CyTreeDialog dlg = new CyTreeDialog(DialogCreateFlags.eSizable | DialogCreateFlags.eUseStoredSize);
					// Only a confirmed dialog inserts the dormer; a cancelled one disposes it, yet
					// both paths return eOk.
					if (DialogResult.OK == dlg.ShowDialog(parentForm, dormer))
					{
						// View managers and clipping are restored in the finally block only if
						// they were on before, while UpdateClipping always runs, including on the
						// early eNone return.
						bool wasEnabled = document.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags);
						bool hadClipping = AECManager.DisableClipping();
						try
						{
							AECElement dormerSection = dormer.GetSectionElement(this.mCurrentSection);
							if (dormerSection != null)
							{
								// if the dormer was made relative to an element, detach it from that parent,
								// otherwise it gets added twice
								AECElement currentParent = dormer.Parent as AECElement;
								if (currentParent != null)
								{
									if (!ReferenceEquals(dormerSection, dormer.Parent))
										currentParent.RemoveChildElement(dormer, false);
								}

								// The dormer is first inserted into the roof section element and
								// then added to the document on the tool's foil with its undo
								// text.
								dormer.InsertIntoRoof(dormerSection);
								this.Document.Insert(dormer, this.Foil, this.UndoText);
								this.CreateSufaceBuffer();
							}
							else
							{
								dormer.Dispose();
								return Tool.Result.eNone;
							}
						}
						finally
						{
							if (hadClipping)
								AECManager.EnableClipping();
							AECManager.UpdateClipping(document);
							if (wasEnabled)
								document.EnableAllViewMans(true);
						}
					}
					else
					{
						dormer.Dispose();
					}
					return Tool.Result.eOk;
				}
				else
				{
					return Tool.Result.eNone;
				}
			}
			catch (Exception exc)
			{
				// Any exception is logged and ends the tool with eCancel.
				Logging.Log(this, exc);
				return Tool.Result.eCancel;
			}

		}
		#endregion
	}
	#endregion ToolDormerShapeRelative
}
