/*
 * Draws a plan preview of one side's wind zone on a flat roof inside a hosted 2D view.
 * SetDrawManager stores the wind-zone element, its properties and the side index, and the Load
 * handler creates the view; CreateDrawing draws only after both have happened. Each drawing clears
 * the view, then adds the zone outline, the roof outline, a copy of the element, dimension lines
 * and an arrow symbol at the chosen roof edge. Both drawing helpers look up the enclosing flat
 * roof element and read that edge from its outside polygon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Graphics2D;
using FenviVan.MelvaTix.DortaRo.V2D;
namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	/// <summary>
	/// This class implements an user control for preview of FlatRoofs
	/// </summary>
	public class FlatRoofWindZonePreviewCrtl : System.Windows.Forms.UserControl
    {
		#region user fields

		/// <summary>
		/// Created in Control_Load, not in the constructor, so it stays null until the control has
		/// loaded.
		/// </summary>
		private View2DPreviewCrtl m_2dPreview;

		private FlatRoofWindZoneElement m_element;
		private FlatRoofWindZoneProperties m_props;
		/// <summary>
		/// Indexes both the wind zone items in m_props and the corners of the roof's outside
		/// polygon; the side runs from this corner to the next one.
		/// </summary>
		private int m_currentRoofSide;
       
        #endregion

        #region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public FlatRoofWindZonePreviewCrtl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only stores references; nothing is drawn until CreateDrawing is called.
		/// </summary>
		public void SetDrawManager( FlatRoofWindZoneElement elementRef, FlatRoofWindZoneProperties propsRef, int currentRoofSide )
		{
			m_element = elementRef;
			m_props = propsRef;
			m_currentRoofSide = currentRoofSide;
		}

		/// <summary>
		/// Returns silently if the view does not exist yet or SetDrawManager has not run, and
		/// swallows any exception thrown while drawing. With zoomAll the view is fitted to the new
		/// content; otherwise the current zoom is kept and the control is only repainted.
		/// </summary>
		public void CreateDrawing(bool zoomAll)
		{
			try
			{
				if(m_2dPreview == null || m_element == null || m_props == null)
					return;

				m_2dPreview.ViewMan.ViewVisibilities.SetAllTypesVisible();
				CreateD2DPoly();

				if(zoomAll)
					m_2dPreview.ZoomAll();
				else
					this.Refresh();

			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a closed seven-point arrow that points along +x from the origin, then moves it to
		/// the midpoint of the current roof edge and turns it with the edge direction. For size 4
		/// the points are (0,0), (1.5,1.5), (1.5,0.75), (4,0.75), (4,-0.75), (1.5,-0.75) and
		/// (1.5,-1.5). It returns an empty polygon if there is no flat roof parent, if the edge has
		/// zero length, or if anything throws.
		/// </summary>
		private Poly2 CreateLocalCoordsSymbol( double size)
		{		
			try
			{	
				double dStartLength = size;
				double dBodyWidth = 0.375 * size;
				double dArrowWidth = 0.5 * dBodyWidth;
						
				Poly2 symbol = new Poly2();
			
				// Ursprung
				symbol.Points.Add(new Vector2(0, 0));
			
				// Pfeil
				symbol.Points.Add(new Vector2(dBodyWidth, dBodyWidth));
				symbol.Points.Add(new Vector2(dBodyWidth, dArrowWidth));
        
				// nach rechts
				symbol.Points.Add(new Vector2(dStartLength, dArrowWidth));
				symbol.Points.Add(new Vector2(dStartLength, -dArrowWidth));

				// zurück
				symbol.Points.Add(new Vector2(dBodyWidth, -dArrowWidth));
				symbol.Points.Add(new Vector2(dBodyWidth, -dBodyWidth));
				symbol.Closed = true;

				WindZoneItem item = m_props[m_currentRoofSide];
				FlatRoofElement flatRoofElement = m_element.FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
				if (flatRoofElement == null)
					return new Poly2();

				int index = m_currentRoofSide;
				// Wraps to the first corner, so with four corners side 3 runs from corner 3 to
				// corner 0.
				int index2 = ( index + 1 ) % flatRoofElement.FlatRoofProps.OutsidePoly.Points.Count;
			
				Vector3 p1_3d = new Vector3((Vector3) flatRoofElement.FlatRoofProps.OutsidePoly.Points[index]);
				Vector3 p2_3d = new Vector3((Vector3) flatRoofElement.FlatRoofProps.OutsidePoly.Points[index2]);

				// Heights are dropped so that the edge length and direction are taken in plan.
				p1_3d.z = p2_3d.z = 0.0;

				Vector3 vecMid = (p1_3d+p2_3d) * 0.5;
				double dLength = p1_3d.GetDistanceTo(p2_3d);
				if(dLength < 0.0001)
					return new Poly2() ;
				Vector3 vecNormalized = (p2_3d - p1_3d) / dLength;
				// The combined matrix shifts the arrow by a quarter of its size, applies a half
				// turn (cosine -1, sine 0), rotates by minus the edge angle minus 90 degrees, and
				// moves the result to the edge midpoint.
				Matrix4 mat = Matrix4.Translation(0.25 * size, 0, 0) * Matrix4.RotationZ(-1, 0) * Matrix4.RotationZ(Math.Cos(-Math.Atan2(vecNormalized.y, vecNormalized.x) - Math.PI / 2), Math.Sin(-Math.Atan2(vecNormalized.y, vecNormalized.x) - Math.PI / 2)) * Matrix4.Translation(vecMid.x, vecMid.y, 0) ;
				symbol.Transform(mat);
				return symbol;
			}
			catch
			{
				return new Poly2();
			}
		}

		/// <summary>
		/// Needs m_2dPreview, m_element and m_props to be set, which CreateDrawing checks first. It
		/// clears the view before adding objects, so repeated calls do not stack drawings.
		/// </summary>
		private void CreateD2DPoly()
		{	
			View2DPreviewCrtl view = m_2dPreview;
			view.ClearObjectList();

			FlatRoofElement flatRoofElement = m_element.FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
			if (flatRoofElement == null)
				return;

			WindZoneItem item = m_props[m_currentRoofSide];

			//Calculate some masurements
			Line2 lineLeft = new Line2(new Vector2(item.LocalCoordSys.Points[0]), new Vector2(item.LocalCoordSys.Points[1]));
			Line2 lineRight = new Line2(new Vector2(item.LocalCoordSys.Points[1]), new Vector2(item.LocalCoordSys.Points[2]));			
			Vector2 vWidthLeft = lineLeft.p2 - lineLeft.p1;	
			double fWidthLeft = vWidthLeft.Length;
			Vector2 vWidthRight = lineRight.p2 - lineRight.p1;
			double fWidthRight = vWidthRight.Length;
			double dMax = Math.Max(fWidthLeft, fWidthRight);
			// Dimension lines are offset by a fifteenth of the longer side but never by less than
			// 1. Sides of 30 and 12 give 2; sides of 9 and 6 give 1.
			double measureOffset = Math.Max(dMax/15, 1) ;
			Vector2 vDepth = item.LocalCoordSys.Points[2] - item.LocalCoordSys.Points[1];


			Vector2 p1 = new Vector2(item.LocalCoordSys.Points[0]);
			Vector2 p2 = new Vector2(item.LocalCoordSys.Points[1]); 
			Vector2 p3 = new Vector2(item.LocalCoordSys.Points[2]);
			// Completes a parallelogram: the fourth corner is p1 shifted by the same vector that
			// leads from p2 to p3.
			Vector2 p4 = p1 + vDepth;

			Poly2 polyLine = new Poly2();
			polyLine.AddPoint(p1);
			polyLine.AddPoint(p2);
			polyLine.AddPoint(p3);
			polyLine.AddPoint(p4);
			polyLine.Closed = true;
			
			Color color = Color.Black;
			LineProperties lineProp = new LineProperties(LineStyle.Solid, 1, color);
			FillProperties fillProp = new FillProperties(FillStyle.Hollow, color);
			lineProp.LineColor = color;
			lineProp.PenStyle = PenStyle.Solid;
			view.AddPoly(polyLine, 10, Filled2DType.Solid, lineProp, fillProp);

			color = Color.Black;
			lineProp = new LineProperties(LineStyle.Solid, 1, color);
			fillProp = new FillProperties(FillStyle.Hollow, color);
			lineProp.LineColor = color;
			lineProp.PenStyle = PenStyle.None;
			// The roof outline is drawn thicker once the offset is above its minimum of 1, that
			// is, when the longer side exceeds 15.
			if(measureOffset > 1)
				lineProp.Width = 4;
			else
				lineProp.Width = 2;
			view.AddPoly(new Poly2( flatRoofElement.FlatRoofProps.OutsidePoly as Poly3 ), 10, Filled2DType.Solid, lineProp, fillProp);
	
			// The preview draws a new element built from m_element whose wind properties are then
			// overwritten with m_props, so the values shown are those in m_props.
			FlatRoofWindZoneElement previewBaseObj = new FlatRoofWindZoneElement(m_element);
			previewBaseObj.WindProperties.CopyValuesFrom(m_props);
			view.AddBaseObject(previewBaseObj);

			// In automatic mode only the two full sides are dimensioned. Otherwise those
			// dimensions move further out, and the configured widths are dimensioned inside them.
			if(m_props.Automatic)
			{
				view.AddMeasure(lineLeft, -measureOffset, null);
				view.AddMeasure(lineRight, -measureOffset, null);
			}
			else
			{
				view.AddMeasure(lineLeft, -1.5 * measureOffset, null);
				view.AddMeasure(lineRight, -1.5 * measureOffset, null);
				if(fWidthLeft > 0.0001)
				{
					int index = m_currentRoofSide;
					int index2 = ( index + 1 ) % flatRoofElement.FlatRoofProps.OutsidePoly.Points.Count;
			
					Vector2 p1_3d = new Vector2(flatRoofElement.FlatRoofProps.OutsidePoly.Points[index]);
					Vector2 p2_3d = new Vector2(flatRoofElement.FlatRoofProps.OutsidePoly.Points[index2]);
					
					Vector2 vecMid = (p1_3d+p2_3d) * 0.5;
					Line2 line = new Line2(p1_3d, p2_3d);
					
					// If the left side's length differs from Width_0, the Width_0 dimension is
					// centred on the midpoint of the roof edge rather than on the zone side.
					if( Math.Abs(fWidthLeft - item.Width_0) > 0.001)
					{
						Vector2 vecNormalized = (p2_3d - p1_3d) / line.Length;			
						lineLeft.p1 = vecMid - vecNormalized * (0.5 * item.Width_0);
						lineLeft.p2 = vecMid + vecNormalized * (0.5 * item.Width_0);	
						view.AddMeasure(lineLeft, -measureOffset, null);
					}
					else
					{
						// Normalises the side vector so its ends can be moved by lengths. Each end
						// moves in by half the difference, which centres a dimension of length
						// Width_0 on the side.
						vWidthLeft *= 1.0/fWidthLeft;
						// calcalate for arrows inside the line
						double difSize = fWidthLeft - item.Width_0;
						lineLeft.p1 = (lineLeft.p1 + (vWidthLeft * ( 0.5 * difSize ) ));
						lineLeft.p2 = (lineLeft.p2 - (vWidthLeft * ( 0.5 * difSize ) ));						
						view.AddMeasure(lineLeft, -measureOffset, null);
					}
				}
				if(fWidthRight > 0.0001)
				{
					vWidthRight *= 1.0/fWidthRight;
					// Centres the right side in the same way: a side of 12 with Width_90 of 8
					// gives a difference of 4, so each end moves in by 2 and the dimension is 8
					// long.
					double difSize = fWidthRight - item.Width_90;
					lineRight.p1 = lineRight.p1 + (vWidthRight * ( 0.5 * difSize ));
					lineRight.p2 = lineRight.p2 - (vWidthRight * ( 0.5 * difSize ));
					view.AddMeasure(lineRight, -measureOffset, null);
				}
			}
            


			Poly2 outsideElementPoly = new Poly2(flatRoofElement.FlatRoofProps.OutsidePoly as Poly3);
			BBox2 elementBox = outsideElementPoly.GetBBox();

			// The arrow size is a tenth of the diagonal of the roof's bounding box; a 30 by 40 box
			// gives 50 / 10 = 5.
			double dRadius = Math.Sqrt(elementBox.Width * elementBox.Width + elementBox.Height * elementBox.Height) / 10;
			Poly2 SymbolPoly = CreateLocalCoordsSymbol(dRadius);
			color = Color.Blue;
			LineProperties lp = new LineProperties(LineStyle.Solid, 1, color);
			// The fill uses an alpha of 75 out of 255, so the blue arrow is semi-transparent.
			Color blue = Color.FromArgb(75, color);
			FillProperties fp = new FillProperties(FillStyle.Solid, blue);
			lp.LineColor = color;
			lp.PenStyle = PenStyle.None;
			view.AddPoly(SymbolPoly, 11, Filled2DType.Solid, lp, fp);
		}

		/// <summary>
		/// Methode zur Initialisierung aller UserControls
		/// </summary>
		private void Control_Load(object sender, System.EventArgs e)
		{
			// The view fills the whole control and is the only child added here.
			m_2dPreview = new View2DPreviewCrtl();
			m_2dPreview.BackColor = Color.White;
			m_2dPreview.BorderStyle = BorderStyle.FixedSingle;
			m_2dPreview.Dock = DockStyle.Fill;
			this.Controls.Add(m_2dPreview);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components before the base control is disposed.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // FlatRoofWindZonePreviewCrtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "FlatRoofWindZonePreviewCrtl";
            this.Size = new System.Drawing.Size(350, 284);
            this.Load += new System.EventHandler(this.Control_Load);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion


	}
}
