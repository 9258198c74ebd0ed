/*
 * Adds the kHQ series to the shared section document: a Table element with a literal series code
 * and a title looked up by resource key, one AddRow call per row, and then an append to root.
 */
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace FenviVan.MelvaTix
{
    internal partial class StructuralSteelSectionTable
    {
        private void AddKhqTable()
        {
            // table is made from document, which also owns root, as the AppendChild at the end
            // requires.
            XmlNode table = document.CreateElement("Table");
            SetTableAttribute(table, "series", "kHQ");
            // Only the title goes through ResourceHelper; the series code "kHQ" is a fixed
            // literal.
            SetTableAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_kHQ"));

            // There are 88 AddRow calls here, the same count that AddEmptyRows is given for the HK
            // and wHQ tables, so the three series have equal row counts. Adding or removing a call
            // breaks that match.
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");
            AddRow(table, "");

            // Appended after all 88 rows, so the kHQ table enters root complete. Calling
            // AddKhqTable twice would append a second kHQ table.
            root.AppendChild(table);
        }
    }
}
