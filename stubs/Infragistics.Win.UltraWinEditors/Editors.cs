// Stand-in for Infragistics.Win.UltraWinEditors, Infragistics.Win.UltraWinMaskedEdit and
// Infragistics.Win.UltraWinProgressBar (Infragistics Windows Forms): editors built on the Windows Forms TextBox,
// ComboBox, CheckBox, RadioButton, PictureBox and ProgressBar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A button on the edge of an editor.</summary>
    public class EditorButtonBase
    {
        public EditorButtonBase() { }
        public EditorButtonBase(string key) { Key = key; }
        public string Key { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public string Text { get; set; }
        /// <summary>The editor the button is on.</summary>
        public UltraTextEditor Editor { get; internal set; }
        internal Button Button;
        internal virtual void OnClick() => Editor?.OnEditorButtonClick(this);
    }

    public class EditorButton : EditorButtonBase
    {
        public EditorButton() { }
        public EditorButton(string key) : base(key) { }
    }

    /// <summary>An editor button that drops down a control below the editor.</summary>
    public class DropDownEditorButton : EditorButton
    {
        private static readonly Dictionary<Control, DropDownEditorButton> byControl = new Dictionary<Control, DropDownEditorButton>();
        private Control control;
        private ToolStripDropDown dropDown;
        public DropDownEditorButton() { }
        public DropDownEditorButton(string key) : base(key) { }
        public Control Control { get => control; set { if (control != null) byControl.Remove(control); control = value; if (value != null) byControl[value] = this; } }
        public bool IsDroppedDown => dropDown?.Visible == true;
        public event EditorButtonEventHandler AfterCloseUp;

        /// <summary>The button whose drop-down shows the given control.</summary>
        public static DropDownEditorButton FromControl(Control control) => control != null && byControl.TryGetValue(control, out var b) ? b : null;

        internal override void OnClick() { if (IsDroppedDown) CloseUp(); else DropDown(); }

        public void DropDown()
        {
            if (Control == null || Editor == null) return;
            var e = new BeforeEditorButtonDropDownEventArgs(this);
            Editor.OnBeforeEditorButtonDropDown(e);
            if (e.Cancel) return;
            if (dropDown == null)
            {
                dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                dropDown.Items.Add(new ToolStripControlHost(Control) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = Control.Size });
                dropDown.Closed += (s, a) => AfterCloseUp?.Invoke(Editor, new EditorButtonEventArgs(this, Editor));
            }
            Control.Visible = true;   // as the real drop-down shows it; the forms keep their drop-down trees hidden until then
            dropDown.Show(Editor, new Point(0, Editor.Height));
        }

        public void CloseUp() => dropDown?.Close();
    }

    public class EditorButtonsCollection : List<EditorButtonBase>
    {
        private readonly UltraTextEditor editor;
        internal EditorButtonsCollection(UltraTextEditor editor) { this.editor = editor; }
        public EditorButton this[string key] => Find(b => b.Key == key) as EditorButton;
        public new EditorButtonBase Add(EditorButtonBase button) { base.Add(button); editor.AddButton(button); return button; }
        public new void AddRange(IEnumerable<EditorButtonBase> buttons) { foreach (var b in buttons) Add(b); }
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButtonBase button, object context) { Button = button; Context = context; }
        public EditorButtonBase Button { get; }
        public object Context { get; }
    }
    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    public class BeforeEditorButtonDropDownEventArgs : CancelEventArgs
    {
        public BeforeEditorButtonDropDownEventArgs(DropDownEditorButton button) { Button = button; }
        public DropDownEditorButton Button { get; }
    }
    public delegate void BeforeEditorButtonDropDownEventHandler(object sender, BeforeEditorButtonDropDownEventArgs e);

    /// <summary>A text editor; its buttons sit at its right edge.</summary>
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        private Appearance appearance = new Appearance();
        public UltraTextEditor() { ButtonsRight = new EditorButtonsCollection(this); }
        public Appearance Appearance { get => appearance; set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); } }
        public EditorButtonsCollection ButtonsRight { get; }
        public ScrollBars Scrollbars { get => ScrollBars; set => ScrollBars = value; }
        public bool ShowOverflowIndicator { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public object Value { get => Text; set => Text = value?.ToString() ?? ""; }
        public event EventHandler ValueChanged;
        public event BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown;
        public event EditorButtonEventHandler EditorButtonClick;

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, EventArgs.Empty); }
        internal void OnBeforeEditorButtonDropDown(BeforeEditorButtonDropDownEventArgs e) => BeforeEditorButtonDropDown?.Invoke(this, e);
        internal void OnEditorButtonClick(EditorButtonBase button) => EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(button, this));

        internal void AddButton(EditorButtonBase button)
        {
            button.Editor = this;
            button.Button = new Button { Dock = button is DropDownEditorButton || ButtonsRight.Contains(button) ? DockStyle.Right : DockStyle.Left, Width = 18, Text = button is DropDownEditorButton ? "\u25BE" : button.Text ?? "...", Cursor = Cursors.Default, TabStop = false };
            button.Button.Click += (s, e) => button.OnClick();
            Controls.Add(button.Button);
        }

        public void CloseEditorButtonDropDowns()
        {
            foreach (var b in ButtonsRight) (b as DropDownEditorButton)?.CloseUp();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A combo box of ValueListItems; Value is the DataValue of the selected item.</summary>
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private Appearance appearance = new Appearance();
        private ValueListItemsCollection items;
        public UltraComboEditor() { DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList; DrawMode = DrawMode.OwnerDrawFixed; }
        public Appearance Appearance { get => appearance; set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); } }
        public new ValueListItemsCollection Items => items ?? (items = new ValueListItemsCollection(base.Items));
        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown;
            set => base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }
        public new ValueListItem SelectedItem { get => base.SelectedItem as ValueListItem; set => base.SelectedItem = value; }
        public object Value
        {
            get => SelectedItem != null ? SelectedItem.DataValue : DropDownStyle == Infragistics.Win.DropDownStyle.DropDown ? Text : null;
            set { var i = Items.IndexOfDataValue(value); if (i >= 0 || DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList) SelectedIndex = i; else Text = value?.ToString() ?? ""; }
        }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ValueListSortStyle SortStyle { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public event EventHandler ValueChanged;
        public event EventHandler SelectionChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); if (SelectedIndex < 0) ValueChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Draws an item with its image (an Image, or an index into ImageList) and text.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < base.Items.Count)
            {
                var item = base.Items[e.Index];
                var x = e.Bounds.X + 2;
                var image = (item as ValueListItem)?.Appearance?.Image;
                var img = image as Image ?? (image is int n && ImageList != null && n >= 0 && n < ImageList.Images.Count ? ImageList.Images[n] : null);
                if (img != null) { e.Graphics.DrawImage(img, x, e.Bounds.Y, e.Bounds.Height * img.Width / Math.Max(1, img.Height), e.Bounds.Height); x += e.Bounds.Height * img.Width / Math.Max(1, img.Height) + 2; }
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, new Point(x, e.Bounds.Y), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A combo box of the installed font families; Value is the family name.</summary>
    public class UltraFontNameEditor : UltraComboEditor
    {
        public UltraFontNameEditor()
        {
            DrawMode = DrawMode.Normal;
            foreach (var f in FontFamily.Families) Items.Add(f.Name, f.Name);
        }
    }

    /// <summary>A combo box of the time zones; the items' DataValue is an Infragistics.Win.TimeZoneInfo.</summary>
    public class UltraTimeZoneEditor : UltraComboEditor
    {
        public UltraTimeZoneEditor()
        {
            DrawMode = DrawMode.Normal;
            foreach (var z in Infragistics.Win.TimeZoneInfo.SystemTimeZones) Items.Add(z, z.DisplayName);
        }
    }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        private Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
        public new Infragistics.Win.Appearance Appearance { get => appearance; set { appearance = value ?? new Infragistics.Win.Appearance(); appearance.ApplyTo(this); } }
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool WrapText { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A set of radio buttons, one per item; Value is the DataValue of the checked item.</summary>
    public class UltraOptionSet : Panel, ISupportInitialize
    {
        private Appearance appearance = new Appearance();
        private int checkedIndex = -1, spacingH, spacingV = 2, textIndentation;
        private Point itemOrigin;
        private bool initializing;
        private readonly List<RadioButton> radios = new List<RadioButton>();

        public UltraOptionSet()
        {
            Items = new ValueListItemsCollection();
            Items.Changed += (s, e) => Arrange();
            Size = new Size(96, 64);
        }

        public ValueListItemsCollection Items { get; }
        public Appearance Appearance { get => appearance; set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); } }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public Point ItemOrigin { get => itemOrigin; set { itemOrigin = value; Arrange(); } }
        public int ItemSpacingHorizontal { get => spacingH; set { spacingH = value; Arrange(); } }
        public int ItemSpacingVertical { get => spacingV; set { spacingV = value; Arrange(); } }
        public int TextIndentation { get => textIndentation; set { textIndentation = value; Arrange(); } }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool Horizontal { get; set; }
        public event EventHandler ValueChanged;

        public int CheckedIndex
        {
            get => checkedIndex;
            set
            {
                if (value < -1 || value >= Items.Count) value = -1;
                if (checkedIndex == value) return;
                checkedIndex = value;
                for (int i = 0; i < radios.Count; i++) radios[i].Checked = i == value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public ValueListItem CheckedItem { get => checkedIndex >= 0 ? Items[checkedIndex] : null; set => CheckedIndex = value == null ? -1 : Items.IndexOf(value); }
        public object Value { get => CheckedItem?.DataValue; set => CheckedIndex = Items.IndexOfDataValue(value); }

        /// <summary>Makes a radio button per item, laid out from ItemOrigin in a column (or a row when the
        /// horizontal spacing is set).</summary>
        private void Arrange()
        {
            if (initializing) return;
            SuspendLayout();
            foreach (var r in radios) { Controls.Remove(r); r.Dispose(); }
            radios.Clear();
            var p = itemOrigin;
            for (int i = 0; i < Items.Count; i++)
            {
                var index = i;
                var r = new RadioButton { Text = Items[i].DisplayText, AutoSize = true, Location = p, Checked = i == checkedIndex, Enabled = Enabled, Padding = new Padding(textIndentation, 0, 0, 0) };
                r.CheckedChanged += (s, e) => { if (r.Checked) CheckedIndex = index; };
                radios.Add(r);
                Controls.Add(r);
                r.Size = r.PreferredSize; // Mono keeps an auto-sized radio button 104 wide, over the next item of a row
                if (spacingH > 0) p.X += r.PreferredSize.Width + spacingH; else p.Y += r.PreferredSize.Height + spacingV;
            }
            ResumeLayout();
        }

        public void BeginInit() => initializing = true;
        public void EndInit() { initializing = false; Arrange(); }
    }

    /// <summary>A picture box (Windows Forms PictureBox).</summary>
    public class UltraPictureBox : PictureBox, ISupportInitialize
    {
        private Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); if (appearance.Image is Image i) Image = i; } }
        public Color ImageTransparentColor { get; set; }
        private ScaleImage scaleImage = ScaleImage.OnlyWhenNeeded;
        /// <summary>Whether the image is scaled to the box: always, never, or only when it is larger.</summary>
        public ScaleImage ScaleImage { get => scaleImage; set { scaleImage = value; ApplyScale(); } }
        private void ApplyScale()
        {
            var big = Image != null && (Image.Width > ClientSize.Width || Image.Height > ClientSize.Height);
            SizeMode = scaleImage == ScaleImage.Always || scaleImage == ScaleImage.OnlyWhenNeeded && big
                ? (maintainAspectRatio ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.StretchImage) : PictureBoxSizeMode.CenterImage;
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); ApplyScale(); }
        private bool maintainAspectRatio = true;
        /// <summary>Whether a scaled image keeps its proportions (else it is stretched to the box).</summary>
        public bool MaintainAspectRatio { get => maintainAspectRatio; set { maintainAspectRatio = value; ApplyScale(); } }
        private Image defaultImage;
        /// <summary>The image shown while Image is null: centred, made smaller to fit when it is larger than the box.</summary>
        public Image DefaultImage { get => defaultImage; set { defaultImage = value; Invalidate(); } }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (Image != null || defaultImage == null) return;
            var r = ClientRectangle;
            float s = Math.Min(1f, Math.Min((float)r.Width / defaultImage.Width, (float)r.Height / defaultImage.Height));
            float w = defaultImage.Width * s, h = defaultImage.Height * s;
            pe.Graphics.DrawImage(defaultImage, (r.Width - w) / 2, (r.Height - h) / 2, w, h);
        }
        public Color BorderShadowColor { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : ProgressBar, ISupportInitialize
    {
        public UIElementBorderStyle BorderStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
