using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Floor;
using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A floor: the build-up lying on a story's level, from its properties' Level up by its thickness.
	/// </summary>
	[Serializable]
	public class BaseFloor : BaseSlab
	{
		private bool automatic;

		/// <param name="doc">The document.</param>
		/// <param name="foil">The story's foil, whose plane gives the story's level.</param>
		/// <param name="contour">The plan outline.</param>
		/// <param name="holes">Holes through it, or null.</param>
		/// <param name="properties">Its BaseFloorProperties and build-up; copies are kept.</param>
		public BaseFloor(Document doc, BFoil foil, Poly2 contour, Poly2List holes, System.Collections.IEnumerable properties)
			: base(doc, contour, holes)
		{
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			foreach (BaseProperties props in properties)
				objectProps.Add((BaseProperties)props.Clone());
			if (FloorProps == null)
				throw new BaseArgumentException("The properties hold no BaseFloorProperties.");
			if (foil != null && foil.WorkingPlane != null)
				transformation.MoveTo(0.0, 0.0, foil.WorkingPlane.PlanePoint.z);
			ConstructSolidGeometry();
		}

		public BaseFloor(BaseFloor source)
			: base(source)
		{
			automatic = source.automatic;
		}

		protected BaseFloor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			automatic = info.GetBoolean("Automatic");
		}

		public BaseFloorProperties FloorProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseFloorProperties)) as BaseFloorProperties; }
		}

		/// <summary>
		/// True when the outline follows the story's walls.
		/// </summary>
		public bool Automatic
		{
			get { return automatic; }
			set { automatic = value; }
		}

		public override double Thickness
		{
			get { return FloorProps.Thickness; }
		}

		public override double BottomLevel
		{
			get { return FoilLevel + FloorProps.Level; }
		}

		private double FoilLevel
		{
			get { return transformation.Matrix.Origin.z; }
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

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Automatic", automatic);
		}
	}
}
