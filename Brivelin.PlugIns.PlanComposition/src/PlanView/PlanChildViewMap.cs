/*
 * Shows a plan child (a viewport placed on a plan sheet) as a 2D view map with its own
 * world-coordinate window (mWCMin/mWCMax), drawn into a pixel rectangle (mDrawRect) of the sheet's
 * form. Zooming and panning change coordTrans, then rebuild the world window from the rectangle's
 * corners, with an Off update before each change and a Viewmap update after it. ZoomIn, ZoomOut,
 * ZoomAll, Print, OnPaint and Repaint are passed on to the owning ViewMapPlan when there is one.
 * DrawChild places the content: it rebuilds the transform when the rectangle's size changes, then
 * draws through an offscreen bitmap on screen, or straight into the caller's Graphics with a clip
 * and offset when printing or drawing to an image.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;

namespace PlanView
{
	internal class PlanChildViewMap : ViewMap2D
	{
		#region Private data

		/// <summary>
		/// The displayed plan child; set once in the constructor, which rejects null.
		/// </summary>
		private	BPlanChild2D		mPlanChild;
		/// <summary>
		/// World window, by default (-1,-1) to (7,7). Zoom and pan write new values into these
		/// vectors in place. DrawChild maps them onto a new rectangle when the child's size
		/// changes.
		/// </summary>
		private Vector3				mWCMin = new Vector3(-1.0, -1.0, 0.0), mWCMax = new Vector3(7.0, 7.0, 0.0);
		/// <summary>
		/// Pixel rectangle on the form where the child is drawn, replaced on every DrawChild call;
		/// zoom and pan use its size as the pixel extent.
		/// </summary>
		private System.Drawing.Rectangle	mDrawRect;

		#endregion

		#region creator / destructor

		/// <summary>
		/// Disposes and clears any back buffer and back graphics the base created, so this map
		/// keeps none.
		/// </summary>
		public PlanChildViewMap(IView view, ViewMan2D viewMan, BPlanChild2D planChild, System.Drawing.Rectangle drawRect) : base(view, viewMan)
		{
			if (planChild == null)
			{
				throw new BaseArgumentNullException("planChild");
			}
			mPlanChild = planChild;

			mDrawRect = drawRect;

			if (backBuffer != null)
			{
				backBuffer.Dispose();
			}
			if (backGraphics != null)
			{
				backGraphics.Dispose();
			}
			backBuffer = null;
			backGraphics = null;
		}

		#endregion

		#region Properties

		public BPlanChild2D PlanChild
		{
			get
			{
				return mPlanChild;
			}
		}

		internal CoordTrans CoordinateTransform
		{
			get
			{
				return coordTrans;
			}
		}

		#endregion

		#region Overrides / Operations

		/// <summary>
		/// Stores the given vectors themselves, not copies of them, so the in-place writes made by
		/// zoom and pan also change the caller's vectors.
		/// </summary>
		public virtual void SetViewPort(Vector3 wcMin, Vector3 wcMax)
		{
			if (wcMin == null)
			{
				throw new BaseArgumentNullException("wcMin");
			}
			if (wcMax == null)
			{
				throw new BaseArgumentNullException("wcMax");
			}
			mWCMin = wcMin;
			mWCMax = wcMax;
		}


		/// <summary>
		/// Copies the window into vectors the caller supplies, so both must already exist.
		/// </summary>
		public virtual void GetViewPort(Vector3 wcMin, Vector3 wcMax)
		{
			if (wcMin == null)
			{
				throw new BaseArgumentNullException("wcMin");
			}
			if (wcMax == null)
			{
				throw new BaseArgumentNullException("wcMax");
			}
			wcMin.CopyValuesFrom(mWCMin);
			wcMax.CopyValuesFrom(mWCMax);
		}

		//! Calculate min and max View space coordinates.
		public override void ViewPortViewManC(out Vector2 min, out Vector2 max)
		{
			// Device y grows downward, so the bottom-left pixel (0, Height) gives the minimum and
			// the top-right pixel (Width, 0) gives the maximum. Both are relative to the
			// rectangle, not its Left/Top.
			min = DCtoViewManC(new Point(0, mDrawRect.Height));
			max = DCtoViewManC(new Point(mDrawRect.Width, 0));
		}

		public override void ZoomIn()
		{
			// Zooming acts on the sheet's view map; it does nothing when the child has none.
			ViewMapPlan viewMapPlan = mPlanChild.PlanView;
			if (viewMapPlan != null)
			{
				viewMapPlan.ZoomIn();
			}
		}

		public override void ZoomOut()
		{
			ViewMapPlan viewMapPlan = mPlanChild.PlanView;
			if (viewMapPlan != null)
			{
				viewMapPlan.ZoomOut();
			}
		}
		/// <summary>
		/// Takes to ZoomAll view.
		/// </summary>
		public override void ZoomAll()
		{
			ViewMapPlan viewMapPlan = mPlanChild.PlanView;
			if (viewMapPlan != null)
			{
				viewMapPlan.ZoomAll();
			}
		}
		/// <summary>
		/// Changes zoom factor.
		/// </summary>
		/// <param name="factor"> zoom in/out factor.</param>
		/// <param name="immediateUpdate">Do you need to instant update?</param>
		public override void ZoomFactor(double factor, bool immediateUpdate)
		{
			// A fixed-scale child ignores the request before any update state changes.
			if (mPlanChild.FixedScale)
			{
				return;
			}
			UpdateView(ViewUpdateReason.Off, this);

			// When the transform rejects the factor, the world window stays as it was, and the
			// Viewmap update still follows the earlier Off.
			if (!coordTrans.ZoomFactor(factor, mDrawRect))
			{
				UpdateView(ViewUpdateReason.Viewmap, this);
				return;
			}

			Vector2 min, max;
			ViewPortViewManC(out min, out max);

			// The world window is recomputed from the new corners so that it matches the zoomed
			// transform.
			mWCMin.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(min)));
			mWCMax.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(max)));

			// Invalidate the view level
			viewForm.Invalidate(mDrawRect);

			// immediateUpdate only decides whether the invalidated area is repainted right away.
			if (immediateUpdate == true)
			{
				viewForm.Update();
			}

			UpdateView(ViewUpdateReason.Viewmap, this);

		}

		/// <summary>
		/// Implements Direct Zoom.
		/// </summary>
		public override void ZoomRect(BBox2 zoomBox)
		{
			if (mPlanChild.FixedScale)
			{
				return;
			}

			// Unlike ViewPortViewManC, this uses the rectangle's absolute Left/Top/Right/Bottom
			// corners.
			Point dcMin = new Point(mDrawRect.Left, mDrawRect.Top);
			Point dcMax = new Point(mDrawRect.Right, mDrawRect.Bottom);

			Vector2 min = coordTrans.DCtoViewManC(dcMin);
			Vector2 max = coordTrans.DCtoViewManC(dcMax);

			// Top minus bottom, because the top pixel maps to the larger y value.
			double dy = min.y - max.y;
			double dx = max.x - min.x;
			double factor = 1.0;

			// The box's longer side sets the factor. For example, with a visible extent of dx=100
			// and dy=60 and a 20x10 box, the width wins and the factor is 100/20 = 5.
			if (zoomBox.Height < zoomBox.Width)
			{
				factor = dx / zoomBox.Width;
			}
			else
			{
				factor = dy / zoomBox.Height;
			}

			ZoomFactor(factor, false);

			// The box centre is mapped after the zoom, so the new transform is used; the pan then
			// moves that centre to the middle of the rectangle.
			Point center = coordTrans.ViewManCtoDC(zoomBox.GetCenter());
			// For a 200x100 rectangle the reference centre is (100,50); a box centre at (130,40)
			// pans by +30 in x and -10 in y.
			int xCenter = (mDrawRect.Right - mDrawRect.Left) / 2;
			int yCenter = (mDrawRect.Bottom - mDrawRect.Top) / 2;
			Point refCenter = new Point(xCenter, yCenter);

			PanStepX(center.X - refCenter.X, false);
			PanStepY(center.Y - refCenter.Y, false);

		}
		/// <summary>
		/// Changes WorldCoordinate view boundaries via mouse wheel.
		/// </summary>
		/// <param name="factor">Zoom in/out speed.</param>
		public override void ZoomFactorAtCursorPos(Vector3 p, double factor)
		{
			if (mPlanChild.FixedScale)
			{
				return;
			}

			// The world point under the mouse is taken before zooming. After the zoom, panning by
			// that point's pixel shift keeps it under the cursor.
			Vector3 pWC = DCtoWC(currentMousePos);

			UpdateView(ViewUpdateReason.Off, this);

			coordTrans.ZoomFactor(factor, mDrawRect);

			Point p2 = WCtoDC(pWC);

			// PanStepXY sends its own Off/Viewmap pair, nested inside this method's pair.
			PanStepXY(p2.X - currentMousePos.X, p2.Y - currentMousePos.Y);

			viewForm.Invalidate(mDrawRect);
			viewForm.Update();

			UpdateView(ViewUpdateReason.Viewmap, this);
		}
		/// <summary>
		/// Pans x.
		/// </summary>
		/// <param name="panStep">Step width.</param>
		public override void PanStepX(int panStep, bool immediateUpdate)
		{
			UpdateView(ViewUpdateReason.Off, this);

			coordTrans.PanStepX(panStep);

			Vector2 min, max;
			ViewPortViewManC(out min, out max);

			mWCMin.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(min)));
			mWCMax.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(max)));

			viewForm.Invalidate(mDrawRect);
			viewForm.Update();

			UpdateView(ViewUpdateReason.Viewmap, this);
		}
		/// <summary>
		/// Pans y.
		/// </summary>
		/// <param name="panStep">Step width.</param>
		public override void PanStepY(int panStep, bool immediateUpdate)
		{
			UpdateView(ViewUpdateReason.Off, this);

			coordTrans.PanStepY(panStep);

			Vector2 min, max;
			ViewPortViewManC(out min, out max);

			mWCMin.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(min)));
			mWCMax.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(max)));

			viewForm.Invalidate(mDrawRect);
			viewForm.Update();

			UpdateView(ViewUpdateReason.Viewmap, this);
		}
		/// <summary>
		/// Pan diagonal by x and y pixels.
		/// </summary>
		public override void PanStepXY(int PanStepX, int PanStepY)
		{
			// Both axes are shifted before one recompute and one repaint, so there is a single
			// redraw instead of two.
			UpdateView(ViewUpdateReason.Off, this);

			coordTrans.PanStepX(PanStepX);
			coordTrans.PanStepY(PanStepY);

			Vector2 min, max;
			ViewPortViewManC(out min, out max);

			mWCMin.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(min)));
			mWCMax.CopyValuesFrom(ViewMan2D.ViewManCtoWC(new Vector3(max)));

			viewForm.Invalidate(mDrawRect);
			viewForm.Update();

			UpdateView(ViewUpdateReason.Viewmap, this);
		}

		public override void Print()
		{
			ViewMapPlan viewMapPlan = mPlanChild.PlanView;
			if (viewMapPlan != null)
			{
				// The viewport is deselected first, as for the sheet's move and resize tools, so the
				// sheet is the active map its print area tool starts in.
				viewMapPlan.ActivePlanChild = null;
				viewMapPlan.Print();
			}
		}

		public void DrawChild(Graphics graphics, Rectangle childRect)
		{
			// Nothing is drawn for a null Graphics or an empty rectangle.
			if (graphics == null || childRect.Width == 0 || childRect.Height == 0)
			{
				return;
			}

			try
			{
				// The transform is rebuilt only on a size change, and the current world window is
				// stretched onto the new size; a move alone keeps the old transform.
				if (mDrawRect.Width != childRect.Width || mDrawRect.Height != childRect.Height)
				{
					Vector3 min = ViewMan2D.WCtoViewManC(mWCMin);
					Vector3 max = ViewMan2D.WCtoViewManC(mWCMax);
					CoordTrans newCoordTrans = new CoordTrans();
					newCoordTrans.Construct(childRect, min, max);
					coordTrans = newCoordTrans;
				}
				mDrawRect = childRect;

				// The screen path uses an offscreen bitmap; printing and image export draw
				// directly into the target Graphics.
				if (Brivelin.CyCore.Application.IsPrinting == false && !mPlanChild.PlanView.DrawingToImage)
				{
					Rectangle viewRect = mPlanChild.PlanView.ViewForm.ClientRectangle;
					Color bgColor = mPlanChild.PlanView.ViewForm.BackColor;

					// The visible part is the rectangle clipped to the form's client area; nothing
					// is drawn when they don't overlap.
					Rectangle rdClip = mDrawRect;
					if (rdClip.IntersectsWith(viewRect))
					{
						if (!viewRect.Contains(rdClip))
						{
							rdClip.Intersect(viewRect);
						}

						// The bitmap is only as large as the visible part.
						Bitmap member = new Bitmap(rdClip.Width, rdClip.Height, graphics);
						Graphics graphics1 = Graphics.FromImage(member);
						graphics1.PageUnit = GraphicsUnit.Pixel;

						Rectangle rdChild = new Rectangle(0, 0, mDrawRect.Width, mDrawRect.Height);

						// When the child starts left of or above the form, drawing is shifted by
						// that offset minus one pixel (X = -30 gives -31), so the visible portion
						// lands at the bitmap's origin.
						if (mDrawRect.X < 0 || mDrawRect.Y < 0)
						{
							int x = 0;
							int y = 0;

							if (mDrawRect.X < 0)
							{
								rdChild.X = mDrawRect.X;
								rdChild.Width = mDrawRect.Width;
								x = mDrawRect.X - 1;
							}
							if (mDrawRect.Y < 0)
							{
								rdChild.Y = mDrawRect.Y;
								rdChild.Height = mDrawRect.Height;
								y = mDrawRect.Y - 1;
							}

							Matrix matrix = new Matrix();
							matrix.Translate(x, y, MatrixOrder.Append);
							graphics1.Transform = matrix;
							graphics1.RenderingOrigin = new Point(x, y);
						}

						DrawAll(graphics1, rdChild, false);
						// The background is filled under the bitmap before it is copied to the
						// visible area's top-left corner.
						using (SolidBrush bgBrush = new SolidBrush(bgColor))
						{
							graphics.FillRectangle(bgBrush, rdClip);
						}
						graphics.DrawImageUnscaled(member, rdClip.Left, rdClip.Top);

						graphics1.Dispose();
						member.Dispose();
					}
				}
				else
				{
					// The saved state is restored in finally, so the clip and transform don't leak
					// into the rest of the page.
					GraphicsState gState = graphics.Save();
					Rectangle rdLayout = mDrawRect;

					// Set the clip rect of the graphics object to the panes layout rect.
					graphics.SetClip(rdLayout);

					// Apply the offset for the subwindow
					Matrix matrix = new Matrix();
					// Drawing inside the child starts at the rectangle's top-left corner on the
					// page.
					matrix.Translate(rdLayout.Left, rdLayout.Top, MatrixOrder.Append);
					// The page's own transform (its margins, a preview's scale) stays under the offset.
					matrix.Multiply(graphics.Transform, MatrixOrder.Append);
					graphics.Transform = matrix;
					graphics.RenderingOrigin = rdLayout.Location;

					try
					{
						DrawAll(graphics, rdLayout, false);
					}
					finally
					{
						graphics.Restore(gState);
					}
				}
			}
			catch
			{
				// Ignore exceptions
			}
		}

		public override void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
		{
			base.OnMouseUp(sender, e, contextMenu);
		}

		public override void OnPaint(object sender, PaintEventArgs e)
		{
			// Painting is handled by the sheet's view map, which covers this child as well.
			ViewMapPlan viewMapPlan = mPlanChild.PlanView;
			if (viewMapPlan != null)
			{
				viewMapPlan.OnPaint(sender, e);
			}
		}

		public override void Repaint(Graphics graphics)
		{
			ViewMapPlan viewMapPlan = mPlanChild.PlanView;
			if (viewMapPlan != null)
			{
				if (graphics != null)
				{
					// The sheet repaints with an identity transform, so no child offset applies;
					// the caller's transform is put back afterwards.
					Matrix oldMatrix = graphics.Transform;
					Matrix matrix = new Matrix();
					graphics.Transform = matrix;
					viewMapPlan.Repaint(graphics);
					graphics.Transform = oldMatrix;
				}
				else
				{
					viewMapPlan.Repaint(graphics);
				}
			}
		}

		//! Update display Graphics with supplied ViewUpdateReason
		/*!
		\param reason The ViewUpdateReason
		\param viewMap The ViewMap2D in which the function is being called.
		*/
		public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap)
		{
			// No update happens while the form is missing or hidden.
			if (viewForm == null || viewForm.Visible == false)
			{
				return;
			}

			// Offscreen invalidates the child's ChildRect and repaints it at once. Other reasons
			// draw straight onto the form, clipped to and offset by the drawing rectangle.
			if (reason == ViewUpdateReason.Offscreen)
			{
				Rectangle rcRefresh = mPlanChild.ChildRect;
				viewForm.Invalidate(rcRefresh);
				viewForm.Update();
			}
			else
			{
				using (Graphics graphics = viewForm.CreateGraphics())
				{
					graphics.SetClip(mDrawRect);

					Matrix matrix = new System.Drawing.Drawing2D.Matrix();
					matrix.Translate(mDrawRect.Left, mDrawRect.Top, MatrixOrder.Append);
					graphics.Transform = matrix;

					UpdateView(reason, viewMap, graphics);
				}
			}
		}

		//! Update view's and object's Graphics with supplied ViewUpdateReason
		/*!
		\param reason The ViewUpdateReason
		\param viewMap The ViewMap2D in which the function is being called.
		\param graphics The Graphics that will receive the output
		*/
		public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap, Graphics graphics)
		{
			// Only Off, Viewmap, Display and Select reach the base; any other reason is ignored.
			switch(reason)
			{
				case ViewUpdateReason.Off:
				{
					base.UpdateView(reason, viewMap, graphics);
					break;
				}
				case ViewUpdateReason.Viewmap:
				{
					base.UpdateView(reason, viewMap, graphics);
					break;
				}
				case ViewUpdateReason.Display:
				{
					base.UpdateView(reason, viewMap, graphics);
					break;
				}
				case ViewUpdateReason.Select:
				{
					base.UpdateView(reason, viewMap, graphics);
					break;
				}
				default:
				{
					break;
				}
			}
		}

		protected override void OnCmdViewVisibilities(object sender, EventArgs e)
		{
			base.OnCmdViewVisibilities(sender, e);
		}

		protected override void OnCmdViewProperties(object sender, EventArgs e)
		{
			// The visibility settings' category and foil properties are added to the child's
			// property dialog only while it is open. They are removed in finally, even after a
			// cancel or an exception, and their changes are applied only on OK.
			ViewVisibilitySettings viewVisibilitySettings = new ViewVisibilitySettings(ViewMan);

			if (mPlanChild != null)
			{
				try
				{
					mPlanChild.Properties.Add(viewVisibilitySettings.VisibleCategories);
					mPlanChild.Properties.Add(viewVisibilitySettings.VisibleFoils);

					if (mPlanChild.ShowDialog(Brivelin.CyCore.Application.MDIWindow) == DialogResult.OK)
					{
						bool b = viewVisibilitySettings.InitializeUpdate();
						viewVisibilitySettings.FinalizeUpdate(b);
					}
				}
				finally
				{
					mPlanChild.Properties.Remove(viewVisibilitySettings.VisibleCategories);
					mPlanChild.Properties.Remove(viewVisibilitySettings.VisibleFoils);
				}
			}
			else
			{
				viewVisibilitySettings.ShowDialog(Brivelin.CyCore.Application.MDIWindow);
			}
		}

		#endregion
	}
}
