/*
 * Draws explorer bar parts and reports their colors, sizes and margins from the active visual
 * style. Where the current theme has a shell style library beside it, that library's data is used
 * first. ThemedExplorer's public members ask the nested ThemeSectionParser whether any shell style
 * sections loaded. If so they read a text attribute such as gradient(...), rcbmp(...) or a color,
 * and draw or parse it; otherwise they use the base class theme part and state calls. The parser
 * loads the library as a data file on first use, splits its UIFILE resource into sections, items
 * and name/value attributes, and caches most lookups in lazily created, lock-guarded tables. Reset
 * clears those caches, frees the library and drops the sections, so the next query reloads them
 * for the theme then current.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Class used to draw Explorer elements in a theme-specific way
    /// </summary>
    public class ThemedExplorer : ThemeItemBase
    {
        #region Member Variables

        /// <summary>
        /// The single parser instance owns the loaded shell style library and all cached shell
        /// style values; ThemeHandleReset goes through Reset to clear it.
        /// </summary>
        private ThemeSectionParser sectionParser = new ThemeSectionParser();

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Hands the EXPLORERBAR class name to the base; the part and state numbers used throughout
        /// this class are read against that class.
        /// </summary>
        internal ThemedExplorer()
            : base("EXPLORERBAR")
        { }

        #endregion Constructor

        #region Methods

        #region Public

        /// <summary>
        /// Draws an explorer bar pin button
        /// </summary>
        /// <param name="pinned">indicates whether or not the button is pinned</param>
        /// <param name="buttonState">the state of the button</param>
        /// <param name="drawParams">the UI element draw params</param>
        /// <param name="rect">rectangle to draw the button in</param>
        /// <param name="clipRect">rectangle of the invalidated area</param>
        /// <param name="scale">flag indicating whether or not to call ScaleRectangle</param>
        /// <returns>A boolean indicating whether or not the button was drawn</returns>
        public bool DrawPinButton(bool pinned, UIElementButtonState buttonState, ref UIElementDrawParams drawParams,
            Rectangle rect, Rectangle clipRect, bool scale)
        {
            // The pin button always uses part 3 and only the state number varies: unpinned buttons
            // use 1 to 3 and pinned ones 4 to 6.
            int part = 3;
            int state;

            // Flags are tested in priority order: Inactive wins over MouseDownAndOver, which wins
            // over MouseOver. For example, a pinned button whose flags include both Inactive and
            // MouseOver gets state 4, the same as an idle pinned button.
            if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive)
            {
                if (pinned)
                    state = 4;
                else
                    state = 1;
            }
            else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
            {
                if (pinned)
                    state = 6;
                else
                    state = 3;
            }
            else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
            {
                if (pinned)
                    state = 5;
                else
                    state = 2;
            }
            else
            {
                // No recognized flag gives the same states as Inactive, 4 when pinned and 1 when
                // not.
                if (pinned)
                    state = 4;
                else
                    state = 1;
            }

            // With scale true the part goes through DrawSystemSizeItemPart so it fits rect;
            // otherwise DrawThemeBackground draws it clipped to clipRect. The pin button never
            // consults the shell style sections.
            if (scale)
                return DrawSystemSizeItemPart(ref drawParams, part, state, rect);
            else
                return DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
        }

        #region DrawButton

        /// <summary>
        /// Maps a button type to its EXPLORERBAR part number. Any value not matched by the five
        /// listed cases, HeaderClose included, yields the header close part.
        /// </summary>
        private static int GetExplorerButtonPart(ExplorerButtonType type)
        {
            switch (type)
            {
                case ExplorerButtonType.NormalGroupCollapse:
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPCOLLAPSE;
                case ExplorerButtonType.NormalGroupExpand:
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPEXPAND;
                case ExplorerButtonType.SpecialGroupCollapse:
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_SPECIALGROUPCOLLAPSE;
                case ExplorerButtonType.SpecialGroupExpand:
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_SPECIALGROUPEXPAND;
                case ExplorerButtonType.IEBarMenu:
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_IEBARMENU;
                default: // HeaderClose
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_HEADERCLOSE;
            }
        }

        /// <summary>
        /// Maps a button state to a state number. The header close state constants are used for
        /// every button type, and any state other than Hot or Pressed is treated as Normal.
        /// </summary>
        private static int GetExplorerButtonState(ExplorerButtonState state)
        {
            switch (state)
            {
                case ExplorerButtonState.Hot:
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_HEADERCLOSE_STATES.EBHC_HOT;
                case ExplorerButtonState.Pressed:
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_HEADERCLOSE_STATES.EBHC_PRESSED;
                default: // Normal
                    return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_HEADERCLOSE_STATES.EBHC_NORMAL;
            }
        }


        /// <summary>
        /// Draws a button in a UI element
        /// </summary>
        /// <param name="buttonType">UIElementButtonType of the button being drawn</param>
        /// <param name="buttonState">state in which the button is to be drawn</param>
        /// <param name="drawParams">The element draw parameters</param>
        /// <param name="rect">rectangle to draw the button in</param>
        /// <param name="clipRect">invalidated rectangle</param>
        /// <returns>True if the button was drawn</returns>
        public bool DrawButton(ExplorerButtonType buttonType, ExplorerButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
        {
            // Part and state are resolved before the switch because GetThemeItemSize is called for
            // every button, even when the shell style path returns early.
            int part = GetExplorerButtonPart(buttonType);
            int state = GetExplorerButtonState(buttonState);

            // This native part size is compared with rect below to choose between the scaled draw
            // and the direct draw.
            Size themeButtonSize = this.GetThemeItemSize(ref drawParams, part, state);

            switch (buttonType)
            {
                // Header close and IEBarMenu buttons skip both the ThemesSupported test and the
                // shell style lookup and go straight to the theme part drawing at the end.
                case ExplorerButtonType.HeaderClose:
                case ExplorerButtonType.IEBarMenu:
                    break;

                default:
                    // Group expand and collapse buttons draw nothing and return false when themes
                    // are off, leaving the caller to draw its own button.
                    if (!XPThemes.ThemesSupported)
                        return false;

                    // Use shell style if specified.
                    if (false == this.sectionParser.IsSectionsEmpty)
                    {
                        // The attribute string depends on type and state. For example, a hot
                        // normal-group collapse button reads the content of item element
                        // [id=atom(arrow)][selected][mousefocused] in section sectionss.
                        // DrawAttribute's result is returned as is, so an empty or unparseable
                        // attribute yields false and the theme part is not drawn instead.
                        return this.sectionParser.DrawAttribute(
                            ref drawParams, 
                            rect, 
                            clipRect, 
                            this.sectionParser.GetButtonAttribute(buttonType, buttonState));

                    }

                    break;
            }

            // We need to handle similar-sized themes.
            if (themeButtonSize != rect.Size)
            {
                // A theme part whose native size differs from rect, say 16x16 against a 20x20
                // rect, is drawn through DrawSystemSizeItemPart; an exact match is drawn directly
                // with DrawThemeBackground and clipRect.
                return this.DrawSystemSizeItemPart(ref drawParams, part, state, rect);
            }
            else
                return this.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
        }

        /// <summary>
        /// Gets the size of the specified button part.
        /// </summary>
        /// <param name="buttonType">The item part for which the size is being requested.</param>
        /// <param name="buttonState">The item part state for which the size is being requested.</param>
        /// <returns>The size of the specified item part.</returns>
        /// <param name="drawParams">The UI element draw params</param>
        public Size GetButtonSize(ExplorerButtonType buttonType, ExplorerButtonState buttonState, ref UIElementDrawParams drawParams)
        {
            // Use shell style if specified.
            Size size = Size.Empty;

            // Size.Empty from the parser means no size is known: the attribute is not a bitmap,
            // the item or attribute is missing, or the bitmap resource could not be loaded. All of
            // these fall through to the theme part size below.
            if (false == this.sectionParser.IsSectionsEmpty)
                size = this.sectionParser.GetAttributeMinSize(this.sectionParser.GetButtonAttribute(buttonType, buttonState));
            
            // if there is no shell style entry for the button or there is a shell style 
            // entry but it doesn't specify a size, fallback to theme item.
            if (Size.Empty == size)
            {
                int part = GetExplorerButtonPart(buttonType);
                int state = GetExplorerButtonState(buttonState);

                return this.GetThemeItemSize(ref drawParams, part, state);
            }
            else
                return size;
        }

        /// <summary>
        /// Gets the size of the specified button part.
        /// </summary>
        /// <param name="buttonType">The item part for which the size is being requested.</param>
        /// <param name="buttonState">The item part state for which the size is being requested.</param>
        /// <param name="g">The graphics object used for the measurement.</param>
        /// <returns>The size of the specified item part.</returns>
        public Size GetButtonSize(ExplorerButtonType buttonType, ExplorerButtonState buttonState, Graphics g)
        {
            // Use shell style if specified.
            Size size = Size.Empty;

            // Same lookup as the overload above; only the fallback measurement differs, using the
            // supplied Graphics instead of draw params.
            if (false == this.sectionParser.IsSectionsEmpty)
                size = this.sectionParser.GetAttributeMinSize(this.sectionParser.GetButtonAttribute(buttonType, buttonState));

            // if there is no shell style entry for the button or there is a shell style 
            // entry but it doesn't specify a size, fallback to theme item.
            if (Size.Empty == size)
            {
                int part = GetExplorerButtonPart(buttonType);
                int state = GetExplorerButtonState(buttonState);

                return this.GetThemeItemSize(g, part, state);
            }
            else
                return size;
        }
        #endregion DrawButton

        #region DrawBackground

        /// <summary>
        /// Specifies the type of background to return
        /// </summary>
        public enum BackgroundType
        {
            /// <summary>
            /// The header background
            /// </summary>
            Header,

            /// <summary>
            /// The background of normal groups
            /// </summary>
            NormalGroup,

            /// <summary>
            /// The background of special groups
            /// </summary>
            SpecialGroup,

			/// <summary>
			/// The background of the group header portion of a normal group
			/// </summary>
			NormalGroupHeader,

			/// <summary>
			/// The background of the group header portion of a special group
			/// </summary>
			SpecialGroupHeader
        }

        /// <summary>
        /// Draws the background of several parts of an Explorer Bar control
        /// </summary>
        /// <param name="type">Indicates the type of background to draw</param>
        /// <param name="drawParams">UI element draw params</param>
        /// <param name="rect">Rectangle to draw the background in</param>
        /// <param name="clipRect">Clipping rectangle</param>
        /// <returns>True if the OS should not do drawing</returns>
        public bool DrawBackground(BackgroundType type, ref UIElementDrawParams drawParams,
            Rectangle rect, Rectangle clipRect)
        {
            // State 0 is used for every background; only the part number varies with type.
            int state = 0;
            int part;

            switch (type)
            {
                case BackgroundType.NormalGroup:
                    part = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPBACKGROUND;
                    break;
                case BackgroundType.SpecialGroup:
                    part = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_SPECIALGROUPBACKGROUND;
                    break;
				case BackgroundType.NormalGroupHeader:
					part = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPHEAD;
					break;
				case BackgroundType.SpecialGroupHeader:
					part = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_SPECIALGROUPHEAD;
					break;
                default: // header backgound
                    // Header, and any value not listed above, uses part 1.
                    part = 1;
                    break;
            }

            // Only the header background skips the ThemesSupported test and the shell style,
            // always going to DrawThemeBackground.
            if (type != BackgroundType.Header)
            {
                if (!XPThemes.ThemesSupported)
                    return false;

                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    // Border thickness is only looked up for the two group header types. Group
                    // backgrounds pass null, so a bitmap attribute for them is scaled into rect
                    // rather than drawn through the stretch-margin path.
                    Margins borderThickness = null;

                    if (type == BackgroundType.NormalGroupHeader)
                        borderThickness = this.sectionParser.GetHeaderBorderThicknesses(HeaderType.NormalGroupHeader);
                    else if (type == BackgroundType.SpecialGroupHeader)
                        borderThickness = this.sectionParser.GetHeaderBorderThicknesses(HeaderType.SpecialGroupHeader);

                    // When sections are present this result is final; the theme part is not drawn
                    // as a fallback even if DrawAttribute returns false.
                    return this.sectionParser.DrawAttribute(ref drawParams, rect, clipRect, this.sectionParser.GetBackgroundAttribute(type), borderThickness); 
                }
            }

            return this.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
        }

        /// <summary>
        /// Draws the background of the Explorer Bar control
        /// </summary>
        /// <param name="drawParams">UI element draw params</param>
        /// <param name="rect">Rectangle to draw the background in</param>
        /// <param name="clipRect">Clipping rectangle</param>
        /// <returns>True if the OS should not do drawing</returns>
        public bool DrawExplorerBackground(ref UIElementDrawParams drawParams,
            Rectangle rect, Rectangle clipRect)
        {
            // Draws the whole control background only from shell style data, the background of the
            // taskpane section's sectionlist element. It returns false when themes are off or no
            // sections loaded, so the caller must paint the background itself in those cases.
            if (!XPThemes.ThemesSupported)
                return false;

            // Use shell style if specified.
            if (this.sectionParser.IsSectionsEmpty)
                return false;

            return this.sectionParser.DrawAttribute(ref drawParams, rect, clipRect, this.sectionParser.GetExplorerBackgroundAttribute()); 
        }

        #endregion DrawBackground

        #endregion Public

        #region Protected

        /// <summary>
        /// Perform theme initialization
        /// </summary>
        protected override void ThemeHandleReset()
        {
            // Dropping the parser state here means the next shell style query reloads the library
            // and UIFILE for the theme current at that moment.
            this.Reset();
        }

        #endregion Protected

        #endregion Methods

        #region Properties
        #region Color Properties

        /// <summary>
        /// Gets the color of text on a normal group header.
        /// </summary>
        public Color GroupHeaderColor
        {
            // With shell style this parses the foreground of the sectionss button item; otherwise
            // it asks the theme for the text color of the normal group head part in the normal
            // state.
            get
            {
                // If Themes are not enabled, don't call the theme property which returns default values.
                if (!XPThemes.ThemesSupported)
                    return Color.Empty;

                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD,
                                                                 ExplorerButtonState.Normal);
                }
                else
                {
                    return GetThemeColor((int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPHEAD,
                                         GetExplorerButtonState(ExplorerButtonState.Normal), ThemeColorProperty.TEXTCOLOR);
                }
            }
        }

        /// <summary>
        /// Gets the color of text on Explorer Bar items.
        /// </summary>
        /// <remarks>
        /// <p class="note">Note: If the value of this property is <b>Color.Empty</b>, this item is not theme
        /// specific and its appearance will be based on Appearance and/or Style properties
        /// </p>
        /// </remarks>
        public Color GroupItemColor
        {
            // Shell style reads the foreground of the button item in section sectiontaskss;
            // without sections there is no separate theme color, so the normal group header text
            // color is returned.
            get
            {
                // If Themes are not enabled, don't call the theme property which returns default values.
                if (!XPThemes.ThemesSupported)
                    return Color.Empty;

                // Use shell style if specified - the groupitem didn't seem
                // to have an associated value.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM,
                        ExplorerButtonState.Normal);
                }
                else
                    return this.GroupHeaderColor;
            }
        }

        /// <summary>
        /// Gets the active color of text on a normal group header.
        /// </summary>
        public Color ActiveGroupHeaderColor
        {
            // The hot state is used here: shell style reads the foreground of element
            // [id=atom(title)][mousefocused] in sectionss, and the theme fallback asks for the
            // hot-state text color of the normal group head.
            get
            {
                // If Themes are not enabled, don't call the theme property which returns default values.
                if (!XPThemes.ThemesSupported)
                    return Color.Empty;

                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD,
                                                                 ExplorerButtonState.Hot);
                }
                else
                {   // fallback to theme colors
                    return GetThemeColor((int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPHEAD,
                                         GetExplorerButtonState(ExplorerButtonState.Hot), ThemeColorProperty.TEXTCOLOR);
                }
            }
        }

        /// <summary>
        /// Gets the active color of text on Explorer Bar items.
        /// </summary>
        public Color ActiveGroupItemColor
        {
            // Shell style reads the hot title element of sectiontaskss; without sections this
            // returns ActiveGroupHeaderColor, which repeats the ThemesSupported test.
            get
            {
                // Use shell style if specified - the groupitem didn't seem
                // to have an associated value.

                if (!XPThemes.ThemesSupported)
                    return Color.Empty;

                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM,
                        ExplorerButtonState.Hot);
                }
                else
                {
                    // fallback to the group header color
                    return this.ActiveGroupHeaderColor;
                }
            }
        }

        /// <summary>
        /// Gets the color of text on a special group header.
        /// </summary>
        public Color SpecialGroupHeaderColor
        {
            // Shell style reads the foreground of button [id=atom(header)] in section
            // mainsectionss; the theme fallback uses the special group head part.
            get
            {
                // Use shell style if specified.
                if (!XPThemes.ThemesSupported)
                    return Color.Empty;

                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD,
                                                                 ExplorerButtonState.Normal);
                }
                else
                    return GetThemeColor((int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_SPECIALGROUPHEAD,
                        GetExplorerButtonState(ExplorerButtonState.Normal), ThemeColorProperty.TEXTCOLOR);
            }
        }

        /// <summary>
        /// Gets the active color of text on a special group header.
        /// </summary>
        public Color ActiveSpecialGroupHeaderColor
        {
            // Shell style reads the hot title element of mainsectionss; the theme fallback uses
            // the special group head part in the hot state.
            get
            {
                // Use shell style if specified.
                if (!XPThemes.ThemesSupported)
                    return Color.Empty;
                
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD,
                                                                 ExplorerButtonState.Hot);
                }
                else
                    return GetThemeColor((int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_SPECIALGROUPHEAD,
                        GetExplorerButtonState(ExplorerButtonState.Hot), ThemeColorProperty.TEXTCOLOR);
            }
        }

        /// <summary>
        /// Gets the color of background gradient.
        /// </summary>
        public Color BackgroundGradient
        {
            // Unlike the text colors, this does not test ThemesSupported. With shell style it
            // returns the first color derived from the taskpane background attribute: a gradient's
            // start color, a solid color, white for a bitmap, or Color.Empty otherwise. Without
            // shell style it returns the theme's first gradient color for part 0, state 0.
            get
            {
                Color color1;


                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    Color color2;
                    GradientStyle gradstyle;
                    this.sectionParser.GetBackgroundGradient(out color1, out color2, out gradstyle);
                }
                else
                    return GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR1);

                return color1;
            }
        }

        /// <summary>
        /// Gets the second color of background gradient.
        /// </summary>
        public Color BackgroundGradient2
        {
            // Solid and bitmap shell style backgrounds report the same color here as in
            // BackgroundGradient; only a gradient attribute gives a different second color.
            get
            {
                Color color1, color2;

                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    GradientStyle gradstyle;
                    this.sectionParser.GetBackgroundGradient(out color1, out color2, out gradstyle);
                }
                else
                    return GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR2);

                return color2;
            }
        }

        /// <summary>
        /// Gets the style of background gradient.
        /// </summary>
        public GradientStyle BackgroundGradientStyle
        {
            // Shell style gives Horizontal or Vertical for gradients and None for solid, bitmap or
            // unrecognized backgrounds; without shell style the style is always Vertical.
            get
            {
                GradientStyle gradStyle;

                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    Color color1, color2;
                    this.sectionParser.GetBackgroundGradient(out color1, out color2, out gradStyle);
                }
                else
                    gradStyle = GradientStyle.Vertical;

                return gradStyle;
            }
        }

        /// <summary>
        /// Gets the fill color of the normal group.
        /// </summary>
        public Color GroupFillColor
        {
            // Parses the background of the tasklist item in sectionss as a color. A gradient or
            // bitmap attribute does not parse as a color and yields Color.Empty. No
            // ThemesSupported test is made here.
            get
            {
                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetBackgroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND);
                }
                else
                    return GetThemeColor((int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPBACKGROUND,
                        0, ThemeColorProperty.FILLCOLOR);
            }
        }

        /// <summary>
        /// Gets the border color of the normal group.
        /// </summary>
        public Color GroupBorderColor
        {
            // Same item as GroupFillColor but its bordercolor attribute; the theme fallback asks
            // for the border color of the normal group background part.
            get
            {
                // Use shell style if specified.
                if (false == this.sectionParser.IsSectionsEmpty)
                {
                    return this.sectionParser.GetBorderColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND);
                }
                else
                    return GetThemeColor((int)XPThemes.NativeWindowMethods.EXPLORERBAR_PARTS.EBP_NORMALGROUPBACKGROUND,
                        0, ThemeColorProperty.BORDERCOLOR);
            }
        }

        /// <summary>
        /// Returns the border thicknesses of header
        /// </summary>
        /// <param name="headerType">The header type</param>
        /// <returns>The header border thicknesses</returns>
        public Margins GetHeaderBorderThicknesses(HeaderType headerType)
        {
            // Without shell style every header type gets 1 on each side; the fifth Margins
            // argument is false here, while margins built by the parser pass true.
            if (false == this.sectionParser.IsSectionsEmpty)
            {
                return this.sectionParser.GetHeaderBorderThicknesses(headerType);
            }
            else
            {
                return new Margins(1,1,1, 1, false);
            }
        }

        /// <summary>
        /// Returns the padding of the header.
        /// </summary>
        /// <param name="headerType">The header type</param>
        /// <returns>The header padding</returns>
        public Margins GetHeaderPadding(HeaderType headerType)
        {
            // Same default as the border thicknesses when no sections are loaded; with sections
            // the padding attribute of the header's button item is used.
            if (false == this.sectionParser.IsSectionsEmpty)
            {
                return this.sectionParser.GetHeaderPadding(headerType);
            }
            else
            {
                return new Margins(1,1,1, 1, false);
            }
        }

        #endregion Color Properties
        #endregion Properties

        #region ButtonType

        /// <summary>
        /// Button type to draw theme for
        /// </summary>
        public enum ExplorerButtonType
        {
            /// <summary>
            /// The close button in the header
            /// </summary>
            HeaderClose,

            /// <summary>
            /// The expand button of a normal group
            /// </summary>
            NormalGroupExpand,

            /// <summary>
            /// The collapse button of a normal group
            /// </summary>
            NormalGroupCollapse,

            /// <summary>
            /// The expand button of a special group
            /// </summary>
            SpecialGroupExpand,

            /// <summary>
            /// The collapse button of a special group
            /// </summary>
            SpecialGroupCollapse,

            /// <summary>
            /// UNUSED - no such button, DO NOT USE
            /// </summary>
            IEBarMenu
        }

        /// <summary>
        /// Specifies the state in which an explorer button is to be drawn
        /// </summary>
        public enum ExplorerButtonState
        {
            /// <summary>
            /// The normal state
            /// </summary>
            Normal,

            /// <summary>
            /// The hot tracked state
            /// </summary>
            Hot,

            /// <summary>
            /// The pressed state
            /// </summary>
            Pressed
        }
        #endregion ButtonType
		
		/// <summary>
		/// Only resets the parser. Its cached values and loaded library are dropped, and Sections
		/// reloads lazily on next use.
		/// </summary>
		private void Reset()
		{
			// this will cause the dlls to be reloaded as needed
			this.sectionParser.Reset();
		}


		#region ThemeSectionParser
        /// <summary>
        /// Loads and queries the shell style description. Data flows from the library's UIFILE
        /// resource through ParseUiFile into an array of sections, each holding items with
        /// name/value attributes. The Get methods map an explorer part to a section name, an item
        /// header and an attribute name, then convert the string found. Each result table is
        /// created lazily and filled under its own lock object with a check, lock, check again
        /// pattern.
        /// </summary>
        private class ThemeSectionParser
        {
            #region ShellStyleSection class

            /// <summary>
            /// A parsed style block; Name is the style tag's resid value and is empty when the tag
            /// has none.
            /// </summary>
            private class ShellStyleSection
            {
                private ShellStyleItem[] items;
                private string name;

                internal ShellStyleSection(string name, ShellStyleItem[] items)
                {
                    this.name = name;
                    this.items = items;
                }

                public string Name { get { return this.name; } }
                public ShellStyleItem[] Items { get { return this.items; } }
            }
            #endregion ShellStyleSection class

            #region ShellStyleItem class
            /// <summary>
            /// One rule from a style block. Header is the trimmed selector text before the opening
            /// brace, compared exactly by GetAttributeValue and IsItemInSection; ToString yields
            /// the same text.
            /// </summary>
            private class ShellStyleItem
            {
                private ShellStyleItemAttribute[] attributes;
                private string header;


                internal ShellStyleItem(string header, ShellStyleItemAttribute[] attributes)
                {
                    this.header = header;
                    this.attributes = attributes;
                }

                public string Header { get { return this.header; } }

                public ShellStyleItemAttribute[] Attributes
                {
                    get { return this.attributes; }
                }

                public override string ToString()
                {
                    return this.header;
                }
            }

            #endregion ShellStyleItem class

            #region ShellStyleItemAttribute class
            /// <summary>
            /// A single name: value pair from a rule body, both trimmed, with the terminating
            /// semicolon removed.
            /// </summary>
            internal class ShellStyleItemAttribute
            {
                private string name;
                private string value;

                internal ShellStyleItemAttribute(string name, string value)
                {
                    this.name = name;
                    this.value = value;
                }

                public string Name { get { return this.name; } }
                public string Value { get { return this.value; } }
            }
            #endregion ShellStyleItemAttribute class

            #region AttributeType enum
            /// <summary>
            /// The enum member names match the lower-case attribute names as written in the UIFILE,
            /// so attributeTypeTable can key them by ToString.
            /// </summary>
            internal enum AttributeType
            {
                fontstyle,
                layoutpos,
                background,
                animation,
                bordercolor,
                content,
                padding,
                margin,
                foreground,
                width,
                alpha,
                fontsize,
                fontface,
                cursor,
                contentalign,
                borderthickness,
                height,
                fontweight,
                unknown
            }
            #endregion AttributeType enum

            #region StaticSections
            /// <summary>
            /// Maps each AttributeType name to its value, filled once by the static constructor;
            /// for example, the key padding maps to AttributeType.padding.
            /// </summary>
            private static readonly Dictionary<string, AttributeType> attributeTypeTable;

			static ThemeSectionParser()
			{
				// Enum.GetValues returns every member, so the dictionary is created with exactly
				// the capacity it needs.
				Array values = Enum.GetValues(typeof(AttributeType));

				attributeTypeTable = new Dictionary<string, AttributeType>( values.Length );

				foreach( AttributeType type in values )
					attributeTypeTable[type.ToString( )] = type;
			}

			#endregion //StaticSections

			#region Member variables
			/// <summary>
			/// Module handle of the shell style library loaded as a data file; IntPtr.Zero means
			/// not loaded, which IsShellStyleModuleLoaded tests and UnloadShellStyleLibrary
			/// restores.
			/// </summary>
			private IntPtr hModuleShellStyle = IntPtr.Zero;
            /// <summary>
            /// Guards the one-time load performed by the Sections property.
            /// </summary>
            private object sectionLoadSynchLock = new object();


            /// <summary>
            /// Path of the library chosen by the most recent LoadShellStyleLibrary call.
            /// </summary>
            private string shellStylePath;
            /// <summary>
            /// Parsed sections. Null means not yet loaded, and an empty array means no shell style
            /// is available.
            /// </summary>
            private ShellStyleSection[] sections;

            private object backgroundAttributesSynchLock = new object();
            /// <summary>
            /// Background attribute strings per background type, cached even when empty.
            /// </summary>
            private Dictionary<BackgroundType, string> backgroundAttributes;

            private object backgroundColorsSynchLock = new object();
            /// <summary>
            /// Background colors parsed from tasklist items, keyed by explorer bar class part.
            /// </summary>
            private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> backgroundColors;

            private object borderColorsSynchLock = new object();
            private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> borderColors;

            private object borderThicknessesSynchLock = new object();
            private Dictionary<HeaderType, Margins> borderThicknesses;

            private object buttonAttributesSynchLock = new object();
            /// <summary>
            /// Content attribute strings for group arrow buttons, keyed by button type and state.
            /// </summary>
            private DualKeyHashtable<ExplorerButtonType, ExplorerButtonState, string> buttonAttributes;

			private object cachedGradientsSynchLock = new object();
			/// <summary>
			/// Parsed gradient attributes keyed by the full attribute text, so DrawAttribute parses
			/// each gradient string only once.
			/// </summary>
			private Dictionary<string, GradientInfo> cachedGradients;

			private object cachedColorsSynchLock = new object();
			private Dictionary<string, Color> cachedColors;

			private object cachedImagesSynchLock = new object();
			/// <summary>
			/// Images built from rcbmp resources, keyed by attribute text; Reset disposes them.
			/// </summary>
			private Dictionary<string, Image> cachedImages;

			/// <summary>
			/// Cache for GetBackgroundGradient. An empty first color means nothing is cached, and
			/// the style is reset to -1 alongside it.
			/// </summary>
			private Color cachedBackgroundGradient = Color.Empty;
			private Color cachedBackgroundGradient2 = Color.Empty;
			private GradientStyle cachedBackgroundGradientStyle = (GradientStyle)(-1);

            private object foregroundColorsSynchLock = new object();
            /// <summary>
            /// Foreground colors keyed by class part and button state.
            /// </summary>
            private DualKeyHashtable<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, ExplorerButtonState, Color> foregroundColors;

            private object headerPaddingsSynchLock = new object();
            private Dictionary<HeaderType, Margins> headerPaddings;
            #endregion // Member variables

            #region Constructor
            /// <summary>
            /// At construction Reset only sets the gradient cache fields. No table exists yet and
            /// no library is loaded, so the clearing and unloading steps do nothing.
            /// </summary>
            public ThemeSectionParser()
            {
                this.Reset();
            }
            #endregion Constructor
			
			#region Static Methods

			#region ColorFromString
			/// <summary>
			/// Parses an #html color, argb(...), rgb(...) or a known color name into a Color.
			/// Parsing failures inside the try, such as an empty digit group or a component above
			/// 255, are swallowed and yield Color.Empty. Callers therefore test IsEmpty rather than
			/// catching exceptions.
			/// </summary>
			private static Color ColorFromString(string value)
			{
				Color color = Color.Empty;
                value = value.Trim();

				try
				{
					if (value.StartsWith("#"))
					{
						// For example, #FF0000 gives opaque red through ColorTranslator.FromHtml.
						color = System.Drawing.ColorTranslator.FromHtml(value);
					}
					else if (value.StartsWith("argb"))
					{
						// Captures four digit runs and ignores anything after each one up to the
						// next comma; argb(0, 10, 20, 30) captures 0, 10, 20 and 30.
						Regex regex = new Regex
							(@"\s*argb\s*\(\s*(?<a>\d*)[^,]*\,\s*(?<r>\d*)[^,]*\,\s*(?<g>\d*)[^,]*\,\s*(?<b>\d*)[^\\]*\)",
							RegexOptions.ExplicitCapture | RegexOptions.Singleline);

						Match match = regex.Match(value);

						if (match.Success)
						{
							int a = int.Parse(match.Groups["a"].Value);

							// An alpha of 0 is treated as fully opaque, so argb(0, 10, 20, 30)
							// becomes Color.FromArgb(255, 10, 20, 30) rather than an invisible
							// color.
							if (a == 0)
								a = 255;

							color = Color.FromArgb(a, int.Parse(match.Groups["r"].Value), int.Parse(match.Groups["g"].Value), int.Parse(match.Groups["b"].Value));
						}
					}
					else if (value.StartsWith("rgb"))
					{
						Regex regex = new Regex
							(@"\s*rgb\s*\(\s*(?<r>\d*)[^,]*\,\s*(?<g>\d*)[^,]*\,\s*(?<b>\d*)[^\\]*\)",
							RegexOptions.ExplicitCapture | RegexOptions.Singleline);

						Match match = regex.Match(value);

						if (match.Success)
						{
							// rgb(1, 2, 3) yields an opaque color with those three components.
							color = Color.FromArgb(int.Parse(match.Groups["r"].Value), int.Parse(match.Groups["g"].Value), int.Parse(match.Groups["b"].Value));
						}
					}
					else // assume a system color (hopefully)... this doesn't work for colors such as
						 // lightsalmon
					{
						// Only names that Color.FromName reports as known colors are kept; an
						// empty string or an unknown word gives Color.Empty.
						color = Color.FromName(value.Trim());

						if (false == color.IsKnownColor)
							color = Color.Empty;
					}
				}
				catch (Exception)
				{
				}

				return color;
			}
			#endregion //ColorFromString

			#region RectFromString
			/// <summary>
			/// Parses rect(l, t, r, b), with optional signs, into a Rectangle built from its edges.
			/// For rect(1, 2, 3, 4) the result has X 1, Y 2, Width 2 and Height 2. Reading back
			/// Left, Top, Right and Bottom gives 1, 2, 3 and 4 again, which is how the header
			/// margins use it. Text that does not match, including the empty string, gives
			/// Rectangle.Empty, that is all-zero margins.
			/// </summary>
			private static Rectangle RectFromString(string value)
			{
				value = value.Trim();

				Regex regex = new Regex
					(@"\s*rect\s*\(\s*(?<l>[-+]?\d+)[^,]*\,\s*(?<t>[-+]?\d+)[^,]*\,\s*(?<r>[-+]?\d+)[^,]*\,\s*(?<b>[-+]?\d+)[^\\]*\)",
					RegexOptions.ExplicitCapture | RegexOptions.Singleline);

				Match match = regex.Match(value);

				if (match.Success)
				{
					// A digit run too long for an int makes int.Parse throw, and the catch turns
					// that into Rectangle.Empty.
					try
					{
						return Rectangle.FromLTRB(int.Parse(match.Groups["l"].Value), int.Parse(match.Groups["t"].Value), int.Parse(match.Groups["r"].Value), int.Parse(match.Groups["b"].Value));
					}
					catch
					{
						return Rectangle.Empty;
					}
				}

				return Rectangle.Empty;
			}
			#endregion //RectFromString

			#endregion Static Methods

			#region Methods
			/// <summary>
			/// Called from OnApplicationExit. It has the same effect as Reset, so the parser stays
			/// usable and would reload on the next query.
			/// </summary>
			public void Dispose()
            {
                this.Reset();
            }

            /// <summary>
            /// Passes no border thickness, so a bitmap attribute is scaled into rect rather than
            /// stretched with margins.
            /// </summary>
            public bool DrawAttribute(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, string attribute)
            {
                return this.DrawAttribute(ref drawParams, rect, invalidRect, attribute, null);
            }

            /// <summary>
            /// Draws one attribute string into rect and reports whether anything was drawn. The
            /// prefix picks the form: gradient(...), rcbmp(...), dtb, or otherwise a color string,
            /// and each parsed form is cached by its exact text. Fills are limited to the
            /// intersection of rect and invalidRect, while gradient brushes span the whole rect so
            /// the colors line up across partial repaints.
            /// </summary>
            public bool DrawAttribute(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, string attribute, Margins borderThickness)
            {
                // When rect and invalidRect do not overlap the intersection is empty, so the fills
                // below paint nothing while the method still returns true.
                Rectangle intersection = Rectangle.Intersect(rect, invalidRect);

                Graphics graphics = drawParams.Graphics;

                if (attribute.StartsWith("gradient"))
                {
					GradientInfo cachedInfo;
					// A gradient parsed earlier is drawn straight from its cached colors and mode
					// without running the regular expression.
					if (this.CachedGradients.ContainsKey(attribute))
					{
						cachedInfo = this.CachedGradients[attribute];

						using (LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, cachedInfo.Color1, cachedInfo.Color2, cachedInfo.Mode))
						{
							graphics.FillRectangle(gradientBrush, intersection);
						}

						return true;
					}

                    // The first two groups each take text up to a comma, allowing one
                    // parenthesized color inside, and keep that comma; the third group is the
                    // mode, up to the closing parenthesis. For gradient(rgb(1,2,3), rgb(4,5,6), 1)
                    // this gives first rgb(1,2,3) plus a comma, second the same for rgb(4,5,6)
                    // with a leading space, and third 1 with a leading space.
                    Regex regex = new Regex
                        (@"\s*gradient\s*\(\s*(?<first>([^,(]*(\,|(\([^)]*\)\s*\,))))(?<second>[^,(]*(\,|(\([^\)]*\)\s*\,)))(?<third>[^)]*)\)",
                        RegexOptions.ExplicitCapture | RegexOptions.Singleline);

					Match match = regex.Match(attribute);

					if (!match.Success)
						return false;

					// ColorFromString trims each group, and its rgb pattern tolerates the trailing
					// comma, so both colors parse.
					Color color1 = ColorFromString(match.Groups["first"].Value);
					Color color2 = ColorFromString(match.Groups["second"].Value);
					// int.Parse accepts surrounding white space, so the third group with its
					// leading space parses as 1.
					int mode = int.Parse(match.Groups["third"].Value);

                    LinearGradientMode gradientMode;

                    // Only modes 0 and 1 are drawable. Any other mode returns false before
                    // anything is cached, so such a string is parsed again on every call.
                    if (mode == 0)
                        gradientMode = LinearGradientMode.Horizontal;
                    else if (mode == 1)
                        gradientMode = LinearGradientMode.Vertical;
                    else
                        return false;

					// Dictionary.Add throws on an existing key; this line is reached only after
					// ContainsKey found no entry for this text.
					this.CachedGradients.Add(attribute, new GradientInfo(color1, color2, gradientMode));

					using (LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, color1, color2, gradientMode))
					{
						graphics.FillRectangle(gradientBrush, intersection);
					}

					return true;

                }
                else if (attribute.StartsWith("rcbmp"))
                {
					Image imageBackground;

					// A cached image is drawn with the same choice as at load time: stretched with
					// margins when borderThickness is given, otherwise scaled to rect.
					if (this.CachedImages.ContainsKey(attribute))
					{
						imageBackground = this.CachedImages[attribute];

						// draw the bitmap
                        if (borderThickness != null)
						{
							AppearanceData appearanceData = new AppearanceData();

							appearanceData.ImageBackground = imageBackground;
							appearanceData.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
							// The four border thicknesses become the stretch margins of an image
							// background drawn by DrawUtility in Stretched style.
							appearanceData.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins( borderThickness.Left, borderThickness.Top, borderThickness.Right, borderThickness.Bottom );

							DrawUtility.DrawImageBackground(graphics, 
								ref appearanceData, 
								drawParams.AlphaBlendMode, 
								drawParams.InvalidRect, 
								drawParams.Element, 
								null);
                        }
                        else
                        {
							// Draws the whole source bitmap scaled into rect, in pixel units.
							graphics.DrawImage(imageBackground, rect, 0, 0, imageBackground.Width, imageBackground.Height, GraphicsUnit.Pixel);
						}

						return true;
					}

                    // Seven comma-separated fields are matched, but only the first, a resource id,
                    // and the third, a transparent color, are read. For rcbmp(110, 6, #FF00FF, 0,
                    // 0, 1, 0) resId is 110 and the color text is #FF00FF.
                    Regex regex = new Regex
                        (@"\s*rcbmp\s*\(\s*(?<resId>([^,]*))\,\s*(?<second>([^,]*))\,\s*(?<color>([^,]*))\,\s*(?<fourth>([^,]*))\,\s*(?<fifth>([^,]*))\,\s*(?<sixth>([^,]*))\,\s*(?<seventh>([^)]*))\)",
                        RegexOptions.ExplicitCapture | RegexOptions.Singleline);

					Match match = regex.Match(attribute);

					if (!match.Success)
						return false;

					// The id becomes a #number resource name, the string form Win32 resource
					// functions accept for integer ids; 110 becomes #110.
					int resId = int.Parse(match.Groups["resId"].Value);

					string colorString = match.Groups["color"].Value.Trim();
					// The color is parsed now so that a bitmap without alpha can be given a
					// transparent color; colorString keeps the raw trimmed text for the digit test
					// below.
					Color tranparentColor = ColorFromString(match.Groups["color"].Value);

                    // LoadImage is used to load the embedded bitmap resource.
                    IntPtr ptrBitmapResource = XPThemes.NativeWindowMethods.LoadImage(this.hModuleShellStyle, "#" + resId.ToString(), XPThemes.NativeWindowMethods.ResourceImageType.IMAGE_BITMAP, 0, 0, XPThemes.NativeWindowMethods.LoadImageOptions.CREATEDIBSECTION);

                    // No resource with that id: nothing is drawn or cached, and false is returned.
                    if (ptrBitmapResource == IntPtr.Zero)
                        return false;

                    XPThemes.NativeWindowMethods.BITMAP bmp = new XPThemes.NativeWindowMethods.BITMAP();

                    // GetBitmap fills bmp with the bitmap's description. A nonzero result with 32
                    // bits per pixel and a positive size selects the alpha-preserving path;
                    // anything else uses FromHbitmap below.
                    int result = XPThemes.NativeWindowMethods.GetBitmap(ptrBitmapResource,
                        System.Runtime.InteropServices.Marshal.SizeOf
                        (typeof(XPThemes.NativeWindowMethods.BITMAP)), ref bmp);

                    if (result != 0 && bmp.bmBitsPixel == 32 && bmp.bmWidth > 0 && bmp.bmHeight > 0)
                    {
                        Bitmap bitmap;
                        // The temporary Bitmap only wraps the DIB's pixel memory at bmBits with
                        // its row stride. Copying it into a new Bitmap gives an independent image,
                        // so the GDI handle can be deleted right after.
                        using (Bitmap dibBitmap = new Bitmap(bmp.bmWidth, bmp.bmHeight, bmp.bmWidthBytes,
                            System.Drawing.Imaging.PixelFormat.Format32bppArgb, bmp.bmBits))
                        {
                            bitmap = new Bitmap(dibBitmap);
                        }

                        NativeWindowMethods.DeleteObject(ptrBitmapResource);

                        // DIB rows are stored bottom-up, so the image is flipped vertically to be
                        // upright. The pixels were copied out of the DIB's memory above, so the
                        // handle has already been deleted on this path.
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);

                        // The upright copy is cached under the attribute text, so later draws and
                        // GetAttributeMinSize reuse it without touching the module.
                        this.CachedImages.Add(attribute, bitmap);

                        // draw the bitmap
                        if (borderThickness != null)
                        {
                            AppearanceData appearanceData = new AppearanceData();

                            appearanceData.ImageBackground = bitmap;
                            appearanceData.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
                            appearanceData.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(borderThickness.Left, borderThickness.Top, borderThickness.Right, borderThickness.Bottom);

                            DrawUtility.DrawImageBackground(graphics,
                                ref appearanceData,
                                drawParams.AlphaBlendMode,
                                drawParams.InvalidRect,
                                drawParams.Element,
                                null);
                        }
                        else
                        {
                            graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                        }
                    }
                    else
                    {
                        // this wasn't a 32-bit image with alpha so do as before
                        Bitmap bitmap = Image.FromHbitmap(ptrBitmapResource);
                        // The bitmap is added to the cache before MakeTransparent runs, but it is
                        // the same object, so the cached image carries the transparency as well.
                        this.CachedImages.Add(attribute, bitmap);

                        // If the color could not be converted but starts with a digit,
                        // make black the transparent color.
                        if (tranparentColor.IsEmpty && colorString.Length > 0 && char.IsNumber(colorString, 0))
                                tranparentColor = Color.Black;

                        // For example, a color field of 0 does not parse as a color but starts
                        // with a digit, so black becomes transparent. A field that parses, such as
                        // #FF00FF, uses that color, and an empty or non-digit unparsed field
                        // leaves the bitmap opaque.
                        if (!tranparentColor.IsEmpty)
                            bitmap.MakeTransparent(tranparentColor);

                        // draw the bitmap
                        if (borderThickness != null)
                        {
                            AppearanceData appearanceData = new AppearanceData();

                            appearanceData.ImageBackground = bitmap;
                            appearanceData.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
                            appearanceData.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(borderThickness.Left, borderThickness.Top, borderThickness.Right, borderThickness.Bottom);

                            DrawUtility.DrawImageBackground(graphics,
                                ref appearanceData,
                                drawParams.AlphaBlendMode,
                                drawParams.InvalidRect,
                                drawParams.Element,
                                null);
                        }
                        else
                        {
                            graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                        }

                        // The GDI handle is released only after drawing; the cached Bitmap made
                        // from it is a separate object.
                        NativeWindowMethods.DeleteObject(ptrBitmapResource);
                    }

                    // Both bitmap paths report true once the resource loaded, whichever path drew
                    // it.
                    return true;
                }
                else if (attribute.StartsWith("dtb"))
                {
                    // do nothing - this was part of an old UIFILE pre-beta
                    return false;
                }

                // Any other attribute is treated as a color string. Parsed colors are cached by
                // text; a string that does not parse, such as the empty string returned for a
                // missing item, is not cached, and false is returned.
                Color color;


				if ( this.CachedColors.ContainsKey( attribute ) )
				{
					color = this.CachedColors[attribute];
				}
				else
				{
					color = ColorFromString(attribute);

					if (!color.IsEmpty)
					{
						this.CachedColors.Add(attribute, color);
					}
					else
						return false;
				}

                // color
                using (Brush brush = new SolidBrush(color))
                {
                    // The solid fill covers only the invalidated part of rect.
                    graphics.FillRectangle(brush, intersection);
                }

                return true;
            }

            /// <summary>
            /// Reports the natural pixel size of an rcbmp attribute's bitmap. It uses the image
            /// cache when DrawAttribute already loaded the bitmap, and otherwise loads the resource
            /// only to measure it, without caching. Any other attribute, a failed match or a
            /// missing resource gives Size.Empty, which GetButtonSize treats as no size.
            /// </summary>
            public Size GetAttributeMinSize(string attribute)
            {
                if (attribute.StartsWith("rcbmp"))
                {
					Image imageBackground;

					if (this.CachedImages.ContainsKey(attribute))
					{
						imageBackground = this.CachedImages[attribute];

						// return the size
						return new Size(imageBackground.Width, imageBackground.Height);
					}

					Regex regex = new Regex
                        (@"\s*rcbmp\s*\(\s*(?<resId>([^,]*))\,\s*(?<second>([^,]*))\,\s*(?<color>([^,]*))\,\s*(?<fourth>([^,]*))\,\s*(?<fifth>([^,]*))\,\s*(?<sixth>([^,]*))\,\s*(?<seventh>([^)]*))\)",
                        RegexOptions.ExplicitCapture | RegexOptions.Singleline);

					Match match = regex.Match(attribute);

					if (match.Success)
					{
						int resId = int.Parse(match.Groups["resId"].Value);

                        // LoadImage is used to load the embedded bitmap resource.
                        IntPtr ptrBitmapResource = XPThemes.NativeWindowMethods.LoadImage(this.hModuleShellStyle, "#" + resId.ToString(), XPThemes.NativeWindowMethods.ResourceImageType.IMAGE_BITMAP, 0, 0, XPThemes.NativeWindowMethods.LoadImageOptions.CREATEDIBSECTION);

                        if (ptrBitmapResource != IntPtr.Zero)
                        {
                            try
                            {
                                // Both the measuring Bitmap and the GDI handle are released before
                                // returning; the finally block runs after the using block has
                                // disposed the Bitmap.
                                using (Bitmap bitmap = Image.FromHbitmap(ptrBitmapResource))
                                {
                                    return new Size(bitmap.Width, bitmap.Height);
                                }
                            }
                            finally
                            {
                                NativeWindowMethods.DeleteObject(ptrBitmapResource);
                            }
                        }
                    }
                }

                return Size.Empty;
            }

            /// <summary>
            /// Searches only the first section named sectionId, and inside it only the first item
            /// whose header equals itemId exactly; it returns that item's first attribute named
            /// attributeId. A missing section, item or attribute returns string.Empty, never null,
            /// so callers can use StartsWith and Trim on the result. Reading Sections here can
            /// trigger the lazy library load.
            /// </summary>
            private string GetAttributeValue(string sectionId, string itemId, string attributeId)
            {
                foreach (ShellStyleSection section in this.Sections)
                {
                    if (section.Name != sectionId)
                        continue;

                    foreach (ShellStyleItem item in section.Items)
                    {
                        if (item.Header != itemId)
                            continue;

                        foreach (ShellStyleItemAttribute attribute in item.Attributes)
                        {
                            if (attribute.Name != attributeId)
                                continue;

                            return attribute.Value;
                        }

                        // The item matched but lacks the attribute, so the search stops; a later
                        // item with the same header is not examined.
                        break;
                    }

                    break;
                }

                return string.Empty;
            }

            /// <summary>
            /// Double-checked cache: the first test skips the lock for types already cached, and
            /// the second, inside the lock, stops two threads from both looking up a type and then
            /// calling Add, which would throw on the duplicate key.
            /// </summary>
            public string GetBackgroundAttribute(BackgroundType type)
            {
                if (this.BackgroundAttributes.ContainsKey(type))
                    return BackgroundAttributes[type];

				lock(this.backgroundAttributesSynchLock)
				{
					if (this.BackgroundAttributes.ContainsKey(type))
						return BackgroundAttributes[type];

					string sectionId, itemId;

					switch (type)
					{
						case BackgroundType.NormalGroup:
							sectionId = "sectionss";
							itemId = "tasklist [id=atom(tasklist)]";
							break;
						case BackgroundType.SpecialGroup:
							sectionId = "mainsectionss";

							// The special group prefers the watermark tasklist item of
							// mainsectionss and uses the plain tasklist item when the watermark
							// one is absent.
							itemId = "tasklist [id=atom(watermark)]";

							if (false == IsItemInSection(sectionId, itemId))
								itemId = "tasklist [id=atom(tasklist)]";
							break;
						case BackgroundType.NormalGroupHeader:
							sectionId = "sectionss";
							itemId = "button";
							break;
						case BackgroundType.SpecialGroupHeader:
							sectionId = "mainsectionss";
							itemId = "button [id=atom(header)]";
							break;
						default:
							// Header, and any other type, gets a fixed black color string that is
							// not cached.
							return @"rgb(0,0,0)";
					}

					string value = GetAttributeValue(sectionId, itemId, "background");

					// The value is cached even when empty, so a missing attribute is looked up
					// only once until Reset.
					this.BackgroundAttributes.Add(type, value);

					return value;
				}
			}

            /// <summary>
            /// Same cache pattern as GetBackgroundAttribute, but it parses the tasklist item's
            /// background as a color. Parts other than the two group backgrounds give Color.Empty
            /// without caching. The special group uses the plain tasklist item here, not the
            /// watermark item that GetBackgroundAttribute may pick.
            /// </summary>
            public Color GetBackgroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part)
            {
				if (this.BackgroundColors.ContainsKey(part))
					return BackgroundColors[part];

				lock(this.backgroundColorsSynchLock)
				{
					if (this.BackgroundColors.ContainsKey(part))
						return BackgroundColors[part];

					string sectionId, itemId;

					switch (part)
					{
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND:
							sectionId = "sectionss";
							itemId = "tasklist [id=atom(tasklist)]";
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPBACKGROUND:
							sectionId = "mainsectionss";
							itemId = "tasklist [id=atom(tasklist)]";
							break;
						default:
							return Color.Empty;
					}

					Color value = ColorFromString(GetAttributeValue(sectionId, itemId, "background"));

					this.BackgroundColors.Add(part, value);

					return value;
				}
			}

            /// <summary>
            /// Derives the control background colors and style from the background of the
            /// sectionlist element in taskpane, and caches them in three fields. The cache counts
            /// as filled while the first color is not empty, so results with an empty first color,
            /// including the no-match and unrecognized cases, are recomputed on each call.
            /// </summary>
            public void GetBackgroundGradient(out Color color1, out Color color2, out GradientStyle gradientStyle)
            {
                if (!this.cachedBackgroundGradient.IsEmpty)
                {
                    color1 = this.cachedBackgroundGradient;
                    color2 = this.cachedBackgroundGradient2;
                    gradientStyle = this.cachedBackgroundGradientStyle;
                    return;
                }

				// This attribute is not cached, so each call that misses the field cache searches
				// the sections again.
				string attribute = GetExplorerBackgroundAttribute();

				if (attribute.StartsWith("gradient"))
				{
					Regex regex = new Regex
						(@"\s*gradient\s*\(\s*(?<first>([^,(]*(\,|(\([^)]*\)\s*\,))))(?<second>[^,(]*(\,|(\([^\)]*\)\s*\,)))(?<third>[^)]*)\)",
						RegexOptions.ExplicitCapture | RegexOptions.Singleline);

					Match match = regex.Match(attribute);

					if (!match.Success)
					{
						color1 = Color.Empty;
						color2 = Color.Empty;
						gradientStyle = GradientStyle.None;
						return;
					}

					// For gradient(rgb(1,2,3), rgb(4,5,6), 0) this caches the two colors and,
					// below, the Horizontal style.
					this.cachedBackgroundGradient = color1 = ColorFromString(match.Groups["first"].Value);
					this.cachedBackgroundGradient2 = color2 = ColorFromString(match.Groups["second"].Value);
					int mode = int.Parse(match.Groups["third"].Value);

					// DrawAttribute rejects modes other than 0 and 1, but here every mode other
					// than 0 maps to Vertical.
					if (mode == 0)
						gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.Horizontal;
					else if (mode == 1)
						gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.Vertical;
					else
						gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.Vertical;

				}
				else if (attribute.StartsWith("rgb") || attribute.StartsWith("argb"))
				{
					// A solid rgb or argb background reports the same color twice with style None.
					this.cachedBackgroundGradient = color1 = ColorFromString(attribute);
					this.cachedBackgroundGradient2 = color2 = color1;

					// a solid color has no gradient
					gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.None;
				}
				else if (attribute.StartsWith("rcbmp"))
				{
					// fall back to white for bitmap backgrounds
					this.cachedBackgroundGradient = color1 = Color.White;
					this.cachedBackgroundGradient2 = color2 = color1;

					gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.None;
				}
				else
				{
					// no other cases
					color1 = Color.Empty;
					// Other forms, such as a named color, a # color or the empty string, leave all
					// three outputs empty and nothing is cached.
					color2 = Color.Empty;
					gradientStyle = GradientStyle.None;
				}
            }

            /// <summary>
            /// Same cache and item choice as GetBackgroundColor, but it parses the bordercolor
            /// attribute; unlisted parts give Color.Empty without caching.
            /// </summary>
            public Color GetBorderColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part)
            {
				if (this.BorderColors.ContainsKey(part))
					return BorderColors[part];

				lock(this.borderColorsSynchLock)
				{
					if (this.BorderColors.ContainsKey(part))
						return BorderColors[part];

					string sectionId, itemId;

					switch (part)
					{
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND:
							sectionId = "sectionss";
							itemId = "tasklist [id=atom(tasklist)]";
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPBACKGROUND:
							sectionId = "mainsectionss";
							itemId = "tasklist [id=atom(tasklist)]";
							break;
						default:
							return Color.Empty;
					}

					Color value = ColorFromString(GetAttributeValue(sectionId, itemId, "bordercolor"));

					this.BorderColors.Add(part, value);

					return value;
				}
            }

            /// <summary>
            /// Resolves the content attribute of a group arrow element, keyed by button type and
            /// state. Collapse buttons add [selected] to the item header and the Hot state appends
            /// [mousefocused]. Normal and Pressed leave the header unchanged, so they read the same
            /// attribute but are cached separately. HeaderClose and IEBarMenu return a fixed black
            /// color string and are not cached.
            /// </summary>
            public string GetButtonAttribute(ExplorerButtonType buttonType, ExplorerButtonState buttonState)
            {
				string value;

                if (this.ButtonAttributes.TryGetValue(buttonType, buttonState, out value))
                    return value;

				lock(this.buttonAttributesSynchLock)
				{
					if (this.ButtonAttributes.TryGetValue(buttonType, buttonState, out value))
						return value;

					string sectionId, itemId;

					switch (buttonType)
					{
						case ExplorerButtonType.NormalGroupExpand:
							sectionId = "sectionss";
							itemId = "element [id=atom(arrow)]";
							break;
						case ExplorerButtonType.NormalGroupCollapse:
							sectionId = "sectionss";
							itemId = "element [id=atom(arrow)][selected]";
							break;
						case ExplorerButtonType.SpecialGroupExpand:
							sectionId = "mainsectionss";
							itemId = "element [id=atom(arrow)]";
							break;
						case ExplorerButtonType.SpecialGroupCollapse:
							sectionId = "mainsectionss";
							itemId = "element [id=atom(arrow)][selected]";
							break;
						default:
							return @"rgb(0,0,0)";
					}

					switch (buttonState)
					{
						case ExplorerButtonState.Hot:
							itemId += "[mousefocused]";
							break;
					}

					string val = GetAttributeValue(sectionId, itemId, "content");

					// DualKeyHashtable.Add throws on a repeated key pair; the TryGetValue inside
					// the lock ensures this pair is new.
					this.ButtonAttributes.Add(buttonType, buttonState, val);

					value = val;
				}

				return value;
			}

            /// <summary>
            /// Not cached; every call walks the sections through GetAttributeValue.
            /// </summary>
            public string GetExplorerBackgroundAttribute()
            {
                return GetAttributeValue("taskpane", "element [id=atom(sectionlist)]", "background");
            }

            /// <summary>
            /// Maps a part and button state to a section and an item, parses that item's foreground
            /// as a color and caches it per pair. For each part, Normal and Pressed read the same
            /// non-hot item: button, or button [id=atom(header)] for the special group header. Hot
            /// reads element [id=atom(title)][mousefocused] in the same section. Unlisted parts
            /// give Color.Empty without caching.
            /// </summary>
            public Color GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part, ExplorerButtonState buttonState)
            {
				Color color;

				if (this.ForegroundColors.TryGetValue(part, buttonState, out color))
					return color;

				lock(this.foregroundColorsSynchLock)
				{
					if (this.ForegroundColors.TryGetValue(part, buttonState, out color))
						return color;

					string sectionId, itemId;

					switch (part)
					{
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD:
							sectionId = "sectionss";

							switch (buttonState)
							{
								case ExplorerButtonState.Normal:
									itemId = "button";
									break;
								case ExplorerButtonState.Hot:
									itemId = "element [id=atom(title)][mousefocused]";
									break;
								case ExplorerButtonState.Pressed:
									itemId = "button";
									break;
								default:
									// The goto case sends any state value outside the enum to the
									// Normal item; the same holds in the three switches below.
									goto case ExplorerButtonState.Normal;
							}
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD:
							sectionId = "mainsectionss";

							switch (buttonState)
							{
								case ExplorerButtonState.Normal:
									itemId = "button [id=atom(header)]";
									break;
								case ExplorerButtonState.Hot:
									itemId = "element [id=atom(title)][mousefocused]";
									break;
								case ExplorerButtonState.Pressed:
									itemId = "button [id=atom(header)]";
									break;
								default:
									goto case ExplorerButtonState.Normal;
							}
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM:
							sectionId = "sectiontaskss";

							switch (buttonState)
							{
								case ExplorerButtonState.Normal:
									itemId = "button";
									break;
								case ExplorerButtonState.Hot:
									itemId = "element [id=atom(title)][mousefocused]";
									break;
								case ExplorerButtonState.Pressed:
									itemId = "button";
									break;
								default:
									goto case ExplorerButtonState.Normal;
							}
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPITEM:
							sectionId = "mainsectiontaskss";

							switch (buttonState)
							{
								case ExplorerButtonState.Normal:
									itemId = "button";
									break;
								case ExplorerButtonState.Hot:
									itemId = "element [id=atom(title)][mousefocused]";
									break;
								case ExplorerButtonState.Pressed:
									itemId = "button";
									break;
								default:
									goto case ExplorerButtonState.Normal;
							}
							break;
						default:
							return Color.Empty;
					}

					Color value = ColorFromString(GetAttributeValue(sectionId, itemId, "foreground"));

					this.ForegroundColors.Add(part, buttonState, value);

					return value;
				}
			}

			/// <summary>
			/// Returns the border thicknesses of header
			/// </summary>
			/// <param name="headerType">The header type</param>
			/// <returns>The header border thicknesses</returns>
			public Margins GetHeaderBorderThicknesses(HeaderType headerType)
			{
				// Reads the borderthickness rect(...) of the header's button item and turns its
				// four numbers into left, top, right and bottom margins. A missing or malformed
				// value gives all zeros; header types not listed give zero margins without
				// caching.
				if (this.BorderThicknesses.ContainsKey(headerType))
					return BorderThicknesses[headerType];

				lock(this.borderThicknessesSynchLock)
				{
					if (this.BorderThicknesses.ContainsKey(headerType))
						return BorderThicknesses[headerType];

					string sectionId, itemId;

					switch (headerType)
					{
						case HeaderType.NormalGroupHeader:
							sectionId = "sectionss";
							itemId = "button";
							break;
						case HeaderType.SpecialGroupHeader:
							sectionId = "mainsectionss";
							itemId = "button [id=atom(header)]";
							break;
						default:
							return new Margins(0,0,0,0,true);
					}

					// note ignore the padding
					Rectangle value = RectFromString(GetAttributeValue(sectionId, itemId, "borderthickness"));

					// For rect(2, 3, 4, 5) this yields Margins(2, 3, 4, 5, true), because FromLTRB
					// stores edges and Left, Top, Right and Bottom read them back unchanged.
					Margins margins = new Margins(value.Left, value.Top, value.Right, value.Bottom, true);
					this.BorderThicknesses.Add(headerType, margins);

					return margins;
				}
			}

			/// <summary>
			/// Returns the padding of the header.
			/// </summary>
			/// <param name="headerType">The header type</param>
			/// <returns>The header padding</returns>
			public Margins GetHeaderPadding(HeaderType headerType)
			{
				// Same lookup as GetHeaderBorderThicknesses, but it reads the padding attribute of
				// the same items into its own cache.
				if (this.HeaderPaddings.ContainsKey(headerType))
					return HeaderPaddings[headerType];

				lock(this.headerPaddingsSynchLock)
				{
					if (this.HeaderPaddings.ContainsKey(headerType))
						return HeaderPaddings[headerType];

					string sectionId, itemId;

					switch (headerType)
					{
						case HeaderType.NormalGroupHeader:
							sectionId = "sectionss";
							itemId = "button";
							break;
						case HeaderType.SpecialGroupHeader:
							sectionId = "mainsectionss";
							itemId = "button [id=atom(header)]";
							break;
						default:
							return new Margins(0, 0, 0, 0, true);
					}

					Rectangle value = RectFromString(GetAttributeValue(sectionId, itemId, "padding"));

					Margins margins = new Margins(value.Left, value.Top, value.Right, value.Bottom, true);
					this.HeaderPaddings.Add(headerType, margins);

					return margins;
				}
			}

            /// <summary>
            /// Like GetAttributeValue, it checks only the first section with the given name; it
            /// returns true as soon as an item header there equals itemId exactly.
            /// </summary>
            private bool IsItemInSection(string sectionId, string itemId)
            {
                foreach (ShellStyleSection section in this.Sections)
                {
                    if (section.Name != sectionId)
                        continue;

                    foreach (ShellStyleItem item in section.Items)
                    {
                        if (item.Header != itemId)
                            continue;

                        return true;
                    }

                    break;
                }

                return false;
            }

            /// <summary>
            /// Returns null when the UIFILE resource is absent or empty; the Sections property then
            /// substitutes an empty array.
            /// </summary>
            private ShellStyleSection[] LoadSections()
            {
                string uiFile = LoadUiFile();
                ShellStyleSection[] sections = null;

                if (uiFile != null && uiFile.Length > 0)
                    sections = ParseUiFile(uiFile);

                return sections;
            }
            /// <summary>
            /// Loads the library only when no handle is held; if the current theme has no shell
            /// style file the handle stays zero. LOAD_LIBRARY_AS_DATAFILE maps only the module's
            /// resources without running its code. The ApplicationExit handler attached here is
            /// removed by UnloadShellStyleLibrary when the handle is non-zero.
            /// </summary>
            private void LoadShellStyleLibrary()
            {
                if (this.IsShellStyleModuleLoaded)
                    return;

                this.shellStylePath = CurrentShellStylePath;

                if (this.shellStylePath == null)
                    return;

                // Load SHELLSTYLE.DLL
                this.hModuleShellStyle = XPThemes.NativeWindowMethods.LoadLibraryEx(this.shellStylePath,
                                                                                    IntPtr.Zero,
                                                                                    XPThemes.NativeWindowMethods.LOAD_LIBRARY_AS_DATAFILE);

                // register for clean up logic
                Application.ApplicationExit += OnApplicationExit;
            }

            /// <summary>
            /// Finds the resource with integer id 1 and type UIFILE in the module, then copies its
            /// nSize bytes into a string as ANSI text, using the handle from LoadResource directly
            /// as the data pointer. A failure at any step returns null.
            /// </summary>
            private string LoadUiFile()
            {
                IntPtr hResource = XPThemes.NativeWindowMethods.FindResource(this.hModuleShellStyle, (IntPtr)1, "UIFILE");

                if (hResource != IntPtr.Zero)
                {
                    int nSize = XPThemes.NativeWindowMethods.SizeofResource(this.hModuleShellStyle, hResource);

                    if (nSize > 0)
                    {
                        IntPtr hUIFile = XPThemes.NativeWindowMethods.LoadResource(this.hModuleShellStyle, hResource);

                        if (hUIFile != IntPtr.Zero)
                        {
                            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(hUIFile, nSize);
                        }
                    }
                }

                return null;
            }
            /// <summary>
            /// Frees the module and cached images when the application exits, through Dispose and
            /// Reset.
            /// </summary>
            void OnApplicationExit(object sender, EventArgs e)
            {
                this.Dispose ();
            }
            /// <summary>
            /// Splits the UIFILE text with three nested regular expressions: style blocks, rules
            /// inside each block, and name: value; pairs inside each rule body. For example,
            /// &lt;style resid=sectionss&gt;button { background: rgb(1,2,3); }&lt;/style&gt; yields
            /// one section named sectionss with an item button whose background attribute is
            /// rgb(1,2,3). Sections keep file order, and a style body containing a &lt; character
            /// is not matched as a block.
            /// </summary>
            private static ShellStyleSection[] ParseUiFile(string uiFile)
            {
                //<style>
                Regex regexStyle = new Regex
                    (@"[^\<]*(?<stylestart>\<\s*style[^\>]*\>)(?<stylecontents>[^\<]*)(?<styleend>\<\s*\/\s*style[^\>]*\>)[\<]*",
                    RegexOptions.ExplicitCapture | RegexOptions.Singleline);

                MatchCollection matchCollectionStyle = regexStyle.Matches(uiFile);

                ShellStyleSection[] sections = new ShellStyleSection[matchCollectionStyle.Count];

                Regex regexResourceId = new Regex
                    (@"\<\s*style[^(resid)]*(resid\s*=\s*(?<resourceid>[^\s\>]*))[^\>]*\>",
                    RegexOptions.ExplicitCapture | RegexOptions.Singleline);

                Regex regexItem = new Regex
                    (@"\s*(?<itemHeader>[^\{]*)\{(?<itemBody>[^}]*)\}",
                    RegexOptions.ExplicitCapture | RegexOptions.Singleline);

                Regex regexItemAttrib = new Regex
                    (@"\s*(?<name>[^:]*)\:\s*(?<value>[^;]*)\;",
                    RegexOptions.ExplicitCapture | RegexOptions.Singleline);

                for (int i = 0; i < matchCollectionStyle.Count; i++)
                {
                    Match matchStyle = matchCollectionStyle[i];

                    string styleStart = matchStyle.Groups["stylestart"].Value.Trim();
                    string styleContents = matchStyle.Groups["stylecontents"].Value.Trim();

                    Match matchResourceId = regexResourceId.Match(styleStart);

                    // A style tag without a resid gives a section with an empty name, which none
                    // of the lookups in this class request.
                    string resourceIdStr = (matchResourceId.Success) ? matchResourceId.Groups["resourceid"].Value : string.Empty;

                    MatchCollection matchCollectionItem = regexItem.Matches(styleContents);

                    ShellStyleItem[] items = new ShellStyleItem[matchCollectionItem.Count];

                    //Find all header items and bodys <item>{<body>}
                    for (int j = 0; j < matchCollectionItem.Count; j++)
                    {
                        Match matchItem = matchCollectionItem[j];

                        string itemHeader = matchItem.Groups["itemHeader"].Value.Trim();
                        string itemBody = matchItem.Groups["itemBody"].Value.Trim();

                        //Find the name value pairs of all attributes <name> : <value>
                        MatchCollection matchCollectionAttrib = regexItemAttrib.Matches(itemBody);

                        // Each array is sized from its match count, so every slot is filled by the
                        // loop that follows.
                        ShellStyleItemAttribute[] attributes = new ShellStyleItemAttribute[matchCollectionAttrib.Count];

                        for (int k = 0; k < matchCollectionAttrib.Count; k++)
                        {
                            Match matchAttrib = matchCollectionAttrib[k];

                            attributes[k] = new ShellStyleItemAttribute
                                (matchAttrib.Groups["name"].Value.Trim(),
                                matchAttrib.Groups["value"].Value.Trim());

                        } // matchCollectionAttrib loop

                        items[j] = new ShellStyleItem(itemHeader, attributes);

                    } // matchCollectionItem loop

                    sections[i] = new ShellStyleSection(resourceIdStr, items);

                } // matchCollectionStyle loop

                return sections;
            }
            /// <summary>
            /// Clears the cached lookups, disposes and drops cached images, frees the library and
            /// sets sections to null so the next Sections access reloads. Each table is tested for
            /// null before locking, since a table that was never created needs no work, and tested
            /// again inside the lock.
            /// </summary>
            internal void Reset()
            {
                // An empty first gradient color marks GetBackgroundGradient's field cache as
                // unfilled.
                this.cachedBackgroundGradient = Color.Empty;
                this.cachedBackgroundGradient2 = Color.Empty;		
				this.cachedBackgroundGradientStyle = (GradientStyle)(-1);


                #region lock statements

                // clear out each cache so we don't leave old info around.

                if (null != this.backgroundAttributes)
                {
                    lock (this.backgroundAttributesSynchLock)
                    {
                        if (null != this.backgroundAttributes)
                            this.backgroundAttributes.Clear();
                    }
                }

                if (null != this.backgroundColors)
                {
                    lock (this.backgroundColorsSynchLock)
                    {
                        if (null != this.backgroundColors)
                            this.backgroundColors.Clear();
                    }
                }

                if (null != this.borderColors)
                {
                    lock (this.borderColorsSynchLock)
                    {
                        if (null != this.borderColors)
                            this.borderColors.Clear();
                    }
                }

                if (null != this.buttonAttributes)
                {
                    lock (this.buttonAttributesSynchLock)
                    {
                        if (null != this.buttonAttributes)
                            this.buttonAttributes.Clear();
                    }
                }

                if (null != this.cachedColors)
                {
                    lock (this.cachedColorsSynchLock)
                    {
                        if (null != this.cachedColors)
                            this.cachedColors.Clear();
                    }
                }

                if (null != this.cachedGradients)
                {
                    lock (this.cachedGradientsSynchLock)
                    {
                        if (null != this.cachedGradients)
                            this.cachedGradients.Clear();
                    }
                }

                if (null != this.foregroundColors)
                {
                    lock (this.foregroundColorsSynchLock)
                    {
                        if (null != this.foregroundColors)
                            this.foregroundColors.Clear();
                    }
                }

                if (null != this.headerPaddings)
                {
                    lock (this.headerPaddingsSynchLock)
                    {
                        if (null != this.headerPaddings)
                            this.headerPaddings.Clear();
                    }
                }

                if (null != this.cachedImages)
                {
                    lock (this.cachedImagesSynchLock)
                    {
                        if (null != cachedImages)
                        {
                            // Images are disposed before the table is cleared, so their GDI+
                            // resources are released rather than just left unreferenced.
                            foreach (Image image in this.cachedImages.Values)
                                image.Dispose();

                            this.cachedImages.Clear();
                        }
                    }
                }
                #endregion // lock statements

                // Frees the module only if a handle is held, and detaches the ApplicationExit
                // handler at the same time.
                this.UnloadShellStyleLibrary();

                // Null rather than an empty array, so the next Sections read performs the full
                // load again instead of reporting no shell style.
                this.sections = null;

            }

            /// <summary>
            /// After this the handle is zero again, so a later LoadShellStyleLibrary call loads the
            /// library anew.
            /// </summary>
            private void UnloadShellStyleLibrary()
            {
                if (this.IsShellStyleModuleLoaded)
                {
                    Application.ApplicationExit -= OnApplicationExit;
                    XPThemes.NativeWindowMethods.FreeLibrary(this.hModuleShellStyle);
                    hModuleShellStyle = IntPtr.Zero;
                }
            }

            #endregion Methods

            #region Properties

            #region Internal Properties

            /// <summary>
            /// Reading this triggers the lazy load through Sections, so the first shell style query
            /// on ThemedExplorer performs the library load and the UIFILE parse. It is true when no
            /// library, no UIFILE or no style block was found.
            /// </summary>
            internal bool IsSectionsEmpty
            {
                get { return 0 == this.Sections.Length; }
            }

            #endregion Internal Properties

            #region Private Properties

            #region lock statement properties

			/// <summary>
			/// Creates the table on first access with a check, lock, check again, so concurrent
			/// first callers share one instance; the properties below repeat this pattern for their
			/// own tables.
			/// </summary>
			private Dictionary<BackgroundType, string> BackgroundAttributes
			{
				get 
				{ 
					if ( null == this.backgroundAttributes ) 
					{ 
						lock( this.backgroundAttributesSynchLock ) 
						{ 
							if ( null == this.backgroundAttributes ) 
								this.backgroundAttributes = new Dictionary<BackgroundType, string>( ); 
						}
					}
					
					return this.backgroundAttributes; 
				}
			}

			private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> BackgroundColors
			{
				get 
				{ 
					if ( null == this.backgroundColors ) 
					{ 
						lock( this.backgroundColorsSynchLock ) 
						{ 
							if ( null == this.backgroundColors ) 
								this.backgroundColors = new Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color>( ); 
						}
					}
					
					return this.backgroundColors; 
				}
			}

			private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> BorderColors
			{
				get 
				{ 
					if ( null == this.borderColors ) 
					{ 
						lock( this.borderColorsSynchLock ) 
						{ 
							if ( null == this.borderColors ) 
								this.borderColors = new Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color>( ); 
						}
					}
					
					return this.borderColors; 
				}
			}

			private Dictionary<HeaderType, Margins> BorderThicknesses
			{
				get 
				{ 
					if ( null == this.borderThicknesses ) 
					{ 
						lock( this.borderThicknessesSynchLock ) 
						{ 
							if ( null == this.borderThicknesses ) 
								this.borderThicknesses = new Dictionary<HeaderType, Margins>( ); 
						}
					}
					
					return this.borderThicknesses; 
				}
			}

			/// <summary>
			/// Same lazy creation; the DualKeyHashtable it returns also locks internally on each
			/// call.
			/// </summary>
			private DualKeyHashtable<ExplorerButtonType, ExplorerButtonState, string> ButtonAttributes
			{
				get 
				{ 
					if ( null == this.buttonAttributes ) 
					{ 
						lock( this.buttonAttributesSynchLock ) 
						{ 
							if ( null == this.buttonAttributes ) 
								this.buttonAttributes = new DualKeyHashtable<ExplorerButtonType, ExplorerButtonState, string>( ); 
						}
					}
					
					return this.buttonAttributes; 
				}
			}

			private Dictionary<string, Color> CachedColors
			{
				get 
				{ 
					if ( null == this.cachedColors ) 
					{ 
						lock( this.cachedColorsSynchLock ) 
						{ 
							if ( null == this.cachedColors ) 
								this.cachedColors = new Dictionary<string, Color>( ); 
						}
					}
					
					return this.cachedColors; 
				}
			}

			private Dictionary<string, GradientInfo> CachedGradients
			{
				get 
				{ 
					if ( null == this.cachedGradients ) 
					{ 
						lock( this.cachedGradientsSynchLock ) 
						{ 
							if ( null == this.cachedGradients ) 
								this.cachedGradients = new Dictionary<string, GradientInfo>( ); 
						}
					}
					
					return this.cachedGradients; 
				}
			}

			private Dictionary<string, Image> CachedImages
			{
				get 
				{ 
					if ( null == this.cachedImages ) 
					{ 
						lock( this.cachedImagesSynchLock ) 
						{ 
							if ( null == this.cachedImages ) 
								this.cachedImages = new Dictionary<string, Image>( ); 
						}
					}
					
					return this.cachedImages; 
				}
			}

			private DualKeyHashtable<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, ExplorerButtonState, Color> ForegroundColors
			{
				get 
				{ 
					if ( null == this.foregroundColors ) 
					{ 
						lock( this.foregroundColorsSynchLock ) 
						{ 
							if ( null == this.foregroundColors ) 
								this.foregroundColors = new DualKeyHashtable<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, ExplorerButtonState, Color>( ); 
						}
					}
					
					return this.foregroundColors; 
				}
			}

			private Dictionary<HeaderType, Margins> HeaderPaddings
			{
				get 
				{ 
					if ( null == this.headerPaddings ) 
					{ 
						lock( this.headerPaddingsSynchLock ) 
						{ 
							if ( null == this.headerPaddings ) 
								this.headerPaddings = new Dictionary<HeaderType, Margins>( ); 
						}
					}
					
					return this.headerPaddings; 
				}
			}

			/// <summary>
			/// The first read after construction or Reset loads the library and then the sections
			/// under sectionLoadSynchLock. A null result is replaced with an empty array, so later
			/// reads skip the load until Reset sets the field back to null.
			/// </summary>
			private ShellStyleSection[] Sections
			{
				  get 
				  {
					  if ( null == this.sections )
					  {
						  lock ( this.sectionLoadSynchLock )
						  {
							  if ( null == this.sections )
							  {
									LoadShellStyleLibrary();

									this.sections = LoadSections();

									if (this.sections == null)
										this.sections = new ShellStyleSection[0];

							  }
						  }
					  }

					  return this.sections;
				  }
			}

			#endregion lock statement properties

			#endregion Private Properties

			#region Private Static Properties

			/// <summary>
			/// Builds the shell style library path from the theme file and the color scheme name
			/// returned by GetCurrentThemeName: the theme file's directory, then Shell, the color
			/// name and shellstyle.dll. For a theme file D:\Themes\Sample.msstyles with color name
			/// Normal the candidate is D:\Themes\Shell\Normal\shellstyle.dll. Null is returned when
			/// either the theme file or the candidate is absent.
			/// </summary>
			private static string CurrentShellStylePath
            {
                get
                {
                    StringBuilder themeFileBuffer = new StringBuilder(255);
                    StringBuilder colorNameBuffer = new StringBuilder(255);
                    StringBuilder sizeBuffer = new StringBuilder(255);

                    // Each buffer holds up to 255 characters; no size name is requested, since
                    // null is passed in its place.
                    XPThemes.NativeWindowMethods.GetCurrentThemeName(themeFileBuffer, themeFileBuffer.Capacity, colorNameBuffer,
                        colorNameBuffer.Capacity, null, sizeBuffer.Capacity);

                    string themeFileName = themeFileBuffer.ToString();
                    string themeName     = colorNameBuffer.ToString();

                    if (File.Exists(themeFileName))
                    {
                        string shellStyleFile = string.Format("{0}{1}Shell{2}{3}{4}shellstyle.dll",
                            Path.GetDirectoryName(themeFileName), Path.DirectorySeparatorChar,
                            Path.DirectorySeparatorChar, themeName.ToString(), Path.DirectorySeparatorChar);

                        if (File.Exists(shellStyleFile))
                            return shellStyleFile;
                    }

                    return null;
                }
            }

            #endregion Private Static Properties

            #region Private Read/Write Properties

            /// <summary>
            /// The module counts as loaded whenever its handle is non-zero.
            /// </summary>
            private bool IsShellStyleModuleLoaded
            {
                get { return this.hModuleShellStyle != IntPtr.Zero; }

            }
            #endregion Private Read/Write Properties

            #endregion Properties
            #region DualKeyHashtable
            /// <summary>
            /// A two-level dictionary: the first key selects an inner dictionary created on first
            /// Add, and the second key finds the value inside it. Every operation locks the outer
            /// dictionary, so a lookup never sees an inner table mid-update. Add throws on an
            /// existing key pair, as Dictionary.Add does.
            /// </summary>
            private class DualKeyHashtable<TKey1, TKey2, TValue>
            {
                private Dictionary<TKey1, Dictionary<TKey2, TValue>> mainTable = new Dictionary<TKey1, Dictionary<TKey2, TValue>>();

                public DualKeyHashtable() { }

                public void Add(TKey1 key1, TKey2 key2, TValue value)
                {
                    lock (this.mainTable)
                    {
                        Dictionary<TKey2, TValue> subTable;

                        if (false == this.mainTable.TryGetValue(key1, out subTable))
                        {
                            subTable = new Dictionary<TKey2, TValue>();
                            this.mainTable.Add(key1, subTable);
                        }

                        subTable.Add(key2, value);
                    }
                }

                public void Clear()
                {
                    lock (this.mainTable)
                    {
                        this.mainTable.Clear();
                    }
                }

                public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
                {
                    lock (this.mainTable)
                    {
                        Dictionary<TKey2, TValue> subTable;

                        if (false == this.mainTable.TryGetValue(key1, out subTable))
                        {
                            // An unknown first key reports false with the default value, the same
                            // result as an unknown second key.
                            value = default(TValue);
                            return false;
                        }

                        return subTable.TryGetValue(key2, out value);
                    }
                }
            }
            #endregion // DualKeyHashtable

			#region GradientInfo
			/// <summary>
			/// Immutable record of a parsed gradient, two colors and the brush mode, stored in the
			/// gradient cache under its attribute text.
			/// </summary>
			private class GradientInfo
			{
				public readonly Color Color1;
				public readonly Color Color2;
				public readonly LinearGradientMode Mode;
				public GradientInfo( Color color1, Color color2, LinearGradientMode mode )
				{
					this.Color1 = color1;
					this.Color2 = color2;
					this.Mode   = mode;
				}
			}
			#endregion //GradientInfo
		}
		#endregion ThemeSectionParser


        #region HeaderType
        /// <summary>
        /// Specified the type of header
        /// </summary>
        public enum HeaderType
        {
            /// <summary>
            /// The header of a normal group
            /// </summary>
            NormalGroupHeader,

            /// <summary>
            /// The header of a special group
            /// </summary>
            SpecialGroupHeader
        }
        #endregion // HeaderType

		#region ExplorerBarResourceImage
		private enum ExplorerBarResourceImage
		{
			Header
			,
			Button
		}
		#endregion // ExplorerBarResourceImage
	}
}
