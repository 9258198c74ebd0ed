/*
 * Hosts CyListBarItem child controls in a scrollable bar, lines them up vertically or
 * horizontally, and tracks keyboard focus and item selection. Items enter through
 * CyListBarItemCollection, whose mutators keep the Controls collection in step and call
 * OnListBarItemAdded or OnListBarItemRemoved to wire item events and relayout; designer edits go
 * through the nested collection editor, which calls SyncControls afterwards. DoLayout places items
 * from the padding object and the current Style, with a guard against re-entry. Selection state
 * lives in selectedItemsCount, focusIndex and focusedItem, which SelectItem, ClearSelection and
 * the focus handlers all update. The nested color, border-style and padding objects keep a back
 * reference to the bar, repaint or relayout it, and raise its change events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Imaging;

using Brivelin.PrilaZo;
using Win32 = Brivelin.PrilaZo.Win32;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// A ScrollableControl whose only allowed children are CyListBarItem controls, since
	/// OnControlAdded throws for anything else. The ISupportInitialize members only switch the
	/// IsInitializing flag; layout is not deferred between them.
	/// </summary>
	[ToolboxItem(true), Designer(typeof(Brivelin.CyGUI.Base.Design.CyListBarDesigner)), DefaultEvent("ItemClick"), ToolboxBitmap(typeof(CyListBar), "Brivelin.CyGUI.Base.CyListBar.bmp")]	
	public class CyListBar : ScrollableControl, ISupportInitialize
	{
		#region fields
		/// <summary>
		/// Raw Windows message and style values, compared against messages in PreProcessMessage and
		/// WndProc and against the style value read by the scroll bar visibility checks.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_THEMECHANGED = 0x031A;
		/// <summary>
		/// Scroll bar selectors passed to ShowScrollBar in WndProc to hide the bar on the axis the
		/// current Style does not scroll.
		/// </summary>
		private const int SB_HORZ = 0;
		private const int SB_VERT = 1;
		private const int WS_VSCROLL = 0x00200000;
		private const int WS_HSCROLL = 0x00100000;

		private readonly Container components = new Container();
		/// <summary>
		/// Re-entry guard for DoLayout: while it is true, nested calls return at once, so a layout
		/// requested from inside a layout pass is skipped.
		/// </summary>
		private bool isLayouting = false;
		private bool isInitializing = false;
		/// <summary>
		/// Item that last reported focus through its own ItemGotFocus while not selected, and null
		/// again after it loses focus. ClearFocus, SelectItem(int) and ClearSelection leave this
		/// item's Focus state alone unless it is selected.
		/// </summary>
		private CyListBarItem focusedItem = null;

		private Color borderColor;

		private PaddingCollection padding;
		private ColorCollection itemColors;
		private BorderStyleCollection itemBorderStyles;

		private MouseButtonType selectButton = MouseButtonType.Left;

		/// <summary>
		/// ApplyTheme uses this to check for and open visual style data; themeHandle keeps the
		/// handle last opened so the next ApplyTheme call can close it first.
		/// </summary>
		private ThemeManager themeManager;

		private ListBarStyle style = ListBarStyle.Vertical;

		#region theme
		private IntPtr themeHandle = IntPtr.Zero;
		private bool useTheme = false;
		#endregion

		/// <summary>
		/// Index of the item with keyboard focus, or -1 when the bar has none. OnGotFocus starts it
		/// at 0, the arrow keys move it by one, clicks jump it to the clicked item, and
		/// PreProcessMessage resets it to -1 when focus leaves past either end.
		/// </summary>
		private int focusIndex = -1;

		/// <summary>
		/// toggle lets a second selection of a selected item deselect it and, together with
		/// maxSelectedItems, lets several items be selected at once. selectedItemsCount is a
		/// running tally kept by the SelectItem overloads, ClearSelection and item removal, not a
		/// recount of item states.
		/// </summary>
		private bool toggle = false;
		private int maxSelectedItems = 1;
		private int selectedItemsCount = 0;

		private ButtonBorderStyle borderStyle = ButtonBorderStyle.Solid;

		private ImageList imageList;

		private readonly CyListBarItemCollection items;

		#region events
		/// <summary>
		/// The color and border-style change events are raised by the nested ColorCollection and
		/// BorderStyleCollection setters, with that collection as sender rather than the list bar.
		/// </summary>
		[Browsable(true), Category("Property Changed"), Description("Indicating that an item color has changed.")]
		public event ItemColorChangedEventHandler ItemColorChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicating that an item borderstyle has changed.")]
		public event ItemBorderStyleChangedEventHandler ItemBorderStyleChanged;

		[Browsable(true), Category("Property Changed"), Description("Indicating that the border color was changed.")]
		public event System.EventHandler BorderColorChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicates that the Theme setting was changed.")]
		public event System.EventHandler UseThemeChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicating that the select button was changed.")]
		public event System.EventHandler SelectButtonChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicating that the imagelist has has been changed.")]
		public event System.EventHandler ImageListChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicating that the style has been changed.")]
		public event System.EventHandler PaneStyleChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicating that the toggle property has been changed.")]
		public event System.EventHandler ToggleChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicating the max allowed number of selected items has changed.")]
		public event System.EventHandler MaxSelectedItemsChanged;
		[Browsable(true), Category("Property Changed"), Description("Indicating that the padding has has been changed.")]
		public event System.EventHandler PaddingChanged;

		/// <summary>
		/// The item action events are raised with the list bar as sender; ItemClick and
		/// ItemDoubleClick pass on the item's own click event args.
		/// </summary>
		[Browsable(true), Category("Action"), Description("Indicating that an item was added to the ListBar.")]
		public event CyListBarItemEventHandler ItemAdded;
		[Browsable(true), Category("Action"), Description("Indicating that an item was removed from the ListBar.")]
		public event CyListBarItemEventHandler ItemRemoved;
		[Browsable(true), Category("Action"), Description("Indicating that an item was selected.")]
		public event CyListBarItemEventHandler ItemSelected;
		[Browsable(true), Category("Action"), Description("Indicating that an item was unselected.")]
		public event CyListBarItemEventHandler ItemDeselected;
		[Browsable(true), Category("Action"), Description("Indicating that an item lost focus.")]
		public event CyListBarItemEventHandler ItemLostFocus;
		[Browsable(true), Category("Action"), Description("Indicating that an item recieved focus.")]
		public event CyListBarItemEventHandler ItemGotFocus;
		[Browsable(true), Category("Action"), Description("Indicating that an item has been double clicked.")]
		public event CyListBarItemClickEventHandler ItemDoubleClick;
		[Browsable(true), Category("Action"), Description("Indicating that an item has been clicked.")]
		public event CyListBarItemClickEventHandler ItemClick;

		#endregion

		#endregion

		#region constructor
		/// <summary>
		/// InitializeComponent runs first, so AutoScroll and the white BackColor are set before the
		/// control styles. The collections are created next, each given this control as owner,
		/// which they use to relayout the bar and raise its events.
		/// </summary>
		public CyListBar()
		{
			InitializeComponent();

			// Double buffering with all painting done in WM_PAINT keeps the background fill in
			// OnPaint from flickering; ResizeRedraw repaints the whole client area so the border
			// is redrawn after every resize.
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.ContainerControl, true);

			items = new CyListBarItemCollection(this);
			padding = new PaddingCollection(this);
			itemColors = new ColorCollection(this);
			itemBorderStyles = new BorderStyleCollection(this);
			themeManager = new ThemeManager();
			selectButton = MouseButtonType.Left;
			style = ListBarStyle.Vertical;

			toggle = false;
			maxSelectedItems = 1;
			selectedItemsCount = 0;

			useTheme = false;
			themeHandle = IntPtr.Zero;

			// Watching parent changes lets the bar subscribe to each new parent's VisibleChanged
			// and relayout when that parent is shown.
			this.ParentChanged += new System.EventHandler(On_ParentChanged);

			// Same value as the DefaultValue on BorderColor and the default Divider color in
			// ColorCollection, so an unchanged border color is not serialized by the designer.
			borderColor = Color.FromArgb(127, 157, 185);
			borderStyle = ButtonBorderStyle.Solid;
		}
		#endregion

		#region destructor
		/// <summary>
		/// Only managed cleanup happens here: the component container and the two style collections
		/// are disposed and the ParentChanged handler is removed. Removing with a new delegate
		/// works because delegates compare equal when target and method match.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				 itemColors.Dispose();
				 itemBorderStyles.Dispose();

				this.ParentChanged -= new System.EventHandler(On_ParentChanged);
			}
			
			base.Dispose( disposing );
		}
		#endregion

		#region properties
		/// <summary>
		/// Assigning a different list clears every item's normal, focus and selected images and
		/// relayouts each item, then raises ImageListChanged and relayouts the bar. Assigning the
		/// same instance does nothing.
		/// </summary>
		[Browsable(true),Category("Behavior"),Description("The control's ImageList.")]
		public System.Windows.Forms.ImageList ImageList
		{
			get
			{
				return imageList;
			}
			set
			{
				if (imageList != value)
				{
					imageList = value;

					for (int i=0; i<Items.Count; i++)
					{
						Items[i].Images.NormalImage = null;
						Items[i].Images.FocusImage = null;
						Items[i].Images.SelectedImage = null;

						Items[i].DoLayout();
						Invalidate();
					}

					if (ImageListChanged != null)
					{
						ImageListChanged(this, new System.EventArgs());
					}

					DoLayout();
					Invalidate();   
				}
			}
		}

		/// <summary>
		/// On_ItemClicked compares this value's name with the clicked MouseButtons name, so a click
		/// selects only when the names match, while Any accepts every button.
		/// </summary>
		[Category("Behavior"), Description("Mouse button used to select items."), DefaultValue(MouseButtonType.Left)]
		public MouseButtonType SelectButton
		{
			set
			{
				if (selectButton != value)
				{
					selectButton = value;

					if (SelectButtonChanged != null)
					{
						SelectButtonChanged(this, new System.EventArgs());
					}
				}
			}
			get
			{
				return selectButton;
			}
		}

		/// <summary>
		/// Turning Toggle off sets MaxSelectedItems back to 1 before ToggleChanged fires, restoring
		/// single selection for later clicks; the item states themselves are left as they are.
		/// </summary>
		[Browsable(true), Category("Behavior"), Description("Indicating the possibility to toggle items i.e. unselect selected items."), DefaultValue(false), RefreshProperties(RefreshProperties.All)]
		public bool Toggle
		{
			set
			{
				if (value != toggle)
				{
					toggle = value;

					if (!value)
					{
						MaxSelectedItems = 1;
					}

					if (ToggleChanged != null)
					{
						ToggleChanged(this, new System.EventArgs());
					}
				}
			}
			get
			{
				return toggle;
			}
		}

		/// <summary>
		/// With Toggle on, once selectedItemsCount reaches this cap SelectItem leaves further items
		/// unselected; with Toggle off the earlier selection is cleared first, so the cap of 1
		/// always leaves room.
		/// </summary>
		[Browsable(true), Category("Behavior"), Description("Max number of selected items."), DefaultValue(1)]
		public int MaxSelectedItems
		{
			set
			{
				if (value != maxSelectedItems)
				{
					// The limit is kept between 1 and the current item count. With no items, only
					// the lower bound applies, so items added later can still be selected. The first
					// check compares before clamping, so a clamped value can equal the old one and
					// still raise the event.
					if (value < 1)
					{
						value = 1;
					}

					// Example: with 3 items, setting 5 stores 3; with no items, setting 5 stores
					// 5; setting 0 or -2 stores 1.
					if (value > Items.Count && Items.Count > 0)
					{
						value = Items.Count;
					}

					maxSelectedItems = value;

					if (MaxSelectedItemsChanged != null)
					{
						MaxSelectedItemsChanged(this, new System.EventArgs());
					}
				}
			}
			get
			{
				return maxSelectedItems;
			}
		}

		/// <summary>
		/// Returns the running tally rather than counting items; SelectItem, ClearSelection and
		/// OnListBarItemRemoved keep it current.
		/// </summary>
		[Browsable(false)]
		public int SelectedItems
		{
			get
			{
				return selectedItemsCount;
			}
		}

		/// <summary>
		/// Content serialization makes the designer write the individual colors instead of a new
		/// object; a null assignment is ignored, so this setter never makes the property null.
		/// </summary>
		[Browsable(true), Category("Appearance"), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content), Description("Colors for various states.")]
		public ColorCollection ItemColors
		{
			get
			{
				return itemColors;
			}
			set
			{
				if (value != null)
				{
					itemColors = value;
				}
			}
		}

		/// <summary>
		/// Overridden only to declare White as the designer default, matching the value
		/// InitializeComponent assigns.
		/// </summary>
		[DefaultValue(typeof(Color), "White")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}

			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Null or the same instance is ignored; replacing the object does not repaint the items.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content), Category("Appearance"), Description("Various border styles.")]
		public BorderStyleCollection ItemBorderStyles
		{
			get
			{
				return itemBorderStyles;
			}
			set
			{
				if ((value != null) && (value != itemBorderStyles))
				{
					itemBorderStyles = value;
				}
			}
		}

		/// <summary>
		/// Assigning null keeps the current object but still relayouts, repaints and raises
		/// PaddingChanged. Edits to Horizontal or Vertical on the existing object relayout and
		/// raise the same event from inside PaddingCollection.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content), Category("Appearance"), Description("Padding (Horizontal, Vertical)")]
		public PaddingCollection Padding
		{
			set
			{
				if (value != padding)
				{
					if (value != null)
					{
						padding = value;
					}

					DoLayout();
					Invalidate();

					if (PaddingChanged != null)
					{
						PaddingChanged(this, new System.EventArgs());
					}
				}
			}
			get
			{
				return padding;
			}
		}

		/// <summary>
		/// Each item relayouts before the bar repositions them all, and PaneStyleChanged is raised
		/// last. WndProc and OnPaint also read Style to decide which scroll bar to hide and which
		/// border edge to drop.
		/// </summary>
		[Browsable(true), Category("Appearance"), DefaultValue(typeof(ListBarStyle), "Vertical"), Description("ListBar style.")]
		public ListBarStyle Style
		{
			set
			{
				if (style != value)
				{
					style = value;

					for (int i=0; i<Items.Count; i++)
					{
						Items[i].DoLayout();
						Invalidate();
					}

					DoLayout();
					Invalidate();

					if (PaneStyleChanged != null)
					{
						PaneStyleChanged(this, new System.EventArgs());
					}
				}
			}

			get
			{
				return style;
			}    
		}

		/// <summary>
		/// OnPaint draws this style on all four sides, except that in Vertical style the bottom
		/// edge is dropped while a vertical scroll bar shows, and in Horizontal style the right
		/// edge while a horizontal one shows.
		/// </summary>
		[Browsable(true), DefaultValue(ButtonBorderStyle.Solid), Category("Appearance"), Description("Border style of the ListBar.")]
		public ButtonBorderStyle BorderStyle
		{
			get
			{
				return borderStyle;
			}
			set
			{
				if (borderStyle != value)
				{
					borderStyle = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// ApplyTheme assigns the border color through this property, so theme changes also raise
		/// BorderColorChanged and repaint.
		/// </summary>
		[Browsable(true), DefaultValue(typeof(Color), "127,157,185"), Category("Appearance"), Description("Border color of the ListBar.")]
		public Color BorderColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				if (value != borderColor)
				{
					borderColor = value;

					if (BorderColorChanged != null)
					{
						BorderColorChanged(this, new System.EventArgs());
					}

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Get-only: the designer edits the collection in place through
		/// CyListBarItemCollectionEditor and serializes its contents.
		/// </summary>
		[Editor(typeof(CyListBarItemCollectionEditor), typeof(UITypeEditor)), Category("Behavior"), Description("The items contained in the ListBar."), DefaultValue(null), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public CyListBarItemCollection Items
		{
			get
			{
				return items;
			}
		}

		/// <summary>
		/// Hidden from serialization so the designer writes items once, through Items, rather than
		/// a second time as child controls.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public new ControlCollection Controls 
		{
			get 
			{
				return base.Controls;
			}
		}

		/// <summary>
		/// True between BeginInit and EndInit, for derived or same-assembly code to read.
		/// </summary>
		protected internal bool IsInitializing
		{
			get
			{
				return isInitializing;
			}
		}

		/// <summary>
		/// Turning the theme on raises UseThemeChanged and then applies theme colors at once;
		/// turning it off raises the event and leaves the current colors unchanged.
		/// </summary>
		[Category("Behavior"), Description("Indicates whether the control should use the current theme."), DefaultValue(false)]
		public bool Theme
		{
			get 
			{
				return useTheme; 
			}

			set 
			{
				if (useTheme != value) 
				{
					useTheme = value;

					if (UseThemeChanged != null)
					{
						UseThemeChanged(this, new System.EventArgs());
					}

					if (useTheme) 
					{
						ApplyTheme();
					}
				}
			}
		}
		#endregion

		#region protected methods
		#region event overrides
		/// <summary>
		/// Starts keyboard focus at the first item when none is tracked, clears stale Focus states,
		/// and highlights that item unless it is selected. The Items.Count test runs before
		/// indexing, so an empty bar takes focus without touching any item.
		/// </summary>
		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);

			if (focusIndex == -1)
			{
				focusIndex = 0;
			}

			ClearFocus();

			if ((Items.Count >= 1) && (Items[focusIndex].State != ListBarItemState.Selected))
			{
				Items[focusIndex].State = ListBarItemState.Focus;
				ScrollControlIntoView(Items[focusIndex]);
			}
		}

		/// <summary>
		/// Resetting focusIndex makes the next OnGotFocus start again from item 0.
		/// </summary>
		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus(e);

			ClearFocus();

			focusIndex = -1;
		}

		/// <summary>
		/// Enter or Space passes the focused item to SelectItem(int), which selects it or, with
		/// Toggle on, deselects it. Arrows and Tab move focusIndex by one and hand focus to the
		/// next or previous control once it runs off the list.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);

			switch (e.KeyCode)
			{ 
				case Keys.Enter:
				case Keys.Space:
				{
					if (focusIndex != -1)
					{
						SelectItem(focusIndex);
					}
					break;
				}

				case Keys.Tab:
				case Keys.Right:
				case Keys.Down:
				{
					// Example: with 3 items and focusIndex 1, Down makes it 2 and focuses item 2;
					// another Down makes it 3, which fails the range test, so focus moves to the
					// next control. An increment that lands on 0 also fails the focusIndex > 0
					// test and leaves the control.
					focusIndex++;
					if ((focusIndex < Items.Count) && (focusIndex > 0))
					{
						ClearFocus();

						if (Items[focusIndex].State != ListBarItemState.Selected)
						{
							Items[focusIndex].State = ListBarItemState.Focus;
						}

						this.ScrollControlIntoView(Items[focusIndex]);
					}
					else
					{
						SelectNextControl(this, true, true, true, true);
					}
					break;
				}

				case Keys.Left:
				case Keys.Up:
				{
					// From index 0, Up gives -1, which fails the range test and moves focus to the
					// previous control, leaving focusIndex at -1, the no-focus value.
					focusIndex--;

					if ((focusIndex >= 0) && (focusIndex < Items.Count)) 
					{
						ClearFocus();

						if (Items[focusIndex].State != ListBarItemState.Selected) 
						{
							Items[focusIndex].State = ListBarItemState.Focus;
						}

						this.ScrollControlIntoView(Items[focusIndex]);
					}
					else
					{
						SelectNextControl(this, false, true, true, true);
					}
					break;
				}

				// Paging and Home/End keys are recognised but change nothing.
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.End:
				case Keys.Home:
				{
					break;
				}
			}
		}

		/// <summary>
		/// Runs for WM_KEYDOWN before OnKeyDown. Returning false for a navigation key that stays
		/// inside the list keeps base preprocessing from treating it as a dialog key, so OnKeyDown
		/// moves focus between items. At either end focusIndex is reset to -1 and the message goes
		/// to the base. The key is read straight from WParam, so modifiers are not seen and
		/// Shift+Tab counts as Tab.
		/// </summary>
		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
		{
			
			if (msg.Msg == WM_KEYDOWN)
			{
				Keys keyCode = (Keys)(int)msg.WParam;

				switch(keyCode)
				{
					case Keys.Tab:
					case Keys.Right:
					case Keys.Down:
					{
						// Example: with 3 items, Down at focusIndex 2 (the last) sets -1 and lets
						// the base move focus out; at focusIndex 1 it returns false and OnKeyDown
						// advances to 2.
						if (focusIndex >= Items.Count-1)
						{
							focusIndex = -1;
						}
						else
						{
							return false;
						}
						break;
					}

					case Keys.Left:
					case Keys.Up:
					{
						if (focusIndex <= 0)
						{
							focusIndex = -1;
						}
						else
						{
							return false;
						}
						break;
					}
				}
			}

			return base.PreProcessMessage (ref msg);
		}
		#endregion

		/// <summary>
		/// Theme colors fall back to system colors when no visual style is active, so they are
		/// reapplied when system colors change.
		/// </summary>
		protected override void OnSystemColorsChanged(System.EventArgs e)
		{
			base.OnSystemColorsChanged(e);

			if (Theme)
			{
				ApplyTheme();
			}
		}

		/// <summary>
		/// The base handles the message first; the cases below only react afterwards.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc (ref m);

			switch (m.Msg)
			{
				case WM_THEMECHANGED:
				{
					if (Theme)
					{
						ApplyTheme();
					}
					break;
				}
				// After each non-client size calculation, the scroll bar on the axis the style
				// does not use is hidden, even if AutoScroll has turned it on.
				case WM_NCCALCSIZE:
				{
					if (Style == ListBarStyle.Vertical)
					{
						Win32.User32Api.ShowScrollBar(m.HWnd, SB_HORZ, 0);
					}
					else
					{
						Win32.User32Api.ShowScrollBar(m.HWnd, SB_VERT, 0);
					}
					break;
				}
			}
		}

		#region Paint, size and autoscroll events
		/// <summary>
		/// Turning AutoScroll off and on again makes ScrollableControl redo its auto-scroll setup
		/// for the new size.
		/// </summary>
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged (e);			
			this.AutoScroll = false;
			this.AutoScroll = true;
		}

		/// <summary>
		/// Fills the display rectangle with BackColor and draws a one-pixel border around it. With
		/// AutoScroll, DisplayRectangle is offset by the scroll position and sized to the
		/// scrollable area, so the border follows the content rather than the visible client area.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			ButtonBorderStyle __bs_left = borderStyle,
			__bs_top = borderStyle,
			__bs_right = borderStyle,
			__bs_bottom = borderStyle;			
		
			base.OnPaint(e);

			Rectangle rect = this.DisplayRectangle;

			Brush _backgroundBrush = new SolidBrush(this.BackColor);
			e.Graphics.FillRectangle(_backgroundBrush, this.DisplayRectangle);

			if (this.Style == ListBarStyle.Vertical)
			{
				if (this.IsVerticalScrollBarVisible())
				{
					__bs_bottom = ButtonBorderStyle.None;
				}
			}
			else
			{
				if (this.IsHorizontalScrollBarVisible())
				{
					__bs_right = ButtonBorderStyle.None;
				}
			}
	
			ControlPaint.DrawBorder(e.Graphics, rect, borderColor, 1, __bs_left, borderColor, 1, __bs_top, borderColor, 1, __bs_right, borderColor, 1, __bs_bottom);

			_backgroundBrush.Dispose();
		}
		#endregion

		#region Items management methods
		/// <summary>
		/// Subscribes to the new parent's VisibleChanged. The old parent is not unsubscribed here;
		/// VisibleChanged drops that subscription the next time the old parent raises it.
		/// </summary>
		private void On_ParentChanged(object sender, System.EventArgs e)
		{
			if (this.Parent != null)
			{
				this.Parent.VisibleChanged += new System.EventHandler(VisibleChanged);
			}
		}

		/// <summary>
		/// Events from a control that is no longer the parent unsubscribe that control; for the
		/// current parent, becoming visible triggers DoLayout so the items are placed once it is
		/// shown.
		/// </summary>
		private void VisibleChanged(object sender, System.EventArgs e)
		{
			Control visibleParentControl = (Control)sender;

			if (visibleParentControl != this.Parent)
			{
				visibleParentControl.VisibleChanged -= new System.EventHandler(VisibleChanged);
			}
			else
			{
				if (visibleParentControl.Visible)
				{
					DoLayout();
				}
			}
		}

		/// <summary>
		/// Item width in Vertical style and item height in Horizontal style follow the control's
		/// size, so every resize relayouts; Invalidate(true) repaints the items as well.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			this.DoLayout();
			this.Invalidate(true);
		}

		/// <summary>
		/// A selected item keeps its Selected state and raises no ItemGotFocus; any other item is
		/// marked Focus and remembered as focusedItem.
		/// </summary>
		private void On_ItemGotFocus(object sender, CyListBarItemEventArgs e)
		{
			if (e.ListBarItem.State != ListBarItemState.Selected)
			{
				e.ListBarItem.State = ListBarItemState.Focus;
				focusedItem = e.ListBarItem;

				if (ItemGotFocus != null)
				{
					ItemGotFocus(this, e);
				}
			}
		}

		/// <summary>
		/// A selected item keeps its state and raises no ItemLostFocus; any other item goes back to
		/// Normal and focusedItem is cleared.
		/// </summary>
		private void On_ItemLostFocus(object sender, CyListBarItemEventArgs e)
		{
			if (e.ListBarItem.State != ListBarItemState.Selected)
			{
				e.ListBarItem.State = ListBarItemState.Normal;
				focusedItem = null;

				if (ItemLostFocus != null)
				{
					ItemLostFocus(this, e); 
				}
			}
		}

		/// <summary>
		/// ItemClick is raised for every button before selection is considered. When the button
		/// matches SelectButton, or SelectButton is Any, focusIndex jumps to the clicked item so
		/// the keyboard continues from there, the bar takes focus, and SelectItem(int) applies the
		/// select and toggle rules.
		/// </summary>
		private void On_ItemClicked(object sender, CyListBarItemClickEventArgs e)
		{
			if (ItemClick != null)
			{
				ItemClick(this, e); 
			}

			if ((e.Button.ToString() == this.SelectButton.ToString()) || (this.SelectButton == MouseButtonType.Any))
			{
				focusIndex = this.Items.IndexOf(e.ListBarItem);

				this.Focus();
				this.SelectItem(this.Items.IndexOf(e.ListBarItem));           
			}

			// When SystemConfig reports DWM composition as enabled, the whole bar is repainted
			// synchronously after the click.
			if (SystemConfig.IsDwmCompositionEnabled == true)
			{
				Refresh();
			}
		}

		private void On_ItemDoubleClicked(object sender, CyListBarItemClickEventArgs e)
		{
			if (ItemDoubleClick != null)
			{
				ItemDoubleClick(this, e); 
			}
		}
		#endregion

		/// <summary>
		/// Any child other than a CyListBarItem is removed again and an exception is thrown. An
		/// item added straight to Controls is appended to Items; when the add came from Items.Add
		/// the item is already listed, and the Contains check stops a second entry.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			if (!(e.Control is CyListBarItem))
			{
				this.Controls.Remove(e.Control);
				throw new Brivelin.PrilaZo.BaseInvalidCastException("Only CyListBarItems can be added to the CyListBar!");
			}

			base.OnControlAdded (e);

			if (!Items.Contains((CyListBarItem)e.Control))
			{
				Items.Add((CyListBarItem)e.Control);
			}   

			this.Invalidate();
		}			

		/// <summary>
		/// Keeps Items in step when a child leaves Controls directly; Items.Remove then runs
		/// OnListBarItemRemoved to unhook the item's events.
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved (e);

			if (Items.Contains(e.Control))
			{
				Items.Remove((CyListBarItem)e.Control);
			}

			this.Invalidate();
		}

		/// <summary>
		/// Attaches an item: makes sure it is a child, sets its ListBar back reference, subscribes
		/// to its four events, relayouts and raises ItemAdded. Each call adds another set of
		/// subscriptions, so it must run once per added item.
		/// </summary>
		protected virtual void OnListBarItemAdded(CyListBarItemEventArgs e)
		{
			if (!this.Controls.Contains(e.ListBarItem))
			{
				this.Controls.Add(e.ListBarItem);
			}

			e.ListBarItem.ListBar = this;
			e.ListBarItem.ItemGotFocus +=new CyListBarItemEventHandler(On_ItemGotFocus);
			e.ListBarItem.ItemLostFocus += new CyListBarItemEventHandler(On_ItemLostFocus);
			e.ListBarItem.ItemClick += new CyListBarItemClickEventHandler(On_ItemClicked);
			e.ListBarItem.ItemDoubleClick += new CyListBarItemClickEventHandler(On_ItemDoubleClicked);
				
			DoLayout();

			if (ItemAdded != null)
			{
				ItemAdded(this, e);
			}
		}

		/// <summary>
		/// Detaches an item: removes it from Controls, unsubscribes the four handlers and, if it
		/// was selected, lowers selectedItemsCount so SelectedItems stays consistent. The item's
		/// ListBar reference is left set.
		/// </summary>
		protected virtual void OnListBarItemRemoved(CyListBarItemEventArgs e)
		{
			if (this.Controls.Contains(e.ListBarItem))
			{
				this.Controls.Remove(e.ListBarItem);
			}

			e.ListBarItem.ItemGotFocus -= new CyListBarItemEventHandler(On_ItemGotFocus);
			e.ListBarItem.ItemLostFocus -= new CyListBarItemEventHandler(On_ItemLostFocus);
			e.ListBarItem.ItemClick -= new CyListBarItemClickEventHandler(On_ItemClicked);
			e.ListBarItem.ItemDoubleClick -= new CyListBarItemClickEventHandler(On_ItemDoubleClicked);

			if (e.ListBarItem.IsSelected())
			{
				selectedItemsCount -= 1;
			}
				
			DoLayout();

			if (ItemRemoved != null)
			{
				ItemRemoved(this, e);
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Only the initialization flag changes; layout and events continue as usual between
		/// BeginInit and EndInit.
		/// </summary>
		public void BeginInit()
		{
			isInitializing = true;
		}

		public void EndInit()
		{
			isInitializing = false;
		}

		public void DoLayout()
		{
			DoLayout(false);
		}

		/// <summary>
		/// Places each laid-out item one after another along the Style axis with padding gaps, in
		/// Items order. SuspendLayout and ResumeLayout batch the moves, and performRealLayout is
		/// passed to ResumeLayout so a caller can ask for an immediate layout pass.
		/// </summary>
		public void DoLayout(bool performRealLayout)
		{
			if (isLayouting)
			{
				return;  // short-circuit
			}

			isLayouting = true;
			this.SuspendLayout();

			switch (style)
			{
				case ListBarStyle.Vertical:
				{
					Point __loc;
					// Example (Vertical): DisplayRectangle at 0,0, padding 2 and 2, item heights
					// 20 and 30: the items land at y=2 and y=24, and a third would start at y=56,
					// all at x=2.
					int __topMargin = DisplayRectangle.Y + padding.Vertical;

					for (int i=0; i<Items.Count; i++) 
					{
						CyListBarItem item = Items[i];

						// Items the user has hidden are skipped, but while the parent is hidden
						// every item's Visible reads false, so all items are laid out in that
						// case.
						if (item.Visible || item.Parent == null || !item.Parent.Visible)
						{                           								
							__loc = new Point(this.DisplayRectangle.X + padding.Horizontal, __topMargin);								
							item.Location = __loc;
							// Each item is as wide as the whole control less its DockPadding left
							// and right.
							item.Width = this.Width - this.DockPadding.Left - this.DockPadding.Right;

							__topMargin += item.Height + padding.Vertical;
						}
					}
					break;
				}

				case ListBarStyle.Horizontal:
				{
					int __leftMargin = this.DisplayRectangle.X + padding.Horizontal;
					// Example (Horizontal): client height 100 and vertical padding 2 give items of
					// height 96 at y=2; with horizontal padding 2 and widths 50 and 40, they land
					// at x=2 and x=54.
					int __height = this.ClientRectangle.Height - (2 * padding.Vertical);

					for (int i = 0; i < Items.Count; i++)
					{
						CyListBarItem item = Items[i];

						if (item.Visible || item.Parent == null || !item.Parent.Visible)
						{
							Point __loc = new Point(__leftMargin, padding.Vertical);
							item.Location = __loc;
							item.Height = __height;

							__leftMargin += item.Width + padding.Horizontal;
						}
					}
					break;
				}
			}
			
			this.ResumeLayout(performRealLayout);
			isLayouting = false;
		}

		#region Scroll and size
		/// <summary>
		/// Tests the WS_VSCROLL bit of the value read for this window; reading Handle creates the
		/// window handle if it does not exist yet.
		/// </summary>
		internal bool IsVerticalScrollBarVisible()
		{
			int __style = (int)Win32.User32Api.GetWindowLong(this.Handle, -16);

			if ((__style & WS_VSCROLL) != 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Same test as the vertical check, for the WS_HSCROLL bit.
		/// </summary>
		internal bool IsHorizontalScrollBarVisible()
		{
			int __style = (int)Win32.User32Api.GetWindowLong(this.Handle, -16);

			if ((__style & WS_HSCROLL) != 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Called by the collection editor after a designer edit, and decides by counts alone:
		/// equal counts only reorder the children to match Items, more items than children attaches
		/// each missing item, and fewer removes the children no longer in Items.
		/// </summary>
		internal void SyncControls()
		{
			if (Items.Count == this.Controls.Count)
			{
				Sort();
			}
			else if (Items.Count > this.Controls.Count)
			{
				// Add
				for (int i=0; i<Items.Count; i++)
				{
					if (!this.Controls.Contains(Items[i]))
					{
						this.OnListBarItemAdded(new CyListBarItemEventArgs(Items[i]));
					}
				}
			}
			else
			{
				// Remove
				int i = 0;
				// The index advances only when nothing was removed, because OnListBarItemRemoved
				// takes the child out of Controls and shifts later children down. Each child is
				// cast to CyListBarItem, which OnControlAdded ensures.
				while (i  < this.Controls.Count)
				{
					CyListBarItem item = (CyListBarItem)this.Controls[i];

					if (!Items.Contains(item))
					{
						this.OnListBarItemRemoved(new CyListBarItemEventArgs(item));
					}
					else
					{
						i++;
					}
				}
			}
		}

		/// <summary>
		/// Makes the order of the child controls match Items, then relayouts with an immediate
		/// layout pass and repaints the items. Layout is suspended during the SetChildIndex calls
		/// so children are not rearranged after each move.
		/// </summary>
		internal void Sort()
		{
			this.SuspendLayout();
			for (int i=0; i<this.Items.Count; i++)
			{
				this.Controls.SetChildIndex(Items[i], i);
			}
			this.ResumeLayout(false);
			
			this.DoLayout(true);
			this.Invalidate(true);
		}

		#region Selected methods
		/// <summary>
		/// Out-of-range indexes and divider items are ignored. For an unselected item with Toggle
		/// off, every other item is reset to Normal and the tally zeroed before the item is
		/// selected; with Toggle on, the selection adds to the others until maxSelectedItems is
		/// reached. A selected item is deselected back to Focus only when Toggle is on.
		/// </summary>
		public void SelectItem(int index)
		{
			if ((index >= 0) && (index <= Items.Count - 1))
			{							
				if (Items[index].State != ListBarItemState.Selected)
				{
					if (Items[index].ItemStyle != ListBarItemStyle.Divider)
					{
						if (!this.Toggle)
						{
							// focusedItem is skipped unless it is selected, so the item holding
							// focus keeps its Focus highlight.
							for (int i=0; i<Items.Count; i++)
							{
								if ((Items[i] != focusedItem) || (Items[i].State == ListBarItemState.Selected))
								{
									Items[i].State = ListBarItemState.Normal;
								}
							}
							selectedItemsCount = 0;
						}

						// Example with Toggle on and a cap of 2: selecting items 0 and 1 brings
						// the count to 2; selecting item 2 then fails 2 >= 3 and nothing changes
						// until one is deselected.
						if (maxSelectedItems >= (selectedItemsCount + 1))
						{
							Items[index].State = ListBarItemState.Selected;
							selectedItemsCount += 1;

							ScrollControlIntoView(Items[index]);

							if (ItemSelected != null)
							{
								ItemSelected(this, new CyListBarItemEventArgs(Items[index]));
							}
						}
					}
				}
				else
				{
					if (this.Toggle)
					{
						Items[index].State = ListBarItemState.Focus;
						selectedItemsCount -= 1;

						if (ItemDeselected != null)
						{
							ItemDeselected(this, new CyListBarItemEventArgs(Items[index]));
						}
					}
				}
			}
		}

		/// <summary>
		/// Calls SelectItem(int) for every item whose Tag text equals the string. With Toggle on,
		/// several matches can be selected, and matches already selected are deselected; with
		/// Toggle off, each call clears the previous one, so the last match ends up selected.
		/// </summary>
		public void SelectItem(string tag)
		{
			for (int i=0; i<Items.Count; i++)
			{
				if (Items[i].Tag != null && Items[i].Tag.ToString() == tag)
				{
					SelectItem(i);
				}
			}
		}

		/// <summary>
		/// Only the maxSelectedItems cap applies here: other selections are kept, Toggle and the
		/// divider style are not consulted, and the item is not scrolled into view.
		/// </summary>
		public void SelectItem(CyListBarItem item)
		{
			if (item.State == ListBarItemState.Selected)
			{
				return;
			}

			if (maxSelectedItems >= (selectedItemsCount + 1))
			{
				item.State = ListBarItemState.Selected;
				selectedItemsCount += 1;

				if (ItemSelected != null)
				{
					ItemSelected(this, new CyListBarItemEventArgs(item));
				}
			}
		}

		/// <summary>
		/// Returns the first selected item in Items order, or null when none is selected; with
		/// several selected, the rest are not reported.
		/// </summary>
		public CyListBarItem SelectedItem()
		{
			foreach (CyListBarItem item in Items)
			{
				if (item.IsSelected())
				{
					return item;
				}
			}

			return null;
		}
			
		/// <summary>
		/// Resets every item to Normal except an unselected focusedItem and zeroes the tally,
		/// raising no ItemDeselected events.
		/// </summary>
		public void ClearSelection()
		{
			foreach (CyListBarItem i in Items)
			{
				if ((i != focusedItem) || (i.State == ListBarItemState.Selected))
				{
					i.State = ListBarItemState.Normal;
				}
			}

			selectedItemsCount = 0;
		}
		#endregion

		/// <summary>
		/// Item Bounds are relative to this control, so x and y are in its client coordinates;
		/// hidden items are tested too, and the first hit in Items order is returned.
		/// </summary>
		public CyListBarItem GetItemAt(int x, int y)
		{
			foreach (CyListBarItem item in Items)
			{
				if (item.Bounds.Contains(x, y))
				{
					return item;
				}
			}

			return null;
		}
		#endregion

		#region private methods
		/// <summary>
		/// Removes the Focus state from every item except focusedItem, whose state the item focus
		/// events control; selected items are not touched.
		/// </summary>
		private void ClearFocus() 
		{
			for (int i=0; i<Items.Count; i++) 
			{
				if ((Items[i].State == ListBarItemState.Focus) && (Items[i] != focusedItem)) 
				{
					Items[i].State = ListBarItemState.Normal;
				}
			}
		}
			
		/// <summary>
		/// Derives item and border colors from the EXPLORERBAR visual style class when the
		/// application is themed and that class opens, and from system colors otherwise. The handle
		/// from the previous call is closed before a new one is opened. All colors are assigned
		/// through properties, so ItemColorChanged and BorderColorChanged fire and the items
		/// repaint.
		/// </summary>
		private void ApplyTheme() 
		{						
			const int EBP_HEADERBACKGROUND = 1;
			const int EBP_NORMALGROUPBACKGROUND = 5;
			const int STATE_NORMAL = 1;
			const int TMT_GRADIENTCOLOR1 = 3810;
			const int TMT_GRADIENTCOLOR2 = 3811;

            Color __headerColor = Color.Empty;
			Color __highlightColor = Color.Empty;
			Color __highlightBorderColor = Color.Empty;
			bool __unthemedMode = false;
				
			if (themeManager.IsAppThemed()) 
			{
				if (themeHandle != IntPtr.Zero) 
				{
					themeManager.ManagedCloseThemeData(themeHandle);
				}

                themeHandle = themeManager.ManagedOpenThemeData(this.Handle, "EXPLORERBAR");

				if (themeHandle != (IntPtr)0) 
				{
					__headerColor = themeManager.ManagedGetThemeColor(themeHandle, EBP_HEADERBACKGROUND, STATE_NORMAL, TMT_GRADIENTCOLOR2);
					__highlightColor = themeManager.ManagedGetThemeColor(themeHandle, EBP_NORMALGROUPBACKGROUND, STATE_NORMAL, TMT_GRADIENTCOLOR1);
					// The border color is taken before the header color is lightened, so it stays
					// closer to the theme value.
					__highlightBorderColor = ControlPaint.Light(__headerColor);
				            
					__headerColor = ControlPaint.LightLight(__headerColor);
					__highlightColor = ControlPaint.LightLight(__headerColor);
				} 
				else
				{
					__unthemedMode = true;                    
				}
			} 
			else 
			{
				__unthemedMode = true;
			}

			// The fallback uses the active caption color for headers, a lighter shade of it for
			// focus, and the active border color for borders and dividers.
			if (__unthemedMode) 
			{
				__headerColor = SystemColors.ActiveCaption;
				__highlightColor = ControlPaint.Light(__headerColor);
				__highlightBorderColor = SystemColors.ActiveBorder;
			}

			// The selected border is the header color darkened and then lightened again.
			this.ItemColors.SelectedBorder = ControlPaint.Light(ControlPaint.Dark(__headerColor));
			this.ItemColors.Divider = __highlightBorderColor;
			this.BorderColor = __highlightBorderColor;                      
		    
			this.ItemColors.SelectedBackground = __headerColor;
			this.ItemColors.FocusBackground = __highlightColor;
			this.ItemColors.FocusBorder = __headerColor;

			Invalidate();
	}

		private void InitializeComponent()
		{
			SuspendLayout();

			this.AutoScroll = true;
			this.BackColor = Color.White;

			ResumeLayout(false);
		}
		#endregion

		#region nested classes
		/// <summary>
		/// Lets the designer edit Items in the standard collection dialog, then calls SyncControls
		/// so the child controls match the edited list.
		/// </summary>
		internal class CyListBarItemCollectionEditor : CollectionEditor
		{
			public CyListBarItemCollectionEditor(Type type) : base(type) {}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider isp, object value)
			{
				// The editor is attached to CyListBar.Items, so the context's instance is the
				// owning list bar.
				CyListBar __listBar = (CyListBar)context.Instance;

				object obj = base.EditValue (context, isp, value);

				__listBar.SyncControls();

				return obj;
			}

			/// <summary>
			/// Each item the dialog creates gets the same fixed Name before the designer shows it.
			/// </summary>
			protected override object CreateInstance(Type itemType)
			{
				object __newItem = base.CreateInstance(itemType);

				((CyListBarItem)__newItem).Name = "CyListBarItem";

				return __newItem;					
			}
		}

		#region CyListBarItemCollection class
		/// <summary>
		/// Ordered list of items whose mutators also update the owner's Controls and call
		/// OnListBarItemAdded or OnListBarItemRemoved. DoLayout positions items in this order, and
		/// Sort makes the child controls follow it.
		/// </summary>
		public class CyListBarItemCollection : CollectionBase
		{                        
			#region constructor
			/// <summary>
			/// A null owner is rejected, so every instance is tied to a list bar.
			/// </summary>
			public CyListBarItemCollection(CyListBar owner)
			{                                   
				if (owner == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("owner");
				}

				listBar = owner;
			}

			/// <summary>
			/// Each item of the source collection goes through Add, so it is attached to this owner
			/// and raises ItemAdded.
			/// </summary>
			public CyListBarItemCollection(CyListBar owner, CyListBarItemCollection listBarItems) : this(owner)
			{                                                    
				Add(listBarItems);
			}
			#endregion

			#region inherited properties
			/// <summary>
			/// Read-only indexer; the order changes only through Insert, Remove and Move.
			/// </summary>
			public virtual CyListBarItem this[int index]      
			{                        
				get                 
				{                       
					return List[index] as CyListBarItem;            
				}
			}
			#endregion

			#region public methods
			/// <summary>
			/// Add.
			/// </summary>    
			public void Add(CyListBarItem item)        
			{         
				// List.Add runs first so that OnControlAdded, triggered by Controls.Add, finds the
				// item already listed and does not add it again.
				if (item == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("item");
				}
			
				List.Add(item);   

				if (listBar != null) 
				{
					listBar.Controls.Add(item);
					listBar.OnListBarItemAdded(new CyListBarItemEventArgs(item));
				}
			}   

			/// <summary>
			/// AddRange.
			/// </summary>        
			public void AddRange(CyListBarItem[] listBarItems)         
			{                        
				// Items are added one at a time, so each raises its own ItemAdded and layout pass;
				// a null element throws partway through, leaving the earlier items added.
				if (listBarItems == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("listBarItems");
				}

				for (int i = 0; i < listBarItems.Length; i++)
				{
					Add(listBarItems[i]);
				}
			}

			/// <summary>
			/// Add.
			/// </summary>        
			public void Add(CyListBarItemCollection listBarItems)        
			{                   
				// Walks the source by index and adds each item through Add.
				if (listBarItems == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("listBarItems");
				}

				for (int i = 0; i < listBarItems.Count; i++)
				{
					Add(listBarItems[i]);
				}
			}

			/// <summary>
			/// Insert.
			/// </summary>        
			public void Insert(int index, CyListBarItem listBarItem)        
			{       
				if (listBarItem == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("listBarItem");
				}

				// The item goes into Items at index but is appended to Controls; DoLayout
				// positions it by its Items index regardless of child order.
				List.Insert(index, listBarItem);

				if (listBar != null) 
				{
					listBar.Controls.Add(listBarItem);
					listBar.OnListBarItemAdded(new CyListBarItemEventArgs(listBarItem));
				}
			}

			/// <summary>
			/// Clear.
			/// </summary>           
			public void Clear()        
			{                          
				// Removing from the front through RemoveAt sends every item through Remove, so
				// each is detached and raises ItemRemoved.
				while (Count > 0)
				{
					RemoveAt(0); 
				}
			}

			/// <summary>
			/// Contains.
			/// </summary>            
			public bool Contains(CyListBarItem listBarItem)        
			{                        
				// A null item throws instead of returning false.
				if (listBarItem == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("listBarItem");
				}


				return IndexOf(listBarItem) != -1;            
			}

			/// <summary>
			/// Contains.
			/// </summary>            
			public bool Contains(Control control)        
			{                        
				// Controls that are not items, and null, return false without throwing.
				return control is CyListBarItem && Contains((CyListBarItem)control);            
			}

			/// <summary>
			/// IndexOf.
			/// </summary>            
			public int IndexOf(CyListBarItem listBarItem)        
			{                      
				// A null item throws; an absent item gives -1 after a linear search.
				if (listBarItem == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("listBarItem");
				}

				for (int i = 0; i < Count; i++) 
				{                                
					if (this[i] == listBarItem)                    
					{                                                  
						return i;                        
					}                                
				}                                
					return -1;           
			}

			/// <summary>
			/// Remove.
			/// </summary>            
			public void Remove(CyListBarItem listBarItem)        
			{                        
				if (listBarItem == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("listBarItem");
				}

				// List.Remove runs first so that OnControlRemoved, triggered by Controls.Remove,
				// no longer finds the item and does not call Remove again.
				List.Remove(listBarItem);	

				if (listBar != null) 
				{
					listBar.Controls.Remove(listBarItem);
					listBar.OnListBarItemRemoved(new CyListBarItemEventArgs(listBarItem));
				}
			}

			/// <summary>
			/// RemoveAt.
			/// </summary>            
			public void RemoveAt(int index)        
			{                        
				// An out-of-range index throws from the indexer before anything is removed.
				Remove(this[index]);            
			}

			/// <summary>
			/// Move.
			/// </summary>            
			public void Move(CyListBarItem listBarItem, int index)        
			{                        
				if (listBarItem == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("listBarItem");
				}

				// The target is clamped to 0..Count. Example: with 4 items, Move(x, 9) becomes 4;
				// after x is taken out Count is 3, so 4 > 3 appends x at the end, and Move(x, 3)
				// would insert at the end as well.
				if (index < 0) 
				{
					index = 0;
				}
				else if (index > Count) 
				{
					index = Count;
				}

				if ((!Contains(listBarItem)) || (IndexOf(listBarItem) == index)) 
				{
					return;
				}

				List.Remove(listBarItem);

				if (index > Count)
				{
					List.Add(listBarItem);
				}
				else
				{
					List.Insert(index, listBarItem);
				}

				if (listBar != null)
				{
					// Sort reorders the child controls and relayouts; a move raises no ItemAdded
					// or ItemRemoved.
					listBar.Sort();
				}
			}

			/// <summary>
			/// MoveToTop.
			/// </summary>            
			public void MoveToTop(CyListBarItem listBarItem)        
			{                        
				Move(listBarItem, 0);            
			}

			/// <summary>
			/// MoveToBottom.
			/// </summary>            
			public void MoveToBottom(CyListBarItem listBarItem)        
			{                        
				Move(listBarItem, Count);            
			}
			#endregion

			#region private fields
			private CyListBar listBar;            
			#endregion
		}
		#endregion

		#region PaddingCollection class
		/// <summary>
		/// Holds two gaps in pixels that DoLayout uses around and between items. Each setter stores
		/// a changed value, relayouts and repaints the owner, and raises its PaddingChanged with
		/// this object as sender.
		/// </summary>
		[TypeConverter(typeof(PaddingCollectionTypeConverter))]
		public class PaddingCollection
		{                        
			#region constructor
			public PaddingCollection(CyListBar listBar)
			{                        
				this.listBar = listBar;
                // Both gaps start at 2, matching the DefaultValue attributes; the field
                // initializers of 0 are replaced here.
                horizontal = 2;
                vertical = 2;
			}                   
			#endregion

			#region properties
			[DefaultValue(2), RefreshProperties(RefreshProperties.All), Description("Horizontal padding.")]
			public int Horizontal
			{                        
				set
				{                        
					if (horizontal != value)
					{   
						horizontal = value;

						// Without an owner, only the value is stored.
						if (listBar != null)
						{
							listBar.DoLayout();
							listBar.Invalidate();

							if (listBar.PaddingChanged != null)
							{
								listBar.PaddingChanged(this, new System.EventArgs());
							}
						}
					}
				}
				get 
				{
					return horizontal;
				}
			}                  

			[DefaultValue(2), RefreshProperties(RefreshProperties.All), Description("Vertical padding.")]
			public int Vertical
			{                        
				set
				{                        
					if (vertical != value)
					{                       
						vertical = value; 
					
						if (listBar != null) 
						{							
							listBar.DoLayout();
							listBar.Invalidate();

							if (listBar.PaddingChanged != null)
							{
								listBar.PaddingChanged(this, new System.EventArgs());
							}
						}
					}
				}

				get 
				{
					return vertical;
				}
			}                   
			#endregion

			#region private fields
			private CyListBar listBar;			
			private int horizontal = 0;			
			private int vertical = 0;			
			#endregion
		}
		#endregion

		#region PaddingCollectionTypeConverter class
		/// <summary>
		/// Converts to and from the text form H; V, so horizontal 4 and vertical 6 become the
		/// string 4; 6 and back.
		/// </summary>
		public class PaddingCollectionTypeConverter : ExpandableObjectConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				if (value.GetType() == typeof(string))
				{
					// Splits on the first semicolon only; a string without one falls through to
					// the base converter. Int32.Parse accepts the space after the semicolon and
					// throws on non-numeric text.
					string[] __s = value.ToString().Split(new char[]{';'}, 2);
					if (__s.Length == 2)
					{
						// The new object is given context.Instance as owner, so assigning each
						// value relayouts that list bar and raises PaddingChanged.
						PaddingCollection __p = new PaddingCollection((CyListBar)context.Instance);
						__p.Horizontal = Int32.Parse(__s[0]);
						__p.Vertical = Int32.Parse(__s[1]);
						return __p;
					}
				}
				return base.ConvertFrom(context, culture, value);
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(string) && value is PaddingCollection)
				{
					PaddingCollection p = (PaddingCollection)value;
					// Writes the two numbers with a semicolon and a space between them, the form
					// ConvertFrom reads back.
					return p.Horizontal.ToString() + "; " + p.Vertical.ToString();
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion

		#region ColorCollection class
		/// <summary>
		/// Per-state item colors. Each setter stores a changed value, invalidates every item so it
		/// repaints, and raises the owner's ItemColorChanged with a ListItemColorType naming the
		/// color and this object as sender.
		/// </summary>
		[TypeConverter(typeof(ItemCollectionTypeConverter))]
		public class ColorCollection
		{
			#region constructor
			public ColorCollection(CyListBar listBar)
			{                        
				this.listBar = listBar;

				// These defaults equal the DefaultValue attributes on the properties, so unchanged
				// colors are not serialized.
				selectedBackground = Color.FromArgb(193, 210, 238);
                selectedBorder = Color.FromArgb(49, 106, 197);
				focusBackground = Color.FromArgb(224, 232, 246);
				focusBorder = Color.FromArgb(152, 180, 226);
				background = Color.White;
				borderColor = Color.Black;
				text = Color.Black;
				focusText = Color.Black;
				selectedText = Color.Black;
				divider = Color.FromArgb(127, 157, 185);
			}
			#endregion

			#region public methods
			/// <summary>
			/// Has nothing to release; CyListBar.Dispose calls it.
			/// </summary>
			public void Dispose()
			{
			}
			#endregion

			#region private methods
			/// <summary>
			/// Repaints only the items, not the bar, and reads listBar without a null check, so the
			/// collection needs an owner.
			/// </summary>
			private void InvalidateItems()
			{
				for (int i = 0; i < listBar.Items.Count; i++) 
				{
					listBar.Items[i].Invalidate(); 
				}
			}
			#endregion

			#region properties
			[Description("Color used for item text."), DefaultValue(typeof(Color), "Black")]
			public Color Text
			{                        
				get
				{
					return text;
				}

				set
				{
					if (text != value)
					{
						text = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.Text));
						}
					}
				}
			}                   

			[Description("Text color when item has focus."), DefaultValue(typeof(Color), "Black")]
			public Color FocusText
			{                        
				get
				{
					return focusText;
				}

				set
				{
					if (focusText != value)
					{
						focusText = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.FocusText));
						}
					}
				}
			}              

			[Description("Text color when item is selected."), DefaultValue(typeof(Color), "Black")]
			public Color SelectedText
			{                        
				get
				{
					return selectedText;
				}

				set
				{
					if (selectedText != value)
					{
						selectedText = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.SelectedText));
						}
					}
				}
			}              

			[Description("Background color when item is not selected or has focus."),  DefaultValue(typeof(Color), "White")]
			public Color Background
			{                        
				get
				{
					return background;
				}
				set
				{
					if (background != value)
					{
						background = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.Background));
						}
					}
				}
			}               

			[Description("Border color when item is not selected or has focus."), DefaultValue(typeof(Color), "Black")]
			public Color BorderColor
			{                        
				set
				{                           
					if (borderColor != value)
					{                                
						borderColor = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.Border));
						}
					}
				}

				get
				{                            
					return borderColor;
				}
			}                

			/// <summary>
			/// ApplyTheme assigns this from the theme's border color.
			/// </summary>
			[Description("Color used when item style is set to divider."), DefaultValue(typeof(Color), "127,157,185")]
			public Color Divider
			{                        
				set
				{                          
					if (divider != value)
					{                                
						divider = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.Divider));
						}
					}
				}

				get
				{                            
					return divider;
				}
			}
												
			[Description("Background color when item has focus."), DefaultValue(typeof(Color), "224,232,246")]
			public Color FocusBackground
			{                        
				set
				{
					if (focusBackground != value)
					{                                
						focusBackground = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.FocusBackground));
						}
					}
				}                           

				get
				{
					return focusBackground;
				}
			}                

			[Description("Border color when item has focus."), DefaultValue(typeof(Color), "152,180,226")]
			public Color FocusBorder
			{                        
				set
				{
					if (focusBorder != value)
					{                                
						focusBorder = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.FocusBorder));
						}
					}
				}

				get
				{
					return focusBorder;
				}
			}
			

			/// <summary>
			/// ApplyTheme assigns this from the theme's header color, together with
			/// FocusBackground, FocusBorder and SelectedBorder.
			/// </summary>
			[Description("Background color when item is selected."), DefaultValue(typeof(Color), "193,210,238")]
			public Color SelectedBackground
			{                        
				set
				{
					if (selectedBackground != value)
					{                                
						selectedBackground = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.SelectedBackground));
						}
					}
				}                           

				get
				{
					return selectedBackground;
				}                    
			}                

			[Description("Border color when item is selected."), DefaultValue(typeof(Color),  "49,106,197")]
			public Color SelectedBorder
			{                        
				set
				{                           
					if (selectedBorder != value)
					{                    
						selectedBorder = value;
						InvalidateItems();

						if (listBar.ItemColorChanged != null)
						{
							listBar.ItemColorChanged(this, new ItemColorChangedEventArgs(ListItemColorType.SelectedBorder));
						}
					}
				}

				get
				{
					return selectedBorder;
				}
			}                
			#endregion

			#region private fields
			private Color selectedBackground;			
			private Color selectedBorder;			
			private Color focusBackground;			
			private Color focusBorder;			
			private Color background;			
			private Color borderColor;
			private Color text;			
			private Color focusText;			
			private Color selectedText;			
			private Color divider;

			private CyListBar listBar;			
			#endregion
		}
		#endregion       

		#region BorderStyleCollection class
		/// <summary>
		/// Border styles for the three item states. Each setter stores a changed value, invalidates
		/// all items and raises ItemBorderStyleChanged with the ListBarItemState whose style
		/// changed.
		/// </summary>
		[TypeConverter(typeof(ItemCollectionTypeConverter))]
		public class BorderStyleCollection
		{
			#region constructor
			public BorderStyleCollection(CyListBar listBar)
			{
				this.listBar = listBar;
				// Defaults equal the DefaultValue attributes: no border normally, a solid border
				// when focused or selected.
				normal = ButtonBorderStyle.None;
				focus = ButtonBorderStyle.Solid;
				selected = ButtonBorderStyle.Solid;
			}
			#endregion

			#region public methods
			/// <summary>
			/// Has nothing to release; CyListBar.Dispose calls it.
			/// </summary>
			public void Dispose()
			{
			}
			#endregion

			#region private methods
			/// <summary>
			/// Repaints only the items and reads listBar without a null check, so the collection
			/// needs an owner.
			/// </summary>
			private void InvalidateItems()
			{                      
				for (int i = 0; i < listBar.Items.Count; i++) 
				{ 
					listBar.Items[i].Invalidate(); 
				}
			}
			#endregion

			#region properties
			[DefaultValue(typeof(ButtonBorderStyle), "None"), Description("Border style when item has no focus.")]
			public ButtonBorderStyle Normal
			{               
				get
				{
					return normal;
				}
				set
				{               
					if (normal != value)
					{                        
						normal = value;
						InvalidateItems();

						if (listBar.ItemBorderStyleChanged != null)
						{
							listBar.ItemBorderStyleChanged(this, new ItemBorderStyleChangedEventArgs(ListBarItemState.Normal));
						}
					}
				}
			}

			[DefaultValue(typeof(ButtonBorderStyle), "Solid"), Description("Border style when item has focus.")]
			public ButtonBorderStyle Focus
			{               
				get
				{
					return focus;
				}
				set
				{               
					if (focus != value)
					{                        
						focus = value;
						InvalidateItems();

						if (listBar.ItemBorderStyleChanged != null)
						{
							listBar.ItemBorderStyleChanged(this, new ItemBorderStyleChangedEventArgs(ListBarItemState.Focus));
						}
					}
				}
			}

			[DefaultValue(typeof(ButtonBorderStyle), "Solid"), Description("Border style when item is selected.")]
			public ButtonBorderStyle Selected
			{               
				get
				{
					return selected;
				}
				set
				{               
					if (selected != value)
					{                        
						selected = value;
						InvalidateItems();

						if (listBar.ItemBorderStyleChanged != null)
						{
							listBar.ItemBorderStyleChanged(this, new ItemBorderStyleChangedEventArgs(ListBarItemState.Selected));
						}
					}
				}
			}
			#endregion

			#region private fields
			private readonly CyListBar listBar;
			
			private ButtonBorderStyle normal;            
			private ButtonBorderStyle focus;            
			private ButtonBorderStyle selected;
			#endregion
		}
		#endregion               
		#endregion
	}
}
