using System.Xml;

namespace FenviVan.MelvaTix
{
    #region Class StructuralSteelSectionTable : Class StructuralSteelSectionTable
    internal partial class StructuralSteelSectionTable
    {
        #region Methods

        //Table Sectional_wHR 

        private void ats()
        {

            XmlNode aa1 = this.asp.CreateElement("Table");

            this.asv(aa1, "series", "wHR");
            this.asv(aa1, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_wHR"));


            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");

            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");
            this.asu(aa1, "");


            this.asq.AppendChild(aa1);

        }

        #endregion
    }
    #endregion
}
