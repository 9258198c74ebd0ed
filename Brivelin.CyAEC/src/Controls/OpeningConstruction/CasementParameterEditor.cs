/*
 * Edits the arch rises of an arched casement and the mirroring of a half arch, writing each
 * accepted entry straight into the casement. Setting Casement runs Fill, which loads the controls
 * while the filling flag is set. A rise box is read when it validates on losing focus, the check
 * box on each change, and both then raise ParameterChanged.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>
	/// Edits the shape of an arched casement: the rise of its top and bottom arch (in cm) and,
	/// for half arches, the side it rises to. A value that is no number or negative is refused
	/// and the last value shown again. Each change raises ParameterChanged.
	/// </summary>
	public class CasementParameterEditor : UserControl
	{
		private readonly TextBox txtRiseTop = new TextBox();
		private readonly TextBox txtRiseBottom = new TextBox();
		private readonly CheckBox chkMirrored = new CheckBox();
		private Casement casement;
		/// <summary>
		/// True while Fill writes the controls, so that the handlers ignore the changes it causes
		/// instead of writing them back into the casement.
		/// </summary>
		private bool filling;

		public event EventHandler ParameterChanged;

		public CasementParameterEditor()
		{
			AddRow(ResourceHelper.GetString("strArchRiseTop"), txtRiseTop, 0);
			AddRow(ResourceHelper.GetString("strArchRiseBottom"), txtRiseBottom, 28);
			chkMirrored.Text = ResourceHelper.GetString("strArchMirrored");
			chkMirrored.SetBounds(0, 56, 200, 22);
			Controls.Add(chkMirrored);
			Size = new System.Drawing.Size(210, 80);
			txtRiseTop.Validating += new System.ComponentModel.CancelEventHandler(OnRiseValidating);
			txtRiseBottom.Validating += new System.ComponentModel.CancelEventHandler(OnRiseValidating);
			chkMirrored.CheckedChanged += new EventHandler(OnMirroredChanged);
			Enabled = false;
		}

		private void AddRow(string text, Control editor, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(0, top + 3, 120, 20);
			editor.SetBounds(125, top, 80, 22);
			Controls.Add(label);
			Controls.Add(editor);
		}

		/// <summary>
		/// The casement edited, or null; only arched casements have parameters.
		/// </summary>
		public Casement Casement
		{
			get { return casement; }
			set
			{
				casement = value;
				Fill();
			}
		}

		private void Fill()
		{
			CasementArch arch = casement as CasementArch;
			filling = true;
			try
			{
				Enabled = arch != null;
				txtRiseTop.Text = arch == null ? string.Empty : Format(arch.ArchRiseTop);
				txtRiseBottom.Text = arch == null ? string.Empty : Format(arch.ArchRiseBottom);
				chkMirrored.Enabled = casement is CasementArchHalf;
				// Clears the box for non-half casements. Because filling is set, this change does
				// not reach OnMirroredChanged.
				chkMirrored.Checked = casement is CasementArchHalf && ((CasementArchHalf)casement).Mirrored;
			}
			finally
			{
				filling = false;
			}
		}

		/// <summary>
		/// The casement holds metres and the boxes show centimetres with at most two decimals, e.g.
		/// 0.255 m shows as "25.5".
		/// </summary>
		private static string Format(double meters)
		{
			return (meters * 100.0).ToString("0.##", CultureInfo.CurrentCulture);
		}

		private void OnRiseValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			CasementArch arch = casement as CasementArch;
			if (filling || arch == null)
				return;
			double value;
			TextBox box = (TextBox)sender;
			if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value < 0.0)
			{
				MessageBox.Show(this, ResourceHelper.GetString("msgArchRiseInvalid"), ResourceHelper.GetString("strArchRiseTop"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Fill();
				return;
			}
			// Typed centimetres become metres, e.g. "30" sets 0.3.
			if (box == txtRiseTop)
				arch.ArchRiseTop = value / 100.0;
			else
				arch.ArchRiseBottom = value / 100.0;
			// Raised on every accepted validation, even when the value did not change.
			OnParameterChanged();
		}

		private void OnMirroredChanged(object sender, EventArgs e)
		{
			CasementArchHalf half = casement as CasementArchHalf;
			if (filling || half == null)
				return;
			half.Mirrored = chkMirrored.Checked;
			OnParameterChanged();
		}

		private void OnParameterChanged()
		{
			if (ParameterChanged != null)
				ParameterChanged(this, EventArgs.Empty);
		}
	}
}
