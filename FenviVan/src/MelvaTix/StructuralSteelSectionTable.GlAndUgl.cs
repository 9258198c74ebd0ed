/*
 * Adds the GL and UGL section series to the document built by StructuralSteelSectionTable. Each
 * method creates a Table element from the shared document and tags it with a literal series code
 * and a title looked up by resource key. It then makes one AddRow call per row and appends the
 * table to the shared root only after all rows are added.
 */
using System.Text;
using System.Xml;
namespace FenviVan.MelvaTix
{    
    internal partial class StructuralSteelSectionTable
    {
         private void AddGlTable()
         {
             // rb is created from this.document, the same document that owns root, which the
             // AppendChild at the end requires.
             XmlNode rb = this.document.CreateElement("Table");
             this.SetTableAttribute(rb, "series", "GL");//GL serisi
             // Only the title is looked up through ResourceHelper; the series code "GL" is a fixed
             // literal.
             this.SetTableAttribute(rb, "title", ResourceHelper.GetString("strSectional_GL"));
             this.AddRow(rb, "");//=Bu profillerden olmadığından 
             this.AddRow(rb, "");//=bu alanlar boş bırakılıyor
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");

             this.AddRow(rb, "");
             this.AddRow(rb, "");

             this.AddRow(rb, "");
             this.AddRow(rb, "");
             // Appended last, so the root never holds a half-filled GL table. Calling this method
             // twice would add a second GL table rather than replace the first.
             this.root.AppendChild(rb);
         }
         /// <summary>
         /// Mirrors AddGlTable for the UGL series; the two differ only in series code, title key
         /// and the number of AddRow calls, which is 44 for GL and 43 here.
         /// </summary>
         private void AddUglTable()
         {
            
             XmlNode rb = this.document.CreateElement("Table");
             this.SetTableAttribute(rb, "series", "UGL");//UGL serisi
             this.SetTableAttribute(rb, "title", ResourceHelper.GetString("strSectional_UGL"));
             this.AddRow(rb, "");
             this.AddRow(rb, "");//=bu veriler veri tabanına kaydedilebilmesi için 
             this.AddRow(rb, "");//=bırakılıyor
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");

             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb, "");
             this.AddRow(rb,"");
             // As with GL, the table joins root only after its last row.
             this.root.AppendChild(rb);
         }
    }
}
