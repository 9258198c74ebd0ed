/*
 * Builds the kHR series table into the shared XML document, and looks up single section entries in
 * that document by series and size. AddKhrTable creates a Table element, tags it with its series
 * and a localized title, and appends its Type rows. Only then does it attach the table under the
 * shared root element. FindEntry reads the same document through an XPath query whose values are
 * quoted by ToXPathLiteral. It reports a missing, ambiguous or failed lookup by logging and
 * returning null rather than throwing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml;
using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix
{
    partial class StructuralSteelSectionTable
    {
        void AddKhrTable()
                {
                        // The element belongs to the shared document but stays detached from the
                        // tree until the final AppendChild, so the table joins the document only
                        // when complete.
                        XmlNode tableNode = document.CreateElement("Table");
                        // FindEntry selects tables by this series attribute, so a caller must pass
                        // exactly this text, case included.
                        SetTableAttribute(tableNode, "series", "kHR");
                        SetTableAttribute(tableNode, "title", ResourceHelper.GetString("strSectional_kHR"));
                        // Each call appends one Type element with the given text as its inner
                        // text, in call order, and sets no attributes. The kHR table gets 94 of
                        // them.
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");
                        AddRow(tableNode, "");

                        // The constructor calls this after all other series, so kHR ends up as the
                        // last Table child of the root.
                        root.AppendChild(tableNode);
                }

        public XmlNode FindEntry(string series, string size)
                {
                        try
                        {
                                // The path must begin with the root element name exactly as the
                                // constructor spells it, or no table matches at all.
                                string strQuery = "";
                                // Both values go through ToXPathLiteral rather than being pasted
                                // in raw, so a size containing a quote cannot end the literal
                                // early and break the query.
                                strQuery = "/Stuctural-Steel-Sections/Table[@series=" + ToXPathLiteral(series) + "]";
                                strQuery += "/Type[@size=" + ToXPathLiteral(size) + "]";

                                XmlNodeList xmlProds = document.SelectNodes(strQuery);

                                // Exactly one match is required. Zero and several matches both
                                // throw, and the catch below turns either into a logged null, so a
                                // caller cannot tell them apart from the return value.
                                if (xmlProds.Count == 0)
                                {
                                        throw new Exception(ResourceHelper.GetString("strErrSectionalSteelNotFound"));
                                }
                                else if (xmlProds.Count > 1)
                                {
                                        throw new Exception(ResourceHelper.GetString("strErrSectionalSteelToMutchTypes"));
                                }
                                else
                                {
                                        return xmlProds[0];
                                }
                        }
                        catch (Exception ex)
                        {
                                // Only the stack trace is logged, not the localized message. An
                                // invalid query that makes SelectNodes throw also ends here and
                                // returns null.
                                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                                return null;
                        }
                }

        private static string ToXPathLiteral(string value)
                {
                        // XPath 1.0 string literals have no escape character, so the quote kind is
                        // chosen from the content. Null becomes an empty literal, which matches
                        // only an empty attribute value.
                        if (value == null)
                                return "\"\"";
                        // No double quote inside, so double quotes can wrap it: IPE 100 becomes
                        // "IPE 100".
                        if (!value.Contains("\""))
                                return "\"" + value + "\"";
                        if (!value.Contains("'"))
                                return "'" + value + "'";
                        // Both quote kinds are present, so the value is split at each double quote
                        // and rebuilt with concat. For example, a"b'c gives concat("a", '"',
                        // "b'c").
                        return "concat(\"" + value.Replace("\"", "\", '\"', \"") + "\")";
                }

        /// <summary>
        /// Returns the live document the tables are built in, not a copy, so edits made through it
        /// change later FindEntry results.
        /// </summary>
        public XmlDocument XmlTable { get { return document; } }
    }
}
