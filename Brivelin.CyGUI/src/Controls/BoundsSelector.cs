using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A button showing the size of a bounding box; its drop-down edits width, depth and height
    /// about the box's centre.
    /// </summary>
    [ToolboxItem(true)]
    public class BoundsSelector : DropDownSplitButton
    {
        private readonly BoundingBox boundaries = new BoundingBox();
        private TableLayoutPanel editor;
        private TextBox[] fields;

        /// <summary>
        /// Occurs when the size was changed in the drop-down.
        /// </summary>
        public event EventHandler BoundsChanged;

        /// <summary>
        /// The edited box; setting copies the values.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBounds Boundaries
        {
            get { return boundaries; }
            set
            {
                if (value == null)
                    boundaries.Reset();
                else
                    boundaries.CopyValuesFrom(value);
                UpdateText();
            }
        }

        protected override void ShowDropDown()
        {
            if (ControlContainer == null)
            {
                editor = new TableLayoutPanel();
                editor.ColumnCount = 2;
                editor.AutoSize = true;
                string[] labels = { "W", "D", "H" };
                fields = new TextBox[labels.Length];
                for (int i = 0; i < labels.Length; i++)
                {
                    Label label = new Label();
                    label.Text = labels[i];
                    label.AutoSize = true;
                    fields[i] = new TextBox();
                    fields[i].Leave += OnFieldChanged;
                    fields[i].KeyDown += OnFieldKeyDown;
                    editor.Controls.Add(label, 0, i);
                    editor.Controls.Add(fields[i], 1, i);
                }
                ControlContainer = new DropDownControlContainer(editor);
            }
            fields[0].Text = boundaries.BoxWidth.ToString(CultureInfo.CurrentCulture);
            fields[1].Text = boundaries.BoxDepth.ToString(CultureInfo.CurrentCulture);
            fields[2].Text = boundaries.BoxHeight.ToString(CultureInfo.CurrentCulture);
            base.ShowDropDown();
        }

        private void OnFieldKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                OnFieldChanged(sender, EventArgs.Empty);
            else if (e.KeyCode == Keys.Escape && ControlContainer != null)
                ControlContainer.Close();
        }

        private void OnFieldChanged(object sender, EventArgs e)
        {
            double width, depth, height;
            if (!double.TryParse(fields[0].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out width) ||
                !double.TryParse(fields[1].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out depth) ||
                !double.TryParse(fields[2].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out height) ||
                width <= 0.0 || depth <= 0.0 || height <= 0.0)
                return;
            if (Util.NearEqual(width, boundaries.BoxWidth) && Util.NearEqual(depth, boundaries.BoxDepth) && Util.NearEqual(height, boundaries.BoxHeight))
                return;
            Vector3 center = boundaries.SphereCenter;
            Vector3 half = new Vector3(0.5 * width, 0.5 * depth, 0.5 * height);
            BoundingBox box = new BoundingBox(center - half, center + half);
            boundaries.CopyValuesFrom(box);
            UpdateText();
            if (BoundsChanged != null)
                BoundsChanged(this, EventArgs.Empty);
        }

        private void UpdateText()
        {
            Text = boundaries.Empty ? string.Empty :
                string.Format(CultureInfo.CurrentCulture, "{0:0.###} x {1:0.###} x {2:0.###}", boundaries.BoxWidth, boundaries.BoxDepth, boundaries.BoxHeight);
        }
    }
}
