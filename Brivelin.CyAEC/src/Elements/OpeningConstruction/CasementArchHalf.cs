using System;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A casement under half an arch, rising to the right or, Mirrored, to the left.
	/// </summary>
	[Serializable]
	public class CasementArchHalf : CasementArch
	{
		public CasementArchHalf(Construction parent, ArchType archType)
			: base(parent, archType, new ShapeArchHalf())
		{
		}

		public CasementArchHalf(CasementArchHalf source)
			: base(source)
		{
		}

		public bool Mirrored
		{
			get { return ((ShapeArchHalf)Shape).Mirrored; }
			set { ((ShapeArchHalf)Shape).Mirrored = value; }
		}

		public override object Clone()
		{
			return new CasementArchHalf(this);
		}
	}
}
