using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>
	/// Shows the glazing bars of a casement and opens the bar editor on them; FillingChanged is
	/// raised when the bars were changed.
	/// </summary>
	public class CasementFillingEditor : UserControl
	{
		private readonly Label lblBars = new Label();
		private readonly Button btnBars = new Button();
		private Casement casement;

		public event EventHandler FillingChanged;

		public CasementFillingEditor()
		{
			lblBars.SetBounds(0, 3, 150, 20);
			btnBars.Text = ResourceHelper.GetString("strBarEditor") + "...";
			btnBars.SetBounds(155, 0, 110, 24);
			btnBars.Click += new EventHandler(OnEditBars);
			Controls.Add(lblBars);
			Controls.Add(btnBars);
			Size = new System.Drawing.Size(270, 28);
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
				Enabled = casement != null && casement.Filling != null;
				ShowBars();
			}
		}

		private void ShowBars()
		{
			if (casement == null || casement.Filling == null)
			{
				lblBars.Text = string.Empty;
				return;
			}
			BarArrangement bars = casement.Filling.BarArrangement;
			lblBars.Text = string.Format(ResourceHelper.GetString("strBarCount"), bars.Columns, bars.Rows);
		}

		private void OnEditBars(object sender, EventArgs e)
		{
			if (casement == null || casement.Filling == null)
				return;
			BarArrangementData data = new BarArrangementData(casement.Filling.BarArrangement);
			using (BarEditorDialog dialog = new BarEditorDialog())
			{
				if (dialog.ShowDialog(FindForm(), data) != DialogResult.OK)
					return;
			}
			ShowBars();
			if (FillingChanged != null)
				FillingChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Starts editing a construction: no casement is chosen until the caller assigns one.
		/// </summary>
		public void InitializeContent(OpeningConstructionProperties constructionProperties)
		{
			Casement = null;
		}
	}
}
