/*
 * Holds one named option value, with lazily created sub options, and converts values to and from
 * the text kept in the configuration file. GetValueType picks a CyConfigValueType for a value,
 * ToText writes the value for that type, and FromText turns the text and the stored type number
 * back into a value. An enum or a value provider also needs its class name, which FromText
 * resolves through FindType. Parsing errors are not caught here; they reach the caller, which for
 * reading is ReadOptions, where they are logged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A named value of a configuration category; it may hold sub options of its own. The value is
	/// stored in the configuration file as text together with its CyConfigValueType.
	/// </summary>
	public class CyConfigOption : CyConfigBase
	{
		private object value;
		private CyConfigOptionCollection subOptions;
		/// <summary>
		/// Null means the type is worked out from the current value each time it is asked for.
		/// </summary>
		private CyConfigValueType? declaredType;

		public CyConfigOption(string itemName)
			: base(itemName)
		{
		}

		public CyConfigOption(string itemName, object value)
			: base(itemName)
		{
			this.value = value;
		}

		public override CyConfigBaseType BaseType
		{
			get { return CyConfigBaseType.CyConfigOption; }
		}

		public object Value
		{
			get { return value; }
			set
			{
				// Setting an equal value raises no change, but arrays compare by reference, so a
				// new array with the same contents still counts as a change and marks the parents
				// changed.
				if (!object.Equals(this.value, value))
				{
					this.value = value;
					OnChanged(this, new CyConfigOptionEventArgs(this, CyConfigBaseAction.Changed));
				}
			}
		}

		/// <summary>
		/// The type the value is stored as: worked out from the value unless a type was set (as
		/// MaterialName for a string naming a material).
		/// </summary>
		public CyConfigValueType ValueType
		{
			get { return declaredType ?? GetValueType(value); }
			set { declaredType = value; }
		}

		public CyConfigOptionCollection SubOptions
		{
			get
			{
				// Created on first access only; HasSubOptions reads the field directly so checking
				// for sub options does not create an empty collection.
				if (subOptions == null)
				{
					subOptions = new CyConfigOptionCollection(this);
				}
				return subOptions;
			}
		}

		internal bool HasSubOptions
		{
			get { return subOptions != null && subOptions.Count > 0; }
		}

		#region Value conversion

		internal static CyConfigValueType GetValueType(object value)
		{
			if (value == null) return CyConfigValueType.NullReference;
			// Order matters: providers and enums are caught before the name lookup, and Matrix
			// explicitly, since its namespace is System.Drawing.Drawing2D and matches neither
			// lookup below.
			if (value is ICyConfigValueProvider) return CyConfigValueType.CyConfigValueProvider;
			if (value is Enum) return CyConfigValueType.SystemEnum;
			if (value is double[]) return CyConfigValueType.SystemDoubleArray;
			if (value is int[]) return CyConfigValueType.SystemInt32Array;
			if (value is Matrix) return CyConfigValueType.SystemDrawingDrawing2DMatrix;
			CyConfigValueType type;
			// Maps a type name onto an enum member, for example an int becomes SystemInt32 and a
			// Point in System.Drawing becomes SystemDrawingPoint; the namespace check keeps a
			// same-named type from elsewhere out, and anything unmatched becomes Unknown, which
			// ToText refuses.
			if (Enum.TryParse("System" + value.GetType().Name, out type) && type != CyConfigValueType.SystemEnum && value.GetType().Namespace == "System")
				return type;
			if (Enum.TryParse("SystemDrawing" + value.GetType().Name, out type) && value.GetType().Namespace == "System.Drawing")
				return type;
			return CyConfigValueType.Unknown;
		}

		private static string Join<T>(params T[] values)
		{
			// Comma-separated invariant text, for example Join(3, -4) gives "3,-4".
			return string.Join(",", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray());
		}

		private static float[] Floats(string text)
		{
			return text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}

		private static int[] Ints(string text)
		{
			// Empty text gives an empty array, which is what Join writes for an empty int array.
			return text.Length == 0 ? new int[0] : text.Split(',').Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}

		/// <summary>
		/// The value as stored text (numbers in invariant form); null for a value type that cannot be
		/// stored.
		/// </summary>
		internal static string ToText(object value, CyConfigValueType type)
		{
			switch (type)
			{
				case CyConfigValueType.NullReference: return string.Empty;
				case CyConfigValueType.CyConfigValueProvider: return ((ICyConfigValueProvider)value).ValuesToString();
				case CyConfigValueType.SystemEnum: return value.ToString();
				// The "R" format writes enough digits for double.Parse in FromText to give back
				// the same value.
				case CyConfigValueType.SystemDouble: return ((double)value).ToString("R", CultureInfo.InvariantCulture);
				case CyConfigValueType.SystemSingle: return ((float)value).ToString("R", CultureInfo.InvariantCulture);
				// The round-trip form keeps the Kind, which FromText restores through
				// DateTimeStyles.RoundtripKind.
				case CyConfigValueType.SystemDateTime: return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
				// Stored as ticks, for example 1.5 seconds as "15000000".
				case CyConfigValueType.SystemTimeSpan: return ((TimeSpan)value).Ticks.ToString(CultureInfo.InvariantCulture);
				// Stored as the 32-bit ARGB number, for example opaque red as "-65536".
				case CyConfigValueType.SystemDrawingColor: return ((Color)value).ToArgb().ToString(CultureInfo.InvariantCulture);
				case CyConfigValueType.SystemDrawingPoint: Point p = (Point)value; return Join(p.X, p.Y);
				case CyConfigValueType.SystemDrawingPointF: PointF pf = (PointF)value; return Join(pf.X, pf.Y);
				case CyConfigValueType.SystemDrawingSize: Size s = (Size)value; return Join(s.Width, s.Height);
				case CyConfigValueType.SystemDrawingSizeF: SizeF sf = (SizeF)value; return Join(sf.Width, sf.Height);
				case CyConfigValueType.SystemDrawingRectangle: Rectangle r = (Rectangle)value; return Join(r.X, r.Y, r.Width, r.Height);
				case CyConfigValueType.SystemDrawingRectangleF: RectangleF rf = (RectangleF)value; return Join(rf.X, rf.Y, rf.Width, rf.Height);
				// The six matrix elements in Elements order, which FromText passes back to the
				// Matrix constructor in that order.
				case CyConfigValueType.SystemDrawingDrawing2DMatrix: return Join(((Matrix)value).Elements);
				case CyConfigValueType.SystemDoubleArray: return string.Join(",", ((double[])value).Select(d => d.ToString("R", CultureInfo.InvariantCulture)).ToArray());
				case CyConfigValueType.SystemInt32Array: return Join((int[])value);
				case CyConfigValueType.Unknown: return null;
				// Covers booleans, integers, strings and types with no case of their own,
				// MaterialName among them.
				default: return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Turns stored text back into a value; valueClass names the type of an enum or value provider.
		/// </summary>
		internal static object FromText(string text, CyConfigValueType type, string valueClass)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;
			switch (type)
			{
				case CyConfigValueType.NullReference: return null;
				case CyConfigValueType.SystemBoolean: return bool.Parse(text);
				case CyConfigValueType.SystemByte: return byte.Parse(text, ci);
				// Only the first character is kept, and empty text throws.
				case CyConfigValueType.SystemChar: return text[0];
				case CyConfigValueType.SystemDateTime: return DateTime.Parse(text, ci, DateTimeStyles.RoundtripKind);
				case CyConfigValueType.SystemDecimal: return decimal.Parse(text, ci);
				case CyConfigValueType.SystemDouble: return double.Parse(text, ci);
				case CyConfigValueType.SystemGuid: return new Guid(text);
				case CyConfigValueType.SystemInt16: return short.Parse(text, ci);
				case CyConfigValueType.SystemInt32: return int.Parse(text, ci);
				case CyConfigValueType.SystemInt64: return long.Parse(text, ci);
				case CyConfigValueType.SystemSByte: return sbyte.Parse(text, ci);
				case CyConfigValueType.SystemSingle: return float.Parse(text, ci);
				case CyConfigValueType.SystemString: return text;
				case CyConfigValueType.SystemTimeSpan: return new TimeSpan(long.Parse(text, ci));
				case CyConfigValueType.SystemUInt16: return ushort.Parse(text, ci);
				case CyConfigValueType.SystemUInt32: return uint.Parse(text, ci);
				case CyConfigValueType.SystemUInt64: return ulong.Parse(text, ci);
				case CyConfigValueType.SystemDrawingColor: return Color.FromArgb(int.Parse(text, ci));
				case CyConfigValueType.SystemDrawingPoint: int[] p = Ints(text); return new Point(p[0], p[1]);
				case CyConfigValueType.SystemDrawingPointF: float[] pf = Floats(text); return new PointF(pf[0], pf[1]);
				case CyConfigValueType.SystemDrawingSize: int[] s = Ints(text); return new Size(s[0], s[1]);
				case CyConfigValueType.SystemDrawingSizeF: float[] sf = Floats(text); return new SizeF(sf[0], sf[1]);
				case CyConfigValueType.SystemDrawingRectangle: int[] r = Ints(text); return new Rectangle(r[0], r[1], r[2], r[3]);
				case CyConfigValueType.SystemDrawingRectangleF: float[] rf = Floats(text); return new RectangleF(rf[0], rf[1], rf[2], rf[3]);
				case CyConfigValueType.SystemDrawingDrawing2DMatrix: float[] m = Floats(text); return new Matrix(m[0], m[1], m[2], m[3], m[4], m[5]);
				case CyConfigValueType.SystemDoubleArray: return text.Length == 0 ? new double[0] : text.Split(',').Select(d => double.Parse(d, ci)).ToArray();
				case CyConfigValueType.SystemInt32Array: return Ints(text);
				// A plug-in's enum, read at the start before the plug-ins are loaded, stays its text;
				// the plug-in reads it with its own type (GetValue parses it).
				case CyConfigValueType.SystemEnum: Type enumType = FindType(valueClass, false); return enumType == null ? (object)text : Enum.Parse(enumType, text);
				case CyConfigValueType.CyConfigValueProvider:
					// The true argument allows a non-public parameterless constructor; the
					// provider then gets the text its own ValuesToString wrote.
					ICyConfigValueProvider provider = (ICyConfigValueProvider)Activator.CreateInstance(FindType(valueClass), true);
					provider.InitializeWithString(text);
					return provider;
				// Types with no case here, MaterialName among them, come back as the stored text
				// unchanged.
				default: return text;
			}
		}

		private static Type FindType(string typeName, bool throwOnError = true)
		{
			// The stored class name is assembly-qualified as WriteOptions writes it; if that
			// cannot be resolved, the type's full name is searched in every assembly already
			// loaded, first match winning.
			Type type = Type.GetType(typeName);
			if (type != null)
			{
				return type;
			}
			string fullName = typeName.Split(',')[0].Trim();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(fullName);
				if (type != null)
				{
					return type;
				}
			}
			if (!throwOnError)
				return null;
			throw new BaseArgumentException(string.Format("Unknown type '{0}'.", typeName), "typeName");
		}

		#endregion
	}
}
