using System;
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A named cross section of a frame, casement or bar: its width in the view and its depth
	/// across the wall.
	/// </summary>
	[Serializable]
	public class Profile : ICloneable
	{
		private string name;
		private double width = 0.07;
		private double depth = 0.04;
		private int materialIndexInside;
		private int materialIndexOutside;

		public Profile(string name)
		{
			this.name = name ?? string.Empty;
		}

		public Profile(string name, double width, double depth)
			: this(name)
		{
			this.width = width;
			this.depth = depth;
		}

		public Profile(Profile source)
		{
			CopyValuesFrom(source);
		}

		public string Name
		{
			get { return name; }
			set { name = value ?? string.Empty; }
		}

		public double Width
		{
			get { return width; }
			set { width = value; }
		}

		public double Depth
		{
			get { return depth; }
			set { depth = value; }
		}

		/// <summary>
		/// Index of the profile's inside material in the construction properties' materials.
		/// </summary>
		public int MaterialIndexInside
		{
			get { return materialIndexInside; }
			set { materialIndexInside = value; }
		}

		/// <summary>
		/// Index of the profile's outside material in the construction properties' materials.
		/// </summary>
		public int MaterialIndexOutside
		{
			get { return materialIndexOutside; }
			set { materialIndexOutside = value; }
		}

		public void CopyValuesFrom(Profile source)
		{
			name = source.name;
			width = source.width;
			depth = source.depth;
			materialIndexInside = source.materialIndexInside;
			materialIndexOutside = source.materialIndexOutside;
		}

		public object Clone()
		{
			return new Profile(this);
		}

		public override string ToString()
		{
			return name;
		}
	}

	/// <summary>
	/// The profiles of a construction; frames, casements and bars refer to its entries.
	/// </summary>
	[Serializable]
	public class ProfileList : List<Profile>
	{
		/// <summary>
		/// Index of this very profile object (not of an equal one), or -1.
		/// </summary>
		public int IndexOfReference(Profile profile)
		{
			for (int i = 0; i < Count; i++)
				if (object.ReferenceEquals(this[i], profile))
					return i;
			return -1;
		}

		/// <summary>
		/// The first profile of the given size, or null.
		/// </summary>
		public Profile Find(double width, double depth)
		{
			foreach (Profile p in this)
				if (Util.NearEqual(p.Width, width) && Util.NearEqual(p.Depth, depth))
					return p;
			return null;
		}

		/// <summary>
		/// Takes over the values of source entry by entry, keeping the entries that elements
		/// refer to; extra entries are added or removed.
		/// </summary>
		public void CopyValuesFrom(ProfileList source)
		{
			for (int i = 0; i < source.Count; i++)
			{
				if (i < Count)
					this[i].CopyValuesFrom(source[i]);
				else
					Add(new Profile(source[i]));
			}
			if (Count > source.Count)
				RemoveRange(source.Count, Count - source.Count);
		}
	}
}
