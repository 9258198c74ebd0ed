namespace Brivelin.PrilaZo.Win32
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Win32 DWMAPI functions (Desktop Window Manager, Vista)
	/// </summary>
	public sealed class DwmApi
	{
		/// <summary>
		/// Holds static imports only; dwmapi.dll is missing before Vista, so calls there throw
		/// DllNotFoundException.
		/// </summary>
		private DwmApi() { }
		
		#region DwmApi Imports
		// Indicates whether Desktop Window Manager (DWM) composition is enabled.
		[DllImport("dwmapi.dll")]
		public static extern int DwmIsCompositionEnabled(ref int pfEnabled);
		#endregion
	}
}
