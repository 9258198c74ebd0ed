using System.Xml;

namespace ac
{
    /// <summary>
    /// Stand-in for the steel section table SectionalGirder reads: a "Stuctural-Steel-Sections"
    /// document with one "Table" (series) of "Type" rows (sizes). Its own files (ac/bc*.cs) stay
    /// out: obfuscated members the repository does not hold, rows hidden from a reader. This
    /// table holds no rows, so no section size is found.
    /// </summary>
    internal class bc
    {
        private readonly XmlDocument table = new XmlDocument();

        public bc()
        {
            table.AppendChild(table.CreateElement("Stuctural-Steel-Sections"));
        }

        public XmlDocument XmlTable
        {
            get { return table; }
        }

        /// <summary>
        /// The "Type" row of the size in the table of the series; null (logged) when there is none.
        /// </summary>
        public XmlNode FindEntry(string series, string size)
        {
            foreach (XmlElement type in table.SelectNodes("/Stuctural-Steel-Sections/Table/Type"))
            {
                if (((XmlElement)type.ParentNode).GetAttribute("series") == series && type.GetAttribute("size") == size)
                {
                    return type;
                }
            }
            Brivelin.PrilaZo.Logging.Log(this, "FindEntry", "no steel section " + series + " " + size, Brivelin.PrilaZo.LoggingType.Error);
            return null;
        }
    }
}
