/*
 * Adds the HEA, HEB, HEM, 1/2 IPE and 1/2 IPEo series to the shared section document. Each method
 * creates a Table element from document and sets a literal series code and a title fetched by
 * resource key. It then makes one AddRow call per row and appends the table to root once all rows
 * are in. HEA, HEB and HEM each make 24 AddRow calls, 1/2 IPE makes 15 and 1/2 IPEo makes 14, and
 * the tables land under root in the order these methods are called.
 */
using System.Data;
using System.Windows.Forms;

using System.Xml;

namespace FenviVan.MelvaTix
{
    internal partial class StructuralSteelSectionTable
    {
        private void AddHeaTable()
        {
            // oTabla has to come from the same document as root, otherwise the AppendChild at the
            // end throws.
            XmlNode oTabla = document.CreateElement("Table");          
            
            SetTableAttribute(oTabla, "series", "HEA");
            SetTableAttribute(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HEA"));

            // Rows are added in call order, so the position of each AddRow call is that row's
            // position in the table.
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");

            // Appended only after its rows, so root never holds a partly filled HEA table. Calling
            // the method again adds a second HEA table.
            this.root.AppendChild(oTabla);
        }

        /// <summary>
        /// Same steps as AddHeaTable, for the HEB series.
        /// </summary>
        private void AddHebTable()
        {
            XmlNode oTabla = document.CreateElement("Table");

            SetTableAttribute(oTabla, "series", "HEB");
            SetTableAttribute(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HEB"));

            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");

            this.root.AppendChild(oTabla);
        }

        /// <summary>
        /// Same steps for HEM; only the series code and title key differ from HEA and HEB.
        /// </summary>
        private void AddHemTable()
        {
            XmlNode oTabla = document.CreateElement("Table");

            SetTableAttribute(oTabla, "series", "HEM");
            SetTableAttribute(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HEM"));

            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");

            this.root.AppendChild(oTabla);
        }

        private void AddHalfIpeTable()
        {
            XmlNode oTabla = document.CreateElement("Table");

            // The series code keeps its space and slash, "1/2 IPE", in the same form as the
            // half-HE series codes.
            SetTableAttribute(oTabla, "series", "1/2 IPE");
            SetTableAttribute(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfIPE"));

            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");

            this.root.AppendChild(oTabla);
        }


        private void AddHalfIpeoTable()
        {
            XmlNode oTabla = document.CreateElement("Table");

            // Differs from 1/2 IPE only in series code, title key and one fewer AddRow call.
            SetTableAttribute(oTabla, "series", "1/2 IPEo");
            SetTableAttribute(oTabla, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfIPEo"));

            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");
            AddRow(oTabla, "");

            this.root.AppendChild(oTabla);
        }
    }
}
