/*
 * Builds the wHR series table and attaches it under the shared root of the section document. The
 * method has the same shape as the kHR builder: it creates a detached Table element, sets its
 * series and localized title attributes, and appends the rows. It attaches the table last, so
 * XPath lookups see it only once it is complete.
 */
using System.Xml;

namespace FenviVan.MelvaTix
{
    #region Class StructuralSteelSectionTable : Class StructuralSteelSectionTable
    internal partial class StructuralSteelSectionTable
    {
        #region Methods

        //Table Sectional_wHR 

        private void AddWhrTable()
        {

            // The element is created by the shared document because XmlNode.AppendChild rejects a
            // node that belongs to a different XmlDocument.
            XmlNode aa1 = this.document.CreateElement("Table");

            // FindEntry compares this series value against the caller's text, case-sensitively,
            // when it selects this table.
            this.SetTableAttribute(aa1, "series", "wHR");
            // The title is looked up by resource key rather than stored as literal text.
            this.SetTableAttribute(aa1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_wHR"));


            // Rows are appended in call order as Type elements with empty inner text. This table
            // gets 93 of them across the two blocks, one fewer than the kHR table.
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");

            // Row order simply continues from the block above; the blank line does not separate
            // anything in the XML.
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");
            this.AddRow(aa1, "");


            // Appending last attaches the complete table to the root. A second call would add
            // another wHR table, and a size found in both would then make FindEntry return null as
            // an ambiguous match.
            this.root.AppendChild(aa1);

        }

        #endregion
    }
    #endregion
}
