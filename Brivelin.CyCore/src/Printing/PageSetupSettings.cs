using System;
using System.Collections.Generic;
using System.Drawing.Printing;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;


namespace Brivelin.CyCore.Printing
{
    /// <summary>
    /// Speichert sämtliche Einstellungen für die Seitengeometrie eines
    /// Druckbildes.
    /// </summary>
    public class PageSetupSettings : CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Eine Liste aller an diesem Rechner für den Druck verfügbaren Papiergrössen.
        /// </summary>
        private readonly List<PaperSize> paperSizes;

        /// <summary>
        /// Der Index der in diesem Druckvorgang ausgewählten Papiergrösse. Negativ,
        /// falls im aktuellen Druckerspool keine brauchbare Papiergrösse vorliegt.
        /// </summary>
        private int paperSizeIndex;

        /// <summary>
        /// Flag, ob das Druckbild im Landscape-Modus ausgegeben werden soll.
        /// </summary>
        private bool landscape;

        /// <summary>
        /// Linker Seitenrand in Metern.
        /// </summary>
        private double marginLeft;

        /// <summary>
        /// Rechter Seitenrand in Metern.
        /// </summary>
        private double marginRight;

        /// <summary>
        /// Oberer Seitenrand in Metern.
        /// </summary>
        private double marginTop;

        /// <summary>
        /// Unterer Seitenrand in Metern.
        /// </summary>
        private double marginBottom;


        #region Construction

        /// <summary>
        /// Erzeugt ein neues <see cref="PageSetupSettings"/>-Datenobjekt.
        /// </summary>
        /// <param name="printDocument">Das <see cref="PrintDocument"/>-Objekt,
        /// auf dessen aktuellen Einstellungen die Angaben dieses
        /// <see cref="PageSetupSettings"/>-Objektes initial basieren.</param>
        public PageSetupSettings(PrintDocument printDocument)
        {
            // Papiergrössen des Druckerspoolers kopieren:
            int paperSizeCount = printDocument.PrinterSettings.PaperSizes.Count;
            this.paperSizes = new List<PaperSize>(paperSizeCount);
            this.paperSizeIndex = -1;
            for (int i = 0; i < paperSizeCount; ++i)
            {
                PaperSize paperSize = printDocument.PrinterSettings.PaperSizes[i];
                if (this.paperSizeIndex < 0)
                {
                    if (this.AreCorrespondingPaperSizes(paperSize,
                                                        printDocument.DefaultPageSettings.PaperSize))
                    {
                        // Passende Papiergrösse gefunden!
                        this.paperSizeIndex = i;
                    }
                }

                this.paperSizes.Add(paperSize);
            }

            // Orientierung:
            this.landscape = printDocument.DefaultPageSettings.Landscape;

            // Seitenränder in Metern:
            this.marginLeft = DocRound(printDocument.DefaultPageSettings.Margins.Left);
            this.marginRight = DocRound(printDocument.DefaultPageSettings.Margins.Right);
            this.marginTop = DocRound(printDocument.DefaultPageSettings.Margins.Top);
            this.marginBottom = DocRound(printDocument.DefaultPageSettings.Margins.Bottom);
        }


        /// <summary>
        /// Erzeugt eine Kopie des angegebenen <see cref="PageSetupSettings"/>-Objektes.
        /// </summary>
        /// <param name="source">Das Ursprungsobjekt, dessen Daten kopiert
        /// werden sollen.</param>
        public PageSetupSettings(PageSetupSettings source)
            : base(source)
        {
            // Papiergrössen kopieren:
            this.paperSizes = new List<PaperSize>(source.paperSizes.Count);
            foreach (PaperSize paperSize in source.paperSizes)
            {
                this.paperSizes.Add(paperSize);
            }

            // Konkrete Papiergrösse, Orientierung und Seitenränder kopieren:
            source.CopyOurValues(this);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Der Index der in diesem Druckvorgang ausgewählten Papiergrösse. Negativ,
        /// falls ausserhalb der <see cref="PaperSizes"/>-Liste liegend.
        /// </summary>
        /// <seealso cref="PaperSize"/>
        public int PaperSizeIndex
        {
            get { return this.paperSizeIndex; }
            set { this.paperSizeIndex = value; }
        }


        /// <summary>
        /// Liefert die aktuell angegebene Papiergrösse.
        /// </summary>
        /// <remarks>Diese Property ist <b>NULL</b>, falls der Index ausserhalb
        /// der verfügbaren Papiergrössen liegt!</remarks>
        public PaperSize PaperSize
        {
            get
            {
                if (this.paperSizes == null ||
                    this.paperSizeIndex < 0 ||
                    this.paperSizeIndex >= this.paperSizes.Count)
                {
                    return null;
                }
                return this.paperSizes[this.paperSizeIndex];
            }
        }


        /// <summary>
        /// Liefert die Liste aller am aktuellen Drucker verfügbaren Papiergrössen.
        /// </summary>
        public List<PaperSize> PaperSizes
        {
            get { return this.paperSizes; }
        }


        /// <summary>
        /// Flag, ob das Druckbild im Landscape-Modus ausgegeben werden soll.
        /// </summary>
        public bool Landscape
        {
            get { return this.landscape; }
            set { this.landscape = value; }
        }


        /// <summary>
        /// Liefert die aktuell eingestellten Seitenränder.
        /// </summary>
        public Margins Margins
        {
            get { return new Margins(MetersToHundredthInches(this.marginLeft),
                                     MetersToHundredthInches(this.marginRight),
                                     MetersToHundredthInches(this.marginTop),
                                     MetersToHundredthInches(this.marginBottom)); }
        }


        /// <summary>
        /// Linker Seitenrand in Metern.
        /// </summary>
        public double MarginLeft
        {
            get { return this.marginLeft; }
            set { this.marginLeft = value; }
        }

        /// <summary>
        /// Rechter Seitenrand in Metern.
        /// </summary>
        public double MarginRight
        {
            get { return this.marginRight; }
            set { this.marginRight = value; }
        }

        /// <summary>
        /// Oberer Seitenrand in Metern.
        /// </summary>
        public double MarginTop
        {
            get { return this.marginTop; }
            set { this.marginTop = value; }
        }

        /// <summary>
        /// Unterer Seitenrand in Metern.
        /// </summary>
        public double MarginBottom
        {
            get { return this.marginBottom; }
            set { this.marginBottom = value; }
        }


        /// <summary>
        /// Liefert einen Titel für diesen Datenkontext.
        /// </summary>
        public override string DialogTitle
        {
            get { return ResourceHelper.GetString("strPageSetupTitle"); }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Kopiert die Werte des derzeitigen Objekts nach
        /// <paramref name="destination"/>.
        /// </summary>
        /// <remarks>Ist <paramref name="destination"/> kein
        /// <see cref="PageSetupSettings"/>-Objekt, wird nichts kopiert.</remarks>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (ReferenceEquals(destination, this))
            {
                return;
            }

            PageSetupSettings destSettings = destination as PageSetupSettings;
            if (ReferenceEquals(destSettings, null))
            {
                return;
            }

            this.CopyOurValues(destSettings);
        }


        /// <summary>
        /// Fügt allen Dialogseiten, für die dieses Objekt zuständig ist, eine entsprechende
        /// <see cref="CyDialogPage"/>-Instanz hinzu.
        /// </summary>
        /// <param name="args">Für die Erzeugung von <see cref="CyDialogPage"/>-Instanzen zu
        /// benötigende Informationen.</param>
        /// <returns><b>true</b>, falls es gelungen ist, eine entsprechende Dialogseite
        /// hinzuzufügen.</returns>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (ReferenceEquals(args, null))
            {
                return false;
            }

            // Die eine Dialogseite für diese Daten erzeugen:
            PageSetupSettingsPage page = new PageSetupSettingsPage();

            // Datenobjekt referenzieren:
            page.SetDataReference(this);

            // Die von der Dialogseite verwendeten Symbole zuweisen:
            page.ListImage = ResourceHelper.LoadBitmap("imgPageSetup32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgPageSetup16");

            // Die Seite der ihr gebührenden Ebene des Dialogs zuweisen:
            if (!ReferenceEquals(args.ParentPageNode, null))
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }


        /// <summary>
        /// Liest die Seitenränder aus der angegebenen Konfigurations-Unterkategorie ein.
        /// </summary>
        /// <param name="eventArgs">Aufrufkontextinformation, welches das Ziel-Unterkategorie-Objekt
        /// (siehe <see cref="CyDialogDefaultsEventArgs.ConfigCategory"/>) umfasst.</param>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory eventConfigCategory = eventArgs.ConfigCategory;

            if (ReferenceEquals(eventConfigCategory, null))
            {
                return false;
            }

            // Alle Margins einlesen (Meter-Werte):
            this.marginLeft = eventConfigCategory.GetValue("MarginLeft", (double)0);
            this.marginRight = eventConfigCategory.GetValue("MarginRight", (double)0);
            this.marginTop = eventConfigCategory.GetValue("MarginTop", (double)0);
            this.marginBottom = eventConfigCategory.GetValue("MarginBottom", (double)0);

            return true;
        }


        /// <summary>
        /// Schreibt die Seitenränder dieses Datenobjektes in die angegebene
        /// Konfigurations-Unterkategorie.
        /// </summary>
        /// <param name="eventArgs">Aufrufkontextinformation, welches das Ziel-Unterkategorie-Objekt
        /// (siehe <see cref="CyDialogDefaultsEventArgs.ConfigCategory"/>) umfasst.</param>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory eventConfigCategory = eventArgs.ConfigCategory;
            if (ReferenceEquals(eventConfigCategory, null))
            {
                return false;
            }

            // Alle Margins schreiben (Meter-Werte):
            eventConfigCategory.SetValue("MarginLeft", this.marginLeft);
            eventConfigCategory.SetValue("MarginRight", this.marginRight);
            eventConfigCategory.SetValue("MarginTop", this.marginTop);
            eventConfigCategory.SetValue("MarginBottom", this.marginBottom);

            // Achtung: Muss ausdrücklich explizit persistiert werden!
            return eventConfigCategory.Configuration.PersistChanges();
        }


        /// <summary>
        /// Erzeugt eine Kopie der derzeitigen Datenobjektwerte und liefert diese als neu
        /// erzeugtes <see cref="CyDialogData"/>-Objekt.
        /// </summary>
        /// <returns>Die Kopie der derzeitigen Dialogdatenobjektwerte.</returns>
        public override object Clone()
        {
            return new PageSetupSettings(this);
        }

        #endregion


        #region Internal Methods

        /// <summary>
        /// Liefert den zur Darstellung von <paramref name="paperSize"/> zu
        /// verwendenden Bezeichner.
        /// </summary>
        /// <param name="paperSize">Papier, dessen Kennung ermittelt werden soll.</param>
        /// <returns>Die Papierkennung mit den Abmessungen in Zentimetern.</returns>
        internal static string PaperSizeName(PaperSize paperSize)
        {
            return string.Format("{0}   ({1:F1} cm x {2:F1} cm)", paperSize.PaperName,
                                 DocRound(paperSize.Width) * 100,
                                 DocRound(paperSize.Height) * 100);
        }

        #endregion


        #region Auxiliaries

        /// <summary>
        /// Rechnet einen gerundeten Seitengeometriewert von Hundertstel Inches
        /// in Meter um.
        /// </summary>
        /// <param name="hundredthInches">Ein Wert in Hundertstel Inches.</param>
        /// <returns>Der zugehörige Meterwert.</returns>
        private static double DocRound(int hundredthInches)
        {
            return Util.Round(hundredthInches) / 100.0 * 0.0254;
        }


        /// <summary>
        /// Wandelt einen Meterwert in Hundertstel Inches um.
        /// </summary>
        /// <param name="meterValue">Wert in Metern.</param>
        /// <returns>Der Wert in 100stel Inch.</returns>
        private static int MetersToHundredthInches(double meterValue)
        {
            return Util.RoundToInt((meterValue / 0.0254 * 100));
        }


        /// <summary>
        /// Kopiert die gesamte für UI-Transferoperationen relevanten Datenfelder
        /// dieses <see cref="PageSetupSettings"/>-Objekts in die Felder von
        /// <paramref name="destination"/>.
        /// </summary>
        /// <param name="destination">Destinationsobjekt.</param>
        private void CopyOurValues(PageSetupSettings destination)
        {
            // Derzeit ausgewählte Papiergrösse:
            destination.paperSizeIndex = this.paperSizeIndex;

            // Orientierung:
            destination.landscape = this.landscape;

            // Seitenränder:
            destination.marginLeft = this.marginLeft;
            destination.marginRight = this.marginRight;
            destination.marginTop = this.marginTop;
            destination.marginBottom = this.marginBottom;
        }


        /// <summary>
        /// Ermittelt, ob die angegebene Papiergrösse "gleich" der standardmässig
        /// eingestellten Papiergrösse des Druckertreibers ist.
        /// </summary>
        /// <param name="checkedSize">Zu überprüfende Papiergrösse.</param>
        /// <param name="referenceSize">Papiergrösse, mit der
        /// <paramref name="checkedSize"/> verglichen werden soll.</param>
        /// <returns><b>true</b>, falls es sich um die passende Papiergrösse handelt.</returns>
        private bool AreCorrespondingPaperSizes(PaperSize checkedSize, PaperSize referenceSize)
        {
            if (checkedSize.Kind != PaperKind.Custom)
            {
                // Vergleich über die Art der Papiergrösse:
                if (checkedSize.Kind == referenceSize.Kind)
                {
                    return true;
                }
            }

            // Ansonsten per Namensvergleich ermitteln:
            if (checkedSize.PaperName == referenceSize.PaperName)
            {
                return true;
            }

            // Ansonsten per Grössenvergleich ermitteln:
            if (checkedSize.Height == referenceSize.Height)
            {
                if (checkedSize.Width == referenceSize.Width)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

    }
}
