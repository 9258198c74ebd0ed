/*
 * Shows the section line properties of WindowRepresentationProperties in a preview control on a
 * dialog page. OnInitDialogPage hands the data's SectionLineProps to the preview, and each change
 * made in the preview is reported to the page as a non-visual parameter change. UpdateDialogData
 * copies no values in either direction. It only checks the data type and returns the result code
 * for the requested direction.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    public class WindowRepSectionPage : CyUserDialogPage
    {
        /// <summary>
        /// Preview of the section line properties; it receives the data's SectionLineProps in
        /// OnInitDialogPage.
        /// </summary>
        private LinePropertiesPreview prvSectionLineProps;
        private Label lblSectionLineProps;
        private System.ComponentModel.IContainer components;

        public WindowRepSectionPage()
            : this(false)
        {
        }

        /// <summary>
        /// With preInitialize set, only the page size and title are read from resources; the
        /// preview and label are then created in PostInitialize.
        /// </summary>
        public WindowRepSectionPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                System.Resources.ResourceManager preInitResMan = new System.Resources.ResourceManager(typeof(WindowRepSectionPage));
                preInitSize = (Size)preInitResMan.GetObject("$this.Size");
                preInitText = preInitResMan.GetString("$this.Text");
            }
            else
                InitializeController();
        }

        /// <summary>
        /// Disposes the component container only on an explicit Dispose and not from a finalizer,
        /// then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeController();
        }

        /// <summary>
        /// Runs before the base initialization so the preview already holds the data's section line
        /// settings. Data of another type leaves the preview as it was created.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            WindowRepresentationProperties repProps = Data as WindowRepresentationProperties;
            if (repProps != null)
            {
                prvSectionLineProps.LineProperties = repProps.SectionLineProps;
            }

            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Neither direction moves values. True reports DataUpdated and false reports
        /// NonSystemVisualChanged, provided the data is WindowRepresentationProperties; otherwise
        /// the result is ParameterError. A call made while updatingDialogData is set returns
        /// NoChange.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData == true) return UpdateDialogDataResult.NoChange;

            WindowRepresentationProperties repProps = Data as WindowRepresentationProperties;
            if (repProps == null) return UpdateDialogDataResult.ParameterError;

            // The flag is raised and cleared even though nothing is written, which keeps the same
            // re-entry guard as WindowPropertiesPage.
            updatingDialogData = true;
            UpdateDialogDataResult result;

            if (updateDialogData == true)
            {
                result = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                result = UpdateDialogDataResult.NonSystemVisualChanged;
            }

            updatingDialogData = false;

            return result;

        }

        /// <summary>
        /// Forwards every preview change as a non-visual change, passing on the preview as sender
        /// together with its event arguments.
        /// </summary>
        private void WindowRepSectionPage_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);         
        }

        /// <summary>
        /// The page needs no further wiring here, because the preview's only event is attached
        /// inside InitializeView.
        /// </summary>
        private void InitializeController()
        {
            InitializeView();
        }

        /// <summary>
        /// Every property except the names, the hand cursor and the event hookup comes from this
        /// type's resources. Each GetObject result cast to a value type such as bool, int or an
        /// enum needs its key to be present, since unboxing null throws.
        /// </summary>
        private void InitializeView()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowRepSectionPage));
            this.prvSectionLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.lblSectionLineProps = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // prvSectionLineProps
            // 
            this.prvSectionLineProps.AccessibleDescription = resources.GetString("prvSectionLineProps.AccessibleDescription");
            this.prvSectionLineProps.AccessibleName = resources.GetString("prvSectionLineProps.AccessibleName");
            this.prvSectionLineProps.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("prvSectionLineProps.Anchor")));
            this.prvSectionLineProps.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prvSectionLineProps.BackgroundImage")));
            // The hand cursor is fixed in code instead of being read from resources.
            this.prvSectionLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvSectionLineProps.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("prvSectionLineProps.Dock")));
            this.prvSectionLineProps.Enabled = ((bool)(resources.GetObject("prvSectionLineProps.Enabled")));
            this.prvSectionLineProps.Font = ((System.Drawing.Font)(resources.GetObject("prvSectionLineProps.Font")));
            this.prvSectionLineProps.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("prvSectionLineProps.ImeMode")));
            this.prvSectionLineProps.Location = ((System.Drawing.Point)(resources.GetObject("prvSectionLineProps.Location")));
            this.prvSectionLineProps.Name = "prvSectionLineProps";
            this.prvSectionLineProps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("prvSectionLineProps.RightToLeft")));
            this.prvSectionLineProps.Size = ((System.Drawing.Size)(resources.GetObject("prvSectionLineProps.Size")));
            this.prvSectionLineProps.TabIndex = ((int)(resources.GetObject("prvSectionLineProps.TabIndex")));
            this.prvSectionLineProps.Text = resources.GetString("prvSectionLineProps.Text");
            this.prvSectionLineProps.Visible = ((bool)(resources.GetObject("prvSectionLineProps.Visible")));
            // This is the only event handled on this page.
            this.prvSectionLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.WindowRepSectionPage_PropertiesChanged);
            // 
            // lblSectionLineProps
            // 
            this.lblSectionLineProps.AccessibleDescription = resources.GetString("lblSectionLineProps.AccessibleDescription");
            this.lblSectionLineProps.AccessibleName = resources.GetString("lblSectionLineProps.AccessibleName");
            this.lblSectionLineProps.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSectionLineProps.Anchor")));
            this.lblSectionLineProps.AutoSize = ((bool)(resources.GetObject("lblSectionLineProps.AutoSize")));
            this.lblSectionLineProps.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSectionLineProps.Dock")));
            this.lblSectionLineProps.Enabled = ((bool)(resources.GetObject("lblSectionLineProps.Enabled")));
            this.lblSectionLineProps.Font = ((System.Drawing.Font)(resources.GetObject("lblSectionLineProps.Font")));
            this.lblSectionLineProps.Image = ((System.Drawing.Image)(resources.GetObject("lblSectionLineProps.Image")));
            this.lblSectionLineProps.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSectionLineProps.ImageAlign")));
            this.lblSectionLineProps.ImageIndex = ((int)(resources.GetObject("lblSectionLineProps.ImageIndex")));
            this.lblSectionLineProps.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSectionLineProps.ImeMode")));
            this.lblSectionLineProps.Location = ((System.Drawing.Point)(resources.GetObject("lblSectionLineProps.Location")));
            this.lblSectionLineProps.Name = "lblSectionLineProps";
            this.lblSectionLineProps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSectionLineProps.RightToLeft")));
            this.lblSectionLineProps.Size = ((System.Drawing.Size)(resources.GetObject("lblSectionLineProps.Size")));
            this.lblSectionLineProps.TabIndex = ((int)(resources.GetObject("lblSectionLineProps.TabIndex")));
            this.lblSectionLineProps.Text = resources.GetString("lblSectionLineProps.Text");
            this.lblSectionLineProps.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSectionLineProps.TextAlign")));
            this.lblSectionLineProps.Visible = ((bool)(resources.GetObject("lblSectionLineProps.Visible")));
            // 
            // WindowRepSectionPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            // Adding the preview before the label fixes their order in Controls and therefore
            // their z-order.
            this.Controls.Add(this.prvSectionLineProps);
            this.Controls.Add(this.lblSectionLineProps);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "WindowRepSectionPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
