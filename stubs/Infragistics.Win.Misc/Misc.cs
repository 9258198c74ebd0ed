// Stand-in for Infragistics.Win.Misc (Infragistics Windows Forms): labels, buttons, group boxes and pop-up
// containers built on the Windows Forms Label, Button, GroupBox, Panel and a borderless Form.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Imitates Infragistics labels, buttons and group boxes on top of plain Windows Forms
    /// controls. An Appearance is pushed onto the control through ApplyTo only when it is assigned.
    /// Many style settings, such as themes, view styles, hot tracking and flat mode, are only
    /// stored here and change nothing on screen. A drop-down button first raises the container's
    /// Opening event, then shows the pop-up control in a borderless form placed below the button.
    /// While that form is visible, a message filter closes it when a mouse button is pressed
    /// outside it. The expandable group box folds to its header through a check box that also
    /// carries the title.
    /// </summary>
    public enum GroupBoxBorderStyle { Default, None, Rectangular3D, RectangularInset, RectangularSolid, RectangularDashed, RectangularDotted, Rounded, RoundedSolid, Etched }
    public enum GroupBoxExpansionIndicator { Default, None, Near, Far, CheckBox }
    public enum GroupBoxHeaderPosition { Default, TopInsideBorder, TopOnBorder, TopOutsideBorder, TopLeft }
    public enum GroupBoxViewStyle { Default, Standard, XP, Office2003, VisualStudio2005, Office2007 }
    public enum SplitButtonDisplayStyle { Default, Standard, DropDownButtonOnly }

    public class UltraLabel : Label, ISupportInitialize
    {
        private Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); } }
        public new UIElementBorderStyle BorderStyle { get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; set => base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool WrapText { get; set; } = true;
        public Size ImageSize { get; set; }
        public Color ImageTransparentColor { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraButton : Button, ISupportInitialize
    {
        private Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); if (appearance.Image is Image i) Image = i; } }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public Size ImageSize { get; set; }
        public Color ImageTransparentColor { get; set; }
        public DefaultableBoolean UseHotTracking { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public bool WrapText { get; set; } = true;
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A button that opens its PopupItem (an UltraPopupControlContainer) below it.</summary>
    public class UltraDropDownButton : UltraButton
    {
        public object PopupItem { get; set; }
        public DefaultableBoolean RightAlignPopup { get; set; }
        public SplitButtonDisplayStyle Style { get; set; }
        public event EventHandler ClosedUp;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            DropDown();
        }

        public void DropDown()
        {
            if (!(PopupItem is UltraPopupControlContainer popup)) return;
            EventHandler closed = null;
            closed = (s, a) => { popup.Closed -= closed; ClosedUp?.Invoke(this, EventArgs.Empty); };
            popup.Closed += closed;
            // Placed once Opening has given the pop-up its control.
            popup.Show(this, () => PointToScreen(new Point(RightAlignPopup == DefaultableBoolean.True ? Width - popup.PopupControl.Width : 0, Height)));
        }
        public void CloseUp() => (PopupItem as UltraPopupControlContainer)?.Close();

        /// <summary>The drop-down arrow at the right, as the control draws it beside its image or text.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = Width - 12, y = Height / 2 - 1;
            e.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }
    }

    /// <summary>
    /// Shows a control as a pop-up: a borderless form that a press of a mouse button outside it closes. (Held
    /// by a ToolStripDropDown, each key typed into a field of the control threw under Mono, whose menu items
    /// take the top-level control of the key's target for a form.)
    /// </summary>
    public class UltraPopupControlContainer : Component, IMessageFilter
    {
        private Form popup;
        private Control owner;
        public UltraPopupControlContainer() { }
        public UltraPopupControlContainer(IContainer container) { container?.Add(this); }
        public Control PopupControl { get; set; }
        public event CancelEventHandler Opening;
        public event EventHandler Opened;
        public event EventHandler Closed;

        public void Show() => Show(null, Cursor.Position);
        public void Show(Control owner, Point screenLocation) => Show(owner, () => screenLocation);
        /// <summary>Opening comes first: its handler may make the control, on the first opening or anew on each.</summary>
        internal void Show(Control owner, Func<Point> screenLocation)
        {
            var e = new CancelEventArgs();
            Opening?.Invoke(this, e);
            if (e.Cancel || PopupControl == null) return;
            this.owner = owner;
            if (popup == null)
                popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual };
            if (PopupControl.Parent != popup)
            {
                popup.Controls.Clear();
                popup.Controls.Add(PopupControl);
            }
            popup.ClientSize = PopupControl.Size;
            popup.Location = screenLocation();
            if (!popup.Visible)
            {
                Application.AddMessageFilter(this);
                popup.Show(owner?.FindForm());
            }
            Opened?.Invoke(this, EventArgs.Empty);
        }
        public void Close()
        {
            if (popup == null || !popup.Visible) return;
            Application.RemoveMessageFilter(this);
            popup.Hide();
            Closed?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>The press on the control that opened the pop-up only closes it (it is not clicked anew).</summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_NCLBUTTONDOWN, WM_NCRBUTTONDOWN
            if (!popup.Visible)
                Application.RemoveMessageFilter(this);
            if (!popup.Visible || !(m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0xA1 || m.Msg == 0xA4))
                return false;
            Control target = Control.FromHandle(m.HWnd);
            if (target != null && (target == popup || popup.Contains(target)))
                return false;
            Close();
            return target != null && target == owner;
        }
        protected override void Dispose(bool disposing) { if (disposing) { Close(); popup?.Dispose(); } base.Dispose(disposing); }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        private Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); } }
        public Appearance ContentAreaAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public new GroupBoxBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle HeaderBorderStyle { get; set; }
        public GroupBoxHeaderPosition HeaderPosition { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public bool SupportThemes { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseMnemonic { get; set; } = true;
        public bool WrapText { get; set; }
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A group box that folds to its header; its controls are on an UltraExpandableGroupBoxPanel.</summary>
    public class UltraExpandableGroupBox : UltraGroupBox
    {
        private bool expanded = true;
        private Size expandedSize;
        private readonly CheckBox indicator = new CheckBox { AutoSize = true, Location = new Point(6, 0) };

        public UltraExpandableGroupBox()
        {
            indicator.Checked = true;
            indicator.CheckedChanged += (s, e) => Expanded = indicator.Checked;
            Controls.Add(indicator);
        }

        public GroupBoxExpansionIndicator ExpansionIndicator { get; set; }
        public event CancelEventHandler ExpandedStateChanging;
        public event EventHandler ExpandedStateChanged;
        public Size ExpandedSize { get => expandedSize.IsEmpty ? Size : expandedSize; set { expandedSize = value; if (expanded) Size = value; } }

        /// <summary>The header's text is the expansion indicator's; the group box draws no title of its own under it.</summary>
        public override string Text { get => indicator.Text; set { indicator.Text = value; indicator.Size = indicator.PreferredSize; } }
        protected override void OnPaint(PaintEventArgs e) { ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, indicator.Height / 2, Width, Height - indicator.Height / 2), Border3DStyle.Etched); }

        public bool Expanded
        {
            get => expanded;
            set
            {
                if (expanded == value) return;
                var e = new CancelEventArgs();
                ExpandedStateChanging?.Invoke(this, e);
                if (e.Cancel) { indicator.Checked = expanded; return; }
                if (expanded) expandedSize = Size;
                expanded = value;
                indicator.Checked = value;
                foreach (Control c in Controls) if (c != indicator) c.Visible = value;
                Size = value ? ExpandedSize : new Size(Width, indicator.Height + 4);
                ExpandedStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class UltraExpandableGroupBoxPanel : Panel
    {
        public UltraExpandableGroupBoxPanel() { Dock = DockStyle.Fill; }
    }
}
