/*
 * Keeps process-wide display settings: whether desktop composition is on and the screen DPI.
 * Initialize must run first: it checks the OS version and looks for dwmapi.dll, then queries
 * composition and reads DPI from a form. OnDisplayChanged and OnDwmCompositionChanged refresh the
 * matching value later.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.PrilaZo
{
	public static class SystemConfig
	{
		/// <summary>
		/// False unless the OS is NT 6 or later and dwmapi.dll exists in the system directory.
		/// While it is false, composition is never queried.
		/// </summary>
		private static bool CanUseDwmApi;
		private static bool dwmCompositionEnabled;
		/// <summary>
		/// Stays (0,0) until a non-null form has been passed in.
		/// </summary>
		private static SizeF screenDpi;

		public static bool IsDwmCompositionEnabled
		{
			get { return dwmCompositionEnabled; }
		}

		public static SizeF ScreenDpi
		{
			get { return screenDpi; }
		}

		public static float ScreenDpiX
		{
			get { return screenDpi.Width; }
		}

		public static float ScreenDpiY
		{
			get { return screenDpi.Height; }
		}

		public static void Initialize(Form form)
		{
			CanUseDwmApi = false;
			if (Environment.OSVersion.Platform == PlatformID.Win32NT &&
				Environment.OSVersion.Version.Major >= 6)
			{
				// Now see if we have the DWM library
				try
				{
					string dwmDllPath = Path.Combine(Environment.SystemDirectory, "dwmapi.dll");
					CanUseDwmApi = File.Exists(dwmDllPath);
				}
				catch (Exception ex)
				{
					// A failing file check is logged and treated as "no DWM" instead of being
					// rethrown.
					Logging.Log(null, "SystemConfig.Initialize", ex.Message, LoggingType.ExceptionCaught);
					CanUseDwmApi = false;
				}
			}

			SetDwmCompositionEnabled();
			SetForm(form);
		}

		/// <summary>
		/// A null form keeps the previous DPI. The Graphics object is created only to read DpiX and
		/// DpiY and is disposed right after.
		/// </summary>
		private static void SetForm(Form form)
		{
			if (form != null)
			{
				Graphics g = form.CreateGraphics();
				screenDpi = new SizeF(g.DpiX, g.DpiY);
				g.Dispose();
			}
		}

		/// <summary>
		/// When the API can't be used, dwmCompositionEnabled keeps its earlier value, which starts
		/// as false. Any positive result counts as enabled.
		/// </summary>
		private static void SetDwmCompositionEnabled()
		{
			if (CanUseDwmApi)
			{
				int enabled = 0;
				DwmApi.DwmIsCompositionEnabled(ref enabled);
				dwmCompositionEnabled = enabled > 0;
			}
		}

		public static void OnDisplayChanged(Form form)
		{
			SetForm(form);
		}

		public static void OnDwmCompositionChanged()
		{
			SetDwmCompositionEnabled();
		}
	}
}
