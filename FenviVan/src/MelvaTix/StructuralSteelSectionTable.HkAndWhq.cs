using System.Text;
using System.Xml;
namespace FenviVan.MelvaTix
{
    partial class StructuralSteelSectionTable
    {
        private void AddSectionalHkTable()
        {
            XmlNode table = asp.CreateElement("Table");
            asv(table, "series", "HK");
            asv(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HK"));
            AddEmptyRows(table, 88);
            asq.AppendChild(table);
        }

        private void AddSectionalWhqTable()
        {
            XmlNode table = asp.CreateElement("Table");
            asv(table, "series", "wHQ");
            asv(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_wHQ"));
            AddEmptyRows(table, 88);
            asq.AppendChild(table);
        }

        private void AddEmptyRows(XmlNode table, int count)
        {
            for (int i = 0; i < count; i++)
            {
                asu(table, "");
            }
        }
    }
}
