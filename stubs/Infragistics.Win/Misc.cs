// Stand-in for smaller public types of Infragistics.Win (Infragistics Windows Forms): UI elements (the parts of a
// control under a point), time zones, the scroll bar look and the tool tip manager.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>A part of a control; elements nest, the control's main element holds them all.</summary>
    public class UIElement
    {
        public UIElement(UIElement parent, Rectangle rect) { Parent = parent; Rect = rect; }
        public UIElement Parent { get; }
        public Rectangle Rect { get; set; }
        public virtual UIElement ElementFromPoint(Point point)
        {
            if (!Rect.Contains(point)) return null;
            return this;
        }
        public UIElement GetAncestor(Type type)
        {
            for (var e = this; e != null; e = e.Parent) if (type.IsInstanceOfType(e)) return e;
            return null;
        }
    }

    /// <summary>Information about a property of a component (used by designers).</summary>
    public class PropertyInfo
    {
        public PropertyInfo(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>A time zone, offered by UltraTimeZoneEditor.</summary>
    public class TimeZoneInfo
    {
        private readonly System.TimeZoneInfo zone;
        public TimeZoneInfo(System.TimeZoneInfo zone) { this.zone = zone; }
        public TimeSpan UtcOffset => zone.BaseUtcOffset;
        public string DisplayName => zone.DisplayName;
        public static IEnumerable<TimeZoneInfo> SystemTimeZones { get { foreach (var z in System.TimeZoneInfo.GetSystemTimeZones()) yield return new TimeZoneInfo(z); } }
        public override string ToString() => DisplayName;
    }
}

namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollBarLook
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean Enabled { get; set; }
        public ToolTipImage ToolTipImage { get; set; }
        public string ToolTipText { get; set; }
        public string ToolTipTextFormatted { get; set; }
        public string ToolTipTitle { get; set; }
    }

    /// <summary>Tool tips of controls, shown with a Windows Forms ToolTip.</summary>
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
        private Control shownOn;
        public UltraToolTipManager() { }
        public UltraToolTipManager(IContainer container) { container?.Add(this); }
        public Appearance Appearance { get; set; } = new Appearance();
        public Control ContainingControl { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public int InitialDelay { get => toolTip.InitialDelay; set => toolTip.InitialDelay = value; }
        public int AutoPopDelay { get => toolTip.AutoPopDelay; set => toolTip.AutoPopDelay = value; }

        public UltraToolTipInfo GetUltraToolTip(Control control)
        {
            if (!infos.TryGetValue(control, out var info)) infos[control] = info = new UltraToolTipInfo();
            return info;
        }

        public void ShowToolTip(Control control)
        {
            var info = GetUltraToolTip(control);
            if (info.Enabled == DefaultableBoolean.False) return;
            toolTip.ToolTipTitle = info.ToolTipTitle ?? "";
            shownOn = control;
            // Formatted text is markup: its line breaks are shown, its other tags dropped.
            string text = info.ToolTipTextFormatted == null ? info.ToolTipText ?? "" :
                System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(info.ToolTipTextFormatted, @"<br\s*/?>", "\n"), "<[^>]+>", "");
            toolTip.Show(text, control, control.PointToClient(Cursor.Position) + new Size(16, 16));
        }
        public void HideToolTip() { if (shownOn != null) toolTip.Hide(shownOn); shownOn = null; }
        protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
    }
}
