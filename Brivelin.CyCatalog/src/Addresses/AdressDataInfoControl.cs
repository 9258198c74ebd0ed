/*
 * Displays address records in a two-pane control. The constructor reads the records through
 * AddressDataHandler and passes them to FillList, which adds one ListView item per record and
 * keeps the record in the item's Tag. Selecting an item makes the SelectedIndexChanged handler
 * pass that record to ShowDetails, which writes it into read-only text boxes, two link labels and
 * a logo box. ClearFields runs before each fill and each display, but it leaves the logo alone, so
 * FillList and ShowDetails set pbLogo themselves from defaultLogo, which the constructor reads
 * from a resources file after the first fill. BusinessSegmentInfo is a separate class whose
 * equality compares its lists item by item and its id, with a hash that stays consistent with that
 * equality.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabControl;
using Brivelin.CyGUI;
using Brivelin.PrilaZo;
using Brivelin.CyCatalog.Addresses;
using System.IO;
using System.Windows.Forms.Design;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Collections;

namespace Brivelin.CyCatalog.Addresses
{
	/// <summary>
	/// Shows a list of addresses and, for the selected one, its details. The list is loaded from
	/// AddressDataHandler when the control is created.
	/// </summary>
	public class AdressDataInfoControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Space character used for (subsequent) row feeds.
        /// </summary>
        private const string SPACE_CHARACTER = " ";

        /// <summary>
        /// Image to show if no logo is available.
        /// </summary>
        private Image defaultLogo;


        #region Controls

        /// <summary>
        /// Owns the components created with it, here the image list, so Dispose releases them
        /// together with the container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox txtName;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.RichTextBox txtAddress;
		private System.Windows.Forms.RichTextBox txtActivities;
		private System.Windows.Forms.Label lblMainActicities;
		private System.Windows.Forms.RichTextBox txtMainActicities;
		private System.Windows.Forms.RichTextBox txtCompany;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RichTextBox txtPhone;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RichTextBox txtFax;
		private System.Windows.Forms.Label lblPhone;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RichTextBox txtWorkingRadius;
		private System.Windows.Forms.Label lblWorkingRadius;
		/// <summary>
		/// Each item's Tag holds the AddressData record it stands for. Sorting orders items by
		/// their text.
		/// </summary>
		private ListView listViewAddresses;
		private System.Windows.Forms.SplitContainer splitContainer;
		/// <summary>
		/// Supplies image 0, which FillList gives every address item.
		/// </summary>
		private ImageList listViewImageList;
		private System.Windows.Forms.RichTextBox txtStatus;
		private System.Windows.Forms.Label label6;
        /// <summary>
        /// Shows the entry's logo. It falls back to defaultLogo when the entry has none or has no
        /// BusinessesInfo.
        /// </summary>
        private PictureBox pbLogo;
        /// <summary>
        /// Its text is the only source of the address that the mail link handler opens.
        /// </summary>
        private LinkLabel linkLabelMail;
        /// <summary>
        /// Its text is passed to the shell unchanged when the link is clicked.
        /// </summary>
        private LinkLabel linkLabelUrl;

        #endregion

        #region constructor/destructor

        /// <summary>
        /// InitializeComponent must run first, because FillList and the event handlers use the
        /// controls it creates.
        /// </summary>
        public AdressDataInfoControl()
		{
            // Required for Windows Form Designer-Unterstützung
            InitializeComponent();

            AddressDataHandler adHandler = new AddressDataHandler();

            // FillList reads Count on this list, so ReadAddressData must return a list, possibly
            // empty, and not null.
            List<AddressData> adList = adHandler.ReadAddressData();

            // The list is filled before the default logo is loaded below. If the list is empty,
            // pbLogo.Image is first set to the still-null defaultLogo and only afterwards replaced
            // from the resource file.
            this.FillList(adList);

            // The file name is joined to GlobalConfig.AppDataPath. If that file is missing, the
            // whole logo step is skipped.
            string resourcesFile = System.IO.Path.Combine(GlobalConfig.AppDataPath, "version.resources");

            if (File.Exists(resourcesFile))
            {
                // ResourceReader reads the binary .resources format and enumerates every entry as
                // a key and value pair.
                IResourceReader reader = new ResourceReader(resourcesFile);

                IDictionaryEnumerator en = reader.GetEnumerator();

                while (en.MoveNext())
                {
                    // The key match is case-sensitive. If several entries matched, the last one
                    // would win.
                    if (String.Compare((string)en.Key, "imgDefaultLogo") == 0)
                    {
                        // The as cast gives null when the matching value is not an Image, which
                        // leaves pbLogo empty.
                        this.pbLogo.Image = en.Value as Image;
                    }
                }

                // Closing releases the file once every entry has been read.
                reader.Close();

                // defaultLogo is set only when the resource file exists. Otherwise it stays null,
                // and entries without a logo show no image at all.
                this.defaultLogo = this.pbLogo.Image;
            }
        }
		#endregion
        #region public members

        /// <summary>
        /// Toggles the list order by item text. It can be called from outside the control.
        /// </summary>
        public void Sort()
        {
            // Each call flips the order. From None or Descending the first call gives Ascending.
            this.listViewAddresses.Sorting = (this.listViewAddresses.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;

            // Sort is called explicitly so the items are reordered at once under the new order.
            this.listViewAddresses.Sort();
        }


        /// <summary>
        /// Rebuilds the list from the given records and shows the first record's details. A null
        /// list is not accepted, since Count is read directly.
        /// </summary>
        public void FillList(List<AddressData> addressDataList)
        {
            // ListView.Clear removes columns as well as items.
            this.listViewAddresses.Clear();

            // Empties the detail fields so nothing from an earlier selection stays visible,
            // including when the new list is empty.
            this.ClearFields();

            if (addressDataList.Count == 0)
            {
                // The placeholder item has no Tag, so selecting it is ignored by the selection
                // handler and no details are shown.
                ListViewItem lvi = new ListViewItem();

                // The text comes from the string resources under the key strNoEntry.
                lvi.Text = ResourceHelper.GetString("strNoEntry");

                this.listViewAddresses.Items.Add(lvi);

                // ClearFields does not touch the logo, so it is reset here.
                this.pbLogo.Image = this.defaultLogo;

                return;
            }

            foreach (AddressData adData in addressDataList)
            {
                ListViewItem lvi = new ListViewItem();

                // The selection handler reads the record back from this Tag.
                lvi.Tag = adData;
                // Items show last name first, and sorting works on this text.
                lvi.Text = adData.Name + " " + adData.FirstName;
                // Index 0 is the single image loaded into listViewImageList.
                lvi.ImageIndex = 0;

                this.listViewAddresses.Items.Add(lvi);
                // ImageIndex 0 above refers to this image list.
                this.listViewAddresses.SmallImageList = this.listViewImageList;
            }

            // Selecting the first item raises SelectedIndexChanged, which shows that entry's
            // details. This happens only for a non-empty list, since the empty case returned
            // earlier.
            this.listViewAddresses.SelectedIndices.Add(0);
        }
        #endregion
        #region private members

        /// <summary>
        /// Empties every detail text box and both link labels. The labels, the logo and the list
        /// keep their state.
        /// </summary>
        private void ClearFields()
        {
            this.txtCompany.Clear();
            this.txtActivities.Clear();
            this.txtFax.Clear();
            this.txtAddress.Clear();
            this.txtMainActicities.Clear();
            this.txtName.Clear();
            this.txtPhone.Clear();
            this.txtStatus.Clear();
            this.txtWorkingRadius.Clear();
            this.linkLabelMail.Text = String.Empty;
            this.linkLabelUrl.Text = String.Empty;
        }


        /// <summary>
        /// Writes one record into the detail fields. Example: JobTitle "Sales", FirstName "F" and
        /// Name "N" give txtName two lines, "Sales" then "F N". With JobTitle empty, only "F N"
        /// remains.
        /// </summary>
        private void ShowDetails(AddressData adData)
        {
            // Clearing first makes sure the fields that are set only when BusinessesInfo is
            // present stay empty for entries without it.
            this.ClearFields();

            this.txtCompany.Text = adData.Company;

            List<string> lines = new List<string>();

            if (!String.IsNullOrEmpty(adData.JobTitle))
            {
                 lines.Add(adData.JobTitle);
            }

            // If only one of the two names is set, the line keeps a leading or trailing space.
            if (!String.IsNullOrEmpty(adData.FirstName) || !String.IsNullOrEmpty(adData.Name))
            {
                lines.Add(adData.FirstName + " " + adData.Name);
            }

            // Setting Lines replaces the whole text, and an empty array leaves the box empty.
            this.txtName.Lines = lines.ToArray();

            List<string> addressLines = new List<string>();

            // Address always forms the first line, so the postal code and town always form the
            // second.
            addressLines.Add(adData.Address);
            // This line is always added, so an address without postal code or town still shows a
            // line holding a single space.
            addressLines.Add(adData.PostalCode + " " + adData.Town);

            this.txtAddress.Lines = addressLines.ToArray();

            this.txtPhone.Text = adData.Phone;
            this.txtFax.Text = adData.Fax;

            if (!String.IsNullOrEmpty(adData.EMail))
            {
                // HoverUnderline shows the underline only while the pointer is over the link.
                this.linkLabelMail.LinkBehavior = LinkBehavior.HoverUnderline;
                this.linkLabelMail.Text = adData.EMail;
            }
            else
            {
                this.linkLabelMail.Text = String.Empty;
            }

            // Unlike the mail label, the URL label is set even when Url is empty, and its link
            // behavior stays as the designer set it.
            this.linkLabelUrl.Text = adData.Url;

            // Working area, logo and status are updated only when BusinessesInfo is set.
            // ClearFields does not reset the logo, so it is reset to the default logo here.
            this.pbLogo.Image = this.defaultLogo;

            if (adData.BusinessesInfo != null)
            {
                // Each category becomes one line in the box.
                this.txtActivities.Lines = adData.BusinessesInfo.Categories.ToArray();
                this.txtMainActicities.Lines = adData.BusinessesInfo.MainCategories.ToArray();

                // There are three cases on the count. A count of 0 shows the strNoData text,
                // exactly 16 shows the strAllCountries text in place of the list, and any other
                // count lists one entry per line, so 3 entries give 3 lines and 17 give 17 lines.
                if (adData.WorkingRadius.Count == 0)
                {
                    this.txtWorkingRadius.Text = ResourceHelper.GetString("strNoData");
                }
                else if (adData.WorkingRadius.Count == 16)
                {
                    this.txtWorkingRadius.Text = ResourceHelper.GetString("strAllCountries");
                }
                else
                {
                    this.txtWorkingRadius.Lines = adData.WorkingRadius.ToArray();
                }

                // A record without a logo falls back to defaultLogo, which may itself be null.
                this.pbLogo.Image = adData.Logo != null ? adData.Logo : this.defaultLogo;

                // The resource key is "str" plus the enum member name. A member named Active, for
                // example, looks up "strActive". A value with no named member yields just "str".
                this.txtStatus.Text = ResourceHelper.GetString("str" + Enum.GetName(typeof(WorkingStatus), adData.WorkingStatus));
            }
        }


        #endregion
        #region event handling

        /// <summary>
        /// Runs on every selection change, including when FillList selects index 0. With
        /// MultiSelect off, at most one item is selected.
        /// </summary>
        private void listViewAddresses_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewAddresses.SelectedItems.Count == 0)
            {
                // Deselection also raises this event and leaves the current details in place.
                return;
            }

            ListViewItem selectedLVI = this.listViewAddresses.SelectedItems[0];

            // The cast yields null for any Tag that is not an AddressData, and such items show
            // nothing.
            AddressData adData = selectedLVI.Tag as AddressData;

            if (adData != null)
            {
                this.ShowDetails(adData);
            }
        }


		/// <summary>
		/// Prefixes the mailto: scheme, so the shell opens the default mail handler with the label
		/// text as the address.
		/// </summary>
		private void linkLabelMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The address is taken from the label text, which is empty when the entry has no
			// e-mail.
			Process.Start("mailto:" + this.linkLabelMail.Text);
        }


		private void linkLabelUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The label text is handed to the shell, which opens it with the default handler for
			// its scheme.
			Process.Start(this.linkLabelUrl.Text);
		}


        #endregion


        /// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// base.Dispose runs in both paths, so the control's own resources are released even
			// when Dispose is called from a finalizer.
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdressDataInfoControl));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.listViewAddresses = new System.Windows.Forms.ListView();
            this.linkLabelUrl = new System.Windows.Forms.LinkLabel();
            this.linkLabelMail = new System.Windows.Forms.LinkLabel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.txtStatus = new System.Windows.Forms.RichTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtWorkingRadius = new System.Windows.Forms.RichTextBox();
            this.txtActivities = new System.Windows.Forms.RichTextBox();
            this.txtMainActicities = new System.Windows.Forms.RichTextBox();
            this.txtName = new System.Windows.Forms.RichTextBox();
            this.txtCompany = new System.Windows.Forms.RichTextBox();
            this.txtAddress = new System.Windows.Forms.RichTextBox();
            this.txtPhone = new System.Windows.Forms.RichTextBox();
            this.txtFax = new System.Windows.Forms.RichTextBox();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblWorkingRadius = new System.Windows.Forms.Label();
            this.lblMainActicities = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAddress = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.listViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.listViewAddresses);
            // 
            // splitContainer.Panel2
            // 
            resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
            this.splitContainer.Panel2.Controls.Add(this.linkLabelUrl);
            this.splitContainer.Panel2.Controls.Add(this.linkLabelMail);
            this.splitContainer.Panel2.Controls.Add(this.pbLogo);
            this.splitContainer.Panel2.Controls.Add(this.txtStatus);
            this.splitContainer.Panel2.Controls.Add(this.label6);
            this.splitContainer.Panel2.Controls.Add(this.txtWorkingRadius);
            this.splitContainer.Panel2.Controls.Add(this.txtActivities);
            this.splitContainer.Panel2.Controls.Add(this.txtMainActicities);
            this.splitContainer.Panel2.Controls.Add(this.txtName);
            this.splitContainer.Panel2.Controls.Add(this.txtCompany);
            this.splitContainer.Panel2.Controls.Add(this.txtAddress);
            this.splitContainer.Panel2.Controls.Add(this.txtPhone);
            this.splitContainer.Panel2.Controls.Add(this.txtFax);
            this.splitContainer.Panel2.Controls.Add(this.lblCompany);
            this.splitContainer.Panel2.Controls.Add(this.lblWorkingRadius);
            this.splitContainer.Panel2.Controls.Add(this.lblMainActicities);
            this.splitContainer.Panel2.Controls.Add(this.label1);
            this.splitContainer.Panel2.Controls.Add(this.lblAddress);
            this.splitContainer.Panel2.Controls.Add(this.label4);
            this.splitContainer.Panel2.Controls.Add(this.label5);
            this.splitContainer.Panel2.Controls.Add(this.label2);
            this.splitContainer.Panel2.Controls.Add(this.label3);
            this.splitContainer.Panel2.Controls.Add(this.lblPhone);
            // 
            // listViewAddresses
            // 
            resources.ApplyResources(this.listViewAddresses, "listViewAddresses");
            this.listViewAddresses.MultiSelect = false;
            this.listViewAddresses.Name = "listViewAddresses";
            this.listViewAddresses.UseCompatibleStateImageBehavior = false;
            this.listViewAddresses.View = System.Windows.Forms.View.List;
            this.listViewAddresses.SelectedIndexChanged += new System.EventHandler(this.listViewAddresses_SelectedIndexChanged);
            // 
            // linkLabelUrl
            // 
            resources.ApplyResources(this.linkLabelUrl, "linkLabelUrl");
            this.linkLabelUrl.LinkColor = System.Drawing.Color.Black;
            this.linkLabelUrl.Name = "linkLabelUrl";
            this.linkLabelUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUrl_LinkClicked);
            // 
            // linkLabelMail
            // 
            resources.ApplyResources(this.linkLabelMail, "linkLabelMail");
            this.linkLabelMail.LinkColor = System.Drawing.Color.Black;
            this.linkLabelMail.Name = "linkLabelMail";
            this.linkLabelMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelMail_LinkClicked);
            // 
            // pbLogo
            // 
            resources.ApplyResources(this.pbLogo, "pbLogo");
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.TabStop = false;
            // 
            // txtStatus
            // 
            resources.ApplyResources(this.txtStatus, "txtStatus");
            this.txtStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtWorkingRadius
            // 
            resources.ApplyResources(this.txtWorkingRadius, "txtWorkingRadius");
            this.txtWorkingRadius.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtWorkingRadius.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWorkingRadius.Name = "txtWorkingRadius";
            this.txtWorkingRadius.ReadOnly = true;
            // 
            // txtActivities
            // 
            resources.ApplyResources(this.txtActivities, "txtActivities");
            this.txtActivities.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtActivities.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtActivities.Name = "txtActivities";
            this.txtActivities.ReadOnly = true;
            // 
            // txtMainActicities
            // 
            resources.ApplyResources(this.txtMainActicities, "txtMainActicities");
            this.txtMainActicities.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtMainActicities.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMainActicities.Name = "txtMainActicities";
            this.txtMainActicities.ReadOnly = true;
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            // 
            // txtCompany
            // 
            resources.ApplyResources(this.txtCompany, "txtCompany");
            this.txtCompany.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtCompany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.ReadOnly = true;
            // 
            // txtAddress
            // 
            resources.ApplyResources(this.txtAddress, "txtAddress");
            this.txtAddress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.ReadOnly = true;
            // 
            // txtPhone
            // 
            resources.ApplyResources(this.txtPhone, "txtPhone");
            this.txtPhone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.ReadOnly = true;
            // 
            // txtFax
            // 
            resources.ApplyResources(this.txtFax, "txtFax");
            this.txtFax.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.txtFax.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFax.Name = "txtFax";
            this.txtFax.ReadOnly = true;
            // 
            // lblCompany
            // 
            resources.ApplyResources(this.lblCompany, "lblCompany");
            this.lblCompany.Name = "lblCompany";
            // 
            // lblWorkingRadius
            // 
            resources.ApplyResources(this.lblWorkingRadius, "lblWorkingRadius");
            this.lblWorkingRadius.Name = "lblWorkingRadius";
            // 
            // lblMainActicities
            // 
            resources.ApplyResources(this.lblMainActicities, "lblMainActicities");
            this.lblMainActicities.Name = "lblMainActicities";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblAddress
            // 
            resources.ApplyResources(this.lblAddress, "lblAddress");
            this.lblAddress.Name = "lblAddress";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblPhone
            // 
            resources.ApplyResources(this.lblPhone, "lblPhone");
            this.lblPhone.Name = "lblPhone";
            // 
            // listViewImageList
            // 
            this.listViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("listViewImageList.ImageStream")));
            this.listViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.listViewImageList.Images.SetKeyName(0, "Lineal16.png");
            // 
            // AdressDataInfoControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.splitContainer);
            this.MinimumSize = new System.Drawing.Size(420, 4);
            this.Name = "AdressDataInfoControl";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

    }


    #region info classes
    /// <summary>
    /// Holds the names, categories, main categories, further education entries and id of a business
    /// segment. Equality compares all of these by value.
    /// </summary>
    public class BusinessSegmentInfo
    {
        /// <summary>
        /// The four lists start empty, so Equals and GetHashCode can read Count and the items
        /// without null checks, as long as no setter assigns null.
        /// </summary>
        private List<string> names = new List<string>();
        private List<string> categories = new List<string>();
        private List<string> mainCategories = new List<string>();
        private List<string> furtherEducation = new List<string>();
        /// <summary>
        /// Starts empty rather than null, so Equals and GetHashCode work unless ID is set to null.
        /// </summary>
        private string id = String.Empty;

        /// <summary>
        /// The id stays empty and every list but names stays empty. categoryName becomes the only
        /// name.
        /// </summary>
        public BusinessSegmentInfo(string categoryName)
        {
            this.names.Add(categoryName);
        }

        /// <summary>
        /// Like the one-name constructor, but it also sets the id.
        /// </summary>
        public BusinessSegmentInfo(string categoryName, string id)
        {
            this.id = id;
            this.names.Add(categoryName);
        }

        /// <summary>
        /// names must not be null, since the copy enumerates it.
        /// </summary>
        public BusinessSegmentInfo(List<string> names, string id)
        {
            this.id = id;
            // The list is copied here, whereas the property setters keep the caller's list.
            this.names = new List<string>(names);
        }

        /// <summary>
        /// Starts with no names, so Name returns null until one is added through Names.
        /// </summary>
        public BusinessSegmentInfo()
        {
        }

        #region properties

        /// <summary>
        /// The setter stores the given list itself, so later changes made by the caller show up
        /// here and in Equals.
        /// </summary>
        public List<string> MainCategories
        {
            get
            {
                return this.mainCategories;
            }

            set
            {
                this.mainCategories = value;
            }
        }

        public List<string> FurtherEducation
        {
            get
            {
                return this.furtherEducation;
            }

            set
            {
                this.furtherEducation = value;
            }
        }


        public List<string> Names
        {
            get
            {
                return this.names;
            }

            set
            {
                this.names = value;
            }
        }

        public List<string> Categories
        {
            get
            {
                return this.categories;
            }

            set
            {
                this.categories = value;
            }
        }

        /// <summary>
        /// Read-only. To change it, edit the list returned by Names.
        /// </summary>
        public string Name
        {
            get
            {
                // The first name counts as the display name. With no names this returns null.
                if (this.names.Count > 0)
                {
                    return this.names[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Compared with ordinal string equality in Equals and hashed in GetHashCode.
        /// </summary>
        public string ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        #endregion

        #region operators

        /// <summary>
        /// Value equality. It delegates to Equals once both sides are known to be non-null.
        /// </summary>
        public static bool operator ==(BusinessSegmentInfo left, BusinessSegmentInfo right)
        {

            // ReferenceEquals avoids calling this operator recursively. It also makes two nulls
            // equal and one null unequal.
            if (System.Object.ReferenceEquals(left, right))
            {
                return true;
            }
            else if (System.Object.ReferenceEquals(left, null) ||
                     System.Object.ReferenceEquals(right, null))
            {
                return false;
            }

            return (left.Equals(right));
        }


        /// <summary>
        /// Defined as the negation of ==, so the two operators always agree.
        /// </summary>
        public static bool operator !=(BusinessSegmentInfo left, BusinessSegmentInfo right)
        {
            return (!(left == right));
        }

        #endregion

        #region overloads

        /// <summary>
        /// Lists compare by position with ordinal string equality. The same items in a different
        /// order are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast also rejects null and objects of other types, and false is returned for
            // them.
            BusinessSegmentInfo segInfo = obj as BusinessSegmentInfo;

            if (segInfo == null)
            {
                return false;
            }

            if (this.names.Count != segInfo.names.Count)
            {
                return false;
            }

            for (int i = 0; i < this.names.Count; i++)
            {
                if (this.names[i] != segInfo.names[i])
                {
                    return false;
                }
            }

            if (this.names.Count != segInfo.names.Count)
            {
                return false;
            }

            for (int i = 0; i < this.names.Count; i++)
            {
                if (this.names[i] != segInfo.names[i])
                {
                    return false;
                }
            }

            // Each list is compared by count first, so a length mismatch returns false before any
            // item is read. For example, ["a"] and ["a","b"] differ at the count check.
            if (this.mainCategories.Count != segInfo.mainCategories.Count)
            {
                return false;
            }

            for (int i = 0; i < this.mainCategories.Count; i++)
            {
                if (this.mainCategories[i] != segInfo.mainCategories[i])
                {
                    return false;
                }
            }

            if (this.categories.Count != segInfo.categories.Count)
            {
                return false;
            }

            for (int i = 0; i < this.categories.Count; i++)
            {
                if (this.categories[i] != segInfo.categories[i])
                {
                    return false;
                }
            }

            if (this.furtherEducation.Count != segInfo.furtherEducation.Count)
            {
                return false;
            }

            for (int i = 0; i < this.furtherEducation.Count; i++)
            {
                if (this.furtherEducation[i] != segInfo.furtherEducation[i])
                {
                    return false;
                }
            }

            // The id is compared last. Two null ids count as equal here.
            if (this.id != segInfo.id)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the hashes of the four lists and the id with XOR. Objects that are equal under
        /// Equals have equal lists and an equal id, so their hashes match.
        /// </summary>
        public override int GetHashCode()
        {
            return (ListHashCode(this.categories) ^ 
                    ListHashCode(this.names) ^ 
                    ListHashCode(this.furtherEducation) ^ 
                    ListHashCode(this.mainCategories) ^ 
                    this.id.GetHashCode());
        }

        /// <summary>
        /// A hash of the items in order; a null list hashes as 0.
        /// </summary>
        internal static int ListHashCode(List<string> list)
        {
            if (list == null)
                return 0;
            unchecked
            {
                // Seeding with the count gives an empty list the hash 0, the same as a null list.
                // For example, ["x"] hashes to 1*31 + hash("x").
                int hash = list.Count;

                foreach (string item in list)
                {
                    // unchecked lets the multiplication wrap on overflow instead of throwing. A
                    // null item adds 0, so [null] hashes to 31.
                    hash = hash * 31 + (item != null ? item.GetHashCode() : 0);
                }

                return hash;
            }
        }
        #endregion
    }

    #endregion
}
