/*
 * Declares a callback type taking a sender and an AddressCatalogSearchEventArgs payload.
 */
#region Using directives

#endregion

namespace Brivelin.CyCatalog.Addresses
{
	public delegate void AddressCatalogSearchHandler(object sender, AddressCatalogSearchEventArgs e);
}
