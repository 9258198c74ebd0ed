/*
 * A split button that displays and edits a Transform3D instance it owns. The button text shows the
 * translation as three numbers. The drop-down is built on first open and holds fields for X, Y, Z
 * and for a turn about the Z axis in degrees. Leaving a field or pressing Enter parses all four
 * fields in the current culture. If something changed, the code turns the transformation about its
 * current position, moves it to the typed position, refreshes the text and raises
 * TransformationChanged. Writing TransformationMatrix refreshes the text but raises no event.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Handles a change of the transformation edited by a <see cref="TransformSelector"/>.
    /// </summary>
    public delegate void TransformationEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A button showing the position of a transformation; its drop-down edits the position and
    /// the turn about the z axis (degrees).
    /// </summary>
    [ToolboxItem(true)]
    public class TransformSelector : DropDownSplitButton
    {
        /// <summary>
        /// The single instance that callers change through Transformation; it is never replaced.
        /// </summary>
        private readonly Transform3D transformation = new Transform3D();
        private TableLayoutPanel editor;
        private TextBox[] fields;

        /// <summary>
        /// Occurs when the transformation was changed in the drop-down or by InvokeTransformationChange.
        /// </summary>
        public event TransformationEventHandler TransformationChanged;

        /// <summary>
        /// The edited transformation; callers may change it and then call InvokeTransformationChange.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Transform3D Transformation
        {
            get { return transformation; }
        }

        /// <summary>
        /// The matrix of the transformation; setting copies the values.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Matrix4 TransformationMatrix
        {
            get { return new Matrix4(transformation.Matrix); }
            set
            {
                // A null matrix is ignored and leaves the transformation unchanged.
                if (value == null)
                    return;
                transformation.Matrix.CopyValuesFrom(value);
                transformation.Dirty = true;
                UpdateText();
            }
        }

        /// <summary>
        /// Tells the listeners that the transformation changed.
        /// </summary>
        public void InvokeTransformationChange()
        {
            UpdateText();
            if (TransformationChanged != null)
                TransformationChanged(this, EventArgs.Empty);
        }

        protected override void ShowDropDown()
        {
            // ControlContainer being null marks the first open. Later opens reuse the editor and
            // its fields and only refill their values.
            if (ControlContainer == null)
            {
                editor = new TableLayoutPanel();
                editor.ColumnCount = 2;
                editor.AutoSize = true;
                string[] labels = { "X", "Y", "Z", "\u2220 Z" };
                fields = new TextBox[labels.Length];
                for (int i = 0; i < labels.Length; i++)
                {
                    Label label = new Label();
                    label.Text = labels[i];
                    label.AutoSize = true;
                    fields[i] = new TextBox();
                    // Both leaving a field and pressing Enter commit, and each commit parses all
                    // four fields, not just the one edited.
                    fields[i].Leave += OnFieldChanged;
                    fields[i].KeyDown += OnFieldKeyDown;
                    editor.Controls.Add(label, 0, i);
                    editor.Controls.Add(fields[i], 1, i);
                }
                ControlContainer = new DropDownControlContainer(editor);
            }
            Vector3 position = transformation.ExtractTranslate();
            fields[0].Text = position.x.ToString(CultureInfo.CurrentCulture);
            fields[1].Text = position.y.ToString(CultureInfo.CurrentCulture);
            fields[2].Text = position.z.ToString(CultureInfo.CurrentCulture);
            // The angle field holds a relative turn rather than a stored angle, so it starts at 0
            // on every open.
            fields[3].Text = "0";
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
            double x, y, z, angle;
            // If any field fails to parse, the whole commit is dropped silently. The
            // transformation stays as it was and the fields keep their typed text.
            if (!double.TryParse(fields[0].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out x) ||
                !double.TryParse(fields[1].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out y) ||
                !double.TryParse(fields[2].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out z) ||
                !double.TryParse(fields[3].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out angle))
                return;
            Vector3 position = transformation.ExtractTranslate();
            // Leaving a field without changing anything raises no event.
            if (Util.NearZero(angle) && position.NearEqual(new Vector3(x, y, z)))
                return;
            if (!Util.NearZero(angle))
            {
                // Degrees become radians, e.g. 90 becomes π/2. The turn is about the vertical axis
                // through the current position, so the object turns in place. Resetting the field
                // to 0 stops a second Enter from turning it again.
                transformation.Rotate(position, Vector3.unitZ, angle * Math.PI / 180.0);
                fields[3].Text = "0";
            }
            // Runs after the rotation, so the final translation is exactly the typed X, Y, Z.
            transformation.MoveTo(x, y, z);
            InvokeTransformationChange();
        }

        private void UpdateText()
        {
            Vector3 position = transformation.ExtractTranslate();
            // Shows up to three decimals with trailing zeros dropped, e.g. 1.5, 2 and 0.12345 give
            // "1.5; 2; 0.123".
            Text = string.Format(CultureInfo.CurrentCulture, "{0:0.###}; {1:0.###}; {2:0.###}", position.x, position.y, position.z);
        }
    }
}
