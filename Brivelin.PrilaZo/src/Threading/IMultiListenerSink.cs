using System.Windows.Forms;

namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// Implements basic methods and properties for sharing thread data to multiple instances.
	/// </summary>
	public interface IMultiListenerSink
	{
		/// <summary>
		/// Each listener is paired with the control whose thread its delegate is marshalled to.
		/// </summary>
		void AddListener(Control ownerForm, StatusTickHandler ownerDelegate);
		void RemoveListener(Control ownerForm, StatusTickHandler ownerDelegate);
	}
}
