using System.Data;
using System.Windows.Forms;

using System.Xml;

namespace FenviVan.MelvaTix
{
    internal partial class StructuralSteelSectionTable
    {
        private void AddHeaTable()
        {
            XmlNode oTabla = asp.CreateElement("Table");          
            
            asv(oTabla, "series", "HEA");
            asv(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HEA"));

            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");

            this.asq.AppendChild(oTabla);
        }

        private void AddHebTable()
        {
            XmlNode oTabla = asp.CreateElement("Table");

            asv(oTabla, "series", "HEB");
            asv(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HEB"));

            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");

            this.asq.AppendChild(oTabla);
        }

        private void AddHemTable()
        {
            XmlNode oTabla = asp.CreateElement("Table");

            asv(oTabla, "series", "HEM");
            asv(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HEM"));

            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");

            this.asq.AppendChild(oTabla);
        }

        private void AddHalfIpeTable()
        {
            XmlNode oTabla = asp.CreateElement("Table");

            asv(oTabla, "series", "1/2 IPE");
            asv(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfIPE"));

            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");

            this.asq.AppendChild(oTabla);
        }


        private void AddHalfIpeoTable()
        {
            XmlNode oTabla = asp.CreateElement("Table");

            asv(oTabla, "series", "1/2 IPEo");
            asv(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfIPEo"));

            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");
            asu(oTabla, "");

            this.asq.AppendChild(oTabla);
        }
    }
}
