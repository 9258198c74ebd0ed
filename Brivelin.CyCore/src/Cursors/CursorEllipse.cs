/*
 * Previews the ellipse that ToolEllipse is building in 2D views. The tool's fixed points and the
 * cursor point give the centre, the two semi-axes and, in three-point mode, a rotation angle. The
 * result is discretized in the plane normal to the view transform's Z axis and drawn by the base
 * class. Unlike the circle cursor, the base draw and the XOR crosshair also run when the tool has
 * no points yet.
 */
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
	/// <summary>
	/// Definition of a cursor for ellipses.
	/// </summary>
	public class CursorEllipse : Cursor
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Tool">Tool, must be of type <see cref="ToolEllipse"/>.</param>
		public CursorEllipse(CyCore.Tools.Tool Tool) : base(Tool)
		{
		}
		
		#region Cursor overrides
		/// <see cref="Cursor.Draw"/>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap2D viewMap2D=viewMap as ViewMap2D;
			if (viewMap2D==null)
			{
				return;
			}

			System.Drawing.Point curPointDC=viewMap.WCtoDC(point);
			Vector3 midPoint;
			double width=0.0;
			double height=0.0;

			Lines3DClear();

			ToolEllipse toolEll=Tool as ToolEllipse;
			if (toolEll!=null && toolEll.Count>0)
			{

				//get matrix, if there is one offered for all 2d windows
				Matrix4 trans=new Matrix4();
				trans.InitIdentity();
				ViewMan2D viewMan=viewMap2D.ViewMan as ViewMan2D;
				if (viewMan!=null)
				{
					trans=viewMan.Transform;
				}
				
				switch (toolEll.Type)
				{
				case ToolEllipse.EllipseType.TwoPointsRadius:
				{
					// The first point is the centre and the semi-axes are the absolute offsets to
					// the cursor; for example (1,2) and (4,6) give width 3, height 4.
					Vector2 p0=viewMap2D.VD(toolEll.Points[0]);
					Vector2 p1=viewMap2D.VD(point);
					width=(p1.x-p0.x).Abs();
					height=(p1.y-p0.y).Abs();
					
					Poly3 polyEllipse=new Ellipse3(toolEll.Points[0],width,height,trans.ZAxis).Discretize();
					Lines3DAddPoly(polyEllipse);
					break;
				}
				case ToolEllipse.EllipseType.ThreePoints:
				{
					// The first two points are the ends of one axis and the cursor sets the other
					// semi-axis; for example (0,0), (4,0) and a cursor at (2,3) give midpoint
					// (2,0), width 2, height 3, rotated by the angle of (4,0).
					if (toolEll.Count>1)
					{
						Vector3 evV0=toolEll.Points[0];
						Vector3 evV1=toolEll.Points[1];
						Vector3 evV2=point;

						//calculate semis and angle
						double angle=(evV1-evV0).Angle;
						midPoint=evV0.MidPoint(evV1);
						width=(evV1-midPoint).Length;
						height=(evV2-midPoint).Length;
						
						Poly3 ellipsePoly=new Ellipse3(toolEll.Points[0].MidPoint(toolEll.Points[1]),width,height,trans.ZAxis,angle).Discretize();
						Lines3DAddPoly(ellipsePoly);
					}
					else
					{
						// With one fixed point only, a line to the cursor shows the first axis
						// being drawn.
						Lines3DAddLine(new CyMath.Geo3D.Line3(toolEll.Points[0],point));
					}
					break;
				}
				case ToolEllipse.EllipseType.TwoPointsDiameter:
				{
					Vector2 p0=viewMap2D.VD(toolEll.Points[0]);
					Vector2 p1=viewMap2D.VD(point);
					//Calculate midpoint
					Vector2 m=p0.MidPoint(p1);
					// The points span the bounding box, so the semi-axes are half its sides; for
					// example (0,0) and (6,4) give midpoint (3,2), width 3, height 2.
					width=(p1.x-m.x).Abs();
					height=(p1.y-m.y).Abs();
					midPoint=toolEll.Points[0].MidPoint(point);

					Poly3 ellipsePoly=new Ellipse3(midPoint,width,height,trans.ZAxis).Discretize();
					Lines3DAddPoly(ellipsePoly);
					break;
				}
				}

				//draw diameter line between centerPoint and currentpoint as well if wanted
				if (toolEll.WithDiameter)
				{
					// This line always starts at the first point, whatever the ellipse type.
					Lines3DAddLine(new Line3(toolEll.Points[0],point));
				}
			}

			base.Draw(graphics,viewMap,Vector3.zeroVector);

			// The crosshair is drawn in device coordinates, 10 pixels each way from the cursor.
			using (GdiXorDrawing xorDrawing=new GdiXorDrawing(graphics,lineWidth,lineColor))
			{
				//draw cross crosswire cursor always
				System.Drawing.Point dc1=new System.Drawing.Point(curPointDC.X,curPointDC.Y-10);
				System.Drawing.Point dc2=new System.Drawing.Point(curPointDC.X,curPointDC.Y+10);
				xorDrawing.DrawLine(dc1,dc2);
				dc1.X=curPointDC.X-10;
				dc1.Y=curPointDC.Y;
				dc2.X=curPointDC.X+10;
				dc2.Y=curPointDC.Y;
				xorDrawing.DrawLine(dc1,dc2);
			}
		}
		#endregion
	}
}
