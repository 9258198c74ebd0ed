using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A button with a drop-down part: a click on the arrow section (or anywhere, when <see cref="SplitButton"/>
    /// is off) opens <see cref="ControlContainer"/> below the button. Derived buttons create the container with
    /// their drop-down control in <see cref="ShowDropDown"/>.
    /// </summary>
    public class DropDownSplitButton : Button
    {
        protected DropDownControlContainer controlContainer;
        protected bool isDropDownVisible;
        protected TextFormatFlags textFormatFlags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

        private bool showArrow = true;
        private bool splitButton = true;
        private int splitSectionWidth = 18;

        public DropDownSplitButton()
        {
        }

        /// <summary>
        /// The drop-down shown by the button.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DropDownControlContainer ControlContainer
        {
            get { return controlContainer; }
            set
            {
                if (controlContainer != null)
                    controlContainer.Closed -= OnControlContainerClosed;
                controlContainer = value;
                if (controlContainer != null)
                    controlContainer.Closed += OnControlContainerClosed;
            }
        }

        [Category("Appearance"), DefaultValue(true)]
        public bool ShowArrow
        {
            get { return showArrow; }
            set { showArrow = value; Invalidate(); }
        }

        /// <summary>
        /// True: only the arrow section opens the drop-down, the rest is a plain button.
        /// </summary>
        [Category("Behavior"), DefaultValue(true)]
        public bool SplitButton
        {
            get { return splitButton; }
            set { splitButton = value; Invalidate(); }
        }

        [Category("Appearance"), DefaultValue(18)]
        public int SplitSectionWidth
        {
            get { return splitSectionWidth; }
            set { splitSectionWidth = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>
        /// Opens the drop-down below the button.
        /// </summary>
        protected virtual void ShowDropDown()
        {
            if (controlContainer == null || isDropDownVisible)
                return;
            isDropDownVisible = true;
            controlContainer.Show(this, new Point(0, Height));
        }

        private void OnControlContainerClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            isDropDownVisible = false;
            Invalidate();
        }

        private bool InSplitSection(Point location)
        {
            return location.X >= Width - splitSectionWidth;
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            if (mevent.Button == MouseButtons.Left && (!splitButton || InSplitSection(mevent.Location)))
            {
                ShowDropDown();
                return;
            }
            base.OnMouseDown(mevent);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (kevent.KeyCode == Keys.Down || (kevent.Alt && kevent.KeyCode == Keys.Down))
            {
                ShowDropDown();
                kevent.Handled = true;
                return;
            }
            base.OnKeyDown(kevent);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            string text = Text;
            Image image = Image;
            // The base button paints background, border and focus; its own text and image are painted over, and
            // drawn here beside the arrow. (Clearing Text and Image around base.OnPaint invalidates the button:
            // under Mono it then repaints without end and its dialog takes no more input.)
            base.OnPaint(pevent);
            using (Brush back = new SolidBrush(BackColor))
                pevent.Graphics.FillRectangle(back, Rectangle.Inflate(ClientRectangle, -3, -3));
            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(pevent.Graphics, Rectangle.Inflate(ClientRectangle, -3, -3));

            int arrowWidth = showArrow ? splitSectionWidth : 0;
            Rectangle content = new Rectangle(4, 2, Math.Max(0, Width - 8 - arrowWidth), Math.Max(0, Height - 4));
            if (image != null)
            {
                pevent.Graphics.DrawImage(image, content.Left, content.Top + (content.Height - image.Height) / 2, image.Width, image.Height);
                content = Rectangle.FromLTRB(content.Left + image.Width + 2, content.Top, content.Right, content.Bottom);
            }
            TextRenderer.DrawText(pevent.Graphics, text, Font, content, Enabled ? ForeColor : SystemColors.GrayText,
                                  textFormatFlags | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

            if (showArrow && splitSectionWidth > 0)
            {
                Rectangle arrow = new Rectangle(Width - splitSectionWidth, 0, splitSectionWidth, Height);
                if (splitButton)
                {
                    using (Pen pen = new Pen(SystemColors.ControlDark))
                        pevent.Graphics.DrawLine(pen, arrow.Left, 4, arrow.Left, Height - 5);
                }
                int cx = arrow.Left + arrow.Width / 2, cy = Height / 2;
                Point[] triangle = { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) };
                using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                    pevent.Graphics.FillPolygon(brush, triangle);
            }
        }
    }

    /// <summary>
    /// The drop-down of a <see cref="DropDownSplitButton"/>: hosts one control. A hosted
    /// <see cref="IDropDownControl"/> is told when the drop-down closes.
    /// </summary>
    public class DropDownControlContainer : ToolStripDropDown
    {
        private readonly Control control;

        public DropDownControlContainer(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            this.control = control;
            ToolStripControlHost host = new ToolStripControlHost(control);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            host.Size = control.Size;
            Padding = Padding.Empty;
            AutoSize = true;
            Items.Add(host);
        }

        public Control Control
        {
            get { return control; }
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            control.Focus();
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            IDropDownControl dropDownControl = control as IDropDownControl;
            if (dropDownControl != null)
                dropDownControl.OnDropDownContainerClosing(e);
            base.OnClosing(e);
        }
    }
}
