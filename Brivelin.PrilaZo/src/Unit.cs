using System;
using System.Globalization;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// The units one kind of value can be shown in, and the one it is shown in now (the presentation
	/// description). Values are kept in the default unit (the description with ID 0) and converted
	/// for showing and back after entry.
	/// </summary>
	/// <summary>
	/// Switches of the application's unit format.
	/// </summary>
	[Flags]
	public enum UnitFlags
	{
		None = 0,
		Imperial = 1
	}

	[Serializable]
	public class Unit : ICloneable, ICopyable<Unit>
	{
		private static UnitFlags flags = UnitFlags.None;
		private static int precision = 64;

		private UnitType type;
		private UnitDescriptionList descriptions = new UnitDescriptionList();
		private UnitDescription presentationDescription;

		public Unit(UnitType type)
		{
			this.type = type;
		}

		public Unit(Unit source)
		{
			CopyValuesFrom(source);
		}

		/// <summary>
		/// A unit without conversion, for values whose kind has no unit configured.
		/// </summary>
		public static Unit CreateDummyUnit()
		{
			Unit unit = new Unit(UnitType.Common);
			unit.descriptions.Add(new UnitDescription(0, "None", string.Empty, 1, 2));
			return unit;
		}

		/// <summary>
		/// The application's unit format switches (imperial units).
		/// </summary>
		public static UnitFlags Flags
		{
			get { return flags; }
			set { flags = value; }
		}

		/// <summary>
		/// The precision of fractional inch values: the denominator of the smallest fraction.
		/// </summary>
		public static int Precision
		{
			get { return precision; }
			set { precision = value; }
		}

		public UnitType Type
		{
			get { return type; }
		}

		public UnitDescriptionList Descriptions
		{
			get { return descriptions; }
		}

		public UnitDescription DefaultDescription
		{
			get { return FindDescription(0) ?? (descriptions.Count > 0 ? descriptions[0] : null); }
		}

		public UnitDescription PresentationDescription
		{
			get { return presentationDescription ?? DefaultDescription; }
		}

		public bool PresentingDefaultDescription
		{
			get { return object.ReferenceEquals(PresentationDescription, DefaultDescription); }
		}

		/// <summary>
		/// The presentation factor is a power of ten, so converting and rounding loses no digits.
		/// </summary>
		public bool PresentingFactorIsSafelyDivisible
		{
			get
			{
				UnitDescription description = PresentationDescription;
				if (description == null || description.Factor <= 0)
				{
					return false;
				}
				double exponent = Math.Log10(description.Factor);
				return Math.Abs(exponent - Math.Round(exponent)) < 1e-9;
			}
		}

		public bool ShouldBeFormattedImperial
		{
			get { return PresentationDescription != null && PresentationDescription.Imperial; }
		}

		public void SetPresentationDescription(int id)
		{
			UnitDescription description = FindDescription(id);
			if (description != null)
			{
				presentationDescription = description;
			}
		}

		private UnitDescription FindDescription(int id)
		{
			return descriptions.Find(d => d.ID == id);
		}

		/// <summary>
		/// A value in the default unit converted to the presentation unit.
		/// </summary>
		public double GetPresentationValue(double defaultValue)
		{
			UnitDescription description = PresentationDescription;
			return description != null ? defaultValue * description.Factor : defaultValue;
		}

		/// <summary>
		/// A value in the presentation unit converted to the default unit.
		/// </summary>
		public double GetDefaultValue(double presentationValue)
		{
			UnitDescription description = PresentationDescription;
			return description != null && description.Factor != 0 ? presentationValue / description.Factor : presentationValue;
		}

		public string FormatValue(double value, bool appendToken)
		{
			return FormatValue(value, appendToken, -1);
		}

		/// <summary>
		/// A value in the default unit as text in the presentation unit, with the given decimal places
		/// (the description's own when negative), and the unit token if asked for.
		/// </summary>
		public string FormatValue(double value, bool appendToken, int decimalPlaces)
		{
			UnitDescription description = PresentationDescription;
			if (decimalPlaces < 0)
			{
				decimalPlaces = description != null ? description.DecimalPlaces : 2;
			}
			double presentationValue = GetPresentationValue(value);
			if (description != null && description.Imperial)
			{
				return FormatImperial(presentationValue, decimalPlaces);
			}
			string text = presentationValue.ToString("F" + decimalPlaces, CultureInfo.CurrentCulture);
			if (appendToken && description != null && !string.IsNullOrEmpty(description.Token))
			{
				text += " " + description.Token;
			}
			return text;
		}

		private static string FormatImperial(double feet, int decimalPlaces)
		{
			string sign = feet < 0 ? "-" : string.Empty;
			double inches = Math.Round(Math.Abs(feet) * 12.0, decimalPlaces);
			double wholeFeet = Math.Floor(inches / 12.0);
			inches -= wholeFeet * 12.0;
			return string.Format(CultureInfo.CurrentCulture, "{0}{1}' {2}\"", sign, wholeFeet, inches.ToString("F" + decimalPlaces, CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// Feet and inches (5' 3.5", 5', 3.5" or a plain number of feet) as feet.
		/// </summary>
		public double ParseImperialString(string text)
		{
			text = text.Trim();
			bool negative = text.StartsWith("-");
			if (negative)
			{
				text = text.Substring(1);
			}
			double feet = 0;
			int footMark = text.IndexOf('\'');
			if (footMark >= 0)
			{
				feet = double.Parse(text.Substring(0, footMark), CultureInfo.CurrentCulture);
				text = text.Substring(footMark + 1).Trim();
			}
			if (text.EndsWith("\""))
			{
				feet += double.Parse(text.Substring(0, text.Length - 1), CultureInfo.CurrentCulture) / 12.0;
			}
			else if (text.Length > 0)
			{
				feet += double.Parse(text, CultureInfo.CurrentCulture);
			}
			return negative ? -feet : feet;
		}

		/// <summary>
		/// Reads the descriptions from the category named after the unit type: one sub category per
		/// description with the options ID, Name, LocalizedName, Token, Factor, DecimalPlaces and
		/// Imperial; the category's option PresentationID picks the presentation description.
		/// </summary>
		public void ReadDescriptions(CyConfig unitConfig)
		{
			CyConfigCategory category = unitConfig.Categories[type.ToString()];
			if (category == null)
			{
				return;
			}
			foreach (CyConfigCategory item in category.Categories)
			{
				string name = item.GetValue("Name", item.ItemName);
				descriptions.Add(new UnitDescription(
					item.GetValue("ID", descriptions.Count),
					name,
					item.GetValue("LocalizedName", name),
					item.GetValue("Token", string.Empty),
					item.GetValue("Factor", 1.0),
					item.GetValue("DecimalPlaces", 2),
					item.GetValue("Imperial", false)));
			}
			SetPresentationDescription(category.GetValue("PresentationID", 0));
		}

		public object Clone()
		{
			return new Unit(this);
		}

		public void CopyValuesTo(Unit destination)
		{
			destination.CopyValuesFrom(this);
		}

		public void CopyValuesFrom(Unit source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			if (object.ReferenceEquals(source, this))
			{
				return;
			}
			type = source.type;
			descriptions = new UnitDescriptionList();
			descriptions.AddRange(source.descriptions);
			presentationDescription = source.presentationDescription;
		}
	}
}
