using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Floor;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A floor: the build-up lying on a story's level, from its properties' Level up by its thickness.
	/// </summary>
	[Serializable]
	public class BaseFloor : BaseSlab
	{
		public BaseFloor(Document doc, BFoil foil, Poly2 contour, Poly2List holes, System.Collections.IEnumerable properties)
			: base(doc, foil, contour, holes, properties)
		{
		}

		public BaseFloor(BaseFloor source)
			: base(source)
		{
		}

		protected BaseFloor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseFloorProperties FloorProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseFloorProperties)) as BaseFloorProperties; }
		}

		/// <summary>
		/// The room the floor lies in: its parent in the element tree, or null.
		/// </summary>
		public BRoom Room
		{
			get { return FindParent(typeof(BRoom)) as BRoom; }
		}

		public override double BottomLevel
		{
			get { return FoilLevel + FloorProps.Level; }
		}

		public override object Clone()
		{
			BaseFloor clone = new BaseFloor(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseFloor(this);
		}
	}
}
