/*
 * Adds the HK and wHQ series. Each is a Table with a literal series code, a title looked up by
 * resource key and 88 rows written through AddEmptyRows, appended to the shared root.
 */
using System.Text;
using System.Xml;
namespace FenviVan.MelvaTix
{
    partial class StructuralSteelSectionTable
    {
        private void AddSectionalHkTable()
        {
            XmlNode table = document.CreateElement("Table");
            SetTableAttribute(table, "series", "HK");
            SetTableAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HK"));
            AddEmptyRows(table, 88);
            root.AppendChild(table);
        }

        private void AddSectionalWhqTable()
        {
            XmlNode table = document.CreateElement("Table");
            SetTableAttribute(table, "series", "wHQ");
            SetTableAttribute(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_wHQ"));
            AddEmptyRows(table, 88);
            root.AppendChild(table);
        }

        private void AddEmptyRows(XmlNode table, int count)
        {
            // Calls AddRow count times with empty text; a count of zero or less adds no rows.
            for (int i = 0; i < count; i++)
            {
                AddRow(table, "");
            }
        }
    }
}
