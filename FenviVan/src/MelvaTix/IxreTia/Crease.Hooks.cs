using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// The crease's part in the trimmers of roof windows and chimneys: the room the trimmers take
	/// beside an opening, the holes moved up to the rafters beside them, and the rafter axes kept
	/// for the tie pieces.
	/// </summary>
	public partial class Crease
	{
		[NonSerialized]
		private RayXYZArray mRafterAxisField;

		/// <summary>
		/// The rafter axes laid on the crease (kept by the automatic structure with the tie axes),
		/// for the tie pieces laid between them.
		/// </summary>
		public RayXYZArray RafterAxisField
		{
			get
			{
				return mRafterAxisField;
			}
			set
			{
				mRafterAxisField = value;
			}
		}

		/// <summary>
		/// Adds the room the trimmer joists take beside the window's opening beyond their width:
		/// a trimmer stands plumb across the slope, so below the opening its height takes
		/// trimmerHeight * sin(pitch) of the roof plane (as for a chimney's hole); above and at the
		/// sides, where the rafters run, it takes nothing more.
		/// </summary>
		private void GetTrimmerSpaces(BaseRoofWindow win, double trimmerHeight, ref double spaceLeft, ref double spaceRight, ref double spaceTop, ref double spaceBottom)
		{
			RoofCrease crease = win.ParentRoofCrease != null ? win.ParentRoofCrease : this;
			spaceBottom += trimmerHeight * Util.Sin(crease.Pitch);
		}

		/// <summary>
		/// Brings the surfaces into the frame of the rafter axes (toLocal), where the caller lays
		/// the trimmers around their holes: each surface of the list is replaced by its copy taken
		/// there (the roof's own surfaces stay as they are), and the holes of the roof windows and
		/// chimneys in it are moved up to the faces of the rafters beside them.
		/// </summary>
		public void ReplacementHoleMoveCoordinatesNearRafters(Matrix34 toLocal, Poly3List surfaces, RayXYZArray locAxisRays)
		{
			for (int i = 0; i < surfaces.Count; i++)
			{
				CyRoofSurface surface = AECRoofSurface.SurfacePolyCloneFrom(surfaces[i] as CyRoofSurface, toLocal);
				if (surface == null)
				{
					continue;
				}
				surfaces[i] = surface;
				if (surface.Holes == null)
				{
					continue;
				}
				foreach (Poly3 hole in surface.Holes)
				{
					CyRoofSurface holeSurface = hole as CyRoofSurface;
					if (holeSurface == null || !(holeSurface.Tag is BaseRoofWindow || holeSurface.Tag is ReplacementHoleTag))
					{
						continue;
					}
					ReplacementHoleMoveCoordinatesNearRafter(holeSurface, locAxisRays);
				}
			}
		}

		/// <summary>
		/// True when a rafter of the axes (those along the slope, in the crease's frame) runs
		/// through the hole, so that it must be cut and trimmed around it.
		/// </summary>
		public bool GetReplacementSegWithRafter(CyRoofSurface holeSurface, RayXYZArray locAxisRays)
		{
			Poly3 localHole = new Poly3(holeSurface);
			localHole.Transform(new Matrix4(Matrix34.Invert(GetMatrix())));
			BBox3 box = localHole.GetBBox();
			double halfWidth = 0.5 * Rafter.Width;
			foreach (RayXYZ ray in locAxisRays.Rays)
			{
				if (Math.Abs(ray.Dir.x) > 0.0001)
				{
					continue;
				}
				double yMin = Math.Min(ray.Org.y, ray.Org.y + ray.Dir.y);
				double yMax = Math.Max(ray.Org.y, ray.Org.y + ray.Dir.y);
				if (ray.Org.x + halfWidth > box.min.x && ray.Org.x - halfWidth < box.max.x && yMax > box.min.y && yMin < box.max.y)
				{
					return true;
				}
			}
			return false;
		}
	}
}
