/*
 * Draws the rubber-band preview of a wall while the wall tool is being dragged. Draw builds the 2D
 * outline: a box of the wall's thickness between the start point and the cursor, in Lines3D, from
 * the cursor's z up by the story height. In parallel mode it may also draw a red XOR reference
 * line across the view and project the cursor onto the input direction. Draw3D builds the same box
 * as a geometry node via InputPSubP and hands it to the base cursor. Initialize, called from the
 * constructor, resets the remembered endpoints and picks the GUID that a newly created node
 * receives.
 */
using System;
using System.Drawing;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyPlugIn;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// WallCursor の概要説明です。
	/// パース モード用のカーソルを扱うクラスです。
	/// </summary>
	public class WallCursor : Cursor
	{
		//前の座標データを保存しておくための変数
		private Vector3 _vtxOld = null;
		/// <summary>
		/// Start and end of the last outline built by Draw, after the mode offset has been applied
		/// to x and y; they keep these values after Draw returns.
		/// </summary>
		private Vector3 _vecOld = null;

		//カーソルモデルに必要なGUID
		private Guid _objGUID;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="Tool"></param>
		public WallCursor(Tool Tool) : base(Tool)
		{
			// Every new cursor starts with cleared endpoints and its own GUID.
			Initialize();
		}

		/// <summary>
		/// 初期化する
		/// </summary>
		public void Initialize()
		{
			_vtxOld = null;
			_vecOld = null;
			// Each call picks a fresh GUID; only a node created later, while Cursor3D is null,
			// receives it.
			_objGUID = Guid.NewGuid();
		}

		/// <summary>
		/// 指定された位置に垂直な壁の板形状を作る
		/// </summary>
		/// <param name="tool"></param>
		/// <param name="vtxStart"></param>
		/// <param name="vtxEnd"></param>
		private void InputPSubP(WallTool tool, Vector3 vtxStart, Vector3 vtxEnd)
		{
			//始点データの取得
			double dDistP = vtxStart.z;

			//始点から現在値までの高さを決定する
			double dDist = tool.StoryLevel + tool.StoryHeight - dDistP;

			// The existing node is reused and cleared rather than replaced, so repeated calls
			// rebuild the faces instead of piling new ones onto the old.
			IGeometryNode geo;
			if (Cursor3D == null)
			{
				geo = SceneManager.CreateGeometryNode();
				geo.GUID = _objGUID;
			}
			else
			{
				geo = Cursor3D as IGeometryNode;
				// If Cursor3D holds something that is not a geometry node, the method leaves it
				// untouched.
				if (geo == null)
					return;
				geo.ClearGeometry();
			}

			//始点と終点が等しくなるときは処理を抜ける
			if (vtxStart.NearEqual(vtxEnd))
			{
				// The node was already cleared above, so for a zero-length wall the cursor is
				// dropped entirely; Draw3D then skips drawing because Cursor3D is null.
				Cursor3D = null;
				return;
			}

			//頂点のUVを決定する
			Vector2 dUV = new Vector2();
			Vector2 dStartP = new Vector2(vtxStart);
			Vector2 dEndP = new Vector2(vtxEnd);

			//方向ベクトルを求める
			Vector2 dDirect = dEndP.SubtractNormalized(dStartP);
			Vector2 dLDir = dDirect.Perpendiculared();
			Vector2 dRDir = dDirect.PerpendicularedRight();

			//指定された座標に指定された幅の厚みを持つ壁を作る
			Vector2 dStartPL = dStartP.AddedToPoint(tool.WallProps.Thickness / 2.0, dLDir);
			Vector2 dStartPR = dStartP.AddedToPoint(tool.WallProps.Thickness / 2.0, dRDir);
			Vector2 dEndPL = dEndP.AddedToPoint(tool.WallProps.Thickness / 2.0, dLDir);
			Vector2 dEndPR = dEndP.AddedToPoint(tool.WallProps.Thickness / 2.0, dRDir);

			//面に属する頂点の作成を実行する

			//左側
			geo.AddVertex(dStartPR.x, dStartPR.y, dDistP, dUV.x, dUV.y);
			geo.AddVertex(dStartPR.x, dStartPR.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dStartPL.x, dStartPL.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dStartPL.x, dStartPL.y, dDistP, dUV.x, dUV.y);
			geo.AddFace();

			//右側
			geo.AddVertex(dEndPR.x, dEndPR.y, dDistP, dUV.x, dUV.y);
			geo.AddVertex(dEndPR.x, dEndPR.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dStartPR.x, dStartPR.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dStartPR.x, dStartPR.y, dDistP, dUV.x, dUV.y);
			geo.AddFace();

			//終点側
			geo.AddVertex(dEndPL.x, dEndPL.y, dDistP, dUV.x, dUV.y);
			geo.AddVertex(dEndPL.x, dEndPL.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dEndPR.x, dEndPR.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dEndPR.x, dEndPR.y, dDistP, dUV.x, dUV.y);
			geo.AddFace();

			//始点側
			geo.AddVertex(dStartPL.x, dStartPL.y, dDistP, dUV.x, dUV.y);
			geo.AddVertex(dStartPL.x, dStartPL.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dEndPL.x, dEndPL.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dEndPL.x, dEndPL.y, dDistP, dUV.x, dUV.y);
			geo.AddFace();

			//底面
			geo.AddVertex(dStartPR.x, dStartPR.y, dDistP, dUV.x, dUV.y);
			geo.AddVertex(dStartPL.x, dStartPL.y, dDistP, dUV.x, dUV.y);
			geo.AddVertex(dEndPL.x, dEndPL.y, dDistP, dUV.x, dUV.y);
			geo.AddVertex(dEndPR.x, dEndPR.y, dDistP, dUV.x, dUV.y);
			geo.AddFace();

			//上底面
			geo.AddVertex(dStartPR.x, dStartPR.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dEndPR.x, dEndPR.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dEndPL.x, dEndPL.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddVertex(dStartPL.x, dStartPL.y, dDistP + dDist, dUV.x, dUV.y);
			geo.AddFace();

			// Assigning the node here is what makes a newly created node the 3D cursor.
			Cursor3D = geo;
		}

		/// <summary>
		/// カーソルの描画を実行する
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="viewMap"></param>
		/// <param name="point"></param>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			//ツールを取得する
			WallTool tool = Tool as WallTool;
			if (tool != null)
			{
				// 平行線モード専用の処理
				if (tool.Parallel && tool.Count == 0 && tool.InputDirection == null)
				{

					// 2Dビュー以外はなにもしない
					var viewMap2D = viewMap as ViewMap2D;
					// The reference line is drawn in screen pixels, so only a 2D view with a form
					// can show it.
					if (viewMap2D == null || viewMap2D.ViewForm == null)
						return;

					//座標等の初期データを取得する
					System.Windows.Forms.Form frm = viewMap2D.ViewForm;
					var clientRectangle = frm.ClientRectangle;

					// 画面端＋参照線の始点・終点位置取得
					var startPoint = viewMap2D.DCtoViewManC(new System.Drawing.Point(clientRectangle.Left, clientRectangle.Top));
					var endPoint = viewMap2D.DCtoViewManC(new System.Drawing.Point(clientRectangle.Right, clientRectangle.Bottom));
					// The diagonal of the visible area in view coordinates; extending the line by
					// this length both ways from one point is enough to cross the whole window.
					var lineLength = startPoint.GetDistanceTo(endPoint);

					//カーソル描画
					if (
						tool.SnapInfo != null && tool.SnapInfo.Count > 0
						&& tool.SnapInfo[0].SnapLine != null
						&& viewMap == tool.StartViewMap
						)
					{
						// 参照線の始点・方向を求める
						var p1 = new Vector2(tool.SnapInfo[0].SnapLine.p1);
						var p2 = new Vector2(tool.SnapInfo[0].SnapLine.p2);
						var dir = p2.SubtractNormalized(p1);

						// 始点・終点作成
						var drawStartPoint = p1.AddedToPoint(lineLength, dir);
						// The line runs from p1 along the snap line's direction in both senses, so
						// the drawn segment spans the screen whichever way the snap line points.
						var drawEndPoint = p1.AddedToPoint(lineLength, dir.Inverted());

						// 始点・終点を画面座標系に変換
						var graphicsP1 = viewMap2D.ViewManCtoDC(drawStartPoint);
						var graphicsP2 = viewMap2D.ViewManCtoDC(drawEndPoint);

						//直線の描画
						using (var gdiBuffer = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(255, 0, 0)))
						{
							// XOR drawing in red; drawing the same line again erases it.
							gdiBuffer.DrawLine(graphicsP1, graphicsP2);
						}
					}
				}

				//描画座標の決定
				if (!tool.Parallel && tool.Count <= 0)
					return;
				else if (tool.Parallel && (tool.Count <= 0 && !tool.DistanceSet))
					return;

				//板形状の板面に多角形を作る
				double dHalfThickness = tool.WallProps.Thickness / 2.0;

				//ビューごとのパース立ち上げ位置の取得
				double dPrseD = point.z;

				//入力された高さの情報を取得する
				double dStoryHeight = tool.StoryHeight;

				// XY始点終点座標取得
				if (tool.StartPoint != null)
				{
					// Normal case: the remembered pair becomes tool start point to cursor point.
					// Parallel mode below may replace both.
					_vtxOld = new Vector3(tool.StartPoint);
					_vecOld = new Vector3(point);
				}

				// Parallel mode after a direction is fixed: the wall is forced along
				// InputDirection.
				if (tool.Parallel && tool.InputDirection != null)
				{
					// 2Dビュー以外はなにもしない
					var viewMap2D = viewMap as ViewMap2D;
					if (viewMap2D == null) return;
					var viewMan2D = viewMap2D.ViewMan2D;

					// No start point yet but a distance already entered: only the reference line
					// and a snap marker are shown, and the method returns before any wall outline
					// is built.
					if (tool.StartPoint == null && tool.DistanceSet)
					{
						//座標等の初期データを取得する
						System.Windows.Forms.Form frm = viewMap2D.ViewForm;
						var clientRectangle = frm.ClientRectangle;

						// 画面端＋参照線の始点・終点位置取得
						var screenHomonyms = viewMap2D.DCtoViewManC(new System.Drawing.Point(clientRectangle.Left, clientRectangle.Top));
						var clientHomonyms = viewMap2D.DCtoViewManC(new System.Drawing.Point(clientRectangle.Right, clientRectangle.Bottom));
						var lineLength = screenHomonyms.GetDistanceTo(clientHomonyms);

						//カーソル描画
						// 参照線の始点・方向を求める
						var lineP1 = new Vector2(tool.SnapLine.p1);
						var lineP2 = new Vector2(tool.SnapLine.p2);
						var dir = lineP2.SubtractNormalized(lineP1);

						// 始点・終点作成
						var drawStartPoint = lineP1.AddedToPoint(lineLength, dir);
						var drawEndPoint = lineP1.AddedToPoint(lineLength, dir.Inverted());

						// 始点・終点を画面座標系に変換
						var graphicsP1 = viewMap2D.ViewManCtoDC(drawStartPoint);
						var graphicsP2 = viewMap2D.ViewManCtoDC(drawEndPoint);

						//直線の描画
						using (var gdiBuffer = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(255, 0, 0)))
						{
							gdiBuffer.DrawLine(graphicsP1, graphicsP2);
						}
						{
							// 平行線モードなら、基準線と指定先の線の交点を表示
							var mousePos = new Vector2(viewMan2D.WCtoViewManC(point));

							// xy平面上の正面方向に10Pxの位置作成
							var mouseForward = mousePos.AddedToPoint(10d, tool.InputDirection.Perpendiculared());

							// 交差判定
							Intersection2.LineIntersectionResult snapHit = Intersection2.IntersectionTwoLines(new Line2(mousePos, mouseForward), tool.SnapLine);

							// If the perpendicular from the mouse meets the snap line, the marker
							// is drawn at that meeting point; if they are parallel, nothing is
							// drawn.
							if (snapHit.Hit)
							{
								// 当たっていれば交点を画面座標系に変換してマウスカーソル点として描画
								var drawPoint = viewMap2D.ViewManCtoDC(snapHit.IntersectionPoint);
								DrawSnapLine(graphics, drawPoint);
							}
							return;
						}
					}

					// Default values, kept if the intersection below fails.
					_vtxOld = new Vector3(tool.StartPoint);
					_vecOld = new Vector3(point);

					// 2DビューManagerCエリアの始点座標を求める
					var p1 = new Vector2(viewMan2D.WCtoViewManC(tool.StartPoint));

					// xy平面上の横方向を求める
					var p1Right = p1.AddedToPoint(10d, tool.InputDirection);

					// 2DビューManagerCエリアの終点座標を求める
					var p2 = new Vector2(viewMan2D.WCtoViewManC(point));

					// xy平面上の正面方向を求める
					var p2Forward = p2.AddedToPoint(10d, tool.InputDirection.Perpendiculared());

					// 交差判定
					Intersection2.LineIntersectionResult hit = Intersection2.IntersectionTwoLines(p1, p1Right, p2, p2Forward);

					// The line through the start along InputDirection meets the perpendicular
					// through the mouse at the foot of the mouse on that line. The wall end
					// therefore follows the mouse only along the fixed direction.
					if (hit.Hit)
					{
						// 当たっていれば座標を変更する
						_vtxOld = viewMan2D.ViewManCtoWC(new Vector3(p1));
						_vecOld = viewMan2D.ViewManCtoWC(new Vector3(hit.IntersectionPoint));
					}
				}

				// A zero-length wall has no direction to normalize, so nothing is drawn.
				if (_vtxOld.NearEqual(_vecOld)) { return; }

				//ツールの入力モードによって処理を移していく（左右中央）
				Vector2 p3 = new Vector2(_vtxOld);
				Vector2 p4 = new Vector2(_vecOld);
				// In Left and Right modes the picked line is a wall face, not the centreline. Both
				// ends are shifted half the thickness sideways, so one face lands on the picked
				// line. With a thickness of 200, the centreline moves 100 to one side. Any other
				// mode keeps the picked line as the centre.
				switch (tool.Mode)
				{
					case WallTool.InputMode.Left:

						// p3からp4へのベクトルから垂直（左側）へのベクトルを求める
						Vector2 leftNormal = p4.Subtracted(p3).Normalized().PerpendicularedRight();

						// 左側の位置に更新する
						p3.AddToPoint(dHalfThickness, leftNormal);
						p4.AddToPoint(dHalfThickness, leftNormal);

						break;

					case WallTool.InputMode.Right:

						// p3からp4へのベクトルから垂直（右側）へのベクトルを求める
						Vector2 rightNormal = p4.Subtracted(p3).Normalized().Perpendiculared();

						// 右側の位置に更新する
						p3.AddToPoint(dHalfThickness, rightNormal);
						p4.AddToPoint(dHalfThickness, rightNormal);

						break;

					default:

						// 何も変更しない
						break;
				}

				//終点から初期値となる始点にデータを入れる
				//新規データの幅・奥行きのデータセット時に使用するため
				_vtxOld.x = p3.x;
				// Only x and y are written back; the z values from the sources above stay.
				_vtxOld.y = p3.y;
				_vecOld.x = p4.x;
				_vecOld.y = p4.y;


				// p3からp4へのベクトルの垂直線を計算
				Vector2 normal = p4.SubtractNormalized(p3);
				// The corners lie half the thickness either side of the shifted centreline, using
				// the same construction as InputPSubP.
				Vector2 leftScreenNormal = normal.Perpendiculared();
				Vector2 rightScreenNormal = normal.PerpendicularedRight();

				// p3, p4と左、右の垂直線を利用し、壁情報を作る
				Vector2 leftP1 = p3.AddedToPoint(dHalfThickness, leftScreenNormal);
				Vector2 leftP2 = p3.AddedToPoint(dHalfThickness, rightScreenNormal);
				Vector2 rightP1 = p4.AddedToPoint(dHalfThickness, leftScreenNormal);
				Vector2 rightP2 = p4.AddedToPoint(dHalfThickness, rightScreenNormal);

				// The outline is rebuilt from scratch on every Draw; without the clear, earlier
				// outlines would stay in the line set.
				Lines3D.Clear();

				// パース用の表示データの作成
				Poly3 drawPoly;


				// 左右の面の作成
				drawPoly = new Poly3();
				// The heights here run from the cursor's z up by StoryHeight, unlike InputPSubP,
				// whose top is fixed at StoryLevel + StoryHeight.
				drawPoly.Points.Add(new Vector3(leftP2.x,leftP2.y,dPrseD));
				drawPoly.Points.Add(new Vector3(leftP2.x,leftP2.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(leftP1.x,leftP1.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(leftP1.x,leftP1.y,dPrseD));
				Lines3DAddPoly(drawPoly);

				drawPoly = new Poly3();
				drawPoly.Points.Add(new Vector3(rightP2.x,rightP2.y, dPrseD));
				drawPoly.Points.Add(new Vector3(rightP2.x,rightP2.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(leftP2.x,leftP2.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(leftP2.x,leftP2.y, dPrseD));
				Lines3DAddPoly(drawPoly);

				// 終点の面作成
				drawPoly = new Poly3();
				drawPoly.Points.Add(new Vector3(rightP1.x,rightP1.y, dPrseD));
				drawPoly.Points.Add(new Vector3(rightP1.x,rightP1.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(rightP2.x,rightP2.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(rightP2.x,rightP2.y, dPrseD));
				Lines3DAddPoly(drawPoly);

				// 始点の面作成
				drawPoly = new Poly3();
				drawPoly.Points.Add(new Vector3(leftP1.x, leftP1.y, dPrseD));
				drawPoly.Points.Add(new Vector3(leftP1.x, leftP1.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(rightP1.x, rightP1.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(rightP1.x, rightP1.y, dPrseD));
				Lines3DAddPoly(drawPoly);

				//底面を作る
				drawPoly = new Poly3();
				drawPoly.Points.Add(new Vector3(leftP2.x, leftP2.y, dPrseD));
				drawPoly.Points.Add(new Vector3(leftP1.x, leftP1.y, dPrseD));
				drawPoly.Points.Add(new Vector3(rightP1.x, rightP1.y, dPrseD));
				drawPoly.Points.Add(new Vector3(rightP2.x, rightP2.y, dPrseD));
				Lines3DAddPoly(drawPoly);

				//上底面を作る
				drawPoly = new Poly3();
				drawPoly.Points.Add(new Vector3(leftP2.x, leftP2.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(rightP2.x, rightP2.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(rightP1.x, rightP1.y, dPrseD + dStoryHeight));
				drawPoly.Points.Add(new Vector3(leftP1.x, leftP1.y, dPrseD + dStoryHeight));
				Lines3DAddPoly(drawPoly);

				// 設定したデータを描画する
				base.Draw(graphics, viewMap, new Vector3());
			}
		}

		/// <summary>
		/// 3Dカーソルの描画を実行する
		/// </summary>
		/// <param name="viewMap"></param>
		/// <param name="point"></param>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			// Draw3D reads the same tool state as Draw, but it ignores the parallel-mode
			// projection.
			WallTool tool = Tool as WallTool;

			if (tool != null)
			{
				// Until the tool has at least one input, there is no start point to build from.
				if (tool.Count <= 0) { return; }

				//始点データの取得
				Vector2 pLeftTop = new Vector2(tool.StartPoint);

				//現在の位置
				Vector2 pRect = new Vector2(point);

				// The mode is matched as in Draw: Axis uses the picked line as the centre, and
				// Left and Right shift it by half the thickness with the same perpendicular
				// choice. Any other mode leaves the previous Cursor3D as it was. Both ends get
				// point.z, so InputPSubP's base height is the cursor's height.
				switch (tool.Mode)
				{
					// 壁芯モードの3Dカーソル処理
					case WallTool.InputMode.Axis:

						InputPSubP(tool, new Vector3(pLeftTop.x, pLeftTop.y, point.z), new Vector3(pRect.x, pRect.y, point.z));

						break;

					// 壁表面（左側）モードの3Dカーソル処理
					case WallTool.InputMode.Left:
					{
						// 入力方向（パース指定）を方向を幅の半分で左側にスライドさせて、左方向へのベクトルを求める
						Vector2 leftNormalDir = pRect.Subtracted(pLeftTop).Normalized().PerpendicularedRight();

						// Both ends are moved by the same offset, so the wall keeps its length and
						// direction.
						pLeftTop.AddToPoint(tool.WallProps.Thickness / 2.0, leftNormalDir);
						pRect.AddToPoint(tool.WallProps.Thickness / 2.0, leftNormalDir);

						// 3Dカーソルを再生成する
						InputPSubP(tool, new Vector3(pLeftTop.x, pLeftTop.y, point.z), new Vector3(pRect.x, pRect.y, point.z));

						break;
					}
					// 壁表面（右側）モードの3Dカーソル処理
					case WallTool.InputMode.Right:
					{
						// 入力方向（パース指定）を方向を幅の半分で右側にスライドさせて、右方向へのベクトルを求める
						Vector2 rightNormalDir = pRect.Subtracted(pLeftTop).Normalized().Perpendiculared();

						pLeftTop.AddToPoint(tool.WallProps.Thickness / 2.0, rightNormalDir);
						pRect.AddToPoint(tool.WallProps.Thickness / 2.0, rightNormalDir);

						//3Dカーソルを再生成する
						InputPSubP(tool, new Vector3(pLeftTop.x, pLeftTop.y, point.z), new Vector3(pRect.x, pRect.y, point.z));

						break;
					}
				}

				// カーソルの描画
				if(Cursor3D != null)
				{
					// The node's own x and y are kept, but its height is replaced by the cursor's
					// z.
					var pos = Cursor3D.GetWorldPosition();
					pos.z = point.z;  // 3D上の高さはドキュメントで指定する
					base.Draw3D(viewMap, pos);
				}
			}
		}
	}
}
