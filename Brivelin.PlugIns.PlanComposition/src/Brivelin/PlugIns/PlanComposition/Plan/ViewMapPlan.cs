/*
 * Implements a 2D view map for a plan sheet that can host embedded child views, called plan
 * children. While a child is active, zoom, pan, mouse and tooltip input goes to that child's own
 * view map, with coordinates shifted into the child's rectangle; otherwise the base class handles
 * it. The active child is held in one field and is changed either by the ActivePlanChild setter or
 * directly by SelectChildByPoint; each change repaints the old and new child areas and raises
 * ActivePlanChildChanged. Mouse moves hit-test the active child's frame to set move or resize
 * flags, and the next click turns those flags into a move or resize tool pushed on the tool stack.
 * Document-writing and view-closing events from the document manager clear the active child or
 * remove plan children; these handlers are subscribed in the constructor and removed by Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using Brivelin.PlugIns.PlanComposition.Tools;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Measuring;
using Brivelin.CyCore.Printing;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;


using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;

using PlanTools;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
	public class ViewMapPlan : ViewMap2D, IDisposable
	{
		#region construction / destruction

		public ViewMapPlan(IView view, ViewManPlan viewMan)
			: base(view, viewMan)
		{
			if (view != null)
			{
				// The hook lets the view ask which map is active, and it gets the active child's
				// map whenever one exists (see GetActiveViewMap).
				view.ViewMapHook = new ViewMapHookDelegate(GetActiveViewMap);
			}

			// These subscriptions are removed only in Dispose(true); until then the document
			// manager holds a reference to this map.
			Application.DocManager.DocumentWriting += new DocumentCancelEventHandler(DocManager_DocumentWriting);
			Application.DocManager.ViewClosing += new ViewCancelEventHandler(DocManager_ViewClosing);
		}

		/// <summary>
		/// Unsubscribes only on the first call and only when disposing is true, but alreadyDisposed
		/// is set in either case. Unsubscribing with a newly created delegate works because
		/// delegates compare equal by target and method.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!alreadyDisposed)
			{
				if (disposing)
				{
					Application.DocManager.DocumentWriting -= new DocumentCancelEventHandler(DocManager_DocumentWriting);
					Application.DocManager.ViewClosing -= new ViewCancelEventHandler(DocManager_ViewClosing);
				}
			}
			alreadyDisposed = true;
		}

		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		#region Event handling

		/// <summary>
		/// Raised with the new active child, or null, after each selection change from the setter
		/// or from SelectChildByPoint.
		/// </summary>
		public delegate void ActivePlanChildChangedHandler(ViewMapPlan sender, BPlanChild activePlanChild);
		public event ActivePlanChildChangedHandler ActivePlanChildChanged;

		#endregion

		#region Private fields

		private BPlanChild activePlanChild = null;
		/// <summary>
		/// Set only for the duration of ZoomRect, so that zoom and pan calls made during it act on
		/// this map and are not forwarded to the active child.
		/// </summary>
		private bool suppressParentZoom = false;
		/// <summary>
		/// moveChild and resizeChild are set by OnMouseMove from the frame hit test and are
		/// consumed by the next OnViewClick.
		/// </summary>
		private bool moveChild = false;
		private bool resizeChild = false;
		/// <summary>
		/// Section index written by FrameHitTest. After a frame hit, a negative value means move,
		/// and 0 to 3 select the corner that OnViewClick uses for resizing.
		/// </summary>
		private int tryResizeSection = -1;
		/// <summary>
		/// True only while DrawAllToImage runs the base drawing; it is exposed as DrawingToImage.
		/// </summary>
		private bool disposingImage = false;

		private bool alreadyDisposed = false;

		#endregion

		#region Public properties

		public BPlanChild ActivePlanChild
		{
			get
			{
				return activePlanChild;
			}
			set
			{
				// Assigning the current value does nothing: there is no repaint and no event.
				if (activePlanChild != value)
				{
					try
					{
						Rectangle rectToInvalidate;

						if (activePlanChild != null)
						{
							activePlanChild.IsSelected = false;

							if (activePlanChild.Child2D != null)
							{
								// The child's drawing box is converted to device points and
								// normalised with Min and Abs because the axes may flip. For
								// example, pt1 (10,80) and pt2 (60,20) give the rectangle
								// (10,20,50,60), which is then grown by 4 pixels on each side.
								BBox2 bbox = activePlanChild.Child2D.GetDrawingRect(ViewMan2D, this);
								Point pt1 = ViewManCtoDC(bbox.min);
								Point pt2 = ViewManCtoDC(bbox.max);
								rectToInvalidate = new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Abs(pt1.X - pt2.X), Math.Abs(pt1.Y - pt2.Y));
							}
							else
							{
								rectToInvalidate = activePlanChild.ChildRect;
							}

							rectToInvalidate.Inflate(4, 4);
							viewForm.Invalidate(rectToInvalidate);
						}

						activePlanChild = value;

						if (activePlanChild != null)
						{
							activePlanChild.IsSelected = true;

							if (activePlanChild.Child2D != null)
							{
								BBox2 bbox = activePlanChild.Child2D.GetDrawingRect(ViewMan2D, this);
								Point pt1 = ViewManCtoDC(bbox.min);
								Point pt2 = ViewManCtoDC(bbox.max);
								rectToInvalidate = new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Abs(pt1.X - pt2.X), Math.Abs(pt1.Y - pt2.Y));
							}
							else
							{
								rectToInvalidate = activePlanChild.ChildRect;
							}

							rectToInvalidate.Inflate(4, 4);
							viewForm.Invalidate(rectToInvalidate);
						}

						// Update paints the invalidated areas at once, before listeners are
						// notified.
						viewForm.Update();

						RaiseActivePlanChildChangedEvent(activePlanChild);
					}
					catch
					{
						// If anything fails, the selection is dropped, the whole form is
						// invalidated, and listeners are told the active child is null.
						if (activePlanChild != null)
						{
							activePlanChild.IsSelected = false;
							activePlanChild = null;
						}

						viewForm.Invalidate();

						RaiseActivePlanChildChangedEvent(activePlanChild);
					}
				}
			}
		}

		public bool DrawingToImage
		{
			get
			{
				return disposingImage;
			}
		}

		#endregion

		#region Internal methods
		internal CoordTrans CoordTransform
		{
			get
			{
				return coordTrans;
			}
		}
		#endregion

		#region Method implementations of abstract ViewMap2D

		public override void InitViewMap(Vector3 wcMin, Vector3 wcMax)
		{
			Rectangle clientRect = viewForm.ClientRectangle;
			Vector3 orgMin = wcMin;
			Vector3 orgMax = wcMax;

			// On a plan view, the given world extents are replaced by the sheet size times the
			// scale, with a one-unit margin. For example, a 420x297 sheet at scale 1 maps (-1,-1)
			// to (421,298).
			BViewPlan view = ViewFoil as BViewPlan;

			if (view != null)
			{
				SizeF viewRect = view.ViewSheetProps.SheetSize;

				orgMin = new Vector3(-1, -1, 0);
				orgMax = new Vector3(viewRect.Width * ViewMan2D.Scale + 1, viewRect.Height * ViewMan2D.Scale + 1, 0);
			}

			Vector3 cMin = ViewMan2D.WCtoViewManC(orgMin);
			Vector3 cMax = ViewMan2D.WCtoViewManC(orgMax);

			// A section view with a zero-height extent gets a square y range starting at the
			// working plane's z. For example, lenX 10 at z 3 gives y from 3 to 13, so the
			// transform is not built on a zero height.
			if (viewMan is ViewManSection && Util.Abs(cMax.y - cMin.y) < 1e-05)
			{
				double lenX = Util.Abs(cMax.x - cMin.x);
				double zLevel = this.WorkingPlane.PlanePoint.z;

				cMin.y = zLevel;
				cMax.y = zLevel + lenX;
			}

			coordTrans.Construct(clientRect, cMin, cMax);
		}

		public override bool IsValid(IViewMapGeo startViewMap, Tool tool)
		{
			// Accepts a fixed set of tool types, plus any tool whose namespace contains the
			// Graphics2D plug-in name; startViewMap is not consulted.
			if (tool is ToolSelect) { return true; }
			if (tool is ToolMove) { return true; }
			if (tool is ToolRotate) { return true; }
			if (tool is ToolRotateInViewPlane) { return true; }
			if (tool is ToolRectZoom) { return true; }
			if (tool is ToolPlaceObject) { return true; }
			if (tool is ToolPlaceSymbol) { return true; }
			if (tool is ToolPrintArea) { return true; }
			if (tool is TextTool) { return true; }
			if (tool is MeasuringTool) { return true; }
			if (tool is MeasureTool) { return true; }
			if (tool is GuideArcTool) { return true; }
			if (tool is GuideCircleTool) { return true; }
			if (tool is GuideElementTool) { return true; }
			if (tool is GuideEllipseTool) { return true; }
			if (tool is GuideLineTool) { return true; }
			if (tool is GuideRectTool) { return true; }
			if (tool is ToolReshapeEdgeTranslation) { return true; }
			if (tool is ToolReshapeObject) { return true; }
			if (tool is ToolReshapePointDeletion) { return true; }
			if (tool is ToolReshapePointInsertion) { return true; }

			Type toolType = tool.GetType();
			string typeNamespace = toolType.Namespace;

			if (typeNamespace.Contains("Brivelin.PlugIns.Graphics2D"))
			{
				return true;
			}

			return false;
		}

		public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap, Graphics graphics)
		{
			// Each cursor action runs only when the tool stack is empty or its top tool accepts
			// this map as context. Clearing is skipped if the cursor is already cleared, and
			// cursorCleared records that it was done.
			bool toolStackIsNotEmpty = !ToolStack.IsEmpty;
			Tool currentTool = ToolStack.Peek();

			switch (reason)
			{
				case ViewUpdateReason.cursorClear:

					if (!toolStackIsNotEmpty || currentTool != null && currentTool.IsContextValid(this))
					{
						if (!IsCursorCleared)
						{
							ToolStack.ClearCursor(graphics, this);
							cursorCleared = true;
						}
					}
					break;

				case ViewUpdateReason.cursorReplace:

					if (!toolStackIsNotEmpty || currentTool != null && currentTool.IsContextValid(this))
					{
						ToolStack.ReplaceCursor(graphics, this);
					}
					break;

				case ViewUpdateReason.cursorDraw:

					if (!toolStackIsNotEmpty || currentTool != null && currentTool.IsContextValid(this))
					{
						ToolStack.DrawCursor(graphics, this);
					}
					break;

				case ViewUpdateReason.cursorDrawOld:

					if (!toolStackIsNotEmpty || currentTool != null && currentTool.IsContextValid(this))
					{
						ToolStack.DrawOldCursor(graphics, this);
					}
					break;
			}
		}

		/// <summary>
		/// Validates the image, then raises DrawingToImage while the base draws. Any exception from
		/// the base becomes a false result, and the finally block always resets the flag.
		/// </summary>
		public override bool DrawAllToImage(Image image)
		{
			if (image == null)
			{
				throw new BaseArgumentNullException("image");
			}

			if (image.Width == 0 || image.Height == 0)
			{
				throw new BaseInvalidOperationException("invalid image size");
			}

			bool result = false;

			disposingImage = true;
			try
			{
				result = base.DrawAllToImage(image);
			}
			catch
			{
				result = false;
			}
			finally
			{
				disposingImage = false;
			}

			return result;
		}

		public override void ZoomFactor(double factor, bool immediateUpdate)
		{
			// Forwards to the active child unless ZoomRect is running or the child is not
			// zoomable; a 2D child with a fixed scale keeps its zoom and the sheet zooms instead.
			if (!suppressParentZoom && IsZoomableChild(activePlanChild))
			{
				activePlanChild.ViewMapChild.ZoomFactor(factor, immediateUpdate);
			}
			else
			{
				base.ZoomFactor(factor, immediateUpdate);
			}
		}

		public override void ZoomRect(BBox2 zoomBox)
		{
			// The finally block guarantees that the flag is cleared even if the base zoom throws;
			// otherwise all later zooming would stay on the sheet.
			suppressParentZoom = true;
			try
			{
				base.ZoomRect(zoomBox);
			}
			finally
			{
				suppressParentZoom = false;
			}
		}

		public override void ZoomFactorAtCursorPos(Vector3 p, double factor)
		{
			if (!suppressParentZoom && IsZoomableChild(activePlanChild))
			{
				activePlanChild.ViewMapChild.ZoomFactorAtCursorPos(p, factor);
			}
			else
			{
				base.ZoomFactorAtCursorPos(p, factor);
			}
		}

		public override void ShowAll()
		{
			// Unlike ZoomFactor, this does not check suppressParentZoom.
			if (IsZoomableChild(activePlanChild))
			{
				activePlanChild.ViewMapChild.ShowAll();
			}
			else
			{
				base.ShowAll();
			}
		}

		public override void PanStepX(int panStep, bool immediateUpdate)
		{
			// Panning is forwarded to any active child that has a map, including fixed-scale
			// children, which zooming skips.
			if (!suppressParentZoom && activePlanChild != null && activePlanChild.ViewMapChild != null)
			{
				activePlanChild.ViewMapChild.PanStepX(panStep, immediateUpdate);
			}
			else
			{
				base.PanStepX(panStep, immediateUpdate);
			}
		}

		public override void PanStepY(int panStep, bool immediateUpdate)
		{
			if (!suppressParentZoom && activePlanChild != null && activePlanChild.ViewMapChild != null)
			{
				activePlanChild.ViewMapChild.PanStepY(panStep, immediateUpdate);
			}
			else
			{
				base.PanStepY(panStep, immediateUpdate);
			}
		}

		public override void PanStepXY(int PanStepX, int PanStepY)
		{
			// PanStepXY ignores suppressParentZoom, unlike PanStepX and PanStepY.
			if (activePlanChild != null && activePlanChild.ViewMapChild != null)
			{
				activePlanChild.ViewMapChild.PanStepXY(PanStepX, PanStepY);
			}
			else
			{
				base.PanStepXY(PanStepX, PanStepY);
			}
		}

		public override bool Snap(Vector3 point, SnapInfo snapInfo)
		{
			if (point == null)
			{
				throw new BaseArgumentNullException("point");
			}

			if (snapInfo == null)
			{
				throw new BaseArgumentNullException("snapInfo");
			}

			SnapSettings snapSettings = Application.Settings.Snap;

			// When snapping is disabled globally, the method returns false without searching.
			// Otherwise the configured snappable object types are passed to the detection
			// overload.
			if (!snapSettings.Enabled)
			{
				return false;
			}

			ObjectDetectionArgs detectionArgs = new ObjectDetectionArgs(snapSettings.SnapableObjects);

			return Snap(point, snapInfo, detectionArgs);
		}

		public override bool SelectByPoint(Vector3 point, SelectionList selectedObjects)
		{
			if (point == null)
			{
				throw new BaseArgumentNullException("point");
			}

			if (selectedObjects == null)
			{
				throw new BaseArgumentNullException("selectedObjects");
			}

			// If the base finds nothing, the plan children are tried. On a child hit, the
			// document's selected objects are copied into ToolSelect.CurrentSelection with a value
			// of 0.0, but the method still returns false.
			if (!base.SelectByPoint(point, selectedObjects))
			{
				if (SelectChildByPoint(point))
				{
					BaseObjectCollList selectedObjs = viewMan.ViewManDoc.SelectedObjects;
					foreach (BaseObject obj in selectedObjs)
					{
						ToolSelect.CurrentSelection.Add(new Selection(obj, 0.0));
					}
				}
				return false;
			}

			return true;
		}

		#endregion

		#region Method implementations of virtual ViewMap2D

		public override void OnMouseMove(object sender, MouseEventArgs args)
		{
			// While the form timer runs and a move or resize is pending, moves are ignored so that
			// the flags survive until the click.
			if (view.FormTimer.Enabled)
			{
				if (moveChild || resizeChild)
				{
					return;
				}
			}

			moveChild = false;
			resizeChild = false;

			currentMousePos.X = args.X;
			currentMousePos.Y = args.Y;

			if (activePlanChild != null && activePlanChild.ViewMapChild != null)
			{
				Point pt = new Point(args.X, args.Y);
				ToolStack toolStack = base.ToolStack;
				// Frame hit testing happens only when no tool is running and the child has a 2D
				// part.
				if (toolStack.IsEmpty && activePlanChild.Child2D != null)
				{
					if (activePlanChild.Child2D.FrameHitTest(this, pt, ref tryResizeSection))
					{
						// Sections 1 and 3 get the NW-SE cursor and the other sections get NE-SW;
						// a hit with a negative section means the frame is being dragged.
						if (tryResizeSection >= 0)
						{
							resizeChild = true;
							if (tryResizeSection == 1 || tryResizeSection == 3)
							{
								viewForm.Cursor = Cursors.SizeNWSE;
							}
							else
							{
								viewForm.Cursor = Cursors.SizeNESW;
							}
						}
						else
						{
							moveChild = true;
							viewForm.Cursor = Cursors.SizeAll;
						}
					}
					else
					{
						viewForm.Cursor = Cursors.Default;
					}
				}

				Point childPt = new Point(args.X, args.Y);

				Rectangle rect = activePlanChild.ChildRect;
				if (rect.Contains(childPt))
				{
					// Child coordinates are offset by the child rectangle's top-left corner. For
					// example, the mouse at (150,90) over a rectangle at (100,40) becomes (50,50).
					MouseEventArgs childArgs = new MouseEventArgs(args.Button, args.Clicks, args.X - rect.Left, args.Y - rect.Top, args.Clicks);
					activePlanChild.ViewMapChild.OnMouseMove(sender, childArgs);
				}
			}
			else
			{
				base.OnMouseMove(sender, args);
			}
		}

		public override void OnMouseUp(object sender, MouseEventArgs args, ContextMenu contextMenu)
		{
			if (activePlanChild != null && activePlanChild.ViewMapChild != null)
			{
				Point childPt = new Point(args.X, args.Y);

				Rectangle rect = activePlanChild.ChildRect;
				if (rect.Contains(childPt))
				{
					MouseEventArgs childArgs = new MouseEventArgs(args.Button, args.Clicks, args.X - rect.Left, args.Y - rect.Top, args.Clicks);
					activePlanChild.ViewMapChild.OnMouseUp(sender, childArgs, contextMenu);
				}
				else
				{
					// Releasing outside the child while a rectangle zoom is running aborts all
					// tools.
					if (!ToolStack.IsEmpty && ToolStack.Peek() is ToolRectZoom)
					{
						ToolStack.AbortAllTools();
					}
				}
			}
			else
			{
				base.OnMouseUp(sender, args, contextMenu);
			}
		}

		public override void OnViewClick(object sender, MouseEventArgs args)
		{
			if (activePlanChild != null && moveChild)
			{
				BPlanChild toMove = activePlanChild;
				// Clearing through the setter deselects the child, repaints it and raises the
				// event before the move tool is pushed.
				ActivePlanChild = null;

				Tool moveTool = new PlanChildMoveTool(toMove.Document, toMove.Foil, ResourceHelper.GetString("strUndoPlanChildMove"), toMove);
				ToolStack.Push(moveTool, true);

				moveChild = false;
			}
			else if (activePlanChild != null && resizeChild)
			{
				BPlanChild toResize = activePlanChild;
				ActivePlanChild = null;
				Vector3 newSize = new Vector3();
				newSize.z = toResize.StartPoint.z;

				// The corner passed to the resize tool is chosen by section: 0 takes max x and max
				// y, 1 max x and min y, 2 min x and min y, and anything else min x and max y. For
				// example, start (0,0), end (10,5) and section 1 give (10,0), with z taken from
				// the start point.
				if (tryResizeSection == 0)
				{
					newSize.x = Math.Max(toResize.StartPoint.x, toResize.EndPoint.x);
					newSize.y = Math.Max(toResize.StartPoint.y, toResize.EndPoint.y);
				}
				else if (tryResizeSection == 1)
				{
					newSize.x = Math.Max(toResize.StartPoint.x, toResize.EndPoint.x);
					newSize.y = Math.Min(toResize.StartPoint.y, toResize.EndPoint.y);
				}
				else if (tryResizeSection == 2)
				{
					newSize.x = Math.Min(toResize.StartPoint.x, toResize.EndPoint.x);
					newSize.y = Math.Min(toResize.StartPoint.y, toResize.EndPoint.y);
				}
				else
				{
					newSize.x = Math.Min(toResize.StartPoint.x, toResize.EndPoint.x);
					newSize.y = Math.Max(toResize.StartPoint.y, toResize.EndPoint.y);
				}

				Tool resizeTool = new PlanChildResizeTool(toResize.Document, toResize.Foil, ResourceHelper.GetString("strUndoPlanChildSize"), toResize, newSize);
				ToolStack.Push(resizeTool, true);

				resizeChild = false;
				return;
			}
			else if (activePlanChild != null)
			{
				Point childPt = new Point(args.X, args.Y);

				Rectangle rect = activePlanChild.ChildRect;
				// A click inside the child reaches it only if the child's map is a ViewMap2D. A
				// click outside reaches the sheet only when no tool is active.
				if (rect.Contains(childPt))
				{
					MouseEventArgs childArgs = new MouseEventArgs(args.Button, args.Clicks, args.X - rect.Left, args.Y - rect.Top, args.Clicks);

					ViewMap2D viewMap2D = activePlanChild.ViewMapChild as ViewMap2D;
					if (viewMap2D != null)
					{
						viewMap2D.OnViewClick(sender, childArgs);
					}
				}
				else if (ToolStack.IsEmpty)
				{
					base.OnViewClick(sender, args);
				}
			}
			else
			{
				base.OnViewClick(sender, args);
			}
		}

		public override void OnClosed(object sender, EventArgs args)
		{
			base.OnClosed(sender, args);

			// After the base close, the plan view is taken from the active foil or, failing that,
			// found among the document group's objects as the BViewPlan bound to this view; its
			// plan children are then removed.
			BViewPlan activeView = activeFoil as BViewPlan;

			if (activeView == null)
			{
				foreach (BaseObject obj in viewMan.ViewManDoc.DocumentGroup.BaseObjectList)
				{
					BViewPlan view = obj as BViewPlan;

					if (view != null && view.View == this.view)
					{
						activeView = view;
						break;
					}
				}
			}

			if (activeView != null)
			{
				activeView.RemovePlanChilds();
			}
		}

		public override ObjectToolTipInfo GetToolTipInfoAtPoint(System.Drawing.Point point)
		{
			if (activePlanChild != null && activePlanChild.ViewMapChild != null)
			{
				Rectangle rect = activePlanChild.ChildRect;
				if (rect.Contains(point))
				{
					Point childPt = new Point(point.X - rect.Left, point.Y - rect.Top);
					return activePlanChild.ViewMapChild.GetToolTipInfoAtPoint(childPt);
				}
			}
			return base.GetToolTipInfoAtPoint(point);
		}

		#endregion


		private void DocManager_DocumentWriting(DocumentCancelEventArgs args)
		{
			if (args != null)
			{
				// The active child is cleared before this map's own document is written; writes of
				// other documents are ignored.
				if (args.Document == viewMan.ViewManDoc)
				{
					ActivePlanChild = null;
				}
			}
		}

		private void DocManager_ViewClosing(ViewCancelEventArgs args)
		{
			// During application or document shutdown the handler returns before touching
			// anything.
			if (Application.MDIParent.IsApplicationClosing || Application.DocManager.IsClosingDocument(viewMan.ViewManDoc))
			{
				// Update of view is not permitted while closing
				return;
			}

			// Acts only for this view while this object is its map: it removes the plan children
			// and lets the close proceed.
			if (args != null && args.View == view && args.View.ViewMap == this)
			{
				BViewPlan parent = viewFoil as BViewPlan;

				if (parent != null)
				{
					parent.RemovePlanChilds();
				}

				args.Cancel = false;
			}
		}

		private IViewMap GetActiveViewMap()
		{
			if (activePlanChild != null && activePlanChild.ViewMapChild != null)
			{
				return activePlanChild.ViewMapChild;
			}
			else
			{
				return this;
			}
		}

		private bool IsZoomableChild(BPlanChild child)
		{
			// Zoomable means the child has a map and is not a fixed-scale 2D child; null gives
			// false.
			if (child == null || child.ViewMapChild == null)
			{
				return false;
			}

			if (child is BPlanChild2D && ((BPlanChild2D)child).FixedScale)
			{
				return false;
			}

			return true;
		}

		private void RaiseActivePlanChildChangedEvent(BPlanChild activePlanChild)
		{
			// Copying the delegate to a local keeps the null check and the call on the same list
			// of handlers.
			ActivePlanChildChangedHandler handler = ActivePlanChildChanged;
			if (handler != null)
			{
				handler(this, activePlanChild);
			}
		}

		private bool SelectChildByPoint(Vector3 point)
		{
			// Converts the point to device coordinates and tests the plan children in list order
			// against ChildRect grown by the selection radius; the first hit wins. For example,
			// with radius 3, the rectangle (100,40,200,100) accepts x from 97 to 303.
			BViewPlan rootView = viewFoil as BViewPlan;

			if (rootView != null)
			{
				Point pt = WCtoDC(point);

				foreach (BaseObject obj in rootView.BaseObjectList)
				{
					BPlanChild planChild = obj as BPlanChild;

					if (planChild != null)
					{
						Rectangle rectChild = planChild.ChildRect;

						int radius = Application.Settings.Selection.SelectionRadius;
						rectChild.Inflate(radius, radius);

						if (rectChild.Contains(pt))
						{
							// Hitting the child that is already active returns true without
							// repainting or raising the event.
							if (planChild != activePlanChild)
							{
								if (activePlanChild != null)
								{
									Rectangle rectToInvalidate;

									if (activePlanChild.Child2D != null)
									{
										BBox2 bbox = activePlanChild.Child2D.GetDrawingRect(ViewMan2D, this);
										Point pt1 = ViewManCtoDC(bbox.min);
										Point pt2 = ViewManCtoDC(bbox.max);
										rectToInvalidate = new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Abs(pt1.X - pt2.X), Math.Abs(pt1.Y - pt2.Y));
									}
									else
									{
										rectToInvalidate = activePlanChild.ChildRect;
									}

									rectToInvalidate.Inflate(4, 4);
									viewForm.Invalidate(rectToInvalidate);
								}

								// The field is set directly here; the setter is not used, so the
								// previous child is deselected explicitly.
								if (activePlanChild != null)
								{
									activePlanChild.IsSelected = false;
								}
								activePlanChild = planChild;
								activePlanChild.IsSelected = true;

								Rectangle invalidRect;

								if (activePlanChild.Child2D != null)
								{
									BBox2 bbox = activePlanChild.Child2D.GetDrawingRect(ViewMan2D, this);
									Point pt1 = ViewManCtoDC(bbox.min);
									Point pt2 = ViewManCtoDC(bbox.max);
									invalidRect = new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Abs(pt1.X - pt2.X), Math.Abs(pt1.Y - pt2.Y));
								}
								else
								{
									invalidRect = activePlanChild.ChildRect;
								}

								invalidRect.Inflate(4, 4);
								viewForm.Invalidate(invalidRect);
								viewForm.Update();

								RaiseActivePlanChildChangedEvent(activePlanChild);
							}

							return true;
						}
					}
				}
			}

			// On a miss, the active child is deselected and repainted; the event is raised only if
			// a child was active.
			bool raiseEvent = false;

			if (activePlanChild != null)
			{
				Rectangle rectToInvalidate;

				if (activePlanChild.Child2D != null)
				{
					BBox2 bbox = activePlanChild.Child2D.GetDrawingRect(ViewMan2D, this);
					Point pt1 = ViewManCtoDC(bbox.min);
					Point pt2 = ViewManCtoDC(bbox.max);
					rectToInvalidate = new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Abs(pt1.X - pt2.X), Math.Abs(pt1.Y - pt2.Y));
				}
				else
				{
					rectToInvalidate = activePlanChild.ChildRect;
				}

				rectToInvalidate.Inflate(4, 4);
				viewForm.Invalidate(rectToInvalidate);

				raiseEvent = true;
				activePlanChild.IsSelected = false;
			}

			activePlanChild = null;
			viewForm.Update();

			if (raiseEvent)
			{
				RaiseActivePlanChildChangedEvent(activePlanChild);
			}

			return false;
		}
	}
}
