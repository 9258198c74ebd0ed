/*
 * Implements a two-click tool that places a dormer on a roof section, working in a plan frame tied
 * to the section's reference edge. The first click picks the section and fixes the start position,
 * and the second click sets the width from the x distance between the two clicks. Mouse moves
 * rebuild a preview cursor for whichever step mClickCount is on, writing the width into the same
 * DormerProps the final dormer uses. OnMouseDown stores the screen point and view map that
 * TransferPoint needs to pick the section on the first click. On the second click the dormer is
 * shown in a dialog, then inserted into the roof on OK or disposed on cancel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
 
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof;

#pragma warning disable 1591
namespace Brivelin.PlugIns.RoofConstruction
{
	public class DormerToolOnePoint : Brivelin.CyAEC.Elements.Roof.DormerToolBase
	{
		#region Fields
		/// <summary>
		/// World point hit on the roof section, filled by PickRoofSection through ref; it is the
		/// cursor anchor while waiting for the first click.
		/// </summary>
		private Vector3 point1 = new Vector3();
		/// <summary>
		/// 1 while waiting for the start point, 2 once a section was picked; only TransferPoint
		/// raises it, and only on a successful pick.
		/// </summary>
		private int mClickCount = 1;
		private BasePropertiesCollList properties;

		private Vector3 m_EndPt;
		/// <summary>
		/// Plan positions in the section's local frame: m_Pos0 is the second click and m_Pos1 the
		/// first.
		/// </summary>
		private Vector2 m_Pos0;
		private Vector2 m_Pos1;
		/// <summary>
		/// Set by OnMouseDown for left clicks and read by TransferPoint, which re-picks the section
		/// at this screen point.
		/// </summary>
		private IViewMapGeo m_ViewMap;
		private Point m_RefPoint;
		#endregion

		#region Construction
		public DormerToolOnePoint(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, eDormerTypes dtyp)
			: base(doc, foil, undoText, cursor, exclusiveMode, dtyp)
		{
			// Must run before the list is built, because the fallback below adds the dormerProps
			// that this call fills.
			OnInitProperties();
			properties = new BasePropertiesCollList();
			// Type-specific properties come from that list, or from the defaults set up in
			// OnInitProperties when it is missing; wall and layout
			// properties are then added as clones so the tool never edits the shared defaults.
			BasePropertiesCollList pc = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseDormerShape), (int)dtyp);
			if (pc == null)
			{
				pc = new BasePropertiesCollList();
				pc.Add(dormerProps);
			}
			foreach (BaseProperties props in pc)
			{
				properties.Add(props.Clone() as BaseProperties);
			}
			foreach (BaseProperties props in base.WallProps)
			{
				properties.Add(props.Clone() as BaseProperties);
			}
			foreach (BaseProperties props in base.LayoutProps)
			{
				properties.Add(props.Clone() as BaseProperties);
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Preview step: on click 1 it re-picks the section under the cursor; on click 2 it sizes
		/// the dormer from the start point to the snapped point. Example: m_Pos1.x = 2.0 and
		/// pickPos.x = 0.5 give lenth = -1.5, so the width is 1.5 and the cursor starts at local
		/// (0.5, m_Pos1.y).
		/// </summary>
		private void OnDormerMove(IViewMapGeo viewMap, Point dc)
		{
			try
			{
				// Cleared first so that a move which hits no section leaves no stale preview.
				CursorFaces = null;
				switch (mClickCount)
				{
					case 1:
						{
							mCurrentSection = PickRoofSection(viewMap, dc, ref point1);
							if (mCurrentSection != null)
							{
								Trace.WriteLine("DormerToolOnePoint.OnMouseDown: " + point1);								
								CursorFaces = CreateTheCursor(mCurrentSection, point1);
							}
						} 
						break;

					case 2:
						{
							if (mCurrentSection != null)
							{
								Vector2 pickPos = GetPlanPos(CurrentPoint);
								Vector3 pt0 = point1;
								m_EndPt = CurrentPoint;
								double lenth = pickPos.x - m_Pos1.x;
								if (lenth < 0.0)
								{
									pt0 = ApplyLocalMatrix(new Vector3(pickPos.x, m_Pos1.y, 0.0));
								}
								// Writes into the tool's own properties, so the last previewed
								// width stays until the second click overwrites it.
								DormerProps.Width = Math.Abs(lenth);
								Trace.WriteLine("DormerToolOnePoint.OnMouseDown: " + pt0);

								CursorFaces = CreateTheCursor(mCurrentSection, pt0);
							}
						} 
						break;
				}
				
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
			}
		}
		#endregion

		#region Overrides
		public override Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			try
			{
				base.OnMouseMove(sender, e, viewMap);
				// Rebuild the preview only when the snapped point changed, which avoids redrawing
				// on every mouse event.
				if (currentPoint != lastCurrentPoint)
				{
					Point dc = new Point(e.X, e.Y);
					// In 2D views, pick at the projection of the snapped point rather than at the
					// raw mouse pixel, so the preview follows snapping.
					if (viewMap is ViewMap2D)
					{
						dc = viewMap.WCtoDC(currentPoint);
					}
					OnDormerMove(viewMap, dc);
					Brivelin.CyAEC.Elements.Roof.CursorDormer visu = cursor as CursorDormer;
					if (visu != null)
					{
						// Clear the old cursor image, rebuild it, then damage the views so that
						// the new one is drawn.
						UpdateAllViews(ViewUpdateReason.Clear);
						visu.UpdateCursor();
						UpdateAllViews(ViewUpdateReason.Damage);
					}
				}
				return Tool.Result.Continue;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
				return Tool.Result.Continue;
			}
		}

		public override Tool.Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			try
			{
				// Other buttons leave the previously stored point and view map unchanged.
				if (e.Button == MouseButtons.Left)
				{
					m_RefPoint = new Point(e.X, e.Y);
					m_ViewMap = viewMap;
				}
				return base.OnMouseDown(sender, e, viewMap);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
				return Tool.Result.Continue;
			}
		}

		/// <summary>
		/// Click 1 with no section under the stored screen point leaves mClickCount at 1, so the
		/// click is ignored. Click 2 makes LocalPosition the left end and Width the absolute x
		/// distance. Returns Done once a dormer was built, whether it is then inserted or not, and
		/// Cancel on an exception.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			try
			{
				BaseDormer newDormer = null;
				
				switch (mClickCount)
				{
					case 1:
						{
							mCurrentSection = PickRoofSection(m_ViewMap, m_RefPoint, ref point1);
							if (mCurrentSection != null)
							{   
								// Runs after mCurrentSection is set, because GetPlanPos measures
								// in that section's frame.
								Vector2 pos = GetPlanPos(point);
							
								DormerProps.ParentSection = mCurrentSection;
								DormerProps.LocalPosition = pos;

								m_EndPt = point;
								m_Pos1 = pos; 
								
								mClickCount++;	
							}
						} 
						
						break;

					case 2:
					{
						m_EndPt = point;
						m_Pos0 = GetPlanPos(point);

						double lenth = m_Pos0.x - m_Pos1.x;
						// When the end lies left of the start, the whole second-click plan
						// position, including its y, becomes LocalPosition.
						if (lenth < 0.0)
						{
							DormerProps.LocalPosition = m_Pos0;
						}
						DormerProps.Width = Math.Abs(lenth);
						
						BasePropertiesCollList pc = Properties;
						// false builds a real dormer rather than a preview one.
						newDormer = NewDormer(DormerProps.LocalPosition, mCurrentSection, pc, false) as BaseDormer;
					}
					break;
				}		
				if (newDormer != null)
				{
					System.Windows.Forms.Form parent = CurrentViewMap.View as System.Windows.Forms.Form;
					CyTreeDialog dialog = new CyTreeDialog(DialogCreateFlags.OKButton | DialogCreateFlags.CancelButton);
					if (DialogResult.OK == dialog.ShowDialog(parent, newDormer))
					{
						// Views and clipping are switched off during the insert; the finally block
						// turns them back on only if they were on before, even when the insert
						// throws.
						bool enabled = document.DisableAllViewMans(ViewManEnableToggleFlags.Cursor);
						bool clippingEnabled = AECManager.DisableClipping();
						try
						{
							AECElement sectElm = newDormer.GetSectionElement(mCurrentSection);
							if (sectElm != null)
							{
								AECElement oldParent = newDormer.Parent as AECElement;
								// Detach from any other parent first, so that InsertIntoRoof
								// leaves the dormer with a single parent.
								if (oldParent != null && !object.ReferenceEquals(sectElm, oldParent))
								{
									oldParent.RemoveChildElement(newDormer, false);
								}
								newDormer.InsertIntoRoof(sectElm);
								Document.Insert(newDormer, foil, undoText);
								// Refreshes the surfaces used for picking now that the roof has
								// changed.
								CreateSufaceBuffer();
							}
							else
							{
								// A dormer with no section element is not inserted; the tool still
								// ends with Done.
								newDormer.Dispose();
							}
						}
						finally
						{
							if (clippingEnabled)
							{
								AECManager.EnableClipping();
							}
							AECManager.UpdateClipping(document);

							if (enabled)
							{
								document.EnableAllViewMans(true);
							}
						}
					}
					else
					{
						newDormer.Dispose();
					}
					return Tool.Result.Done;
				}
				return Tool.Result.Continue;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
				return Tool.Result.Cancel;
			}
		}

		/// <summary>
		/// Inverse of GetPlanPos: maps a local plan point (z set to 0) back to world coordinates;
		/// returns the origin when no section is picked or an error occurs.
		/// </summary>
		private Vector3 ApplyLocalMatrix(Vector3 pt)
		{
			try
			{
				if (mCurrentSection == null)
				{
					return new Vector3();
				}
				// Make a local cordinate system.
				Line3 refEdge = mCurrentSection.ReferenceEdge;
				Vector3 xVct = refEdge.p2 - refEdge.p1;

				Matrix34 trans = Matrix34.Translation(-refEdge.p1.x, -refEdge.p1.y, -refEdge.p1.z);
				Matrix34 rot = Matrix34.RotationZ(Util.Atan2(xVct.y, xVct.x));
				Matrix34 m0 = trans * rot;
				Matrix34 m1 = Matrix34.Invert(m0);
				return m1.MultPoint(pt.x, pt.y, 0.0);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
				return new Vector3();
			}
		}

		/// <summary>
		/// Local frame: origin at the reference edge's p1, x axis along p1→p2 in plan, and the
		/// point's z is ignored. Example: with p1 = (10,0,0) and the edge along world x, world
		/// (13,4,7) gives (3,4). Returns (0,0) when no section is picked.
		/// </summary>
		private Vector2 GetPlanPos(Vector3 pt)
		{
			try
			{
				if (mCurrentSection == null)
				{
					return new Vector2();
				}
				// Make a local cordinate system.
				Line3 refEdge = mCurrentSection.ReferenceEdge;
				Vector3 xVct = refEdge.p2 - refEdge.p1;
				
				Matrix34 trans = Matrix34.Translation(-refEdge.p1.x, -refEdge.p1.y, -refEdge.p1.z);
				Matrix34 rot = Matrix34.RotationZ(Util.Atan2(xVct.y, xVct.x));
				Matrix34 m0 = trans * rot;
				return m0.MultPointUV(pt.x, pt.y, 0.0);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
				return new Vector2();
			}
		}
		#endregion

		#region Overrides

		protected override System.Type DormerObjectType
		{
			get { return typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape); }
		}

		protected override System.Type DormerPropertiesType
		{
			get { return typeof(FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties); }
		}
		
		public override BasePropertiesCollList Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Looked up in the cloned list on every call, so edits reach the tool's copy and not the
		/// shared defaults.
		/// </summary>
		public override DormerBaseProperties DormerProps
		{
			get { return properties.GetTypedObject(typeof(DormerShapeProperties)) as DormerBaseProperties; }
		}

		/// <summary>
		/// Appends the resource text for the current step to the undo text.
		/// </summary>
		public override void SetStatusbarText()
		{
			try
			{
				string text = undoText;
				switch (mClickCount)
				{
					case 1:
						{
							text += " : " + ResourceHelper.GetString("strDormerToolPoint1"); 							
						} 
						break;

					case 2:
						{
							text += " : " + ResourceHelper.GetString("strDormerToolPoint2");

						}
						break;
				}
				Brivelin.CyCore.Application.StatusbarText = text;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
			}
		}

		/// <summary>
		/// Sets IsCursoring on each DormerShapeProperties in the list before building, so the same
		/// list serves both previews and the final dormer.
		/// </summary>
		protected override BaseDormer NewDormer(Vector2 refPoint, RoofSection pickedSection, BasePropertiesCollList propsList, bool cursorring)
		{
			foreach (BaseProperties props in propsList)
			{
				DormerShapeProperties dp = props as DormerShapeProperties;
				if (dp != null)
				{					
					dp.IsCursoring = cursorring;
				}
			}
			return new FenviVan.MelvaTix.Elements.Roof.BaseDormerShape(document, pickedSection, cursorring, propsList);
		}

		/// <summary>
		/// Rebuilds the pick list from the foil's roof surfaces that have a RoofSurface and no
		/// BaseDormerShape parent, which keeps dormer faces out of picking. If foil is not a
		/// BGroup, the error is logged and the list stays empty.
		/// </summary>
		protected override void CreateSufaceBuffer()
		{
			try
			{
				mSurfaces = new List<AECRoofSurface>();
				Type parentType = typeof(BaseDormerShape);
				foreach (IBaseObject item in (foil as BGroup).BaseObjectList)
				{
					BaseObject bo = item as BaseObject;
					BaseRoofSurface surface = bo as BaseRoofSurface;
					if (surface != null)
					{
						object parent = surface.FindParent(parentType);
						if (parent == null)
						{
							if (surface.RoofSurface != null)
							{
								mSurfaces.Add(surface);
							}
						}
					}
				}				
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace);
			}
		}
		/// <summary>
		/// Uses the shared defaults for this dormer type; when there are none, it builds new
		/// properties read from the Defaults config category, then makes sure at least the default
		/// materials exist.
		/// </summary>
		protected void OnInitProperties()
		{
			dormerProps = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape), (int)mType, typeof(FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties)) as FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties;
			if (dormerProps == null)
			{
				dormerProps = new FenviVan.MelvaTix.Elements.Roof.DormerShapeProperties(mType);
				CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
				args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Defaults, dormerProps)];
				(dormerProps as RoofStyleBaseProperties).ReadDefaults(args);
			}
			if (dormerProps.Materials.Count == 0)
			{
				dormerProps.CreateDefaultMaterials();
			}
		}

		protected override AECRoofSurface PickRoofSurface(Ray viewRay, ref Vector3 outInterPt)
		{
			base.PickRoofSurface(viewRay, ref outInterPt);
			// The returned surface is the one found among mSurfaces.
			return BaseRoofShape.PickRoofSurface(DormerToolBase.mSurfaces, viewRay, ref outInterPt);
		}
		#endregion
	}
}
#pragma warning restore 1591
