using System.Runtime.InteropServices;

namespace Brivelin.PrilaZo.Win32
{
	/// <summary>
	/// Exposes part of the Winmm API of WinXP.
	/// </summary>
	public sealed class WinMMAPI
	{
		#region Native Methods
		#region Winmm.dll

		/// <summary>
		/// The timeGetTime function retrieves the system time, in milliseconds. 
		/// The system time is the time elapsed since Windows was started. 
		/// specified using the timeBeginPeriod function. 
		/// </summary>
		[DllImport("Winmm.dll", EntryPoint="timeGetTime")]
		public static extern uint timeGetTime();

		/// <summary>
		/// All application instances that use this function must set the same 
		/// minimum resolution as part of their execution. 
		/// Best Case: Use the timeBeginPeriod function to request the smallest 
		/// possible value for the minimum timer resolution for the thread. 
		/// This reduces the number of unnecessary context switches that can occur 
		/// between threads that run during the same time periods. 
		/// Call timeEndPeriod to clear the timing request and release the thread's 
		/// claim to the minimum timer resolution value. 
		/// </summary>
		[DllImport("Winmm.dll", EntryPoint="timeBeginPeriod")]
		public static extern uint timeBeginPeriod(uint uPeriod);

		/// <summary>
		/// Use in pairs with timeBeginPeriod.
		/// </summary>
		[DllImport("Winmm.dll", EntryPoint="timeEndPeriod")]
		public static extern uint timeEndPeriod(uint uPeriod);

		/// <summary>
		/// Converts a string to a four-character code.
		/// </summary>
		[DllImport("winmm.dll", EntryPoint="mmioStringToFOURCCA")]
		public static extern int mmioStringToFOURCC(string sz, int uFlags);

		#endregion
		#endregion

		#region Ctor
		/// <summary>
		/// Private, so callers use only the static entry points. A 1 ms resolution stays in effect
		/// until a matching timeEndPeriod(1) call with the same value. Every timeBeginPeriod call
		/// needs its own timeEndPeriod call.
		/// </summary>
		private WinMMAPI() 
		{
			// increase timer resolution to 1ms
			timeBeginPeriod(1);
		}
		#endregion
	}
}
