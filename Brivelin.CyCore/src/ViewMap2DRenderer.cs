/*
 * Redraws the part of a ViewMap2D's back buffer that lies inside one clipping rectangle and can be
 * cancelled midway. A caller first calls Initialize, which sets the rectangle and clears the stop
 * flag, and then calls Render. Render fills the rectangle with the form's back color and hands off
 * to RenderObjects. That method sorts each object's drawing list into pale, normal, highlighted
 * and selected buckets and draws the buckets in that order, so later layers paint over earlier
 * ones. The view's ClipBox is set only while the objects are drawn and is reset in a finally
 * block.
 */
using System;
using System.Xml.XPath;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore
{
	/// <summary>
	/// renders the objects of a ViewMap2D inside a clipping rectangle and
	/// supports clean cancel of the redraw.
	/// </summary>
	class ViewMap2DRenderer
	{
		readonly Brivelin.CyCore.ViewMap2D viewMap2D;
		Rectangle clippingRect;
		/// <summary>
		/// Volatile, so a stop requested from another thread is seen; it is checked between objects
		/// and between layers, and a stop leaves the buffer partly drawn.
		/// </summary>
		volatile bool stopRequested;

		public ViewMap2DRenderer(ViewMap2D parentViewMap2D)
		{
			viewMap2D = parentViewMap2D;
		}

		/// <summary>
		/// Must run before each Render, because it clears a stop left over from an earlier pass
		/// that would otherwise cancel this one at once.
		/// </summary>
		public void Initialize(Graphics graphics, Rectangle clippingRect)
		{
			this.clippingRect = clippingRect;
			stopRequested = false;
		}

		public void RequestStop()
		{
			stopRequested = true;
		}

		public void Render()
		{
			if (viewMap2D == null) return;
			// A rectangle with zero width or height has nothing to redraw, so the method returns
			// before clearing anything.
			if (viewMap2D.backGraphics == null || clippingRect.Width == 0 || clippingRect.Height == 0) return;

			// Clears old pixels under the objects about to be drawn.
			using ( Brush brush = new SolidBrush( viewMap2D.ViewForm.BackColor ) )
			{
				viewMap2D.backGraphics.FillRectangle( brush, clippingRect );
			}

			RenderObjects(viewMap2D.backGraphics);
		}

		private void RenderObjects(Graphics parentGraphics)
		{
			try
			{
				if (viewMap2D == null || parentGraphics == null || clippingRect.IsEmpty) return;
				if (viewMap2D.View == null || viewMap2D.View.Document == null || viewMap2D.View.Document.IsDisposed) return;

				// Converts the rectangle's device corners to view coordinates through
				// DCtoViewManC; a rectangle at (10,20) of size 100x50 uses the corners (10,20) and
				// (110,70).
				viewMap2D.ClipBox = new BBox2( viewMap2D.DCtoViewManC( new Point( clippingRect.Location.X, clippingRect.Location.Y ) ), viewMap2D.DCtoViewManC( new Point( clippingRect.Location.X + clippingRect.Width, clippingRect.Location.Y + clippingRect.Height ) ) );

				// jede zeichnung wird eingeteilt in
				//	1) normalen
				//	2) pale
				//	3) highlighted (fuer mouse-over-anzeige)
				//	4) selektierte
				//	5) hook-Felder
				// "complex" bedeutet hierbei, dass nur die objekte innerhalb des
				//	zeichnerahmens gezeichnet werden

				// "lighter than normal"
				BaseObjectV2DObjectListDictionary boV2DoLD = viewMap2D.ViewMan2D.ObjectV2DDictionary;
				BaseObject baseObject;
				V2DObjectList v2DoL;


				// includes light colors
				V2DObjectListCollList lrLCoLL = new V2DObjectListCollList();
				// "normal" colors
				V2DObjectListCollList lrNCoLL = new V2DObjectListCollList();
				// "heavier than normal
				V2DObjectListCollList lrHCoLL = new V2DObjectListCollList();
				// highlighted 
				V2DObjectListCollList lrHLCoLL = new V2DObjectListCollList();

				// The bucket tests run in a fixed order, so a selected object that is also pale is
				// drawn as selected. While printing, the selected and highlighted tests are
				// skipped, so those objects fall through to pale or normal.
				foreach (BaseObjectV2DObjectListPair x in boV2DoLD)
				{
					if (stopRequested) break;

					baseObject = x.Key;
					v2DoL = x.Value;

					// Infinite lists skip the bounding-box test and are always put in a bucket.
					if (v2DoL.IsInfinite)
					{
						if (baseObject.IsSelected && !Application.IsPrinting) { lrHCoLL.Add(v2DoL); }
						else if (viewMap2D.IsPale(baseObject)) { lrLCoLL.Add(v2DoL); }
						else if (baseObject.IsHighlighted && !Application.IsPrinting) { lrHLCoLL.Add(v2DoL); }
						else { lrNCoLL.Add(v2DoL); }
					}
					else if (v2DoL.IsComplex && !Application.IsPrinting)
					{
						// collect objects that are in clipping-frame
						V2DObjectList lcV2DoL = new V2DObjectList(v2DoL.Count);
						// Complex lists are filtered element by element, and only elements with a
						// non-empty drawing rectangle that passes VE against the clipping
						// rectangle are kept.
						foreach (V2DObject v2Do in v2DoL)
						{
							V2DBoundingBox v2DBB = v2Do.GetDrawingRect(viewMap2D.ViewMan2D, viewMap2D);
							if (stopRequested) break;
							if (!v2DBB.IsEmpty)
							{
								if (viewMap2D.VE(clippingRect, v2DBB)) lcV2DoL.Add(v2Do);
								if (stopRequested) break;
							}
						}
						// This branch runs only when not printing, so no printing check is needed;
						// the filtered list is put in a bucket even if it came out empty.
						if (baseObject.IsSelected){lrHCoLL.Add(lcV2DoL);}
						else if (viewMap2D.IsPale(baseObject)) { lrLCoLL.Add(lcV2DoL); }
						else if (baseObject.IsHighlighted) { lrHLCoLL.Add(lcV2DoL); }
						else { lrNCoLL.Add(lcV2DoL); }
					}
					else
					{
						// not complex or printing
						bool draw = true;
						// When printing, every non-infinite list is drawn with no clip test.
						if (!Application.IsPrinting)
						{
							V2DBoundingBox v2DBB = v2DoL.GetDrawingRect(viewMap2D.ViewMan2D, viewMap2D);
							if (stopRequested) break;
							// An object with an empty drawing rectangle is left out of every
							// bucket.
							if (v2DBB.IsEmpty) continue;
							draw = viewMap2D.VE(clippingRect, v2DBB);
							if (stopRequested) break;
						}
						if (draw)
						{
							if (baseObject.IsSelected && !Application.IsPrinting) { lrHCoLL.Add(v2DoL); }
							else if (viewMap2D.IsPale(baseObject)) { lrLCoLL.Add(v2DoL); }
							else if (baseObject.IsHighlighted && !Application.IsPrinting) { lrHLCoLL.Add(v2DoL); }
							else { lrNCoLL.Add(v2DoL); }
						}
					}
				}
				// Stop checks between layers return before later layers are drawn; the finally
				// block still resets ClipBox.
				if (stopRequested) return;
				// light colors
				if (lrLCoLL.Count > 0)
				{
					// Pale objects are drawn first, so normal, highlighted and selected objects
					// paint over them.
					foreach (V2DObjectList drawList in lrLCoLL)
					{
						if (stopRequested) break;
						foreach (V2DObject v2Do in drawList)
						{
							if (stopRequested) break;
							// An exception from one object's Draw is swallowed so the remaining
							// objects of the layer are still drawn.
							try
							{
								v2Do.Draw(viewMap2D, parentGraphics, V2DObjectDrawingFlags.Pale);
							}
							catch (Exception) { }
						}
					}
				}
				if (stopRequested) return;

				// normal colors
				if (lrNCoLL.Count > 0)
				{
					foreach ( V2DObjectList drawList in lrNCoLL ) 
					{
						if (stopRequested) break;
						foreach ( V2DObject v2Do in drawList )
						{
							if (stopRequested) break;
							try
							{
								v2Do.Draw( viewMap2D, parentGraphics, V2DObjectDrawingFlags.None );
							}
							catch ( Exception ) {}
						}
					}
				}
				if (stopRequested) return;

				// highlighted colors
				if (lrHLCoLL.Count > 0)
				{
					foreach (V2DObjectList drawList in lrHLCoLL)
					{
						if (stopRequested) break;
						foreach (V2DObject v2Do in drawList)
						{
							if (stopRequested) break;
							try
							{
								v2Do.Draw(viewMap2D, parentGraphics, V2DObjectDrawingFlags.Highlighted);
							}
							catch (Exception) { }
						}
					}
				}
				if (stopRequested) return;

				// selected
				if (lrHCoLL.Count > 0)
				{
					// Selected objects are drawn last through DrawSelected, so they appear on top.
					foreach (V2DObjectList drawList in lrHCoLL)
					{
						if (stopRequested) break;
						foreach (V2DObject v2Do in drawList)
						{
							if (stopRequested) break;
							try
							{
								v2Do.DrawSelected(viewMap2D, parentGraphics);
							}
							catch (Exception) { }
						}
					}
					// Hooks are drawn only when at least one selected list exists, and only after
					// all selected objects are drawn.
					if (stopRequested) return;
					// draw selector-hooks
					viewMap2D.DrawHooks(parentGraphics);
				}
			}
			finally
			{
				if (viewMap2D != null)
				{
					// Resetting ClipBox here means it holds a value only during a render, even
					// after a stop or an exception.
					viewMap2D.ClipBox = null;
				}
			}
		}
	}
}
