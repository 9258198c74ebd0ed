using System;
using System.Collections.Generic;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// One unit a kind of value can be shown in: a value in the default unit times Factor gives the
	/// value in this unit.
	/// </summary>
	[Serializable]
	public class UnitDescription
	{
		private readonly int id;
		private readonly string name;
		private readonly string localizedName;
		private readonly string token;
		private readonly double factor;
		private readonly int decimalPlaces;
		private readonly bool imperial;

		public UnitDescription(int id, string name, string token, double factor, int decimalPlaces)
			: this(id, name, name, token, factor, decimalPlaces, false)
		{
		}

		public UnitDescription(int id, string name, string localizedName, string token, double factor, int decimalPlaces, bool imperial)
		{
			this.id = id;
			this.name = name;
			this.localizedName = localizedName;
			this.token = token;
			this.factor = factor;
			this.decimalPlaces = decimalPlaces;
			this.imperial = imperial;
		}

		public int ID
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}

		public string LocalizedName
		{
			get { return localizedName; }
		}

		public string Token
		{
			get { return token; }
		}

		public double Factor
		{
			get { return factor; }
		}

		public int DecimalPlaces
		{
			get { return decimalPlaces; }
		}

		/// <summary>
		/// The most decimal places values in this unit are rounded to.
		/// </summary>
		public int MaxDecimalPlaces
		{
			get { return decimalPlaces; }
		}

		/// <summary>
		/// Values in this unit are feet, shown and entered as feet and inches (5' 3.5").
		/// </summary>
		public bool Imperial
		{
			get { return imperial; }
		}

		public override string ToString()
		{
			return localizedName;
		}
	}

	/// <summary>
	/// The descriptions of a unit, by position or by (localized) name.
	/// </summary>
	[Serializable]
	public class UnitDescriptionList : List<UnitDescription>
	{
		public UnitDescription this[string name]
		{
			get { return Find(d => d.LocalizedName == name || d.Name == name); }
		}
	}
}
