/*
 * Loads beta feature switches from fenvivan.xml in the plug-in folder. ReadXmlSettings loads the
 * document and walks from top-level elements named root to their betafunctions children. Each
 * recognised element name there sets one public flag to true. Flags start false and are never
 * reset, so reading again can only turn more of them on, and a missing file leaves them all false.
 */
namespace FenviVan.MelvaTix.GlobalSettings
{
    using System;
    using System.IO;
    using System.Xml;

    using Brivelin.PrilaZo;

    /// <summary>
    /// <see cref="XmlSettings"/>.
    /// </summary>
    public class XmlSettings
    {
        /// <summary>
        /// Initialisierung von XMLSEttings
        /// </summary>
        public XmlSettings()
        {
        }

        /// <summary>
        /// Initialisierung von XMLSEttings readSetting
        /// </summary>
        public XmlSettings(bool readSettings)
        {
            // Passing true reads the file at once; with false every flag stays false until
            // ReadXmlSettings is called.
            if (readSettings)
            {
                this.ReadXmlSettings();
            }
        }
        #region Variablen
        public bool beta_activatePanel;
        public bool beta_activatePanelOutput;
        public bool beta_activatePanelSwitcher;
        public bool beta_activatePanelQualitySymbols;
        public bool beta_activateDoubleRoof;

        public bool beta_activateTennonJoint;
        public bool beta_activateDovetailJoint;
        public bool beta_activateCantileverJoint;
        public bool beta_activateScarfJoint;
        #endregion
        #region Methoden

        #region Methoden XML StreamReader

        /// <summary>
        /// Read Parameter from XML Doc
        /// </summary>
        private bool readXmlSystemSetting(XmlDocument doc)
        {
            try
            {
                // Only top-level elements named root are followed; the XML declaration and any
                // comments at document level fail the element check and are passed over.
                if (doc.HasChildNodes)
                {
                    foreach (XmlNode child in doc.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Element)
                        {
                            if (child.Name == "root")
                            {
                                // The nested readers catch and log their own exceptions, so an
                                // error below this point does not reach the catch here.
                                this.readSystemSetting(child);
                            }
                        }
                    }
                }
                
                // This returns true after a successful read, so ReadXmlSettings reports
                // true in that case too.
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// "Suche" nach Systemstart;
        /// </summary>
        private void readSystemSetting(XmlNode node)
        {
            try
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        // Several betafunctions elements under one root are all read.
                        if (child.Name == "betafunctions")
                        {
                            this.readStandardScheduleManagement(child);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Lies die aktivierten Beta-Funktionen.
        /// </summary>
        private void readStandardScheduleManagement(XmlNode node)
        {
            try
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        // Names are compared case-sensitively and must match exactly, so an
                        // element spelled or cased differently is ignored. The element's presence
                        // alone turns the flag on; its content and attributes are not read.
                        if (child.Name == "panelelement")
                        {
                            this.beta_activatePanel = true;
                        }
                        else if (child.Name == "paneloutput")
                        {
                            this.beta_activatePanelOutput = true;
                        }
                        else if (child.Name == "panelswitcher")
                        {
                            this.beta_activatePanelSwitcher = true;
                        }
                        else if (child.Name == "panelqualitysymbols")
                        {
                            this.beta_activatePanelQualitySymbols = true;
                        }
                        else if (child.Name == "doubleroof")
                        {
                            this.beta_activateDoubleRoof = true;
                        } 
                        else if (child.Name == "tennonJoint")
                        {
                            this.beta_activateTennonJoint = true;
                        } 
                        else if (child.Name == "dovetailJoint")
                        {
                            this.beta_activateDovetailJoint = true;
                        }                         
                        else if (child.Name == "cantilerJoint")
                        {
                            // The element name cantilerJoint sets beta_activateCantileverJoint, so
                            // the file must use that exact name.
                            this.beta_activateCantileverJoint = true;
                        }
                        else if (child.Name == "scarfJoint")
                        {
                            this.beta_activateScarfJoint = true;
                        }
                    }
                } 
            }
            catch (Exception ex)
            {                
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        #endregion

        /// <summary>
        /// Reads the XML settings.
        /// </summary>
        /// <returns><c>true</c>, if main config read was done, <c>false</c> otherwise.</returns>
        public bool ReadXmlSettings()
        {
            try
            {
                // The file path is the plug-in path joined to the fixed file name with a
                // backslash.
                string path = GlobalConfig.AppPlugInPath;
                string file = @"fenvivan.xml";
                string xmlfile = path + "\\" + file;
                if (!File.Exists(xmlfile))
                {
                    // A missing file returns false without touching any flag.
                    return false;
                }

                // Zusammen
                XmlDocument docSystem = new XmlDocument();
                // With no resolver, external resources such as a referenced DTD are not fetched
                // while loading.
                docSystem.XmlResolver = null;
                docSystem.Load(xmlfile);                
                // The result is true once loading has succeeded, whether or not the document held
                // any recognised element.
                return this.readXmlSystemSetting(docSystem);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        #endregion
    }
}
