using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Chooses one of the outlines of the story's walls by a click inside it: the outlines of
	/// the story of the working foil (at the story's level) are outlineContours, the chosen one's
	/// index currentContour (-1 when the click lies inside none). The derived tool works on the
	/// chosen outline when the click finishes the tool.
	/// </summary>
	public class ToolChooseContour : ToolOnePoint
	{
		protected Poly3List outlineContours;
		protected int currentContour = -1;

		public ToolChooseContour(Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText, new CursorStandard(null, CursorStandard.CursorType.CrossWire), ExclusiveMode.Exclusive)
		{
			cursor = new CursorStandard(this, CursorStandard.CursorType.CrossWire);
			outlineContours = new Poly3List();
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			if (story == null)
				return;
			Poly2List outlines = story.GetOutlineContours();
			if (outlines == null)
				return;
			foreach (Poly2 outline in outlines)
				outlineContours.Add(new Poly3(outline, story.Level));
		}

		/// <summary>
		/// Chooses the outline the point lies inside (the smallest, where outlines lie in each
		/// other); the click finishes the tool.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			currentContour = -1;
			double smallest = double.MaxValue;
			Vector2 p = new Vector2(point.x, point.y);
			for (int i = 0; i < outlineContours.Count; i++)
			{
				Poly2 outline = new Poly2(outlineContours[i]);
				if (outline.PointCount < 3 || !outline.IsPointInside(p))
					continue;
				double area = Math.Abs(outline.Area);
				if (area < smallest)
				{
					smallest = area;
					currentContour = i;
				}
			}
			return base.TransferPoint(point);
		}
	}
}
