// Stand-in for the enumerations of Infragistics.Win (Infragistics Windows Forms).
namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }
    public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular }
    public enum GradientAlignment { Default, Element, Client, Container, Form }
    public enum BackHatchStyle { Default, None, Horizontal, Vertical, Cross, DiagonalCross, BackwardDiagonal, ForwardDiagonal }
    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum DropDownStyle { Default, DropDown, DropDownList }
    public enum HeaderStyle { Default, Standard, XPThemed, WindowsXPCommand, WindowsVista }
    public enum ToolTipDisplayStyle { Default, Standard, BalloonTip, Office2007 }
    public enum ToolTipImage { Default, None, Custom, Error, Info, Warning }
    public enum UIElementBorderStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded1, Rounded4, TwoColor, Rounded1Etched, Rounded4Thick, WindowsVista }
    public enum UIElementButtonStyle { Default, Flat, Button, Button3D, PopupBorderless, PopupSoftBorderless, Borderless, FlatBorderless, Office2003ToolbarButton, Office2007RibbonButton, OfficeXPButton, WindowsXPButton, WindowsVistaButton, ButtonSoft, Office2010Button, WindowsXPCommandButton }
    public enum ScaleImage { Default, Never, Always, OnlyWhenNeeded }
    public enum ValueListSortStyle { None, Ascending, Descending }
}
