using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// What the timber construction of a roof asks of a crease (FenviVan's crease answers it): a
	/// plain crease has no rafters laid and no wind zones of its own.
	/// </summary>
	public partial class RoofCrease
	{
		/// <summary>
		/// Moves the hole of a roof window or chimney (in the crease's frame) up to the faces of
		/// the rafters beside it, whose axes locAxisRays holds; a plain crease lays no rafters and
		/// leaves the hole as it was cut.
		/// </summary>
		protected virtual void ReplacementHoleMoveCoordinatesNearRafter(CyRoofSurface winHole, RayXYZArray locAxisRays)
		{
		}

		/// <summary>
		/// The name of the wind zone under the point of the crease's surface; a plain crease has
		/// none (empty string).
		/// </summary>
		public virtual string GetWindZoneUnderPos(Vector2 pos)
		{
			return string.Empty;
		}

		/// <summary>
		/// The lines along which the crease's cladding is fastened to the given timber or sheet;
		/// a plain crease lays none, and gives an empty list.
		/// </summary>
		public virtual Line3List GetFasteningLines(eRoofCreaseAxisType axisType)
		{
			return new Line3List();
		}
	}
}
