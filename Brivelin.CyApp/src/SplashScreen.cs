using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;

namespace Brivelin.CyApp
{
	/// <summary>
	/// The splash screen shown while the plug-ins load: the version's splash image in a borderless
	/// window in the middle of the screen, closed once the main window shows.
	/// </summary>
	internal static class SplashScreen
	{
		static Form s_frmSplash;

		public static Form SplashForm
		{
			get { return s_frmSplash; }
		}

		public static void ShowSplashScreen()
		{
			if (s_frmSplash != null)
				return;

			Image imgSplash = VersionResources.Splash;
			s_frmSplash = new Form();
			s_frmSplash.FormBorderStyle = FormBorderStyle.None;
			s_frmSplash.StartPosition = FormStartPosition.CenterScreen;
			s_frmSplash.ShowInTaskbar = false;
			s_frmSplash.Text = VersionResources.Caption;
			s_frmSplash.ClientSize = imgSplash != null ? imgSplash.Size : new Size(400, 240);
			s_frmSplash.BackgroundImage = imgSplash;
			s_frmSplash.Show();
			s_frmSplash.Update();
		}

		public static void CloseForm()
		{
			if (s_frmSplash == null)
				return;

			s_frmSplash.Close();
			s_frmSplash.Dispose();
			s_frmSplash = null;
		}
	}
}
