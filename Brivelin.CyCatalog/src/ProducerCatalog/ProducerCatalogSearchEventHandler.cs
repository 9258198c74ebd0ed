/*
 * Declares a callback type taking a sender and a ProducerCatalogSearchEventArgs payload.
 */
#region Using directives


#endregion

namespace Brivelin.CyCatalog.ProducerCatalog
{
	public delegate void ProducerCatalogSearchHandler(object sender, ProducerCatalogSearchEventArgs e);

}
