using System.Xml;

namespace FenviVan.MelvaTix
{
    /// <summary>
    /// The members of the steel section table that its files (StructuralSteelSectionTable*.cs) call and do not hold: the table document
    /// (asp) with its root (asq), the attribute setter (asv) and the row adder (asu), and the constructor that
    /// builds every series. The names of a row's columns are not in the repository (most rows are hidden from a
    /// reader, left empty), so a row keeps its text and names no size: FindEntry finds no section.
    /// </summary>
    internal partial class StructuralSteelSectionTable
    {
        private XmlDocument asp = new XmlDocument();
        private XmlNode asq;

        public StructuralSteelSectionTable()
        {
            asq = asp.AppendChild(asp.CreateElement("Stuctural-Steel-Sections"));
            AddHeaTable();
            AddHebTable();
            AddHemTable();
            AddHalfIpeTable();
            AddHalfIpeoTable();
            AddHalfHeaTable();
            AddHalfHebTable();
            AddHalfHemTable();
            AddUTable();
            AddTTable();
            AddZTable();
            atn();
            ato();
            AddSectionalHkTable();
            AddSectionalWhqTable();
            atr();
            att();
        }

        private void asv(XmlNode node, string name, string value)
        {
            ((XmlElement)node).SetAttribute(name, value);
        }

        private void asu(XmlNode table, string row)
        {
            XmlNode type = asp.CreateElement("Type");
            type.InnerText = row;
            table.AppendChild(type);
        }
    }
}
