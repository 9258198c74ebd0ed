/*
 * Shows a door representation's section line settings in a preview control and passes edits made
 * there on to the host dialog. When the page initializes, the preview is bound to the section line
 * settings of Data. UpdateDialogData only checks the data's type and guards against reentry. The
 * preview's change event is forwarded as a non-visual parameter change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements.Openings;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Dialog page to edit DoorRepresentationProperties.SectionLineProps
	/// </summary>
	public class DoorRepSectionPage : CyUserDialogPage
	{
		private LinePropertiesPreview prvSectionLineProps;
		private Label lblSectionLineProps;
		private IContainer components = null;

		#region Constructors, Destructor, Initialization

		public DoorRepSectionPage()
		{
			// Builds both controls from the class's resources and hooks the preview's
			// PropertiesChanged event to the forwarding handler.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DoorRepSectionPage));
			this.prvSectionLineProps = new LinePropertiesPreview();
			this.lblSectionLineProps = new Label();
			((ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// prvSectionLineProps
			// 
			this.prvSectionLineProps.AccessibleDescription = resources.GetString("prvSectionLineProps.AccessibleDescription");
			this.prvSectionLineProps.AccessibleName = resources.GetString("prvSectionLineProps.AccessibleName");
			this.prvSectionLineProps.Anchor = ((AnchorStyles)(resources.GetObject("prvSectionLineProps.Anchor")));
			this.prvSectionLineProps.BackgroundImage = ((Image)(resources.GetObject("prvSectionLineProps.BackgroundImage")));
			this.prvSectionLineProps.Cursor = Cursors.Hand;
			this.prvSectionLineProps.Dock = ((DockStyle)(resources.GetObject("prvSectionLineProps.Dock")));
			this.prvSectionLineProps.Enabled = ((bool)(resources.GetObject("prvSectionLineProps.Enabled")));
			this.prvSectionLineProps.Font = ((Font)(resources.GetObject("prvSectionLineProps.Font")));
			this.prvSectionLineProps.ImeMode = ((ImeMode)(resources.GetObject("prvSectionLineProps.ImeMode")));
			this.prvSectionLineProps.Location = ((Point)(resources.GetObject("prvSectionLineProps.Location")));
			this.prvSectionLineProps.Name = "prvSectionLineProps";
			this.prvSectionLineProps.RightToLeft = ((RightToLeft)(resources.GetObject("prvSectionLineProps.RightToLeft")));
			this.prvSectionLineProps.Size = ((Size)(resources.GetObject("prvSectionLineProps.Size")));
			this.prvSectionLineProps.TabIndex = ((int)(resources.GetObject("prvSectionLineProps.TabIndex")));
			this.prvSectionLineProps.Text = resources.GetString("prvSectionLineProps.Text");
			this.prvSectionLineProps.Visible = ((bool)(resources.GetObject("prvSectionLineProps.Visible")));
			this.prvSectionLineProps.PropertiesChanged += new PropertiesChangedEventHandler(this.prvSectionLineProps_PropertiesChanged);
			// 
			// lblSectionLineProps
			// 
			this.lblSectionLineProps.AccessibleDescription = resources.GetString("lblSectionLineProps.AccessibleDescription");
			this.lblSectionLineProps.AccessibleName = resources.GetString("lblSectionLineProps.AccessibleName");
			this.lblSectionLineProps.Anchor = ((AnchorStyles)(resources.GetObject("lblSectionLineProps.Anchor")));
			this.lblSectionLineProps.AutoSize = ((bool)(resources.GetObject("lblSectionLineProps.AutoSize")));
			this.lblSectionLineProps.Dock = ((DockStyle)(resources.GetObject("lblSectionLineProps.Dock")));
			this.lblSectionLineProps.Enabled = ((bool)(resources.GetObject("lblSectionLineProps.Enabled")));
			this.lblSectionLineProps.Font = ((Font)(resources.GetObject("lblSectionLineProps.Font")));
			this.lblSectionLineProps.Image = ((Image)(resources.GetObject("lblSectionLineProps.Image")));
			this.lblSectionLineProps.ImageAlign = ((ContentAlignment)(resources.GetObject("lblSectionLineProps.ImageAlign")));
			this.lblSectionLineProps.ImageIndex = ((int)(resources.GetObject("lblSectionLineProps.ImageIndex")));
			this.lblSectionLineProps.ImeMode = ((ImeMode)(resources.GetObject("lblSectionLineProps.ImeMode")));
			this.lblSectionLineProps.Location = ((Point)(resources.GetObject("lblSectionLineProps.Location")));
			this.lblSectionLineProps.Name = "lblSectionLineProps";
			this.lblSectionLineProps.RightToLeft = ((RightToLeft)(resources.GetObject("lblSectionLineProps.RightToLeft")));
			this.lblSectionLineProps.Size = ((Size)(resources.GetObject("lblSectionLineProps.Size")));
			this.lblSectionLineProps.TabIndex = ((int)(resources.GetObject("lblSectionLineProps.TabIndex")));
			this.lblSectionLineProps.Text = resources.GetString("lblSectionLineProps.Text");
			this.lblSectionLineProps.TextAlign = ((ContentAlignment)(resources.GetObject("lblSectionLineProps.TextAlign")));
			this.lblSectionLineProps.Visible = ((bool)(resources.GetObject("lblSectionLineProps.Visible")));
			// 
			// DoorRepSectionPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.prvSectionLineProps);
			this.Controls.Add(this.lblSectionLineProps);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((Point)(resources.GetObject("$this.Location")));
			this.Name = "DoorRepSectionPage";
			this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((Size)(resources.GetObject("$this.Size")));
			this.Text = resources.GetString("$this.Text");
			((ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Page handling

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			DoorRepresentationProperties data = Data as DoorRepresentationProperties;
			// If Data is not DoorRepresentationProperties, the preview keeps its current line
			// settings.
			if( data != null )
			{
				prvSectionLineProps.LineProperties = data.SectionLineProps;
			}
			base.OnInitDialogPage (sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A nested call made while an update is running gets BUSY and does nothing.
			if( updatingDialogData )
			{
				return UpdateDialogDataResult.BUSY;
			}

			DoorRepresentationProperties data = Data as DoorRepresentationProperties;
			if( data == null )
			{
				// The busy flag is not yet set on this path, so a wrong Data type does not leave
				// later calls answered with BUSY.
				return UpdateDialogDataResult.ERROR;
			}

			this.updatingDialogData = true;

			UpdateDialogDataResult returnValue;
			// The preview edits Data's own section line settings in place (its dialog writes back
			// into the same instance), so nothing is copied; the result is OK in both cases.
			returnValue = UpdateDialogDataResult.OK;

			// The flag is cleared before returning, so the next call is processed again.
			this.updatingDialogData = false;

			return returnValue;
		}

		#endregion

		#region Event handlers

		private void prvSectionLineProps_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			// Edits in the preview are reported to the dialog as non-visual parameter changes.
			OnNonVisualParamChanged (sender, e);
		}

		#endregion
	}
}
