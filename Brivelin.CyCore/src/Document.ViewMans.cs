namespace Brivelin.CyCore
{
	public partial class Document
	{
		/// <summary>
		/// Enables all viewmans after DisableAllViewMans and updates the views at once (the
		/// counterpart of the DisableAllViewMans overload without arguments).
		/// </summary>
		public void EnableAllViewMans()
		{
			EnableAllViewMans(true);
		}
	}
}
