using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Quantities of an element standing upright on its plan sections (supports, chimneys): the
	/// first section is the outline, the others are shafts through it.
	/// </summary>
	internal static class PrismQuantities
	{
		/// <summary>
		/// The section at the foot: the outline less the shafts.
		/// </summary>
		public static AreaResult GetContactArea(Poly2List sections, double level)
		{
			if (sections.Count == 0)
				return null;
			Poly3Ex section = new Poly3Ex(new Poly3(sections[0], level));
			for (int i = 1; i < sections.Count; i++)
				section.AddHole(new Poly3(sections[i], level));
			return FormulaCreator.CreateAreaResult(section);
		}

		/// <summary>
		/// The outer faces: one upright rectangle per edge of the outline.
		/// </summary>
		public static AreaResult GetSurfaceArea(Poly2List sections, double level, double height)
		{
			if (sections.Count == 0 || !(height > 0.0))
				return null;
			Poly2 outline = sections[0];
			Poly3ExList faces = new Poly3ExList();
			for (int i = 0; i < outline.PointCount; i++)
			{
				Vector2 a = outline.Points[i];
				Vector2 b = outline.Points[(i + 1) % outline.PointCount];
				Vector3List points = new Vector3List();
				points.Add(new Vector3(a.x, a.y, level));
				points.Add(new Vector3(b.x, b.y, level));
				points.Add(new Vector3(b.x, b.y, level + height));
				points.Add(new Vector3(a.x, a.y, level + height));
				faces.Add(new Poly3Ex(new Poly3(points, true)));
			}
			return FormulaCreator.CreateAreaResult(faces);
		}

		public static VolumeResult GetVolume(Poly2List sections, double level, double height)
		{
			if (sections.Count == 0 || !(height > 0.0))
				return null;
			Solid solid = new Solid();
			solid.PolyBoxWithHoles(sections, level, height);
			return FormulaCreator.CreateVolumeResult(solid);
		}
	}
}
