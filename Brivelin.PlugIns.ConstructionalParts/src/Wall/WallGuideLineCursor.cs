/*
 * Draws an XOR guide line across the 2D start view through the mouse, parallel to the wall tool's
 * input direction. It also stores in tool.DistanceToRefLine the perpendicular distance from the
 * tool's start point to that line. Draw first lets the base cursor draw, then adds the guide line,
 * but only in the view where input started.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	public class WallGuideLineCursor : Cursor
	{
		/// <summary>
		/// WallGuideLineCursor クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="tool">ツール。</param>
		public WallGuideLineCursor(Brivelin.CyCore.Tools.Tool tool)
			: base (tool)
		{
		}

		/// <summary>
		/// For example, with an input direction of (1,0), a start at (0,0) and the mouse at
		/// (5,300): the guide line is y=300, the perpendicular through the start is x=0, they meet
		/// at (0,300), and the stored distance is 300.
		/// </summary>
		private void DrawInputDirectionLine(Graphics graphics, IViewMapGeo viewMap, Vector3 point, WallTool tool)
		{
			// Only the view where input started shows the guide line.
			if (viewMap != tool.StartViewMap)
				return;

			ViewMap2D viewMap2D = viewMap as ViewMap2D;
			if (viewMap2D == null)
				return;

			var viewMan2D = viewMap2D.ViewMan2D;

			// XORでガイド線を描く
			using (GdiXorDrawing xor = new GdiXorDrawing(graphics))
			{
				System.Windows.Forms.Form viewForm = viewMap.View as System.Windows.Forms.Form;
				if (viewForm != null)
				{
					Rectangle rectangle = viewForm.ClientRectangle;
					Vector2 leftTopManC = new Vector2();
					Vector2 rightBottomManC = new Vector2();

					viewMap2D.ViewPortViewManC(out leftTopManC, out rightBottomManC);
					// The viewport diagonal in view coordinates; extending by it both ways from
					// the mouse reaches past the window edges.
					double distance = leftTopManC.GetDistanceTo(rightBottomManC);

					// マウスポインタの位置から入力方向と逆方向に画面外に伸びるまでの直線
					Vector2 mousePosition = new Vector2(viewMan2D.WCtoViewManC(point));

					Vector2 start = mousePosition.AddedToPoint(distance, tool.InputDirection.Inverted());
					Vector2 end = mousePosition.AddedToPoint(distance, tool.InputDirection);

					// ガイド線の始点（参照線対象）の位置
					Vector2 guideLineStart = new Vector2(viewMan2D.WCtoViewManC(tool.StartPoint));

					// 参照線とガイド線の交点を求めるためにもう１点を求める
					Vector2 guideLineEnd = guideLineStart.AddedToPoint(10d, tool.InputDirection.Perpendiculared());

					// ガイド線とガイド線対象の交差判定
					Intersection2.LineIntersectionResult intersection = Intersection2.IntersectionTwoLines(start, end, guideLineStart, guideLineEnd);
					// With no hit, DistanceToRefLine keeps its earlier value, but the guide line
					// is still drawn.
					if(intersection.Hit)
					{
						// ヒットしたらガイド線の始点から交点までの距離を距離指定ボックスに表示出来る様にする
						tool.DistanceToRefLine = guideLineStart.GetDistanceTo(intersection.IntersectionPoint);
					}

					// 交点までのガイド線を描画する
					var startDC = viewMap2D.ViewManCtoDC(start);
					var endDC = viewMap2D.ViewManCtoDC(end);
					// The whole line is drawn, not just the part up to the intersection point.
					xor.DrawLine(startDC, endDC);
				}
			}
		}

		/// <summary>
		/// Draw
		/// </summary>
		/// <param name="graphics">グラフィックス</param>
		/// <param name="viewMap">IViewMapGeo</param>
		/// <param name="point">ポイント</param>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			// The base cursor is drawn first, in every view.
			base.Draw(graphics, viewMap, point);

			WallTool tool = Tool as WallTool;
			if (tool != null)
			{
				// A first, coarser filter by view manager; DrawInputDirectionLine then also
				// requires the exact start view.
				if (viewMap.ViewMan != tool.StartViewMap.ViewMan)
					return;

				DrawInputDirectionLine(graphics, viewMap, point, tool);
			}
		}
	}
}
