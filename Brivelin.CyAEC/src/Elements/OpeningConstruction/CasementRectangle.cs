/*
 * A casement outlined by a ShapeRect, which Casement.Compute fits between the corners it finds
 * inside the frame.
 */
using System;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A rectangular casement.
	/// </summary>
	[Serializable]
	public class CasementRectangle : Casement
	{
		public CasementRectangle(Construction parent)
			: base(parent, new ShapeRect())
		{
		}

		public CasementRectangle(CasementRectangle source)
			: base(source)
		{
		}

		public override object Clone()
		{
			return new CasementRectangle(this);
		}
	}
}
