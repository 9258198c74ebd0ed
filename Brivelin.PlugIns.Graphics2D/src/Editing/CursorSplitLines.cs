/*
 * Highlights, in red and two pixels wide, the segments a split operation will remove, only in the
 * view map where the tool started. The tool fills SegmentsToDel and sets CurrentSegment; Draw
 * shows both without keeping the current segment in the list.
 */
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// CursorSplitLines
	/// </summary>
	public class CursorSplitLines : Cursor
	{
		Line2		currentSegment;
		/// <summary>
		/// Collection of pending segments, filled through SegmentsToDel.
		/// </summary>
		readonly Line2List	segmentsToDel = new Line2List(1);

		#region CONSTRUCTOR
		public CursorSplitLines( Tool tool ) : base( tool )
		{
		}
		#endregion

		#region Draw
		/// <summary>
		/// Draw
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="point"></param>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw(graphics, viewMap, point);

			// Reference comparison: other views showing the same document get no highlight.
			if (object.ReferenceEquals(viewMap, tool.StartViewMap))
			{
				if (segmentsToDel.Count > 0 || currentSegment != null)
				{
					// These fields persist after the call, so later drawing by this cursor also
					// uses the red wide pen.
					lineWidth = 2;
					lineColor = Color.Red;
					if (currentSegment != null)
					{
						// Added only for this draw so one call paints everything, then removed so
						// the list keeps just what the tool put in.
						segmentsToDel.Add( currentSegment );
					}
					DrawViewManLines2D( graphics, viewMap, Vector3.zeroVector, segmentsToDel );
					if (currentSegment != null)
					{
						segmentsToDel.Remove( currentSegment );
					}
				}
			}
		}
		#endregion

		public Line2 CurrentSegment
		{
			get
			{
				return currentSegment;
			}
			set
			{
				currentSegment = value;
			}
		}

		public Line2List SegmentsToDel
		{
			get
			{
				return segmentsToDel;
			}
		}
	}
}
