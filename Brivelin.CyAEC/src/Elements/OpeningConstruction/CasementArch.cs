/*
 * A casement outlined by a ShapeArch, which Casement.Compute fits between the casement's corners;
 * its arch settings are read and written straight on that shape.
 */
using System;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A casement whose top (and bottom) is an arch of the given rise.
	/// </summary>
	[Serializable]
	public class CasementArch : Casement
	{
		public CasementArch(Construction parent, ArchType archType)
			: this(parent, archType, new ShapeArch())
		{
		}

		/// <summary>
		/// Lets a subclass pass its own ShapeArch kind; the arch type and a top rise of 0.3 are set
		/// only after the base constructor has stored the shape.
		/// </summary>
		protected CasementArch(Construction parent, ArchType archType, ShapeArch shape)
			: base(parent, shape)
		{
			shape.Type = archType;
			shape.ArchRiseTop = 0.3;
		}

		public CasementArch(CasementArch source)
			: base(source)
		{
		}

		private ShapeArch Arch
		{
			// The cast holds for shapes passed by these constructors, which are all ShapeArch.
			get { return (ShapeArch)Shape; }
		}

		public ArchType ArchType
		{
			get { return Arch.Type; }
			set { Arch.Type = value; }
		}

		public double ArchRiseTop
		{
			get { return Arch.ArchRiseTop; }
			set { Arch.ArchRiseTop = value; }
		}

		public double ArchRiseBottom
		{
			get { return Arch.ArchRiseBottom; }
			set { Arch.ArchRiseBottom = value; }
		}

		public override object Clone()
		{
			return new CasementArch(this);
		}
	}
}
