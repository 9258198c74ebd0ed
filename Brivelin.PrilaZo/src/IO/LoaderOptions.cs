namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Kapselt die verwendeten Anwendungsoptionen bei externen Objektimporten.
	/// </summary>
	public class LoaderOptions : IOOptions
	{
		#region Konstruktoren

		/// <summary>
		/// Erstellt eine neue LoaderOptions-Instanz.
		/// </summary>
		public LoaderOptions()
		{
		}
		#endregion
	}
}
