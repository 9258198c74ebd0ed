using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace FenviVan.MelvaTix
{
    internal partial class StructuralSteelSectionTable
    {
        private void atr()
        {
            XmlNode table = asp.CreateElement("Table");
            asv(table, "series", "kHQ");
            asv(table, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_kHQ"));

            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");
            asu(table, "");

            asq.AppendChild(table);
        }
    }
}
