using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A ceiling: the slab over a story. Its top lies at its properties' Level above the story's level, its underside one thickness lower.
	/// </summary>
	[Serializable]
	public class BaseCeiling : BaseSlab
	{
		private bool automatic;

		/// <param name="doc">The document.</param>
		/// <param name="foil">The story's foil, whose plane gives the story's level.</param>
		/// <param name="contour">The plan outline.</param>
		/// <param name="holes">Holes through it, or null.</param>
		/// <param name="properties">Its BaseCeilingProperties and build-up; copies are kept.</param>
		public BaseCeiling(Document doc, BFoil foil, Poly2 contour, Poly2List holes, System.Collections.IEnumerable properties)
			: base(doc, contour, holes)
		{
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			foreach (BaseProperties props in properties)
				objectProps.Add((BaseProperties)props.Clone());
			if (CeilingProps == null)
				throw new BaseArgumentException("The properties hold no BaseCeilingProperties.");
			if (foil != null && foil.WorkingPlane != null)
				transformation.MoveTo(0.0, 0.0, foil.WorkingPlane.PlanePoint.z);
			ConstructSolidGeometry();
		}

		public BaseCeiling(BaseCeiling source)
			: base(source)
		{
			automatic = source.automatic;
		}

		protected BaseCeiling(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			automatic = info.GetBoolean("Automatic");
		}

		public BaseCeilingProperties CeilingProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseCeilingProperties)) as BaseCeilingProperties; }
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
			get { return CeilingProps.Thickness; }
		}

		public override double BottomLevel
		{
			get { return FoilLevel + CeilingProps.Level - Thickness; }
		}

		private double FoilLevel
		{
			get { return transformation.Matrix.Origin.z; }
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

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Automatic", automatic);
		}
	}
}
