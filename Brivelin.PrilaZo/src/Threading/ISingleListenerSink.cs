using System.Windows.Forms;

namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// Implements basic methods and properties for sharing thread data.
	/// </summary>
	public interface ISingleListenerSink
	{
		/// <summary>
		/// Replaces any earlier listener, since only one is kept at a time.
		/// </summary>
		void SetListener(Control ownerForm,StatusTickHandler ownerDelegate);
		void ClearListener();
	}
}
