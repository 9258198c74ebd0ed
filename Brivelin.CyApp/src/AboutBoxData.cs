using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;

namespace Brivelin.CyApp
{
	/// <summary>
	/// The About box: the program's logo, caption, version and copyright from the version
	/// resources, with the home page and support mail links.
	/// </summary>
	internal class AboutBoxData : Form
	{
		public AboutBoxData()
		{
			// Falls back to the general caption when no About caption is set.
			this.Text = VersionResources.AboutDialogCaption ?? VersionResources.Caption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(420, 220);

			PictureBox logo = new PictureBox();
			logo.Image = VersionResources.AboutPageLogo;
			logo.SizeMode = PictureBoxSizeMode.Zoom;
			logo.SetBounds(12, 12, 96, 96);

			Label info = new Label();
			info.Text = string.Format("{0}\n{1} {2}\n\n{3}", VersionResources.Caption,
				ResourceHelper.GetString("strVersion"), System.Windows.Forms.Application.ProductVersion,
				VersionResources.CopyrightText);
			info.SetBounds(120, 12, 288, 96);

			LinkLabel home = new LinkLabel();
			home.Text = VersionResources.AboutPageHomepageLink;
			home.SetBounds(120, 116, 288, 20);
			home.LinkClicked += delegate { OpenLink(VersionResources.AboutPageHomepageLink); };

			LinkLabel mail = new LinkLabel();
			mail.Text = VersionResources.SupportMailAddress;
			mail.SetBounds(120, 140, 288, 20);
			// The label shows the plain address, while a click opens the mailto link.
			mail.LinkClicked += delegate { OpenLink(VersionResources.AboutPageMailToLink); };

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(333, 185, 75, 23);
			this.AcceptButton = ok;
			// Both Enter and Esc close the dialog through the OK button, which returns OK.
			this.CancelButton = ok;

			this.Controls.AddRange(new Control[] { logo, info, home, mail, ok });
		}

		static void OpenLink(string link)
		{
			if (string.IsNullOrEmpty(link))
				return;
			try { System.Diagnostics.Process.Start(link); }
			catch (Exception exc) { Logging.Log(null, exc); }
		}
	}
}
