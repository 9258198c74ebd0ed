/*
 * Shows one producer's contact details in a protected, centered rich text box with a logo above,
 * and lets the user edit them. After rendering, the constructor may replace the logo from a
 * version.resources file in the app data folder. The edit button runs ProducerDataDlg on the same
 * producer; on OK the text is rebuilt and DataChanged turns true. Every control forwards KeyDown
 * to one handler, so Escape closes the form wherever focus is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using Infragistics.Win.Misc;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.CyCatalog.ProducerCatalog;

namespace Brivelin.CyCatalog
{
	public class ProducerInfoForm : Form
	{
		private CatalogTreeNodeProducer producer;
		private bool dataChanged;
		private IContainer components;
		private UltraGroupBox grpBackground;
		private CyGroupBox grpControls;
		private Button btnStartSearch;
		private RichTextBox txtProducerInfo;
		private PictureBox picLogo;

		public ProducerInfoForm(CatalogTreeNodeProducer info)
		{
			// InitializeComponent must come first, because it creates txtProducerInfo and picLogo,
			// which ShowProducerInfo writes to.
			InitializeComponent();

			this.Text = info.Name;
			producer = info;
			ShowProducerInfo();

			// read custom logo
			string licFilePath = Path.Combine(GlobalConfig.AppDataPath, "version.resources");
			if (File.Exists(licFilePath))
			{
				IResourceReader reader = new ResourceReader(licFilePath);
				System.Collections.IDictionaryEnumerator enumerator = reader.GetEnumerator();

				while (enumerator.MoveNext())
				{
					// Only the first entry is looked at. A different key ends the loop, while a
					// matching one sets the logo (null if the value is not an Image), closes the
					// reader and returns.
					if (string.Compare(((string) enumerator.Key), "imgDefaultLogo") != 0)
					{
						break;
					}

					picLogo.Image = enumerator.Value as Image;
					reader.Close();
					return;
				}

				reader.Close();
			}
		}

		public bool DataChanged
		{
			get { return dataChanged; }
		}

		private void ShowProducerInfo()
		{
			txtProducerInfo.Clear();
			txtProducerInfo.AppendText(ResourceHelper.GetString("strProducerInformation") + "\n");
			txtProducerInfo.AppendText("\n" + producer.Name + "\n");
			txtProducerInfo.AppendText(producer.Address1 + "\n");

			if (producer.Address2 != string.Empty)
			{
				txtProducerInfo.AppendText(producer.Address2 + "\n");
			}

			txtProducerInfo.AppendText("\n" + producer.PostalCode + " ");
			txtProducerInfo.AppendText(producer.Town + "\n");

			if (producer.Country != null && producer.Country != string.Empty)
			{
				txtProducerInfo.AppendText(producer.Country + "\n");
			}

			// The label and blank line depend on a number being present, but the number and its
			// newline are appended either way, so an empty phone leaves an empty line.
			if (producer.Phone != string.Empty)
			{
				txtProducerInfo.AppendText("\n" + ResourceHelper.GetString("strPhoneNumber"));
			}
			
			txtProducerInfo.AppendText(producer.Phone + "\n");

			if (producer.Fax != string.Empty)
			{
				txtProducerInfo.AppendText(ResourceHelper.GetString("strFaxNumber"));
				txtProducerInfo.AppendText(producer.Fax + "\n");
			}

			if (producer.Url != string.Empty)
			{
				txtProducerInfo.AppendText(ResourceHelper.GetString("strInternetAddress") + producer.Url + "\n");
			}

			if (producer.MailAddress != string.Empty)
			{
				txtProducerInfo.AppendText("mailto:" + producer.MailAddress);
			}

			// align text
			txtProducerInfo.SelectAll();
			txtProducerInfo.SelectionAlignment = HorizontalAlignment.Center;
			txtProducerInfo.SelectionProtected = true;
			txtProducerInfo.DeselectAll();

			picLogo.SizeMode = PictureBoxSizeMode.Zoom;

			// With no producer logo the existing picture is kept, including one loaded from the
			// resource file.
			if (producer.Logo != null)
			{
				picLogo.Image = producer.Logo;
			}
		}

		private void txtProducerInfo_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			// The clicked text is matched against the URL or the mailto string exactly as
			// ShowProducerInfo wrote them, and a match is handed to the shell.
			if (e.LinkText == producer.Url)
			{
				System.Diagnostics.Process.Start(producer.Url);
				return;
			}

			if (e.LinkText == "mailto:" + producer.MailAddress)
			{
				System.Diagnostics.Process.Start("mailto:" + producer.MailAddress);
				return;
			}
		}

		private void ProducerInfoForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		// Daten bearbeiten
		private void btnStartSearch_Click(object sender, EventArgs e)
		{
			ProducerDataDlg dlg = new ProducerDataDlg(producer);

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				dataChanged = true;
				ShowProducerInfo();
			}

			dlg.Dispose();
		}

		private void ProducerInfoForm_Shown(object sender, EventArgs e)
		{
			if (SystemConfig.IsDwmCompositionEnabled)
			{
				Refresh();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.grpBackground = new UltraGroupBox();
			this.grpControls = new CyGroupBox();
			this.picLogo = new PictureBox();
			this.txtProducerInfo = new RichTextBox();
			this.btnStartSearch = new Button();
			((ISupportInitialize)(this.grpBackground)).BeginInit();
			this.grpBackground.SuspendLayout();
			this.grpControls.SuspendLayout();
			((ISupportInitialize)(this.picLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// grpBackground
			// 
			appearance1.BackColor = Color.FromArgb(139, 169, 229);
			appearance1.BackColor2 = Color.FromArgb(100, 135, 220);
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.grpBackground.Appearance = appearance1;
			this.grpBackground.BorderStyle = GroupBoxBorderStyle.None;
			this.grpBackground.Controls.Add(this.grpControls);
			this.grpBackground.Dock = DockStyle.Fill;
			this.grpBackground.Location = new Point(0, 0);
			this.grpBackground.Name = "grpBackground";
			this.grpBackground.Size = new Size(374, 380);
			this.grpBackground.TabIndex = 1;
			this.grpBackground.KeyDown += new KeyEventHandler(this.ProducerInfoForm_KeyDown);
			// 
			// grpControls
			// 
			this.grpControls.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grpControls.BackgroundColor = Color.FromArgb(214, 223, 247);
			this.grpControls.BorderColor = Color.White;
			this.grpControls.BorderWidth = 1F;
			this.grpControls.Controls.Add(this.picLogo);
			this.grpControls.Controls.Add(this.txtProducerInfo);
			this.grpControls.Controls.Add(this.btnStartSearch);
			this.grpControls.CornerRadius = 6;
			this.grpControls.GroupTitle = "";
			this.grpControls.Location = new Point(8, 8);
			this.grpControls.Name = "grpControls";
			this.grpControls.Padding = new Padding(20);
			this.grpControls.Size = new Size(356, 364);
			this.grpControls.TabIndex = 0;
			this.grpControls.KeyDown += new KeyEventHandler(this.ProducerInfoForm_KeyDown);
			// 
			// picLogo
			// 
			this.picLogo.Location = new Point(21, 8);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new Size(319, 131);
			this.picLogo.SizeMode = PictureBoxSizeMode.Zoom;
			this.picLogo.TabIndex = 4;
			this.picLogo.TabStop = false;
			// 
			// txtProducerInfo
			// 
			this.txtProducerInfo.Location = new Point(13, 150);
			this.txtProducerInfo.Name = "txtProducerInfo";
			this.txtProducerInfo.Size = new Size(328, 181);
			this.txtProducerInfo.TabIndex = 3;
			this.txtProducerInfo.Text = "";
			this.txtProducerInfo.LinkClicked += new LinkClickedEventHandler(this.txtProducerInfo_LinkClicked);
			this.txtProducerInfo.KeyDown += new KeyEventHandler(this.ProducerInfoForm_KeyDown);
			// 
			// btnStartSearch
			// 
			this.btnStartSearch.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.btnStartSearch.ImeMode = ImeMode.NoControl;
			this.btnStartSearch.Location = new Point(255, 337);
			this.btnStartSearch.Name = "btnStartSearch";
			this.btnStartSearch.Size = new Size(87, 23);
			this.btnStartSearch.TabIndex = 2;
			this.btnStartSearch.Text = "Daten ändern";
			this.btnStartSearch.UseVisualStyleBackColor = true;
			this.btnStartSearch.Click += new EventHandler(this.btnStartSearch_Click);
			this.btnStartSearch.KeyDown += new KeyEventHandler(this.ProducerInfoForm_KeyDown);
			// 
			// ProducerInfoForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(374, 380);
			this.Controls.Add(this.grpBackground);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "ProducerInfoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ProducerInfoForm";
			this.Shown += new EventHandler(this.ProducerInfoForm_Shown);
			this.KeyDown += new KeyEventHandler(this.ProducerInfoForm_KeyDown);
			((ISupportInitialize)(this.grpBackground)).EndInit();
			this.grpBackground.ResumeLayout(false);
			this.grpControls.ResumeLayout(false);
			((ISupportInitialize)(this.picLogo)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
