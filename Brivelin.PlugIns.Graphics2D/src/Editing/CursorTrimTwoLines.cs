/*
 * Shows a two-line trim preview in the tool's current view map only: segments to add in green,
 * then segments to remove in red, both two pixels wide. The tool fills the two lists through their
 * properties; the cursor only draws them.
 */
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// CursorTrimTwoLines
	/// </summary>
	public class CursorTrimTwoLines : Cursor
	{
		readonly Line2List segmentsToAdd = new Line2List(1);
		readonly Line2List segmentsToDel = new Line2List(1);

		#region CONSTRUCTOR
		public CursorTrimTwoLines( Tool tool ) : base( tool )
		{
		}
		#endregion

		#region Draw
		/// <summary>
		/// draw
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="point"></param>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw(graphics, viewMap, point);

			// Other views get only the base cursor.
			if (viewMap == tool.CurrentViewMap)
			{
				// The pen settings stay on the cursor after this call, so the last color used is
				// red whenever the remove list is non-empty.
				if (segmentsToAdd.Count > 0)
				{
					lineWidth = 2;
					lineColor = Color.Green;
					DrawViewManLines2D( graphics, viewMap, Vector3.zeroVector, segmentsToAdd );
				}

				if (segmentsToDel.Count > 0)
				{
					lineWidth = 2;
					lineColor = Color.Red;
					DrawViewManLines2D( graphics, viewMap, Vector3.zeroVector, segmentsToDel );
				}
			}
		}
		#endregion

		public Line2List SegmentsToAdd
		{
			get
			{
				return segmentsToAdd;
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
