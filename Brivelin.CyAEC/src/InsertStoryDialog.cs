using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// Asks where a new story goes when the current story is not the top (above) or the bottom
	/// story (below): next to the current story, or above the top / below the bottom story.
	/// </summary>
	public class InsertStoryDialog : Form
	{
		private RadioButton optCurrent;
		private RadioButton optOuter;
		private Button btnOK;
		private Button btnCancel;

		/// <param name="above">True when the new story goes above, false when below.</param>
		public InsertStoryDialog(bool above)
		{
			InitializeComponent(above);
		}

		/// <summary>
		/// True to insert next to the current story, false to insert above the top or below the
		/// bottom story.
		/// </summary>
		public bool InsertFromCurrent
		{
			get { return optCurrent.Checked; }
		}

		private void InitializeComponent(bool above)
		{
			optCurrent = new RadioButton();
			optOuter = new RadioButton();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			optCurrent.Text = ResourceHelper.GetString(above ? "strInsertAboveCurrentStory" : "strInsertBelowCurrentStory");
			optCurrent.Location = new Point(12, 12);
			optCurrent.Size = new Size(300, 24);
			optCurrent.Checked = true;

			optOuter.Text = ResourceHelper.GetString(above ? "strInsertAboveTopStory" : "strInsertBelowBottomStory");
			optOuter.Location = new Point(12, 40);
			optOuter.Size = new Size(300, 24);

			btnOK.Text = ResourceHelper.GetString("strOK");
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(156, 76);
			btnOK.Size = new Size(75, 23);

			btnCancel.Text = ResourceHelper.GetString("strCancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(237, 76);
			btnCancel.Size = new Size(75, 23);

			Text = ResourceHelper.GetString(above ? "strNewStoryAbove" : "strNewStoryBelow");
			ClientSize = new Size(324, 111);
			Controls.AddRange(new Control[] { optCurrent, optOuter, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
