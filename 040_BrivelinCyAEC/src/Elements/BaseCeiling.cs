using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A ceiling: the slab over a story. Its top lies at its properties' Level above the story's level, its underside one thickness lower.
	/// </summary>
	[Serializable]
	public class BaseCeiling : BaseSlab
	{
		public BaseCeiling(Document doc, BFoil foil, Poly2 contour, Poly2List holes, System.Collections.IEnumerable properties)
			: base(doc, foil, contour, holes, properties)
		{
		}

		public BaseCeiling(BaseCeiling source)
			: base(source)
		{
		}

		protected BaseCeiling(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseCeilingProperties CeilingProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseCeilingProperties)) as BaseCeilingProperties; }
		}

		public override double BottomLevel
		{
			get { return FoilLevel + CeilingProps.Level - Thickness; }
		}

		public override object Clone()
		{
			BaseCeiling clone = new BaseCeiling(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseCeiling(this);
		}
	}
}
