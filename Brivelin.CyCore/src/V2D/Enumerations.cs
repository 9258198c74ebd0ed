using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.V2D;



namespace Brivelin.CyCore.V2D
{
  /// <summary>
  /// Bit flags; values may be combined, so each member must stay a distinct power of two.
  /// </summary>
  [FlagsAttribute()]
  public enum GetDrawingRectFlags
  {
    None                = 0x0000,
    SnapableObjectsOnly = 0x0001,
    InvalidateCache     = 0x0002,
    NotIncludingGeoHooks = InvalidateCache
  }

  /// <summary>
  /// Bit flags stored as uint; each member must stay a distinct power of two.
  /// </summary>
  [FlagsAttribute()]
  public enum V2DObjectBehaviorFlags : uint
  {
    None                = 0x00000000,
    Visible             = 0x00000001, // Object is visible in Workspace.
    Selectable          = 0x00000002, // Object can be selected.
    Snapable            = 0x00000004, // Object will offer snap-points.
    Infinite            = 0x00000008, // Space is infinite in all directions. Last point will not be used.
    DrawSelectedOnly    = 0x00000010, // Object is under construction. Only draw selected objects.
    SupportObject       = 0x00000020,
    DrawHighlightedOnly = 0x00000040, // Object will only be drawn if highlighted.
    DrawAlwaysNormal    = 0x00000080, // Object will always be drawn normal.
    NodeHandlesMove     = 0x00000100, // Moving the object moves its scene node.
    MayRotate           = 0x00000200, // Object may be rotated.
    MayScale            = 0x00000400, // Object may be scaled.
    // Names of the plan sheet: a border that is only shown, not snapped to; a frame that is
    // shown and dragged with its node.
    IMAGINARY           = Visible,
    NON_SNAPPABLE       = None,
    Dragable            = Visible,
    Movable             = NodeHandlesMove,
    // The names the DXF import's text and point entities give the behaviour that every imported
    // entity has: visible, selectable and offering snap-points.
    OpacityDependent    = Visible,
    SelectionHighlight  = Selectable,
    Draggable           = Snapable,
    Renderable          = Visible,
    VirtualSpaceDependent = Visible,
    Interactive         = Selectable,
    Copyable            = Snapable,
    DrawZoomed          = Snapable,
    Default             = Visible | Selectable | Snapable,
    // Every object is serialized; the flag adds no behaviour.
    Serializable        = None,
    // Names of the opening constructions.
    Scalable            = Visible | MayScale,
    UseProportionalScaling = MayScale,
    STANDARD            = Default,
    SELECT_INDEPENDENT  = Visible | Selectable,
    NO_SNAP             = None,
    SelectableByBody    = Selectable,
    GenericPoly         = Default,
    // Name of the quantities' overlays: shown, and offering snap-points.
    Snappable           = Visible | Snapable,
    // Names of the roof elements (026 MelvaTix)
    AllFlags = Default, all = Default, Cut = Visible, DeleteSource = None, Groupable = Selectable, Hatch = Visible, Highlightable = Selectable, Hoverable = Visible | DrawHighlightedOnly, Ignore = None, LayeredOutline = Visible, Modifiable = Selectable, Mutable = Default, OnLayer = Visible, SmoothJunction = None, Solid = Visible,
    // Names of the beams and beam tools (FenviVan).
    DontTransformStyle = None, DontUseTransformAlgorithms = None, CanBreakLines = None, CanJoinLines = None, CanSnapLine = Snapable, DEFAULT = Default,
    // Names of the RoofConsEx bars (007): a bar's lines in plan, drawn and picked (its trim
    // tools select it there) as every ordinary object.
    beViewFrameDependent = Default, beUntangledHorPoint = None, beUntangledVerPoint = None
  }

  /// <summary>
  /// Drawing states, combinable as flags.
  /// </summary>
  [FlagsAttribute()]
  public enum V2DObjectDrawingFlags
  {
    None                = 0x0000,
    Pale                = 0x00000001,
    Highlighted         = 0x00000002
  }

  /// <summary>
  /// Modifications applied to 2D text.
  /// </summary>
  public enum V2DTextModificationType
  {
    Superscript,
    Subscript,
    ReScale,
    Scale = ReScale, Size = ReScale
  }

}
