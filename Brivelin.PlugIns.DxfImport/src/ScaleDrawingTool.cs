/*
 * Lets the user pick two points, asks for the true length of that span, and rescales an imported
 * drawing by the ratio. Once the base two-point tool reports Done, the picked distance is shown in
 * a value dialog. On OK, and only for a BAcadDrawing, both drawing scales are multiplied by the
 * entered value divided by the picked distance. The scales are then applied to the symbol
 * properties, and the change is announced between InitializeUpdate and FinalizeUpdate.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.DxfImport
{
	/// <summary>
	/// A <see cref="ScaleDrawingTool"/> enables the resizing of a drawing.
	/// </summary>
	public class ScaleDrawingTool : ToolTwoPoints
	{
		private readonly BaseObject _objectToScale;

		/// <summary>
		/// Initializes a new instance of the <see cref="ScaleDrawingTool"/> class.
		/// </summary>
		/// <param name="objectToScale">A <see cref="BaseObject"/> containing a drawing to resize.</param>
		/// <param name="undoText">The undo text.</param>
		public ScaleDrawingTool(BaseObject objectToScale, string undoText)
			: base(objectToScale.Document, objectToScale.Foil, undoText, null, ExclusiveMode.None)
		{
			restrictToWorkingPlane = false;
			_objectToScale = objectToScale;

			// Set the default cursor.
			cursor = new CursorStandard(this, CursorStandard.CursorType.Unidirectional);
		}

		#region Protected Methods

		/// <see cref="Tool.TransferPoint"/>.
		protected override Result TransferPoint(Vector3 point)
		{
			// Results other than Done are returned unchanged, and no dialog appears for them.
			Result result = base.TransferPoint(point);
			if(result == Result.Done)
			{
				double distance = (CurrentPoint - StartPoint).Length;
				EditValueDialog dlg = new EditValueDialog(distance);

				// The plain number is the fallback title text when no linear unit is configured.
				string text = distance.ToString();
				Unit linearUnit = Brivelin.CyCore.Application.Settings.Unit.Units[UnitKind.Linear];
				if(linearUnit != null)
					text = linearUnit.FormatValue(distance, true);

				dlg.Text = string.Format("{0} {1}", ResourceHelper.GetString("strScaleTitle"), text);
				dlg.Description = ResourceHelper.GetString("strScaleDescription");
				if(dlg.ShowDialog(Brivelin.CyCore.Application.MDIWindow) == DialogResult.OK)
				{
					// After OK, any object that is not a BAcadDrawing is left unchanged.
					if(!(_objectToScale is BAcadDrawing))
					{
						dlg.Dispose();
						return result;
					}

					bool updateEnabled = _objectToScale.InitializeUpdate();

					SymbolProperties properties = ((BAcadDrawing)_objectToScale).Props;
					AcadDrawingProperties drawingProps = ((BAcadDrawing)_objectToScale).DrawingProps;

					if(properties != null && drawingProps != null)
					{
						double newValue = dlg.CurrentValue;
						// Example: a picked distance of 50 with an entered value of 100 gives
						// factor 2, so a scale of 0.5 becomes 1.0.
						double factor = newValue / distance;

						drawingProps.ScaleX = drawingProps.ScaleX * factor;
						drawingProps.ScaleY = drawingProps.ScaleY * factor;

						properties.ApplyScaling(drawingProps.ScaleX, drawingProps.ScaleY);
						_objectToScale.FireAppliedData(null);
					}
					// Runs even when the property objects are missing, so every InitializeUpdate
					// is matched.
					_objectToScale.FinalizeUpdate(updateEnabled);
				}
				dlg.Dispose();
			}
			return result;
		}

		#endregion // Protected Methods
	}
}
