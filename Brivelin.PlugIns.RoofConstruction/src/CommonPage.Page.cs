namespace Brivelin.PlugIns.RoofConstruction
{
	public partial class CommonPage
	{
		/// <summary>
		/// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializePage()
		{
			InitializeComponent();
		}
	}
}
