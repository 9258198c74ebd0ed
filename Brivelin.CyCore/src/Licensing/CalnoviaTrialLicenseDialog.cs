using System;
using System.Text;
using System.IO;
using System.Windows.Forms;


using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI.Base;


namespace Brivelin.CyCore.Licensing
{
    /// <summary>
    /// Ein Dialogfenster mit Möglichkeiten zum Kauf/Einlesen einer
    /// grösseren Programmnutzung. Darin integriert ist immer auch
    /// der aktuell konfigurierte Nutzungsstatus.
    /// </summary>
    public class CalnoviaTrialLicenseDialog : CyDialog
    {
        /// <summary>
        /// Die von dieser Anwendung verwendete <b>AppID</b>.
        /// </summary>
        private const string appID = "CalnoviaPVP";

        /// <summary>
        /// Die Anzahl Tage der Testlizenz
        /// </summary>
        private const int trialDays = 20;

        /// <summary>
        /// Die anzuzeigenden Lizenzinformationen.
        /// </summary>
        private Label lblDesc;

        /// <summary>
        /// Der Button von dem aus das Lesen der Lizenz gestartet werden kann.
        /// </summary>
        private Button btnReadLicense;

        /// <summary>
        /// Der Button von dem aus das Testen beendet und die Anwendung geschlossen werden kann.
        /// </summary>
        private Button btnAppQuit;

        /// <summary>
        /// Der Button von dem aus das Testen gestartet werden kann.
        /// </summary>
        private Button btnAppTry;

        /// <summary>
        /// Formatstring für die Anzahl verbleibender Testtage.
        /// </summary>
        private readonly string trialDaysFormat;

        /// <summary>
        /// Text für einen verbleibenden Testtag.
        /// </summary>
        private readonly string trialDaysOneText;

        /// <summary>
        /// Text für keinen verbleibenden Testtag.
        /// </summary>
        private readonly string trialDaysZeroText;

        /// <summary>
        /// Text für den abgelaufenen Testzeitraum.
        /// </summary>
        private readonly string trialExpiredText;

        /// <summary>
        /// Eingabefeld für die Auftragsnummer.
        /// </summary>
        private System.Windows.Forms.TextBox txtOrderNumber;

        /// <summary>
        /// Label für die Auftragsnummer
        /// </summary>
        private System.Windows.Forms.Label lblOrderNumber;

        /// <summary>
        /// Eingabefeld für die Geräteseriennummer.
        /// </summary>
        private System.Windows.Forms.TextBox txtDeviceSerial;

        /// <summary>
        /// Label für die Geräteseriennummer.
        /// </summary>
        private System.Windows.Forms.Label lblDeviceSerial;

        /// <summary>
        /// Button zum Anfordern des Schlüssels
        /// </summary>
        private System.Windows.Forms.Button btnSendInfo;

        /// <summary>
        /// Bezeichnung der Firma des Anwenders
        /// </summary>
        private System.Windows.Forms.Label lblUserCompany;

        /// <summary>
        /// Eingabefeld für die Firma des Anwenders
        /// </summary>
        private System.Windows.Forms.TextBox txtUserCompany;

        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;

        /// <summary>
        /// Die Mailadresse, an die Lizenzanfragen gesendet werden.
        /// </summary>
        private readonly string licenseRequestMailAddress;

        private System.Windows.Forms.Label lblLicenceInfo;
        private System.Windows.Forms.Panel pnlImage;

        #region Construction

        /// <summary>
        /// Erzeugt ein neues <see cref="CalnoviaTrialLicenseDialog"/>-Objekt.
        /// </summary>
        public CalnoviaTrialLicenseDialog()
            : base(DialogCreateFlags.OkayCancel)
        {
            InitializeComponent();

            VersionResources.ReadOpen();

            // Mailadresse für Lizenzanfragen einlesen:
            licenseRequestMailAddress = VersionResources.ReadValue("strBuyMailAddress", String.Empty);

            this.btnReadLicense.Text = VersionResources.ReadValue("strTrialReadLicense", String.Empty);
            this.btnAppTry.Text = VersionResources.ReadValue("strTrialAppTry", String.Empty);
            this.btnAppQuit.Text = VersionResources.ReadValue("strTrialAppQuit", String.Empty);

            // Texte für die verbleibende Testdauer einlesen:
            this.trialDaysFormat = VersionResources.ReadValue("strTrialDaysFormat", String.Empty);
            this.trialDaysOneText = VersionResources.ReadValue("strTrialDaysOne", String.Empty);
            this.trialDaysZeroText = VersionResources.ReadValue("strTrialDaysZero", String.Empty);
            this.trialExpiredText = VersionResources.ReadValue("strTrialExpired", String.Empty);

            this.txtDeviceSerial.Text = SevLockApi.GetSerial() ;

            VersionResources.ReadClose();

            this.initiallyFocusedControl = this.btnAppTry;
        }

        #endregion

        
        #region Public Event Handling

        /// <summary>
        /// Diese Methode wird unmittelbar vor dem Erscheinen des Dialogfensters aufgerufen.
        /// </summary>
        /// <param name="sender">Signalisierender Event Sender.</param>
        /// <param name="e">Ereignisparameter.</param>
        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
        {
            // Titelnamen setzen:
            this.Text = string.Format("{0} - {1}",
                                      VersionResources.Caption,
                                      this.Text);

            base.OnInitDialog(sender, e);

            if (PerformTrialLogin(CalnoviaTrialLicenseDialog.trialDays))
            {
                if (SevLockApi.TrialExpired(CalnoviaTrialLicenseDialog.trialDays))
                {
                    this.btnAppQuit.Visible = true;
                    this.btnAppTry.Visible = false;
                }
                else
                {
                    this.btnAppQuit.Visible = false;
                    this.btnAppTry.Visible = true;
                }
            }

            if (SevLockApi.TrialExpired(CalnoviaTrialLicenseDialog.trialDays))
            {
                // Nutzung ist bereits abgelaufen:
                this.lblDesc.Text = this.trialExpiredText;
            }
            else
            {
                // Nutzung ist noch für eine entsprechende Zahl Tage möglich:
                int trialDaysLeft = CalnoviaTrialLicenseDialog.trialDays - SevLockApi.DaysUsed();
                if (trialDaysLeft == 0)
                {
                    this.lblDesc.Text = this.trialDaysZeroText;
                }
                else if (trialDaysLeft == 1)
                {
                    this.lblDesc.Text = this.trialDaysOneText;
                }
                else
                {
                    this.lblDesc.Text = string.Format(this.trialDaysFormat,
                                                      trialDaysLeft);
                }
            }
        }

        #endregion

        #region private void OnTxtOrderNumber(object sender, System.Windows.Forms.KeyPressEventArgs e)
        /// <summary>
        /// Soll der für die Order-Number erlaubte Zeichensatz
        /// einschränken.<br />
        /// Folgende Zeichen sollen ausgefültert werden:<br />
        /// <ul>
        /// <li>Buchstaben</li>
        /// <li>Symbole</li>
        /// <li>Leerzeichen</li>
        /// <li>Satzzeichen</li>
        /// </ul>
        /// </summary>
        /// <param name="sender">Signalisierender Event Sender..</param>
        /// <param name="e">Ereignisparameter..</param>
        private void OnTxtOrderNumber(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (this.txtOrderNumber.Text.Length > 5)
            {
                System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("strLicenseOrderNumberFailure"), this.btnSendInfo.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.txtOrderNumber.Text = string.Empty;
                e.Handled = true;
                return;
            }

            if (Char.IsLetter(e.KeyChar) || // no letters
                Char.IsSymbol(e.KeyChar) || // no symbols
                Char.IsWhiteSpace(e.KeyChar) || // no white spaces
                Char.IsPunctuation(e.KeyChar)) // no punktuation char
            {
                e.Handled = true;
            }
        } 
        #endregion

        #region private void OnTxtOrderNumber_KeyUp(object sender, KeyEventArgs e)

        /// <summary>
        /// Event-Handler zum Filtern eingegebener Zeichen.
        /// </summary>
        private void OnTxtOrderNumber_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Navigationstasten sind immer erlaubt

            if (e.KeyCode == System.Windows.Forms.Keys.Prior ||
               e.KeyCode == System.Windows.Forms.Keys.Next ||
               e.KeyCode == System.Windows.Forms.Keys.Left ||
               e.KeyCode == System.Windows.Forms.Keys.Up ||
               e.KeyCode == System.Windows.Forms.Keys.Right ||
               e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                // we don't want any modifications
                e.SuppressKeyPress = false;
                return;
            }

            char keyChar = (char)e.KeyCode;
            bool noShift = !e.Control && !e.Alt && !e.Shift;

            // allow only numbers (no symbols, letters and so on)
            // the check is only valid if the key was pressed without an modifier

            bool isNoValidKey = Char.IsLetter(keyChar) || // no letters
                                Char.IsSymbol(keyChar) || // no symbols
                                Char.IsWhiteSpace(keyChar) || // no white spaces
                                Char.IsPunctuation(keyChar); // no punktuation char

            if (noShift)
            {
                if (isNoValidKey)
                {
                    e.SuppressKeyPress = true;
                }
            }

            // check if [CTRL]+[V] was pressed

            if (e.Control)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.V)
                {
                    // we must check the pasted string for none numeric chars
                    string stringValue = Clipboard.GetText();
                    string paste = "";

                    // we test only digits
                    for (int i = 0; i < stringValue.Length; i++)
                    {
                        if (Char.IsDigit(stringValue[i]))
                        {
                            paste += stringValue[i];
                        }
                    }

                    if (paste != stringValue)
                    {
                        // pasted text is invalid (contains no number and so on)
                        e.SuppressKeyPress = true;
                        TextBox tb = (TextBox)sender;

                        // save the initial selection start and text
                        int start = tb.SelectionStart;
                        string text = tb.Text;

                        // remove selected text
                        text = text.Remove(tb.SelectionStart, tb.SelectionLength);
                        // replace with new text
                        text = text.Insert(tb.SelectionStart, paste);

                        // set the properties in the correct order
                        tb.Text = text;
                        tb.SelectionStart = start + paste.Length;
                    }
                    else
                    {
                        // pasted text is valid
                        e.SuppressKeyPress = false;
                    }
                }
            }
        } 
        #endregion


        #region private void OnBtnReadLicense(object sender, EventArgs e)

        /// <summary>
        /// Lizenz einlesen.
        /// </summary>
        private void OnBtnReadLicense(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = ResourceHelper.GetString("strLicenseFileFilter");
            dlg.Title = this.btnReadLicense.Text;
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                PerformTrialLogin(CalnoviaTrialLicenseDialog.trialDays);

                // Neuen Lizenzdateischlüssel einlesen:
                int libReturn = SevLockApi.ReadKeyFile(dlg.FileName, 0);

                // Neue Lizenz erfolgreich verifiziert?
                bool isRegisteredWithSerial = false;
                if (libReturn != 0)
                {
                    // Neue Lizenz erfolgreich eingelesen und verifiziert:
                    if (SevLockApi.IsRegisteredWithSerial(ref isRegisteredWithSerial))
                    {
                        MessageBox.Show(ResourceHelper.GetString("strLicenseSuccess"),
                                        dlg.Title,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                    else
                    {
                        if (isRegisteredWithSerial)
                        {
                            MessageBox.Show(ResourceHelper.GetString("strLicenseWrongSerial"),
                                            dlg.Title,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(ResourceHelper.GetString("strLicenseWrongAppID"),
                                            dlg.Title,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                        }

                        SevLockApi.RemoveData(0);
                    }
                }
                else
                {
                    // Fehler beim Einlesen der neuen Lizenz ist aufgetreten:
                    MessageBox.Show(ResourceHelper.GetString("strLicenseFailure"),
                                    dlg.Title,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }

                this.Close();
            }
        }

        #endregion

        #region private void OnBtnAppTry(object sender, EventArgs e)

        /// <summary>
        /// Programm starten.
        /// </summary>
        private void OnBtnAppTry(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region private void OnBtnAppQuit(object sender, EventArgs e)

        /// <summary>
        /// Testzeit ist abgelaufen, Anwendung schliessen.
        /// </summary>
        private void OnBtnAppQuit(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion


        #region private static bool PerformTrialLogin(int maxTrialPeriod)

        /// <summary>
        /// Wird beim Aufruf des Dialogs und nach dem Einlesen einer neuen Lizenz aufgerufen,
        /// um zu ermitteln, ob der Nutzungszeitraum bereits abgelaufen ist.
        /// </summary>
        /// <param name="maxTrialPeriod">Nutzungszeitraum</param>
        /// <returns><b>true</b>, falls die Lizenzbibliothek erfolgreich gestartet wurde.</returns>
        private static bool PerformTrialLogin(int maxTrialPeriod)
        {
            // Initialize the trial library:

            SevLockApi.Init(CryptoHelper.DecryptString(Encryption.schluesselteil1Crypted),
                            CryptoHelper.DecryptString(Encryption.schluesselteil2Crypted),
                            CryptoHelper.DecryptString(Encryption.schluesselteil3Crypted));
            int libReturn = SevLockApi.StartUp(appID);

            // Vorgestellte Systemzeit oder überschrittener Testzeitraum: als abgelaufen markieren
            if (libReturn == 7)
                SevLockApi.SetExpired(1);
            if (maxTrialPeriod - SevLockApi.DaysUsed() < 0)
                SevLockApi.SetExpired(1);

            return libReturn == 1;
        }

        #endregion


#region Component Designer part

        /// <summary>
        /// Designerspezifische Initialisierungsangaben.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalnoviaTrialLicenseDialog));
            this.lblDesc = new System.Windows.Forms.Label();
            this.btnReadLicense = new System.Windows.Forms.Button();
            this.btnAppQuit = new System.Windows.Forms.Button();
            this.btnAppTry = new System.Windows.Forms.Button();
            this.txtOrderNumber = new System.Windows.Forms.TextBox();
            this.lblOrderNumber = new System.Windows.Forms.Label();
            this.txtDeviceSerial = new System.Windows.Forms.TextBox();
            this.lblDeviceSerial = new System.Windows.Forms.Label();
            this.btnSendInfo = new System.Windows.Forms.Button();
            this.lblUserCompany = new System.Windows.Forms.Label();
            this.txtUserCompany = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblLicenceInfo = new System.Windows.Forms.Label();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblDesc
            // 
            resources.ApplyResources(this.lblDesc, "lblDesc");
            this.lblDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblDesc.Name = "lblDesc";
            // 
            // btnReadLicense
            // 
            resources.ApplyResources(this.btnReadLicense, "btnReadLicense");
            this.btnReadLicense.Name = "btnReadLicense";
            this.btnReadLicense.UseVisualStyleBackColor = true;
            this.btnReadLicense.Click += new System.EventHandler(this.OnBtnReadLicense);
            // 
            // btnAppQuit
            // 
            resources.ApplyResources(this.btnAppQuit, "btnAppQuit");
            this.btnAppQuit.Name = "btnAppQuit";
            this.btnAppQuit.UseVisualStyleBackColor = true;
            this.btnAppQuit.Click += new System.EventHandler(this.OnBtnAppQuit);
            // 
            // btnAppTry
            // 
            resources.ApplyResources(this.btnAppTry, "btnAppTry");
            this.btnAppTry.Name = "btnAppTry";
            this.btnAppTry.UseVisualStyleBackColor = true;
            this.btnAppTry.Click += new System.EventHandler(this.OnBtnAppTry);
            // 
            // txtOrderNumber
            // 
            resources.ApplyResources(this.txtOrderNumber, "txtOrderNumber");
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtOrderNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTxtOrderNumber_KeyUp);
            this.txtOrderNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTxtOrderNumber);
            // 
            // lblOrderNumber
            // 
            resources.ApplyResources(this.lblOrderNumber, "lblOrderNumber");
            this.lblOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderNumber.Name = "lblOrderNumber";
            // 
            // txtDeviceSerial
            // 
            resources.ApplyResources(this.txtDeviceSerial, "txtDeviceSerial");
            this.txtDeviceSerial.Name = "txtDeviceSerial";
            // 
            // lblDeviceSerial
            // 
            resources.ApplyResources(this.lblDeviceSerial, "label2");
            this.lblDeviceSerial.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceSerial.Name = "label2";
            // 
            // btnSendInfo
            // 
            resources.ApplyResources(this.btnSendInfo, "btnSendInfo");
            this.btnSendInfo.Name = "btnSendInfo";
            this.btnSendInfo.UseVisualStyleBackColor = true;
            this.btnSendInfo.Click += new System.EventHandler(this.OnBtnSendInfo);
            // 
            // lblUserCompany
            // 
            resources.ApplyResources(this.lblUserCompany, "label3");
            this.lblUserCompany.BackColor = System.Drawing.Color.Transparent;
            this.lblUserCompany.Name = "label3";
            // 
            // txtUserCompany
            // 
            resources.ApplyResources(this.txtUserCompany, "txtUserCompany");
            this.txtUserCompany.Name = "txtUserCompany";
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "label4");
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Name = "label4";
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            // 
            // lblLicenceInfo
            // 
            this.lblLicenceInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblLicenceInfo, "lblLicenceInfo");
            this.lblLicenceInfo.Name = "lblLicenceInfo";
            // 
            // pnlImage
            // 
            resources.ApplyResources(this.pnlImage, "pnlImage");
            this.pnlImage.Name = "pnlImage";
            // 
            // CalnoviaTrialLicenseDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlImage);
            this.Controls.Add(this.lblLicenceInfo);
            this.Controls.Add(this.lblUserCompany);
            this.Controls.Add(this.txtUserCompany);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.btnSendInfo);
            this.Controls.Add(this.lblDeviceSerial);
            this.Controls.Add(this.txtDeviceSerial);
            this.Controls.Add(this.lblOrderNumber);
            this.Controls.Add(this.txtOrderNumber);
            this.Controls.Add(this.btnAppTry);
            this.Controls.Add(this.btnAppQuit);
            this.Controls.Add(this.btnReadLicense);
            this.Controls.Add(this.lblDesc);
            this.Name = "CalnoviaTrialLicenseDialog";
            this.ShowInTaskbar = true;
            this.Controls.SetChildIndex(this.lblDesc, 0);
            this.Controls.SetChildIndex(this.btnReadLicense, 0);
            this.Controls.SetChildIndex(this.btnAppQuit, 0);
            this.Controls.SetChildIndex(this.btnAppTry, 0);
            this.Controls.SetChildIndex(this.txtOrderNumber, 0);
            this.Controls.SetChildIndex(this.lblOrderNumber, 0);
            this.Controls.SetChildIndex(this.txtDeviceSerial, 0);
            this.Controls.SetChildIndex(this.lblDeviceSerial, 0);
            this.Controls.SetChildIndex(this.btnSendInfo, 0);
            this.Controls.SetChildIndex(this.txtUserName, 0);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.txtUserCompany, 0);
            this.Controls.SetChildIndex(this.lblUserCompany, 0);
            this.Controls.SetChildIndex(this.lblLicenceInfo, 0);
            this.Controls.SetChildIndex(this.pnlImage, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// E-Mail an den Lizenzgeber mit entsprechenden Lizenzinformationen.
        /// Im Anhang ist die xml-Datei mit Anwendungs-, Anwender- und
        /// Geräteinformationen.
        /// </summary>
        private void OnBtnSendInfo(object sender, System.EventArgs e)
        {
            // XML-Datei erzeugen.
            string mailContent = PrepareMail();
            string licensePath = Path.Combine(Path.GetTempPath(), "LicenseRequest.xml");
            File.WriteAllText(licensePath, mailContent, Encoding.UTF8);

            // MAPI-Objekt instanzieren und die XML-Datei anhängen.
            MAPI transporter = new MAPI();
            transporter.AddAttachment(licensePath);
            transporter.AddRecipientTo(licenseRequestMailAddress);
            string text = this.lblOrderNumber.Text + " " + this.txtOrderNumber.Text + "\n" + appID;

            // Versendung auflösen.
            transporter.SendMailPopup(ResourceHelper.GetString("strLicenseMailSubject"), text);
        }

        /// <summary>
        /// Vorbereiten des Inhaltes für eine Mail.
        /// </summary>
        /// <returns>Der vorbereitete Mailcontent.</returns>
        private string PrepareMail()
        {

            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.Append(Environment.NewLine);
            sb.AppendLine("<LicenseRequest>");
            sb.AppendFormat("  <AppID>{0}</AppID>{1}", CalnoviaTrialLicenseDialog.appID, Environment.NewLine);
            sb.AppendFormat("  <UserName>{0}</UserName>{1}", System.Security.SecurityElement.Escape(this.txtUserName.Text), Environment.NewLine);
            sb.AppendFormat("  <UserCompany>{0}</UserCompany>{1}", System.Security.SecurityElement.Escape(this.txtUserCompany.Text), Environment.NewLine);
            sb.AppendFormat("  <DeviceSerial>{0}</DeviceSerial>{1}", System.Security.SecurityElement.Escape(this.txtDeviceSerial.Text), Environment.NewLine);
            sb.AppendLine("</LicenseRequest>");
            return sb.ToString();
        }
    }
}
