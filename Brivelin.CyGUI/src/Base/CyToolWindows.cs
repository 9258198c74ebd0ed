using System;
using System.Windows.Forms;
using Brivelin.Preview;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Arguments of <see cref="OptionsEventHandler"/>: an option of the options window changed.
    /// </summary>
    public class OptionsEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Tool window sliding out of a dialog, showing the dialog data's options in a property grid.
    /// </summary>
    public class OptionsToolWindow : CySlideDialog
    {
        private readonly PropertyGrid propertyGrid;

        public event OptionsEventHandler OptionChanged;

        public OptionsToolWindow(Form owner)
            : base(owner, defaultSlideStep)
        {
            propertyGrid = new PropertyGrid();
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.ToolbarVisible = false;
            propertyGrid.PropertyValueChanged += OnPropertyValueChanged;
            Controls.Add(propertyGrid);
            Text = ResourceHelper.GetString("strOptionsToolWindow");
        }

        public PropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
        }

        private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (OptionChanged != null)
                OptionChanged(this, new OptionsEventArgs());
        }
    }

    /// <summary>
    /// Tool window sliding out of a dialog, showing the 3D preview of the dialog data.
    /// </summary>
    public class PreviewToolWindow : CySlideDialog
    {
        private readonly BrivelinPreview previewControl;
        internal ICyDialogPreviewProvider dialogPreviewProvider;

        public PreviewToolWindow(Form owner)
            : base(owner, defaultSlideStep)
        {
            previewControl = new BrivelinPreview();
            previewControl.Dock = DockStyle.Fill;
            Controls.Add(previewControl);
            Text = ResourceHelper.GetString("strPreviewToolWindow");
        }

        public BrivelinPreview PreviewControl
        {
            get { return previewControl; }
        }

        /// <summary>
        /// The provider whose preview object is shown.
        /// </summary>
        public ICyDialogPreviewProvider PreviewProvider
        {
            get { return dialogPreviewProvider; }
        }

        internal ICyDialogPreviewProvider CurrentPreviewProvider
        {
            set { dialogPreviewProvider = value; }
        }
    }
}
