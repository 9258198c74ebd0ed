/*
 * Keeps a preview image apart from the displayed Image and shows it only while ShowPreview is true
 * and no initialization is running. BeginInit raises the initializing flag, so the preview setters
 * only store values. EndInit sets the no-preview bitmap as DefaultImage, clears Image and drops
 * the flag. A context menu toggles image scaling and aspect-ratio keeping, and each handler
 * refreshes its own check mark.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;

using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
    ///<summary>
    ///A preview container for custom object templates.
    ///</summary>
    [System.ComponentModel.ToolboxItem(true),
    System.Drawing.ToolboxBitmap(typeof(PreviewPictureBox), "Brivelin.CyGUI.Controls.PreviewPictureBox.bmp")]
    public class PreviewPictureBox : UltraPictureBox, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// True between BeginInit and EndInit; while set, ShowPreview and PreviewImage store their
        /// values but leave Image untouched.
        /// </summary>
        bool initializing;

        /// <summary>
        /// Held apart from Image so the preview comes back when ShowPreview is turned off and on
        /// again.
        /// </summary>
        Image previewImage;
        bool showPreview = true;
        /// <summary>
        /// This and previewName are only stored; nothing in this class displays them.
        /// </summary>
        string previewDescription = string.Empty;
        string previewName = string.Empty;

        ///<summary>
        ///Constructs a new instance of the class.
        ///</summary>
        public PreviewPictureBox()
        {
            this.ContextMenu = new ContextMenu();
            this.ContextMenu.MenuItems.Add(ResourceHelper.GetString("mnuScaleImage"), MenuItem_Click);
            this.ContextMenu.MenuItems.Add(ResourceHelper.GetString("mnuMaintainAspectRatio"), MaintainAspectRatio_Click);
            // Indexes 0 and 1 follow the order of the Add calls above, and both click handlers
            // rely on that order to update their check marks.
            this.ContextMenu.MenuItems[0].Checked = this.ScaleImage == ScaleImage.Always;
            this.ContextMenu.MenuItems[1].Checked = this.MaintainAspectRatio;
        }

        ///<summary>
        ///Gets or sets a value indicating whether the preview is displayed or the default image.
        ///</summary>
        [System.ComponentModel.Browsable(false)]
        public bool ShowPreview
        {
            get
            {
                return showPreview;
            }
            set
            {
                // The early return means setting the same value again after EndInit does not
                // reapply the preview image.
                if (showPreview == value) { return; }
                showPreview = value;

                if (!initializing)
                {
                    if (showPreview)
                    {
                        this.Image = previewImage;
                    }
                    else
                    {
                        this.Image = null;
                    }
                }
            }
        }

        ///<summary>
        ///Gets or sets the preview image.
        ///</summary>
        [System.ComponentModel.Browsable(false)]
        public Image PreviewImage
        {
            get
            {
                return previewImage;
            }
            set
            {
                previewImage = value;

                if (showPreview && !initializing)
                {
                    this.Image = previewImage;
                }
            }
        }

        ///<summary>
        ///Gets or sets the preview image name.
        ///</summary>
        [System.ComponentModel.Browsable(false)]
        public string PreviewName
        {
            get
            {
                return this.previewName;
            }
            set
            {
                this.previewName = value;
            }
        }

        ///<summary>
        ///Gets or sets the preview description.
        ///</summary>
        [System.ComponentModel.Browsable(false)]
        public string PreviewDescription
        {
            get
            {
                return this.previewDescription;
            }
            set
            {
                this.previewDescription = value;
            }
        }

        #region ISupportInitialize Members

        public void BeginInit()
        {
            initializing = true;
        }

        
        public void EndInit()
        {
            this.DefaultImage = ResourceHelper.LoadBitmap("imgNoPreview");
            // Image is cleared here, so a preview assigned during initialization stays hidden
            // until PreviewImage or ShowPreview is set again.
            this.Image = null;
            this.ImageTransparentColor = Color.Transparent;

            initializing = false;
        }
        #endregion

        void MenuItem_Click(object sender, System.EventArgs e)
        {
            // Only OnlyWhenNeeded switches to Always; any other mode, Always included, switches to
            // OnlyWhenNeeded.
            if (this.ScaleImage == ScaleImage.OnlyWhenNeeded)
            {
                this.ScaleImage = ScaleImage.Always;
            }
            else
            {
                this.ScaleImage = ScaleImage.OnlyWhenNeeded;
            }

            this.ContextMenu.MenuItems[0].Checked = this.ScaleImage == ScaleImage.Always;
        }

        void MaintainAspectRatio_Click(object sender, System.EventArgs e)
        {
            // Flips the flag, for example from true to false, and then mirrors the new value in
            // the second menu item's check mark.
            this.MaintainAspectRatio = !this.MaintainAspectRatio;
            this.ContextMenu.MenuItems[1].Checked = this.MaintainAspectRatio;
        }
    }
}
