using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Base of the roof surface elements: an element that stands for one surface of a computed
	/// roof and knows the section data the surface belongs to.
	/// </summary>
	[Serializable]
	public abstract class AECRoofSurface : AECElement
	{
		protected AECRoofSurface(Document doc)
			: base(doc)
		{
		}

		protected AECRoofSurface(AECRoofSurface source)
			: base(source)
		{
		}

		protected AECRoofSurface(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The surface of the computed roof the element stands for.
		/// </summary>
		public abstract CyRoofSurface RoofSurface { get; set; }

		/// <summary>
		/// The section data of the roof the surface belongs to, or null.
		/// </summary>
		public abstract RoofSection ParentRoofSectionData { get; }

		/// <summary>
		/// A copy of the surface with its holes, every point taken through the matrix; the edges
		/// keep their types. Null for no surface.
		/// </summary>
		public static CyRoofSurface SurfacePolyCloneFrom(CyRoofSurface source, Matrix34 matrix)
		{
			if (source == null)
				return null;
			CyRoofSurface copy = (CyRoofSurface)source.Clone();
			TransformPoints(copy, matrix);
			if (source.Holes != null)
			{
				foreach (Poly3 hole in source.Holes)
				{
					CyRoofSurface holeSurface = hole as CyRoofSurface;
					if (holeSurface != null)
					{
						copy.AddHole(SurfacePolyCloneFrom(holeSurface, matrix));
					}
					else
					{
						CyRoofSurface plainHole = new CyRoofSurface();
						foreach (Vector3 p in hole.Points)
							plainHole.Points.Add(matrix.MultPoint(p));
						plainHole.Closed = true;
						copy.AddHole(plainHole);
					}
				}
			}
			return copy;
		}

		private static void TransformPoints(Poly3 polygon, Matrix34 matrix)
		{
			foreach (Vector3 p in polygon.Points)
			{
				Vector3 moved = matrix.MultPoint(p);
				p.x = moved.x;
				p.y = moved.y;
				p.z = moved.z;
			}
		}
	}
}
