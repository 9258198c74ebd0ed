using System;
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>
	/// Edits the glazing bars of a casement: how many vertical and horizontal bars and how wide.
	/// OK writes the values into the casement's bar arrangement; a value out of range is named
	/// and the dialog stays open.
	/// </summary>
	public class BarEditorDialog : Form
	{
		private readonly NumericUpDown numColumns = new NumericUpDown();
		private readonly NumericUpDown numRows = new NumericUpDown();
		private readonly TextBox txtBarWidth = new TextBox();
		private readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();
		private BarArrangementData data;

		public BarEditorDialog()
		{
			Text = ResourceHelper.GetString("strBarEditor");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(300, 150);
			AddRow(ResourceHelper.GetString("strBarColumns"), numColumns, 12);
			AddRow(ResourceHelper.GetString("strBarRows"), numRows, 42);
			AddRow(ResourceHelper.GetString("strBarWidth"), txtBarWidth, 72);
			numColumns.Maximum = 50;
			numRows.Maximum = 50;
			btnOK.Text = "OK";
			btnOK.SetBounds(120, 110, 80, 26);
			btnOK.Click += new EventHandler(OnOK);
			btnCancel.Text = ResourceHelper.GetString("strCancel");
			btnCancel.SetBounds(208, 110, 80, 26);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		private void AddRow(string text, Control editor, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(12, top + 3, 150, 20);
			editor.SetBounds(170, top, 118, 22);
			Controls.Add(label);
			Controls.Add(editor);
		}

		/// <summary>
		/// Shows the values of data; OK writes them into its bar arrangement.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner, BarArrangementData data)
		{
			if (data == null)
				throw new Brivelin.PrilaZo.BaseArgumentNullException("data");
			this.data = data;
			numColumns.Value = Math.Min(numColumns.Maximum, data.Columns);
			numRows.Value = Math.Min(numRows.Maximum, data.Rows);
			txtBarWidth.Text = (data.BarWidth * 100.0).ToString("0.##", CultureInfo.CurrentCulture);
			return ShowDialog(owner);
		}

		private void OnOK(object sender, EventArgs e)
		{
			double width;
			if (!double.TryParse(txtBarWidth.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out width) || width <= 0.0)
			{
				MessageBox.Show(this, ResourceHelper.GetString("msgBarWidthInvalid"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtBarWidth.Focus();
				return;
			}
			data.Columns = Typed(numColumns);
			data.Rows = Typed(numRows);
			data.BarWidth = width / 100.0;
			data.Apply();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The number typed in box: Mono's box does not take typed text into its value when it
		/// loses the focus, so OK takes it over first.
		/// </summary>
		private static int Typed(NumericUpDown box)
		{
			decimal typed;
			if (decimal.TryParse(box.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out typed))
				box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, typed));
			return (int)box.Value;
		}
	}
}
