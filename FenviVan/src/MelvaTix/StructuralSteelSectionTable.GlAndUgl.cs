using System.Text;
using System.Xml;
using FenviVan.MelvaTix;
namespace FenviVan.MelvaTix
{    
    internal partial class StructuralSteelSectionTable
    {
         private void atn()
         {
             XmlNode rb = this.asp.CreateElement("Table");
             this.asv(rb, "series", "GL");//GL serisi
             this.asv(rb, "title", ResourceHelper.GetString("strSectional_GL"));
             this.asu(rb, "");//=Bu profillerden olmadığından 
             this.asu(rb, "");//=bu alanlar boş bırakılıyor
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");

             this.asu(rb, "");
             this.asu(rb, "");

             this.asu(rb, "");
             this.asu(rb, "");
             this.asq.AppendChild(rb);
         }
         private void ato()
         {
            
             XmlNode rb = this.asp.CreateElement("Table");
             this.asv(rb, "series", "UGL");//UGL serisi
             this.asv(rb, "title", ResourceHelper.GetString("strSectional_UGL"));
             this.asu(rb, "");
             this.asu(rb, "");//=bu veriler veri tabanına kaydedilebilmesi için 
             this.asu(rb, "");//=bırakılıyor
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");

             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb, "");
             this.asu(rb,"");
             this.asq.AppendChild(rb);
         }
    }
}
