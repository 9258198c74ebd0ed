using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls.ColorSelection
{
    /// <summary>
    /// Shows a color as a swatch; a click opens the color dialog to pick another one.
    /// </summary>
    [DefaultEvent("ColorChanged"), DefaultProperty("Color")]
    public class ColorSelector : UserControl
    {
        private Color color = Color.Black;

        [Category("Property Changed"), Description("Occurs when the selected color has changed.")]
        public event EventHandler ColorChanged;

        public ColorSelector()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                          ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
            this.Cursor = Cursors.Hand;
            this.Size = new Size(64, 21);
        }

        [Category("Appearance"), Description("The selected color.")]
        public Color Color
        {
            get { return color; }
            set
            {
                if (color != value)
                {
                    color = value;
                    Invalidate();
                    OnColorChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnColorChanged(EventArgs e)
        {
            if (ColorChanged != null)
                ColorChanged(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                dialog.FullOpen = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Color = dialog.Color;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            r.Inflate(-2, -2);
            if (r.Width > 0 && r.Height > 0)
            {
                using (Brush brush = new SolidBrush(Enabled ? color : SystemColors.Control))
                    e.Graphics.FillRectangle(brush, r);
            }
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
        }
    }

    /// <summary>
    /// Arguments of <see cref="ColorChangedEventHandler"/>: the newly selected color.
    /// </summary>
    public class ColorChangedEventArgs : EventArgs
    {
        private readonly Color color;

        public ColorChangedEventArgs(Color color)
        {
            this.color = color;
        }

        public Color Color
        {
            get { return color; }
        }
    }
}
