/*
 * Builds an in-memory XML document of structural steel section tables when a SteelSectionTables is
 * constructed. The constructor creates the declaration and one root element, then calls one method
 * per series. Each series method builds a Table element with series and title attributes, feeds
 * row text to ParseXml, and appends the finished table to the root, so tables appear in
 * constructor call order. ParseXml turns one tag-like line of text into a child element built from
 * name=value tokens, while AddXmlAttr sets a single attribute. Every node is created from mXmlDoc
 * and placed under mxRoot, so both must be set up before any table method runs.
 */
namespace FenviVan.MelvaTix
{
using System;
using System.Xml;
using System.Windows.Forms;
using Brivelin.CyNcStruct;
using Brivelin.CyGUI;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinListView;


internal partial class SteelSectionTables
{
    /// <summary>
    /// Owner document for every node created here; AppendChild and attribute Append need nodes made
    /// by this same XmlDocument.
    /// </summary>
    private XmlDocument mXmlDoc;
    /// <summary>
    /// Root element that each series' Table element is appended to; it is set once in the
    /// constructor, before the table methods use it.
    /// </summary>
    private XmlNode mxRoot;

    /// <summary>
    /// Number format used by parse_number, with '.' as the decimal separator so parsing does not
    /// depend on the user's regional settings.
    /// </summary>
    private System.Globalization.NumberFormatInfo nfi = null;
    private bool mbWorldZero;

    /// <summary>
    /// constructor
    /// </summary>
       public  SteelSectionTables()
    {


        // Builds the format with a fixed '.' decimal separator, so text such as "6.82" is not
        // misread under a culture that uses a comma for decimals.
        if (nfi == null)
        {
            nfi = new System.Globalization.NumberFormatInfo();

            nfi.NumberDecimalSeparator = ".";
        }



        mXmlDoc = new XmlDocument();


        // The declaration goes in first and the root second; XmlDocument allows only one document
        // element, so every table hangs under mxRoot and not directly on mXmlDoc.
        XmlNode xmlNode = mXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

        mXmlDoc.AppendChild(xmlNode);

        mxRoot = mXmlDoc.CreateElement("Stuctural-Steel-Sections");
        mXmlDoc.AppendChild(mxRoot);

        // The order of these calls fixes the order of Table elements under the root, because each
        // method appends its own table when it finishes.
        sample_I();
        sample_IPEa();
        sample_IPE();
        sample_IPEo();
        sample_IPEv();
        sample_HEAA();
        sample_HEA();
        sample_HEB();
        sample_HEM();
        sample_UPN();
        sample_UPE();
        sample_U();
        sample_LNP();
        sample_LE();
        sample_BNP();
        sample_CNP();        
        sample_Section17();
       
        sample_TNP();

        SampleAngle();
        sample_Section20();
        sample_Section21();        
        sample_Section22();
        sample_Section23();
        sample_Section24();
    }

    /// <summary>
    /// parse a number into double, demands specification culture
    /// </summary>
    /// <param name="sNum">number text</param>
    private double parse_number(string sNum)
    {
        try
        {
            return ( Convert.ToDouble( sNum, nfi ));
        }
        catch
        {

            // Any text that cannot be converted returns 1e+99 instead of throwing, so a caller has
            // to test for that value.
            return ( 1e+99 );
        }

    }

    /// <summary>
    /// parse XML line and create child
    /// </summary>
    /// <param name="parent_node">parent node</param>
    /// <param name="s">string to parse</param>
    private void ParseXml(XmlNode parent_node, string s)
    {
        // The whole body is guarded: any exception is written to trace output and the line is
        // skipped, and parent_node stays unchanged because the append is the last step.
        try
        {

            NcAttributeCollection ar = new NcAttributeCollection();
            // Text before the first '<' is ignored, and a line without '<' adds nothing.
            int index = s.IndexOf('<');

            if (index < 0)
            {
                return;
            }

            string sTag = "";
            // The tag name runs from just after '<' up to the first space or '/', e.g. "<Row
            // h=100/>" gives the tag "Row".
            for (int i = index + 1;
                i < s.Length;
                i++) {

                if ( s[i] == ' ' || s[i] == '/')
                {
                    break;
                }
                sTag = sTag + s[i];
            }

            // A '<' followed directly by a space or '/' gives no tag, and nothing is added.
            if ( sTag.Length < 1 ) {


                return;

            }
            // Moves index to the character right after the tag name, where the attribute scan
            // starts.
            index += sTag.Length+1;

            System.Collections.Specialized.StringCollection stringCollec = new System.Collections.Specialized.StringCollection();

            string sTemp = "";
            // Splits the rest of the line into tokens: a space, '/' or '>' ends the current token
            // and any other character is appended to it. Values therefore cannot contain those
            // three characters, and quote marks stay part of the value; "<Row h=100 b=55/>" gives
            // the tokens "h=100" and "b=55".
            for ( int i = index;
                i < s.Length;
                i++ )
            {

                switch ( s[i] )
                {

                    case ' ':
                        break;

                    case '/':
                        break;

                    case '>':
                        break;



                    default:

                        sTemp = sTemp + s[i];
                        // continue skips the flush below, so this character stays in the token
                        // being built.
                        continue;

                } // switch

                // Only separators reach here, and consecutive separators such as "/>" add no empty
                // tokens because an empty sTemp is not stored.
                if (sTemp.Length > 0 )
                {
                    stringCollec.Add(sTemp);
                    sTemp = "";
                }

            } // for i


            foreach ( string expr in stringCollec )
            {
                // Splits at the last '=', so "a=b=c" becomes name "a=b" and value "c"; a token
                // with nothing before its '=' or nothing after it is dropped.
                index = expr.LastIndexOf('=');

                if (index >= 1 && index + 1 < expr.Length)
                {
                    NcAttribute cAttr = new NcAttribute(expr.Substring(0, index), expr.Substring(index + 1), false);

                    ar.Add(cAttr);

                }

            }


            // A tag with no usable name=value pair creates no element at all.
            if ( ar.Count  < 1 )
            {
                return;
            }

            // An invalid XML name throws here, and the catch below traces the error and skips the
            // line.
            XmlNode child_node = mXmlDoc.CreateElement(sTag);


            // Attributes keep token order; XmlAttributeCollection.Append replaces an earlier
            // attribute with the same name, so when names repeat the last one wins.
            foreach ( NcAttribute c in ar )
            {

                XmlAttribute x = mXmlDoc.CreateAttribute(c.mName);
                x.Value = c.mVal;
                child_node.Attributes.Append(x);

            }
            parent_node.AppendChild(child_node);

        } // try

        catch ( Exception ei)
        {

            // Errors are only traced and not rethrown, so a bad row drops out of its table without
            // notice.
            System.Diagnostics.Trace.WriteLine(ei.Message);
            return;

        }

    }

    /// <summary>
    /// Adds or replaces one attribute on n, which must belong to mXmlDoc. Unlike ParseXml, the
    /// value is stored exactly as given, so it may contain spaces or '/'.
    /// </summary>
    private void AddXmlAttr(XmlNode n, string attrName, string attrVal)
    {
        
        XmlAttribute x = mXmlDoc.CreateAttribute(attrName);
        x.Value = attrVal;
        n.Attributes.Append(x);



    }






    /// <summary>
    /// sample func for I series table
    /// </summary>
    void sample_I()
    {

        // Every series method follows the same steps: create a Table element, set its literal
        // series code and a title looked up by resource key, make one ParseXml call per row, then
        // append the table to mxRoot.
        XmlNode xTable = mXmlDoc.CreateElement("Table");


        AddXmlAttr(xTable, "series", "I" );
        // Only the title goes through ResourceHelper; the series code "I" is a fixed literal.
        AddXmlAttr(xTable, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_I"));

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        ParseXml(xTable, "");

        mxRoot.AppendChild(xTable);


    }


    void sample_IPEa()
    {
        // Same steps as sample_I, for the IPEa series.
        XmlNode xTable = mXmlDoc.CreateElement("Table");

        AddXmlAttr(xTable, "series", "IPEa");
        AddXmlAttr(xTable, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_IPEa"));

        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");

        mxRoot.AppendChild(xTable);


    }


    void sample_IPE()
    {

        // Same steps as sample_I, for the IPE series; rows are added in call order.
        XmlNode xTable = mXmlDoc.CreateElement("Table");

        AddXmlAttr(xTable, "series", "IPE");
        AddXmlAttr(xTable, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_IPE"));

        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
       
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");

        mxRoot.AppendChild(xTable);

    }



    private void sample_IPEo()
    {

        // Same steps for IPEo; the table joins mxRoot only after its last ParseXml call.
        XmlNode xTable = mXmlDoc.CreateElement("Table");

        AddXmlAttr(xTable, "series", "IPEo");
        AddXmlAttr(xTable, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_IPEo"));

        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");



        mxRoot.AppendChild(xTable);


    }



    private void sample_IPEv()
    {

        // Same steps for IPEv, with five ParseXml calls.
        XmlNode xTable = mXmlDoc.CreateElement("Table");

        AddXmlAttr(xTable, "series", "IPEv");
        AddXmlAttr(xTable, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_IPEv"));

        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");




        mxRoot.AppendChild(xTable);


    }





    private void sample_HEAA()
    {

        // Same steps for HEAA; this is the last table added before sample_HEA in the constructor's
        // order.
        XmlNode xTable = mXmlDoc.CreateElement("Table");

        AddXmlAttr(xTable, "series", "HEAA");
        AddXmlAttr(xTable, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_HEAA"));

        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");
        ParseXml(xTable, "");



        mxRoot.AppendChild(xTable);


    }

    }
}
