/*
 * Holds one clickable item shown on a sketch, either a drawn primitive with its host control or a
 * text label with position, size, font and colour. The text constructors all chain to the first
 * one, which adopts the control's font. The others then set their own font, size or colour on top
 * of it. The Font setter and the copy constructor decide whether the item owns its current font,
 * and the setter disposes only a font the item owns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Sketches
{
	public class SketchItem
	{
		private EventHandler _itemClicked;
		public event EventHandler ItemClicked
		{
			add
			{
				// Lock-free add: if another thread changes the delegate between the read and the
				// swap, CompareExchange returns a different value and the loop retries with the
				// fresh delegate.
				for (; ;)
				{
					EventHandler oldValue = _itemClicked;
					EventHandler newValue = (EventHandler)Delegate.Combine(oldValue,
																										value);
					if (System.Threading.Interlocked.CompareExchange(ref _itemClicked,
																		 newValue,
																		 oldValue) == oldValue)
						break;
				}
			}

			remove
			{
				// Same compare-and-swap retry loop as add, so concurrent unsubscriptions are not
				// lost.
				for (; ;)
				{
					EventHandler oldValue = _itemClicked;
					EventHandler newValue = (EventHandler)Delegate.Remove(oldValue,
																										value);
					if (System.Threading.Interlocked.CompareExchange(ref _itemClicked,
																		 newValue,
																		 oldValue) == oldValue)
						break;
				}
			}
		}
		private readonly SketchPrimitive primitive;
		private readonly Control control;
		/// <summary>
		/// -1 is the value used when no index is given.
		/// </summary>
		private int controlListIndex = -1;
		private object tag;

		#region text item
		/// <summary>
		/// These text fields keep their defaults when the item is built from a primitive.
		/// </summary>
		private Vector2 position = new Vector2();
		private Vector2 size = new Vector2();
		private string text = string.Empty;
		private Font font = new Font(ResourceHelper.GetString("strSketchItemFontDefault"),
																	10,
																	FontStyle.Bold);
		private bool ownsFont = true;
		private Color color = Color.Transparent;
		#endregion
		#region constructor
		public SketchItem(Control control,
											Vector2 position,
											string text)
		{
			this.control = control;
			this.position = position;
			this.text = text;
			// This disposes and replaces the default font built in the field initializer. Control
			// must be non-null here, or this line throws.
			font.Dispose();
			font = control.Font;
			ownsFont = false;
		}
		/// <summary>
		/// The control's font is replaced by a new font of the given size in the control's font
		/// family, and the item owns that new font.
		/// </summary>
		public SketchItem(Control control,
											Vector2 position,
											string text,
											float fontSize)
			: this(control, position, text)
		{
			this.font = new Font(control.Font.Name,
													fontSize);
			this.ownsFont = true;
		}
		/// <summary>
		/// The given font is stored without copying, and ownership stays false from the chained
		/// constructor, so the caller keeps disposing it.
		/// </summary>
		public SketchItem(Control control,
											Vector2 position,
											string text,
											Font font)
			:
		this(control,
			position,
			text)
		{
			this.font = font;
		}
		public SketchItem(Control control,
											Vector2 position,
											string text,
											Font font,
											Color clr)
			: this(control,
			position,
			text,
			font)
		{
			this.color = clr;
		}
		/// <summary>
		/// The font stays the control's font. Only size and colour are added.
		/// </summary>
		public SketchItem(Control control,
											Vector2 position,
											string text,
											Vector2 size,
											Color clr)
			: this(control,
			position,
			text)
		{
			this.size = size;
			this.color = clr;
		}
		public SketchItem(SketchPrimitive element,
											Control control)
			: this(element,
			control,
			-1,
			null)
		{
		}
		public SketchItem(SketchPrimitive element,
											Control control,
											int controlListIndex,
											object tag)
		{
			this.primitive = element;
			this.control = control;
			this.controlListIndex = controlListIndex;
			this.tag = tag;
		}
		/// <summary>
		/// The primitive, position and size are cloned so the copy does not share them with the
		/// source. Control and tag are shared by reference. The cloned font belongs to the copy.
		/// </summary>
		public SketchItem(SketchItem sourceItem)
		{
			if (sourceItem.primitive != null)
				primitive = (SketchPrimitive)sourceItem.Element.Clone();
			control = sourceItem.Control;
			controlListIndex = sourceItem.ControlListIndex;
			tag = sourceItem.tag;

			position = (Vector2)sourceItem.Position.Clone();
			size = (Vector2)sourceItem.Size.Clone();
			text = sourceItem.Text;
			font.Dispose();
			font = (Font)sourceItem.Font.Clone();
			color = sourceItem.Color;
		}
		#endregion
		/// <summary>
		/// Raises ItemClicked with this item as sender and null event args.
		/// </summary>
		protected internal void FireClickedEvent()
		{
			if (_itemClicked != null)
				_itemClicked(this, null);
		}
		#region public properties
		public Control Control
		{
			get
			{
				return control;
			}
		}
		public SketchPrimitive Element
		{
			get
			{
				return primitive;
			}
		}
		public Vector2 Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
		public Vector2 Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				// The old font is disposed on replace only if the item created it. A font passed to a
				// constructor, or shared from control.Font, is left to its owner.
				if (ownsFont && font != null)
					font.Dispose();
				font = value;
				ownsFont = false;
			}
		}
		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}
		public string Text
		{
			set
			{
				// The text is stored as given.
				text = value;
			}
			get
			{
				return text;
			}
		}
		public int ControlListIndex
		{
			get
			{
				return controlListIndex;
			}
			set
			{
				controlListIndex = value;
			}
		}
		/// <summary>
		/// Returns -1 when the control is not a ComboBox. Setting the value on any other control
		/// does nothing.
		/// </summary>
		public int ControlSelectedIndex
		{
			get
			{
				ComboBox comboBox = control as ComboBox;
				if (comboBox == null)
					return -1;
				return comboBox.SelectedIndex;
			}
			set
			{
				ComboBox comboBox = control as ComboBox;
				if (comboBox != null)
					comboBox.SelectedIndex = value;
			}
		}
		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}
		#endregion
	}
}
