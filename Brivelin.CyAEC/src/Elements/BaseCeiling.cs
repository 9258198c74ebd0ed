using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A ceiling: the slab over a story. Its top lies at its properties' Level above the story's level, its underside one thickness lower.
	/// </summary>
	[Serializable]
	public class BaseCeiling : BaseSlab, IAreaProvider, IVolumeProvider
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

		/// <summary>
		/// Area of the ceiling: its outline less its holes. A ceiling has one area, whatever the options.
		/// </summary>
		public double GetArea(params object[] options)
		{
			double area = Math.Abs(contour.Area);
			foreach (Poly2 hole in holes)
				area -= Math.Abs(hole.Area);
			return area;
		}

		/// <summary>
		/// The area of the ceiling's underside with its formula, or null when the outline has no area.
		/// </summary>
		public AreaResult GetAreaResult(params object[] options)
		{
			Poly2List contours = new Poly2List();
			contours.Add(Oriented(contour, true));
			foreach (Poly2 hole in holes)
				contours.Add(Oriented(hole, false));
			return FormulaCreator.CreateAreaResult(new Poly3Ex(new Poly2Ex(contours), BottomLevel));
		}

		public double GetVolume(params object[] options)
		{
			return Volume;
		}

		/// <summary>
		/// The ceiling's solid with its formula, or null while the ceiling has none.
		/// </summary>
		public VolumeResult GetVolumeResult(params object[] options)
		{
			foreach (Solid solid in solids)
				return FormulaCreator.CreateVolumeResult(solid);
			return null;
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

		/// <summary>
		/// Cuts a hole through the ceiling: its plan outline becomes a hole of the slab. The hole
		/// stays an element of its own on the foil, not a child: a ceiling in an element tree is
		/// left out by the building tools (move, rotate, copy).
		/// </summary>
		public override int AddChildElement(IAECElement childElement, bool undoRedo)
		{
			BaseHole hole = childElement as BaseHole;
			if (hole == null)
				return base.AddChildElement(childElement, undoRedo);
			AddHole(hole.GetPlanContour());
			return -1;
		}
	}
}
