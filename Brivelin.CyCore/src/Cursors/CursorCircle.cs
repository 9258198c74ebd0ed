/*
 * Previews the circle that ToolCircle is building in 2D views. It takes the tool's fixed points
 * plus the live cursor point, and the circle type picks how centre and radius are derived. The
 * circle is discretized in the plane whose normal is the view transform's Z axis, added to the
 * cursor lines and drawn by the base class. A 10-pixel XOR crosshair is then added at the cursor.
 * Non-2D views and a tool with no points draw nothing.
 */
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
	/// <summary>
	/// Definition of a cursor for circles.
	/// </summary>
	public class CursorCircle : Cursor
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Tool">Tool, must be of type <see cref="CyCore.Tools.ToolCircle"/>.</param>
		public CursorCircle(CyCore.Tools.Tool Tool) : base(Tool)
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
			Vector3 centerPoint=new Vector3();
			double radius=0.0;

			Lines3DClear();
			
			ToolCircle toolCircle=Tool as ToolCircle;
			if (toolCircle!=null && toolCircle.Count>0)
			{
				//get matrix, if there is one offered (for all 2d windows)
				Matrix4 transform=new Matrix4();
				// Identity is the fallback when the view map has no 2D view manager, so ZAxis
				// still gives a usable circle normal.
				transform.InitIdentity();
				ViewMan2D viewMan=viewMap2D.ViewMan as ViewMan2D;
				if (viewMan!=null)
				{
					transform=viewMan.Transform;
				}
				
				switch (toolCircle.Type)
				{
				case ToolCircle.CircleType.TwoPointsRadius:
				{
					// The first point is the centre; for example (0,0,0) to a cursor at (3,4,0)
					// gives radius 5.
					radius=toolCircle.Points[0].GetDistanceTo(point);
					centerPoint=toolCircle.Points[0];
					break;
				}
				case ToolCircle.CircleType.ThreePoints:
				{
					if (toolCircle.Count==1)
					{
						// With only one fixed point, a third point cannot be used yet, so the
						// preview is the circle whose diameter runs from that point to the cursor.
						goto case CyCore.Tools.ToolCircle.CircleType.TwoPointsDiameter;
					}

					Vector2 vec2d0=viewMap2D.VD(toolCircle.Points[0]);
					Vector2 vec2d1=viewMap2D.VD(toolCircle.Points[1]);
					Vector2 vec2d2=viewMap2D.VD(point);
					
					Vector2 center=ToolCircle.GetCenterFromThreePoints(vec2d0,vec2d1,vec2d2);		
					// If no centre comes back, radius stays 0 at the default centre.
					if (center!=null)
					{
						radius=center.GetDistanceTo(vec2d2);
						centerPoint=viewMap2D.Ve(center);
					}
					break;
				}
				case ToolCircle.CircleType.TwoPointsDiameter:
				{
					// For example, points (0,0) and (6,8) give centre (3,4) and radius 5.
					radius=toolCircle.Points[0].GetDistanceTo(point)/2.0;
					centerPoint=toolCircle.Points[0].MidPoint(point);
					break;
				}
				case ToolCircle.CircleType.TwoPointsRectangle:
				{
					centerPoint=toolCircle.Points[0].MidPoint(point);
					Vector2 vec1=new Vector2(toolCircle.Points[0]);
					Vector2 vec2=new Vector2(point);
					double radX=(vec2.y-vec1.y).Abs()/2.0;
					double radY=(vec2.x-vec1.x).Abs()/2.0;
					// The radius is half the shorter side of the box spanned by the two points;
					// for example (0,0) to (4,10) gives radX 5, radY 2, so radius 2.
					radius=radX;
					if (radY<radX)
					{
						radius=radY;
					}
					break;
				}
				}

				Poly3 circle=new Circle3(centerPoint,radius,transform.ZAxis).Discretize();
				Lines3DAddPoly(circle);
				
				base.Draw(graphics,viewMap,Vector3.zeroVector);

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
		}
		#endregion
	}
}
