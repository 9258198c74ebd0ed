/*
 * Draws a 2D preview of a roof wind zone in an embedded view. The view is created on Load,
 * SetDrawManager stores the zone element and its properties, and CreateDrawing rebuilds the view
 * from them. It draws a dashed parallelogram on the first three points of the zone's local
 * coordinate system, solid outlines of the supporting roof surfaces or flat roof, a copy of the
 * zone element and dimension lines. Calls made before Load or before SetDrawManager draw nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.DortaRo.V2D;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.FlatRoof;

namespace FenviVan.MelvaTix.DortaRo.RoofWindZone
{
	public class WindZonePreviewCrtl : System.Windows.Forms.UserControl
	{
		private View2DPreviewCrtl m_2DView = null;
		private RoofWindZoneElement m_RoofWindZoneElement = null;
		private RoofWindZoneProperties m_RoofWindZoneProps = null;
		private System.ComponentModel.IContainer components;

		public WindZonePreviewCrtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Only keeps the references; nothing is drawn until CreateDrawing runs.
		/// </summary>
		public void SetDrawManager(RoofWindZoneElement elementRef, RoofWindZoneProperties propsRef)
		{
			m_RoofWindZoneElement = elementRef;
			m_RoofWindZoneProps   = propsRef;
		}

		public void CreateDrawing(bool zoomAll)
		{
			try
			{
				if(m_2DView == null || m_RoofWindZoneElement == null || m_RoofWindZoneProps == null) return;
				
				// Every object type is made visible first so nothing added below is filtered out.
				m_2DView.ViewMan.ViewVisibilities.SetAllTypesVisible();

				CreateObjectList();

				// zoomAll fits the view to the new content; otherwise the zoom is kept and the
				// control is only repainted.
				if(zoomAll)
				{
					m_2DView.ZoomAll();
				}
				else
					Refresh();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a closed arrow with its tip at the origin and its shaft along +x, then turns it
		/// to the direction from local point 0 to 1 and moves it to their midpoint. For dLength 8,
		/// dFormY is 3 and dFormY1 is 1.5, giving a head 6 wide and 3 deep and a shaft 3 wide
		/// ending at x = 8.
		/// </summary>
		private Poly2 CreateArrow(double dLength)
		{
			Poly2 resPoly2 = null;

			try
			{
				Vector3 start = new Vector3(m_RoofWindZoneProps.LocalCoordSys.Points[0]);
				Vector3 end   = new Vector3(m_RoofWindZoneProps.LocalCoordSys.Points[1]);

				start.z = end.z = 0;

				Vector3 middlePoint = (start + end) * 0.5;

				Poly2 newPoly = new Poly2();

				double dFormY = 0.375*dLength;
				double dFormY1 = 0.5*dFormY;

				newPoly.Points.Add(new Vector2(0, 0));
				newPoly.Points.Add(new Vector2(dFormY, dFormY));
				newPoly.Points.Add(new Vector2(dFormY, dFormY1));
				newPoly.Points.Add(new Vector2(dLength, dFormY1));
				newPoly.Points.Add(new Vector2(dLength, -dFormY1));
				newPoly.Points.Add(new Vector2(dFormY, -dFormY1));
				newPoly.Points.Add(new Vector2(dFormY, -dFormY));
				newPoly.Closed = true;

				//Richtung
				double dDistance = start.GetDistanceTo(end);

				// Coincident points give no direction, so an empty polygon is returned rather than
				// dividing by zero.
				if(dDistance < 0.0001)
				{
					resPoly2 = new Poly2();
					return resPoly2;
				}
					
				Vector3 unitNormal = (end-start)/dDistance;

				double dRotation = -Math.Atan2(unitNormal.y, unitNormal.x) - Math.PI / 2;

				Matrix4 mat   = Matrix4.RotationZ(Math.Cos(dRotation), Math.Sin(dRotation))*
								Matrix4.Translation(middlePoint.x, middlePoint.y, 0);
						
				newPoly.Transform(mat);

				resPoly2 = newPoly;
			}
			catch
			{
				resPoly2 = new Poly2();
			}

			return resPoly2;
		}

		/// <summary>
		/// Clears and refills the view. A BaseRoofShape or FlatRoofElement must sit above the zone
		/// element; with neither, the view stays empty. The measure lines run from local point 0 to
		/// 1 and from 1 to 2.
		/// </summary>
		private void CreateObjectList()
		{
			double		measureOff_1 = 15;
  
			View2DPreviewCrtl view2D = m_2DView;

			view2D.ClearObjectList();

			FlatRoofElement	flatRoof = null;
			BaseRoofShape	supportingShape = m_RoofWindZoneElement.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
			if (supportingShape == null) 
			{		
				flatRoof = m_RoofWindZoneElement.FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
				if (flatRoof == null) return;		
			}

			Line2	measureLine_1 = new Line2(	new Vector2(m_RoofWindZoneProps.LocalCoordSys.Points[0]),
												new Vector2(m_RoofWindZoneProps.LocalCoordSys.Points[1])	);

			Line2	measureLine_2 = new Line2(	new Vector2(m_RoofWindZoneProps.LocalCoordSys.Points[1]),
												new Vector2(m_RoofWindZoneProps.LocalCoordSys.Points[2])	);

			Vector2 meADir_1 = measureLine_1.p2 - measureLine_1.p1;
			double	meDist_1 = meADir_1.Length;

			Vector2 meADir_2 = measureLine_2.p2 - measureLine_2.p1;
			double	meDist_2 = meADir_2.Length;

			double	measureDist = Math.Max(meDist_1, meDist_2);
			
			// The offset grows with the longer side and has a floor of 1: sides 30 and 12 give 30
			// / 15 = 2, while sides 10 and 6 give 0.67, which is raised to 1.
			measureOff_1 = Math.Max(measureDist / 15, 1);

			Vector2 arrowPointDir = m_RoofWindZoneProps.LocalCoordSys.Points[2] - m_RoofWindZoneProps.LocalCoordSys.Points[1];

			Vector2		lo_1 = new Vector2(m_RoofWindZoneProps.LocalCoordSys.Points[0]);
			Vector2		lo_2 = new Vector2(m_RoofWindZoneProps.LocalCoordSys.Points[1]);
			Vector2		lo_3 = new Vector2(m_RoofWindZoneProps.LocalCoordSys.Points[2]);
			// Point 0 plus the 1-to-2 edge gives the fourth corner, so the dashed outline is a
			// parallelogram.
			Vector2		up_1 = lo_1 + arrowPointDir;

			Poly2 darawPoly = new Poly2();

			darawPoly.AddPoint(lo_1);
			darawPoly.AddPoint(lo_2);
			darawPoly.AddPoint(lo_3);
			darawPoly.AddPoint(up_1);
			darawPoly.Closed = true;

			Color lineColor = Color.Black;
			LineProperties lineProp = new LineProperties(LineStyle.ePicCad, 1, lineColor);
			FillProperties fillProp = new FillProperties(FillStyle.eNone, lineColor);

			lineProp.LineColor = lineColor;
			lineProp.PenStyle = PenStyle.eDash;
	
			view2D.AddPoly(darawPoly, 10, Filled2DType.Filled, lineProp, fillProp);

			// Bigger Brush
			lineProp = new LineProperties(LineStyle.ePicCad, 1, lineColor);
			fillProp = new FillProperties(FillStyle.eNone, lineColor);

			lineProp.LineColor = lineColor;
			lineProp.PenStyle = PenStyle.eSolid;
			// Width 4 is used only when the longest side exceeds 15, which is when the offset is
			// above its floor of 1.
			if(measureOff_1 > 1)
				lineProp.Width = 4;
			else
				lineProp.Width = 2;

			BaseObjectCollList supportList;
			if(flatRoof != null)
			{
				view2D.AddPoly( new Poly2(flatRoof.FlatRoofProps.OutsidePoly), 10,Filled2DType.Filled, lineProp, fillProp);
			}
			else
			{
				supportList = supportingShape.FindChildren(typeof(BaseRoofSurface), true);
		
				foreach(IBaseObject supportingElement in supportList)
				{
					BaseRoofSurface	supportingSurface = supportingElement as BaseRoofSurface;
			
					if(supportingSurface.RoofSurface == null) continue;

					view2D.AddPoly(	new Poly2(supportingSurface.RoofSurface), 10, Filled2DType.Filled, lineProp, fillProp);
				}
			}

			// The view draws a new element built from the zone, with the current property values
			// copied into its properties.
			RoofWindZoneElement ridge = new RoofWindZoneElement(m_RoofWindZoneElement);
			(ridge.WindProperties as CyDialogData).CopyValuesFrom(m_RoofWindZoneProps);
			m_2DView.AddBaseObject(ridge);

			// Automatic mode dimensions only the two sides; manual mode moves those out to 1.5
			// times the offset and adds the Width_0 and Width_90 dimensions inside them.
			if(m_RoofWindZoneProps.Automatic)
			{
				view2D.AddMeasure(measureLine_1, -measureOff_1, null);
				view2D.AddMeasure(measureLine_2, -measureOff_1, null);
			}
			else
			{
				double measureOff_2 = 1.5 * measureOff_1;

				view2D.AddMeasure(measureLine_1, -measureOff_2, null);
				view2D.AddMeasure(measureLine_2, -measureOff_2, null);
		
				//Measure 1
				if(meDist_1 > 0.0001)
				{
					Vector2 unit  = meADir_1 * (1 / meDist_1);

					double	deltaX_1 = meDist_1 - m_RoofWindZoneProps.Width_0;

					// If the side differs from Width_0 by more than 0.001, a Width_0-long
					// dimension is centred on the contact line that GetContactLine2D finds between
					// the zone's AreaF and the first side. Otherwise the side itself is
					// dimensioned.
					if(Math.Abs(deltaX_1) > 0.001)
					{
						Line2	testLine  = ridge.GetContactLine2D( ridge.AreaF, measureLine_1);
						Vector2 middle    = (testLine.p1 + testLine.p2) * 0.5;

						unit        = testLine.GetDirection(true);
						testLine.p1 = middle - unit*(m_RoofWindZoneProps.Width_0 * 0.5);
						testLine.p2 = middle + unit*(m_RoofWindZoneProps.Width_0 * 0.5);

						view2D.AddMeasure(testLine, -0.75*measureOff_1, null);
					}
					else
					{
						measureLine_1.p1 = measureLine_1.p1 + unit*(0.5*deltaX_1);
						measureLine_1.p2 = measureLine_1.p2 - unit*(0.5*deltaX_1);

						view2D.AddMeasure(measureLine_1, -measureOff_1, null);
					}
				}

				//Measure 2 
				if(meDist_2 > 0.0001)
				{
					Vector2 unit = meADir_2 * (1 / meDist_2);
					double	deltaX_2 = meDist_2 - m_RoofWindZoneProps.Width_90;

					// Each end moves inward by half the difference: a side of 12 with Width_90 of
					// 8 gives 4, so each end moves 2 and the dimension is 8 long and centred. A
					// Width_90 larger than the side moves the ends outward.
					measureLine_2.p1 = measureLine_2.p1 + unit*(0.5*deltaX_2);
					measureLine_2.p2 = measureLine_2.p2 - unit*(0.5*deltaX_2);

					view2D.AddMeasure(measureLine_2, -measureOff_1, null);
				}		
			}
		}

		/// <summary>
		/// Load handler that creates the view and docks it to fill the control; CreateDrawing
		/// returns early until this has run.
		/// </summary>
		private void Exit_Event(object sender, System.EventArgs e)
		{
			m_2DView = new View2DPreviewCrtl();
			m_2DView.BackColor = System.Drawing.Color.White;
			m_2DView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			m_2DView.Dock = DockStyle.Fill;

			this.Controls.Add(m_2DView);
		}

		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{		
		}

		#region Vom Designer generierter Code
		/// <summary> 
		/// Release the used resources
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindZonePreviewCrtl));
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Name = "WindZonePreviewCrtl";
			this.Load += new System.EventHandler(this.Exit_Event);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
