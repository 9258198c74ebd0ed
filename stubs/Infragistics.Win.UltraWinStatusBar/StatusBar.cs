// Stand-in for Infragistics.Win.UltraWinStatusBar (Infragistics Windows Forms): the status bar built on the
// Windows Forms StatusStrip, a panel per ToolStripStatusLabel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Default, Adjustable, Automatic, Fixed, Spring }
    public enum PanelStyle { Default, Text, AutoStatusText, Button, StateButton, Control, Date, Time, Progress, KeyState, MDIList, Marquee, ControlContainer }

    public class UltraStatusPanel
    {
        internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel { TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private PanelSizingMode sizingMode;
        public UltraStatusPanel() { }
        public UltraStatusPanel(string key) { Key = key; }
        public string Key { get; set; }
        /// <summary>
        /// The style is only stored. Date, Time, Progress and the other styles show nothing but the
        /// panel text, unlike in the Infragistics status bar.
        /// </summary>
        public PanelStyle Style { get; set; }
        public string Text { get => Label.Text; set => Label.Text = value; }
        public string ToolTipText { get => Label.ToolTipText; set => Label.ToolTipText = value; }
        public int Width { get => Label.Width; set { Label.AutoSize = false; Label.Width = value; } }
        public bool Visible { get => Label.Visible; set => Label.Visible = value; }
        public bool Enabled { get => Label.Enabled; set => Label.Enabled = value; }
        /// <summary>
        /// The appearance is stored but never applied to the label.
        /// </summary>
        public Appearance Appearance { get; set; } = new Appearance();
        public PanelSizingMode SizingMode
        {
            get => sizingMode;
            set { sizingMode = value; Label.Spring = value == PanelSizingMode.Spring; Label.AutoSize = value == PanelSizingMode.Automatic; }
        }
    }

    public class StatusPanelsCollection : List<UltraStatusPanel>
    {
        private readonly UltraStatusBar bar;
        internal StatusPanelsCollection(UltraStatusBar bar) { this.bar = bar; }
        public UltraStatusPanel this[string key] => Find(p => p.Key == key);
        public new UltraStatusPanel Add(UltraStatusPanel panel) { base.Add(panel); bar.Items.Add(panel.Label); return panel; }
        public UltraStatusPanel Add(PanelStyle style) => Add(new UltraStatusPanel { Style = style });
        public UltraStatusPanel Add(string key, PanelStyle style) => Add(new UltraStatusPanel(key) { Style = style });
        public new void AddRange(IEnumerable<UltraStatusPanel> panels) { foreach (var p in panels) Add(p); }
        public new void Clear() { base.Clear(); bar.Items.Clear(); }
        public bool Exists(string key) => this[key] != null;
    }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        public UltraStatusBar() { Panels = new StatusPanelsCollection(this); }
        public StatusPanelsCollection Panels { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean UseOsThemes { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool WrapText { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
