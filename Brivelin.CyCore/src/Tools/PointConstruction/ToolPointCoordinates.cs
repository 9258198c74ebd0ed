/*
 * Nested tool that opens a coordinate dialog as soon as it is activated, seeded with the point
 * passed in. On OK it stores the edited point and pops the tool stack with Result.Point; on cancel
 * it pops with Result.Done.
 */
namespace Brivelin.CyCore.Tools.PointConstruction
{
	public class ToolPointCoordinates : Tool
	{
		private Tool parentTool;

		public ToolPointCoordinates(Tool tool, Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, Brivelin.CyMath.Vector3 point)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			currentPoint = point;
			parentTool = tool;
		}

		void ShowCoordinateDialog()
		{
			var form = CurrentViewMap.View as System.Windows.Forms.Form;
			// The dialog gets a copy, which is assigned back to currentPoint only on OK, so
			// cancelling keeps the original coordinates.
			var test = new Brivelin.CyMath.Vector3(currentPoint);
			var dlg = new Brivelin.CyGUI.EditPointDialog(test);
			dlg.Title = ResourceHelper.GetString("strCoordinateInput");
			if (dlg.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
			{
				currentPoint = test;
				var toolStack = document.ToolStack;
				if (toolStack != null)
				{
					toolStack.Pop(Result.Point);
				}
			} 
			else
			{
				var toolStack = document.ToolStack;
				if (toolStack != null)
				{
					toolStack.Pop(Result.Done);
				}
			}
		}

		#region Event Handling

		public override void OnActivate()
		{
			base.OnActivate();
			ShowCoordinateDialog();
		}

		protected override Tool.Result TransferPoint(Brivelin.CyMath.Vector3 point)
		{
			// Picked points are ignored; a click simply ends with Result.Point and the current
			// coordinates.
			return Result.Point;
		}

		#endregion Event Handling
	}
}
