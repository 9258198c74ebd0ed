/*
 * Models a rectangular grid of dot markers placed at origin plus whole multiples of stepX and
 * stepY, in view-manager coordinates. Draw and DrawSelected choose a colour and hand it to
 * CCDrawGrid, which paints the dots that fall inside the visible region. SnapToPoint moves a point
 * to its nearest grid node, and SelectByPoint builds on it. Both drawing and snapping do nothing
 * when one grid step would span fewer than minPixelDistance device pixels. The grid has an empty
 * bounding box, no lines and no document object, and transforms and clipping leave it unchanged.
 */
using System;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Drawing;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.V2D
{
#region Class V2DGridRectangular

/// <summary>
/// Provides a rectangular grid object.
/// </summary>
//##ModelId=3C670DC100BA
[Serializable]
public class V2DGridRectangular : V2DObject
{
	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info">The serialization information.</param>
	/// <param name="context">The streaming context.</param>
	//##ModelId=3C4DA05002D0
	protected V2DGridRectangular(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
	{
		// These keys must match the names written in GetObjectData, or deserialization fails.
		origin = (Vector2)info.GetValue("Origin", typeof(Vector2));
		stepX = (double)info.GetValue("StepX", typeof(double));
		stepY = (double)info.GetValue("StepY", typeof(double));
		markerProperties = (MarkerProperties)info.GetValue("MarkerProperties", typeof(MarkerProperties));
	}

	//##ModelId=3C5BCD3A00E4
	protected const int minPixelDistance = 6;

	/// <summary>
	/// Initializes a new instance of the <see cref="V2DGridRectangular"/> class.
	/// </summary>
	/// <param name="origin">The origin for the X as well as Y axis.</param>
	/// <param name="stepX">The step size in the X axis.</param>
	/// <param name="stepY">The step size in the Y axis.</param>
	/// <param name="markerProperties">The marker properties.</param>
	/// <param name="behaviorFlags">The initial behavior flags.</param>
	//##ModelId=3C5BCDDB02F3
	public V2DGridRectangular(Vector2 origin, double stepX, double stepY, MarkerProperties markerProperties, V2DObjectBehaviorFlags behaviorFlags) : base(behaviorFlags)
	{
		this.origin = origin;
		this.stepX = stepX;
		this.stepY = stepY;
		this.markerProperties = markerProperties;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="V2DGridRectangular"/> class.
	/// </summary>
	/// <param name="source">The instance from which to copy.</param>
	/// <exception cref="BaseArgumentNullException">
	/// Thrown when <paramref name="source"/> is <see langword="null"/>.
	/// </exception>
	//##ModelId=3C44150F030A
	public V2DGridRectangular(V2DGridRectangular source) : base(source)
	{
		origin = source.origin;
		stepX = source.stepX;
		stepY = source.stepY;
		markerProperties = source.markerProperties;
	}

	/// <summary>
	/// The origin for the X as well as Y axis.
	/// </summary>
	//##ModelId=3C440B090113
	protected Vector2 origin;

	/// <summary>
	/// The step size in the X axis.
	/// </summary>
	//##ModelId=3C440B0E036E
	protected double stepX;

	/// <summary>
	/// The step size in the Y axis.
	/// </summary>
	//##ModelId=3C440B0E0395
	protected double stepY;

	//##ModelId=3C440B0E03B0
	protected MarkerProperties markerProperties;

	//##ModelId=3C4D2417038F
	public override void ClipBounds(double minVal, double maxVal)
	{
	}

	//##ModelId=3C5BD1DE0126
	public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap)
	{
		// The box comes from a default BBox2, not from the grid's extent, so the grid adds nothing
		// to the extents of a view.
		return new V2DBoundingBox(new BBox2());
	}

	//##ModelId=3C5BD20F00A0
	public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap)
	{
		// The first result is cached in lastDrawingRect and returned on every later call, whatever
		// viewMap is passed.
		if (lastDrawingRect == null)
			lastDrawingRect = GetBoundingBox(viewMan, viewMap);
		return lastDrawingRect;
	}

	//##ModelId=3C75576800B6
	public override Line2List GetLines()
	{
		// Returns null rather than an empty list, so callers must check for null.
		return null;
	}

	//##ModelId=3C4CD5AF0261
	private void CCDrawGrid(ViewMap2D viewMap, Graphics graphics, Color color)
	{
		// No dots are drawn while the application is printing.
		if (Application.IsPrinting)
			return ;

		if (Visible)
		{
			using (GdiDrawing drawing = new GdiDrawing(graphics, 1, GdiDrawing.RGB(color.R, color.G, color.B)))
			{
				// The region comes from the view map's ClipBox when one is set, and otherwise from
				// the whole viewport.
				Vector2 clip1, clip2;
				if (viewMap.ClipBox != null)
				{
					clip1 = viewMap.ClipBox.min;
					clip2 = viewMap.ClipBox.max;
				}
				else
					viewMap.ViewPortViewManC(out clip1, out clip2);

				// Orders the two corners so that bbvmc1 is the minimum and bbvmc2 the maximum,
				// whatever orientation the view uses.
				Vector2 bbvmc1 = new Vector2(Util.Min(clip1.x, clip2.x), Util.Min(clip1.y, clip2.y));
				Vector2 bbvmc2 = new Vector2(Util.Max(clip1.x, clip2.x), Util.Max(clip1.y, clip2.y));
	
				// Widens the region by one step plus 0.01 on each side, so dots lying on or just
				// past the border are still drawn.
				bbvmc1.x -= stepX + 0.01;
				bbvmc1.y -= stepY + 0.01;
				bbvmc2.x += stepX + 0.01;
				bbvmc2.y += stepY + 0.01;

				double dlt1 = Math.Abs(bbvmc2.x-bbvmc1.x);
				double dlt2 = Math.Abs(bbvmc2.y-bbvmc1.y);
				Point pt1 = viewMap.ViewManCtoDC(bbvmc1);
				Point pt2 = viewMap.ViewManCtoDC(bbvmc2);
				int dlt1dc = Math.Abs(pt2.X-pt1.X);
				int dlt2dc = Math.Abs(pt2.Y-pt1.Y);
				// Guards the divisions below against a zero extent.
				if (dlt1 == 0.0 ||
					dlt2 == 0.0)
					return;
				// Pixels per grid step is the device extent times stepX divided by the world
				// extent. For example, 400 px across 200 units with stepX 2 gives 4 px, which is
				// below 6, so nothing is drawn; with stepX 5 it gives 10 px and the grid is drawn.
				int stepXpx = Util.RoundToInt(dlt1dc / (dlt1 / stepX));
				int stepYpx = Util.RoundToInt(dlt2dc / (dlt2 / stepY));
				if (Math.Abs(stepXpx) < minPixelDistance ||
					Math.Abs(stepYpx) < minPixelDistance)
					return;

				// Columns are walked outward from the origin, first leftward down to bbvmc1.x and
				// then rightward from the loop at 182. Because the walk starts at the origin, an
				// origin that lies far outside the view costs one empty iteration per step until
				// the walk reaches the region.
				for (double vmcx = origin.x; vmcx >= bbvmc1.x; vmcx -= stepX)
				{
					if (vmcx <= bbvmc2.x)
					{
						for (double vmcy = origin.y; vmcy >= bbvmc1.y; vmcy -= stepY)
						{
							if (vmcy <= bbvmc2.y)
							{
								Point pt = viewMap.ViewManCtoDC(new Vector2(vmcx, vmcy));
								// Each node is drawn as a one-pixel horizontal segment with the
								// 1-wide GDI pen, which shows as a dot.
								drawing.DrawLine(pt.X, pt.Y, pt.X+1, pt.Y);
							}
						}
						// Starts one step above origin.y so that the origin row, already drawn by
						// the downward loop, is not drawn twice.
						for (double vmcy = origin.y+stepY; vmcy <= bbvmc2.y; vmcy += stepY)
						{
							if (vmcy >= bbvmc1.y)
							{
								Point pt = viewMap.ViewManCtoDC(new Vector2(vmcx, vmcy));
								drawing.DrawLine(pt.X, pt.Y, pt.X+1, pt.Y);
							}
						}
					}
				}
				// Starts at origin.x + stepX, because the leftward loop has already drawn the
				// origin column.
				for (double vmcx = origin.x+stepX; vmcx <= bbvmc2.x; vmcx += stepX)
				{
					if (vmcx >= bbvmc1.x)
					{
						for (double vmcy = origin.y; vmcy >= bbvmc1.y; vmcy -= stepY)
						{
							if (vmcy <= bbvmc2.y)
							{
								Point pt = viewMap.ViewManCtoDC(new Vector2(vmcx, vmcy));
								drawing.DrawLine(pt.X, pt.Y, pt.X+1, pt.Y);
							}
						}
						for (double vmcy = origin.y+stepY; vmcy <= bbvmc2.y; vmcy += stepY)
						{
							if (vmcy >= bbvmc1.y)
							{
								Point pt = viewMap.ViewManCtoDC(new Vector2(vmcx, vmcy));
								drawing.DrawLine(pt.X, pt.Y, pt.X+1, pt.Y);
							}
						}
					}
				}
			}
		}
	}

	//##ModelId=3C4CCA380103
	public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags)
	{
		// Returns when the grid is hidden, or when DrawSelectedOnly is set unless
		// DrawHighlightedOnly is also set and the owner is highlighted. The next check also
		// returns when only highlighted drawing is wanted and the owner is not highlighted. With
		// DrawHighlightedOnly set and no owner, the grid is drawn.
		if (!Visible ||
			(DrawSelectedOnly && !(DrawHighlightedOnly && owner != null && owner.IsHighlighted == true)))
			return ;
		if (DrawHighlightedOnly && 
			owner != null && 
			owner.IsHighlighted == false)
			return ;

		// The highlight colour replaces the marker colour first, and paling is applied afterwards,
		// so setting both flags gives a pale highlight colour.
		Color color = markerProperties.MarkerColor;
		if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted))
			color = DrawUtil.HighlightColor;
		if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale))
			color = DrawUtil.PaleColorFrom(color);

		CCDrawGrid(viewMap, graphics, color);
	}

	//##ModelId=3C4CCFD50128
	public override void DrawSelected(ViewMap2D viewMap, Graphics graphics)
	{
		// Uses the selection colour unless DrawAlwaysNormal is set, in which case the normal
		// marker colour is used.
		if (Visible || DrawSelectedOnly)
		{
			if (!DrawAlwaysNormal)
			{
				CCDrawGrid(viewMap, graphics, Application.Settings.Selection.SelectionColor);
			}
			else
			{
				Color color = markerProperties.MarkerColor;
	
				CCDrawGrid(viewMap, graphics, color);
			}
		}
	}

	//##ModelId=3C4CE20D0366
	public override bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance)
	{
		if (viewMap == null || point == null)
			return false;

		Vector2 clip1, clip2;
		// Unlike CCDrawGrid, the search always uses the full viewport and ignores ClipBox, and the
		// region is not widened. A point outside the viewport therefore finds no node.
		viewMap.ViewPortViewManC(out clip1, out clip2);
		
		double dlt1 = Math.Abs(clip2.x-clip1.x);
		double dlt2 = Math.Abs(clip2.y-clip1.y);
		Rectangle rectangle = viewMap.ViewForm.ClientRectangle;
		// Uses the same density threshold as drawing, measured against the form's client
		// rectangle, so a grid too dense to be drawn cannot be snapped to.
		int stepXpx = Util.RoundToInt(rectangle.Width / (dlt1 / stepX));
		int stepYpx = Util.RoundToInt(rectangle.Height / (dlt2 / stepY));
		if (Math.Abs(stepXpx) < minPixelDistance ||
			Math.Abs(stepYpx) < minPixelDistance)
			return false;

		double tx, ty;
		double halfStepX = stepX / 2.0;
		double halfStepY = stepY / 2.0;
		bool found = false;
		double snapX = 0.0;
		double snapY = 0.0;
		// Finds the column interval (x - stepX, x] that holds point.x and snaps to whichever end
		// is nearer. For example, with origin.x 0, stepX 10 and point.x -13, x = -10 matches, and
		// since -13 > -15 the result is snapX = -10.
		for (double x=origin.x; x >= clip1.x; x -= stepX)
		{
			if (point.x <= x && point.x > x-stepX)
			{
				if (point.x > x-halfStepX)
					snapX = x;
				else
					snapX = x-stepX;
				// Inside the matched column, the rows below the origin are searched first and then
				// the rows above; a match breaks out of the column loop.
				for (double y=origin.y; y >= clip1.y; y -= stepY)
				{
					if (point.y <= y && point.y > y-stepY)
					{
						if (point.y > y-halfStepY)
							snapY = y;
						else
							snapY = y-stepY;
						found = true;
						break;
					}
				}
				if (found)
					break;
				for (double y=origin.y; y <= clip2.y; y += stepY)
				{
					if (point.y >= y && point.y < y+stepY)
					{
						if (point.y < y+halfStepY)
							snapY = y;
						else
							snapY = y+stepY;
						found = true;
						break;
					}
				}
				if (found)
					break;
			}
		}
		// This rightward search runs even after a match on the left. A point exactly on origin.x
		// matches in both searches and gets the same node again.
		for (double x=origin.x; x <= clip2.x; x += stepX)
		{
			if (point.x >= x && point.x < x+stepX)
			{
				if (point.x < x+halfStepX)
					snapX = x;
				else
					snapX = x+stepX;
				for (double y=origin.y; y >= clip1.y; y -= stepY)
				{
					if (point.y <= y && point.y > y-stepY)
					{
						if (point.y > y-halfStepY)
							snapY = y;
						else
							snapY = y-stepY;
						found = true;
						break;
					}
				}
				if (found)
					break;
				for (double y=origin.y; y <= clip2.y; y += stepY)
				{
					if (point.y >= y && point.y < y+stepY)
					{
						if (point.y < y+halfStepY)
							snapY = y;
						else
							snapY = y+stepY;
						found = true;
						break;
					}
				}
				if (found)
					break;
			}
		}
		if (found)
		{
			tx = snapX;
			ty = snapY;
			Vector2 delta = new Vector2(tx, ty);
			// Reports a snap only when the nearest node lies within distance. A null snapPoint
			// lets a caller test for a snap without receiving the node.
			if (distance >= point.GetDistanceTo(delta))
			{
				if (snapPoint != null)
					snapPoint.CopyValuesFrom(delta);
				return true;
			}
			else 
				return false;
		}
		return false;
	}

	//##ModelId=3C4CE85F0213
	public override bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance)
	{
		return false;
	}

	//##ModelId=3C75594E0093
	public override bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance)
	{
		// Snaps into a temporary vector and, on success, narrows distance to the real distance to
		// the node, which makes the result comparable with other objects' hits.
		Vector2 vector = new Vector2();
		double dist = distance;
		if (SnapToPoint(viewMap, point, vector, dist))
		{
			distance = point.GetDistanceTo(vector);
			return true;
		}
		return false;
	}

	//##ModelId=3C75594E00B0
	public override bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance)
	{
		return false;
	}

	//##ModelId=3C4CE9C20007
	/// <summary>
	/// The grid is a drawing aid of the view, not part of the drawing, so it gives no document
	/// object (exploding a symbol leaves it out).
	/// </summary>
	public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
	{
		return null;
	}

	public override object Clone()
	{
		// Builds the copy through the copy constructor, which copies the origin, the steps and the
		// marker properties.
		return new V2DGridRectangular(this);
	}

	//##ModelId=3C4CECF6029D
	public override void Transform(Matrix4 matrix)
	{
	}

	//##ModelId=3C4D0060014E
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		// The base state is written first, then the four grid fields under the keys the
		// serialization constructor reads.
		base.GetObjectData( info, context );
		
		info.AddValue( "Origin", origin);
		info.AddValue( "StepX", stepX);
		info.AddValue( "StepY", stepY);
		info.AddValue( "MarkerProperties", markerProperties);
	}
}
#endregion
}
