using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A folder path box with a browse button; <see cref="PathChanged"/> follows every change of the path.
    /// </summary>
    [DefaultEvent("PathChanged"), DefaultProperty("Path")]
    public class FolderPicker : UserControl
    {
        private readonly TextBox pathBox;
        private readonly Button browseButton;

        public event EventHandler PathChanged;

        public FolderPicker()
        {
            browseButton = new Button();
            browseButton.Text = "...";
            browseButton.Dock = DockStyle.Right;
            browseButton.Width = 24;
            browseButton.Click += OnBrowseClick;
            pathBox = new TextBox();
            pathBox.Dock = DockStyle.Fill;
            pathBox.TextChanged += (s, e) => OnPathChanged(EventArgs.Empty);
            Controls.Add(pathBox);
            Controls.Add(browseButton);
            Height = pathBox.PreferredHeight;
        }

        [Category("Behavior"), DefaultValue("")]
        public string Path
        {
            get { return pathBox.Text; }
            set { pathBox.Text = value ?? string.Empty; }
        }

        protected virtual void OnPathChanged(EventArgs e)
        {
            if (PathChanged != null)
                PathChanged(this, e);
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = Path;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Path = dialog.SelectedPath;
            }
        }
    }
}
