/*
 * Edits a bearer's width and height on a BaseWallProperties object, with the width stored as its
 * Thickness. UpdateDialogData copies the two values between the editors and the data in the
 * direction its flag selects, while updatingDialogData blocks re-entry during the copy.
 * InitializeComponent builds the labels and editors and wires their changes to
 * OnVisualParamChanged.
 */
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Bearer
{
	/// <summary>
	/// The page of a bearer (a downstand or upstand beam): its width and its height.
	/// </summary>
	public class BearerPropertiesPage : CyUserDialogPage
	{
		private Label lblWidth;
		private NumericEditor edtWidth;
		private Label lblHeight;
		private NumericEditor edtHeight;

		public BearerPropertiesPage()
		{
			InitializeComponent();
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against re-entry while values are copied in either direction.
			if (updatingDialogData)
				return UpdateDialogDataResult.Nothing;

			// Null data, or data of any other type, returns Failed before the re-entry flag is
			// set.
			BaseWallProperties props = Data as BaseWallProperties;
			if (props == null)
				return UpdateDialogDataResult.Failed;

			updatingDialogData = true;
			UpdateDialogDataResult result;
			// True copies dialog to data, false data to dialog.
			if (updateDialogData)
			{
				props.Thickness = edtWidth.Value;
				props.Height = edtHeight.Value;
				result = UpdateDialogDataResult.Updated;
			}
			else
			{
				edtWidth.Value = props.Thickness;
				edtHeight.Value = props.Height;
				result = UpdateDialogDataResult.Succeeded;
			}
			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Both editors accept lengths from 0.01 to 10.
		/// </summary>
		private void InitializeComponent()
		{
			lblWidth = new Label();
			edtWidth = new NumericEditor();
			lblHeight = new Label();
			edtHeight = new NumericEditor();
			SuspendLayout();
			lblWidth.Text = ResourceHelper.GetString("strBearerWidth");
			lblWidth.Location = new Point(8, 12);
			lblWidth.Size = new Size(120, 20);
			edtWidth.Location = new Point(136, 8);
			edtWidth.Size = new Size(100, 22);
			edtWidth.MinValue = 0.01;
			edtWidth.MaxValue = 10;
			edtWidth.ValueType = NumericValueType.Length;
			edtWidth.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			lblHeight.Text = ResourceHelper.GetString("strBearerHeight");
			lblHeight.Location = new Point(8, 42);
			lblHeight.Size = new Size(120, 20);
			edtHeight.Location = new Point(136, 38);
			edtHeight.Size = new Size(100, 22);
			edtHeight.MinValue = 0.01;
			edtHeight.MaxValue = 10;
			edtHeight.ValueType = NumericValueType.Length;
			edtHeight.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			Controls.Add(lblWidth);
			Controls.Add(edtWidth);
			Controls.Add(lblHeight);
			Controls.Add(edtHeight);
			Name = "BearerPropertiesPage";
			Text = ResourceHelper.GetString("strBearerTool");
			Size = new Size(260, 80);
			ResumeLayout(false);
		}
	}
}
