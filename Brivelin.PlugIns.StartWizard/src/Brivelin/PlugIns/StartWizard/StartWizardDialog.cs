/*
 * Shows a borderless start dialog with a carousel of project thumbnails, a new-project button, a
 * video button and a cancel button. The parameterless constructor loads images and texts from
 * VersionResources, falling back to InitializeComponent values or ResourceHelper bitmaps. The
 * second constructor numbers the given images in enumeration order and keeps each index's project
 * path in carouselConnection. Clicking an item closes the dialog, records LoadProject and forwards
 * the event with the path as ItemName, while each button records its own ClosingReason. Callers
 * read ClosingReason and ShowAgain after closing, and the form can be dragged by its background
 * with the left mouse button.
 */
namespace Brivelin.PlugIns.StartWizard
{
    using Brivelin.CyCore;
    using Brivelin.CyGUI.Controls;
    using Brivelin.PrilaZo;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for selection after program launch
    /// </summary>
    public sealed class StartWizardDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Click an object on the carousel
        /// </summary>
        internal event CarouselItemClicked CarouselClicked;

        /// <summary>
        /// maps the carousel index to the project behind it
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, string> carouselConnection;

        /// <summary>
        /// Indicates the reason for closing
        /// </summary>
        private StartWizardClosingReason m_closingReason;

        /// <summary>
        /// Background image for mover buttons
        /// </summary>
        private readonly System.Drawing.Image m_newProjectButtonMover, m_runVideoButtonMover;

        /// <summary>
        /// Background image for normal buttons
        /// </summary>
        private readonly System.Drawing.Image m_newProjectButton, m_runVideoButton;

        /// <summary>
        /// the current mouse position
        /// </summary>
        private System.Drawing.Point m_mousePosition;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblWizard;

        /// <summary>
        /// Its checked state is the inverse of the ShowWizard message state, both when the
        /// constructor reads it and when ShowAgain reports it.
        /// </summary>
        private System.Windows.Forms.CheckBox chkHideDialog;

        /// <summary>
        /// the Carousel object
        /// </summary>
        private Carousel carousel1;

        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Button btnNewProject;

        private System.Windows.Forms.Button btnLaunchVideos;

        public StartWizardDialog()
        {
            // Must run first, because the steps below read the buttons' background images as
            // fallbacks and override carousel settings made in InitializeComponent.
            InitializeComponent();
            carousel1.OnCarouselItemClicked += this.Carousel1OldStyleClicked;
            carousel1.LockDisplay = true;
            carousel1.EllipticFactor = 0;
            // All lookups sit between ReadOpen and ReadClose and pass null as the default; a null
            // image falls back to the button's own background or a ResourceHelper bitmap, and a
            // null text keeps the current button text.
            VersionResources.ReadOpen();
            System.Drawing.Image image = VersionResources.ReadValue<System.Drawing.Image>("imgWizardStartBkImage", (System.Drawing.Image)null);
            m_newProjectButton = VersionResources.ReadValue<System.Drawing.Image>("imgWizardButtonProject", (System.Drawing.Image)null);
            if (m_newProjectButton == null)
            {
                m_newProjectButton = btnNewProject.BackgroundImage;
            }
            m_newProjectButtonMover = VersionResources.ReadValue<System.Drawing.Image>("imgWizardButtonProjectMover", (System.Drawing.Image)null);
            if (m_newProjectButtonMover == null)
            {
                m_newProjectButtonMover = ResourceHelper.LoadBitmap("imgButtonProjectWizardMover");
            }
            m_runVideoButton = VersionResources.ReadValue<System.Drawing.Image>("imgWizardButtonShowVideos", (System.Drawing.Image)null);
            if (m_runVideoButton == null)
            {
                m_runVideoButton = btnLaunchVideos.BackgroundImage;
            }
            m_runVideoButtonMover = VersionResources.ReadValue<System.Drawing.Image>("imgWizardButtonShowVideosMover", (System.Drawing.Image)null);
            if (m_runVideoButtonMover == null)
            {
                m_runVideoButtonMover = ResourceHelper.LoadBitmap("imgButtonShowVideosMover");
            }
            string text = VersionResources.ReadValue<string>("strWizardBtnVideos", (string)null);
            if (text != null)
            {
                btnLaunchVideos.Text = text;
            }
            text = VersionResources.ReadValue<string>("strWizardBtnProject", (string)null);
            if (text != null)
            {
                btnNewProject.Text = text;
            }
            // Without a main text resource, the label becomes the caption, a space and the label's
            // existing text.
            lblWizard.Text = (VersionResources.ReadValue<string>("strWizardMainText", (string)null) ?? (VersionResources.Caption + " " + lblWizard.Text));
            VersionResources.ReadClose();
            if (image != null)
            {
                base.BackgroundImage = image;
            }
            // Skipped only when both the resource and the button's own background image were null.
            if (m_runVideoButton != null)
            {
                btnLaunchVideos.BackgroundImage = m_runVideoButton;
            }
            if (m_newProjectButton != null)
            {
                btnNewProject.BackgroundImage = m_newProjectButton;
            }
            // PraesentationMode and PreviewBackColor here replace the InitializeComponent values,
            // false and white instead of true and black.
            carousel1.Mirror = true;
            carousel1.PraesentationMode = false;
            carousel1.PreviewBackColor = System.Drawing.Color.White;
            // Picking an item only updates the tool tip; loading a project goes through
            // OnCarouselItemClicked, subscribed at the top.
            carousel1.CarouselItemPicked += this.carousel1_CarouselItemPicked;
            // The box starts checked when the ShowWizard message state is false.
            chkHideDialog.Checked = !Brivelin.CyCore.Application.Settings.Message.MessageStates["Brivelin.PlugIns.StartWizard.ShowWizard"];
        }

        /// <summary>
        /// carouselConnection is created only here, and both carousel handlers look up paths in it,
        /// so the carousel relies on this constructor having run.
        /// </summary>
        public StartWizardDialog(System.Collections.Generic.Dictionary<System.Drawing.Image, string> carouselImages)
            : this()
        {
            System.Collections.Generic.List<System.Drawing.Image> list = new System.Collections.Generic.List<System.Drawing.Image>();
            int index = 0;
            carouselConnection = new System.Collections.Generic.Dictionary<int, string>();
            // Image and path stay paired by position: the nth image enumerated becomes carousel
            // item n, and its path is stored under key n.
            System.Collections.Generic.Dictionary<System.Drawing.Image, string>.Enumerator enumerator = carouselImages.GetEnumerator();
            while (enumerator.MoveNext())
            {
                System.Collections.Generic.KeyValuePair<Image, string> current = enumerator.Current;
                list.Add(current.Key);
                carouselConnection.Add(index++, current.Value);
            }
            // Integer division, so 4 images give 0 and 12 images give 2.
            carousel1.EllipticFactor = list.Count / 5;
            if (list.Count > 0)
            {
                // With fewer than ten images the second argument is twice the first image's width
                // in whole hundreds, e.g. width 250 gives 2 * 2 = 4; ten or more use the shorter
                // overload, and an empty dictionary creates no items.
                if (list.Count < 10)
                {
                    carousel1.CreateCarouselItems(list, (double)(2 * (list[0].Width / 100)));
                }
                else
                {
                    carousel1.CreateCarouselItems(list);
                }
            }
        }

        /// <summary>
        /// Mouse Over cmd
        /// </summary>
        private void carousel1_CarouselItemPicked(object sender, CarouselItemClickedEventArgs e)
        {
            string toolTipText;
            // An unknown index leaves the path null; GetFileNameWithoutExtension then returns null
            // and the tool tip is just the load text.
            carouselConnection.TryGetValue(e.Index, out toolTipText);
            carousel1.ToolTipText = ResourceHelper.GetString("strLoadProject") + System.IO.Path.GetFileNameWithoutExtension(toolTipText);
            return;
        }

        /// <summary>
        /// Handles the OnCarouselItemClicked event of the carousel1 control
        /// </summary>
        private void Carousel1OldStyleClicked(object sender, CarouselItemClickedEventArgs e)
        {
            // The reason is set and the form hidden right after Close, so CarouselClicked
            // subscribers already see ClosingReason as LoadProject.
            this.Close();
            m_closingReason = StartWizardClosingReason.LoadProject;
            this.Visible = false;
            string projectPath;
            this.carouselConnection.TryGetValue(e.Index, out projectPath);
            // ItemName carries the project path stored for this index to subscribers, or null if
            // the index has no entry.
            e.ItemName = projectPath;
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from clearing it.
            CarouselItemClicked carouselClicked = CarouselClicked;
            if (carouselClicked != null)
            {
                carouselClicked(this, e);
            }
            return;
        }

        /// <summary>
        /// Handles the MouseEnter event of the button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void button_MouseEnter(object sender, System.EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                // Only the two large buttons subscribe here, so any sender other than
                // btnNewProject gets the video hover image.
                button.BackgroundImage = ((button == btnNewProject) ? m_newProjectButtonMover : m_runVideoButtonMover);
            }
            return;
        }

        /// <summary>
        /// Handles the MouseLeave event of the button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void button_MouseLeave(object sender, System.EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                button.BackgroundImage = ((button == btnNewProject) ? m_newProjectButton : m_runVideoButton);
            }
            return;
        }

        /// <summary>
        /// Handles the Click event of all buttons.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Button_Click(object sender, System.EventArgs e)
        {
            Button button = sender as Button;
            this.Close();
            if (button == btnLaunchVideos)
            {
                m_closingReason = StartWizardClosingReason.RunVideos;
            }
            else if (button == btnNewProject)
            {
                m_closingReason = StartWizardClosingReason.ProjectWizard;
            }
            else
            {
                // The remaining sender is btnCancel, whose DialogResult Cancel set in
                // InitializeComponent also ends the dialog.
                m_closingReason = StartWizardClosingReason.Cancel;
            }
        }

        /// <summary>
        /// Handle key up util pressing the escape key
        /// </summary>
        private void StartWizardDialog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape leaves m_closingReason as it is, which is RunVideos, the enum's zero
                // value, if nothing set it before.
                base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
            return;
        }

        /// <summary>
        /// Handles the MouseMove event of the this control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void StartWizardDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The stored negated click point is added to the screen cursor position, keeping the
            // grabbed point under the cursor; e.g. a click at (40, 10) with the cursor at (500,
            // 300) moves the form to (460, 290).
            if (Control.MouseButtons == MouseButtons.Left)
            {
                System.Drawing.Point p = Control.MousePosition;
                p.Offset(m_mousePosition.X, m_mousePosition.Y);
                base.Location = p;
            }
            return;
        }

        /// <summary>
        /// Handles the MouseDown event of the this control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void StartWizardDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Negated so MouseMove can add it directly as an offset.
            m_mousePosition = new System.Drawing.Point(-e.X, -e.Y);
            return;
        }

        /// <summary>
        /// Gets the closing reason
        /// </summary>
        /// <returns>An enumeration defining the closing reason</returns>
        internal StartWizardClosingReason ClosingReason
        {
            get
            {
                return this.m_closingReason;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show again].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show again]; otherwise, <c>false</c>.
        /// </value>
        internal bool ShowAgain
        {
            get
            {
                return !this.chkHideDialog.Checked;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartWizardDialog));
            this.lblWizard = new System.Windows.Forms.Label();
            this.chkHideDialog = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.carousel1 = new Brivelin.CyGUI.Controls.Carousel();
            this.btnNewProject = new System.Windows.Forms.Button();
            this.btnLaunchVideos = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWizard
            // 
            resources.ApplyResources(this.lblWizard, "lblWizard");
            this.lblWizard.BackColor = System.Drawing.Color.Transparent;
            this.lblWizard.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblWizard.Name = "lblWizard";
            // 
            // chkHideDialog
            // 
            resources.ApplyResources(this.chkHideDialog, "chkHideDialog");
            this.chkHideDialog.BackColor = System.Drawing.Color.Transparent;
            this.chkHideDialog.Name = "chkHideDialog";
            this.chkHideDialog.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.Button_Click);
            // 
            // carousel1
            // 
            ((System.Windows.Forms.Control)this.carousel1).BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.carousel1, "carousel1");
            this.carousel1.EllipticFactor = 0;
            this.carousel1.LockDisplay = false;
            this.carousel1.Mirror = true;
            ((System.Windows.Forms.Control)this.carousel1).Name = "carousel1";
            this.carousel1.PraesentationMode = true;
            this.carousel1.PreviewBackColor = System.Drawing.Color.Black;
            // 
            // btnNewProject
            // 
            resources.ApplyResources(this.btnNewProject, "btnNewProject");
            this.btnNewProject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNewProject.FlatAppearance.BorderSize = 0;
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.UseVisualStyleBackColor = false;
            this.btnNewProject.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.btnNewProject.Click += new System.EventHandler(this.Button_Click);
            this.btnNewProject.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            // 
            // btnLaunchVideos
            // 
            resources.ApplyResources(this.btnLaunchVideos, "btnLaunchVideos");
            this.btnLaunchVideos.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLaunchVideos.FlatAppearance.BorderSize = 0;
            this.btnLaunchVideos.Name = "btnLaunchVideos";
            this.btnLaunchVideos.UseVisualStyleBackColor = false;
            this.btnLaunchVideos.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.btnLaunchVideos.Click += new System.EventHandler(this.Button_Click);
            this.btnLaunchVideos.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            // 
            // StartWizardDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnNewProject);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.carousel1);
            this.Controls.Add(this.chkHideDialog);
            this.Controls.Add(this.lblWizard);
            this.Controls.Add(this.btnLaunchVideos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartWizardDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StartWizardDialog_MouseDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StartWizardDialog_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.StartWizardDialog_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
