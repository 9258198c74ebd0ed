namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Notifies the hosting application a changes has been made to the CyConfigBase.
	/// </summary>
	public interface ICyConfigBaseServices
	{
		/// <summary>
		/// Notifies if the object has been changed
		/// Resets to false when... AcceptChanges is called, the SettingsPersister saves the CyConfig or the CyConfigBase.ResetChanged method is called.
		/// </summary>
		bool HasChanges { get; set; }

		/// <summary>
		/// Occurs when the CyConfigBase has been changed.
		/// </summary>
		event CyConfigBaseEventHandler Changed;

		/// <summary>
		/// Accepts the current changes and resets to false.
		/// </summary>
		void AcceptChanges();

		/// <summary>
		/// Additional action when the CyConfigBase has changed.
		/// </summary>
		void OnChanged(object sender, CyConfigBaseEventArgs e);

		/// <summary>
		/// Resets the changed status.
		/// </summary>
		void ResetChanged();
	}
}
