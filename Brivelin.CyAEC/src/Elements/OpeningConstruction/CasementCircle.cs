using System;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A round casement inside the rectangle between its nodes.
	/// </summary>
	[Serializable]
	public class CasementCircle : Casement
	{
		public CasementCircle(Construction parent)
			: base(parent, new ShapeCircle())
		{
		}

		public CasementCircle(CasementCircle source)
			: base(source)
		{
		}

		public override object Clone()
		{
			return new CasementCircle(this);
		}
	}
}
