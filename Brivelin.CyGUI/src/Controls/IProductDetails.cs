/*
 * Settable product and company names with their links and link texts, plus PDF content as a byte
 * array.
 */
namespace Brivelin.CyGUI.Controls
{
    public interface IProductDetails
    {
        string Product { get; set; }
        string ProductLink { get; set; }
        string ProductLinkText { get; set; }
        string Company { get; set; }
        string CompanyLink { get; set; }
        string CompanyLinkText { get; set; }
        byte[] PdfData { get; set; }
    }
}
