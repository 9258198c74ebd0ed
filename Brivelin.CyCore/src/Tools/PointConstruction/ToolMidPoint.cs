/*
 * Nestable point-construction tool that yields the midpoint of two picked points and exposes the
 * tool it was created for through ParentTool.
 */
namespace Brivelin.CyCore.Tools.PointConstruction
{
	public class ToolMidPoint : ToolTwoPoints
	{
		private Tool parentTool;

		public ToolMidPoint(Tool tool, Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText, null, ExclusiveMode.Nestable)
		{
			restrictToWorkingPlane = false;
			parentTool = tool;
			cursor = new Brivelin.CyCore.Cursors.PointConstruction.CursorMidPoint(this, Brivelin.CyCore.Cursors.CursorStandard.CursorType.RubberLine);
		}

		protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
		{
			base.TransferPoint(point);
			// Once the second point has arrived, currentPoint becomes the midpoint of startPoint
			// and this point, e.g. (0,0,0) and (4,2,0) give (2,1,0), and Result.Point ends the
			// tool; before that each click returns GoOn.
			if (count >= 2)
			{
				currentPoint = startPoint.MidPoint(point);
				return Result.Point;
			}
			return Result.GoOn;
		}

		public Tool ParentTool
		{
			get
			{
				return parentTool;
			}
		}
	}
}
