namespace Brivelin.CyCatalog.Design
{
	using System.Windows.Forms.Design;

	public class CatalogDesigner : ControlDesigner
	{
		#region Minimal Constructor
		public CatalogDesigner()
		{
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Filters the designer.
		/// </summary>
		/// <param name="properties">The IDictionary with the properties.</param>
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			// NO InternalDragDrop PLEASE!
			properties.Remove("InternalDragDrop");
			base.PreFilterProperties(properties);
		}
		#endregion
	}
}
