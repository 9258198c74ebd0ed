using System.Xml;

namespace FenviVan.MelvaTix
{
    /// <summary>
    /// The members of the steel section table that its files (StructuralSteelSectionTable*.cs) call and do not hold: the table document
    /// (document) with its root element (root), the attribute setter (SetTableAttribute) and the row adder (AddRow), and the constructor that
    /// builds every series. The names of a row's columns are not in the repository (most rows are hidden from a
    /// reader, left empty), so a row keeps its text and names no size: FindEntry finds no section.
    /// </summary>
    internal partial class StructuralSteelSectionTable
    {
        private XmlDocument document = new XmlDocument();
        private XmlNode root;

        public StructuralSteelSectionTable()
        {
            root = document.AppendChild(document.CreateElement("Stuctural-Steel-Sections"));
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
            AddGlTable();
            AddUglTable();
            AddSectionalHkTable();
            AddSectionalWhqTable();
            AddKhqTable();
            AddKhrTable();
        }

        private void SetTableAttribute(XmlNode node, string name, string value)
        {
            ((XmlElement)node).SetAttribute(name, value);
        }

        private void AddRow(XmlNode table, string row)
        {
            XmlNode type = document.CreateElement("Type");
            type.InnerText = row;
            table.AppendChild(type);
        }
    }
}
