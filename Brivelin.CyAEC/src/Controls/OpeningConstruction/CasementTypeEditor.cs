/*
 * A Windows Forms control that shows a casement's opening type, hinge placement and outward
 * opening in two drop-down lists and a check box. Setting Casement fills the controls under the
 * filling flag, so that filling writes nothing back. After that, any change by the user copies all
 * three values into the casement and raises TypeChanged. The control stays disabled while no
 * casement is set.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>
	/// Edits how a casement opens: its type, hinge side and whether it opens outwards. Each change
	/// is written into the casement at once and raises TypeChanged.
	/// </summary>
	public class CasementTypeEditor : UserControl
	{
		private readonly ComboBox cboType = new ComboBox();
		private readonly ComboBox cboHinge = new ComboBox();
		private readonly CheckBox chkOutside = new CheckBox();
		private Casement casement;
		/// <summary>
		/// True only while the Casement setter fills the controls; OnValueChanged skips the change
		/// events this raises.
		/// </summary>
		private bool filling;

		public event EventHandler TypeChanged;

		public CasementTypeEditor()
		{
			cboType.DropDownStyle = ComboBoxStyle.DropDownList;
			cboHinge.DropDownStyle = ComboBoxStyle.DropDownList;
			// List positions follow the enum's value order, and both the setter and OnValueChanged
			// treat a list index as the enum value, so the enum values must run 0, 1, 2, and so
			// on.
			foreach (CasementType t in Enum.GetValues(typeof(CasementType)))
				cboType.Items.Add(ResourceHelper.GetString("strCasementType" + t));
			foreach (HingePlacement h in Enum.GetValues(typeof(HingePlacement)))
				cboHinge.Items.Add(ResourceHelper.GetString("strHinge" + h));
			chkOutside.Text = ResourceHelper.GetString("strOpensOutside");
			cboType.SetBounds(0, 0, 180, 22);
			cboHinge.SetBounds(0, 28, 180, 22);
			chkOutside.SetBounds(0, 56, 180, 22);
			Controls.Add(cboType);
			Controls.Add(cboHinge);
			Controls.Add(chkOutside);
			Size = new System.Drawing.Size(190, 80);
			cboType.SelectedIndexChanged += new EventHandler(OnValueChanged);
			cboHinge.SelectedIndexChanged += new EventHandler(OnValueChanged);
			chkOutside.CheckedChanged += new EventHandler(OnValueChanged);
			Enabled = false;
		}

		/// <summary>
		/// The casement edited, or null.
		/// </summary>
		public Casement Casement
		{
			get { return casement; }
			set
			{
				casement = value;
				filling = true;
				// The finally block clears filling even if setting an index throws, for example
				// when a casement's value is outside the list.
				try
				{
					Enabled = casement != null;
					if (casement != null)
					{
						cboType.SelectedIndex = (int)casement.Type;
						cboHinge.SelectedIndex = (int)casement.Hinge;
						chkOutside.Checked = casement.OpensOutside;
					}
				}
				finally
				{
					filling = false;
				}
			}
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			if (filling || casement == null)
				return;
			// All three values are written back, not only the one that changed.
			casement.Type = (CasementType)cboType.SelectedIndex;
			casement.Hinge = (HingePlacement)cboHinge.SelectedIndex;
			casement.OpensOutside = chkOutside.Checked;
			if (TypeChanged != null)
				TypeChanged(this, EventArgs.Empty);
		}
	}
}
