using System;
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Base of the tools that insert dormers of one shape into a roof: the roof surfaces the
	/// tools pick on are gathered once and shared by them until a roof changes.
	/// </summary>
	public abstract class DormerToolBase : Tool
	{
		/// <summary>
		/// The roof surfaces the dormer tools pick on; null until a tool gathers them.
		/// </summary>
		public static List<AECRoofSurface> mSurfaces;

		protected eDormerTypes mType;

		protected DormerToolBase(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, eDormerTypes dormerType)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			this.mType = dormerType;
		}

		/// <summary>
		/// A roof changed: the surfaces are gathered anew by the next tool that picks.
		/// </summary>
		public static void ClearRoofSurfaceBuffer()
		{
			mSurfaces = null;
		}

		#region Picking a roof section and the dormer's cursor

		/// <summary>
		/// The roof section the dormer is placed on (picked under the cursor), or null.
		/// </summary>
		protected RoofSection mCurrentSection;

		/// <summary>
		/// The tool's dormer properties of its dormer type.
		/// </summary>
		protected DormerBaseProperties dormerProps;

		/// <summary>
		/// The outline the dormer cursor shows (CursorDormer), or null.
		/// </summary>
		public Poly3ExList CursorFaces;

		/// <summary>
		/// The element type of the dormers the tool inserts (its properties are registered for it).
		/// </summary>
		protected abstract Type DormerObjectType { get; }

		protected abstract Type DormerPropertiesType { get; }

		public abstract DormerBaseProperties DormerProps { get; }

		/// <summary>
		/// A new dormer on the picked section at the position (along and across the section's
		/// reference edge), made of the properties.
		/// </summary>
		protected abstract BaseDormer NewDormer(Vector2 refPoint, RoofSection pickedSection, BasePropertiesCollList propsList, bool cursorring);

		/// <summary>
		/// Gathers the roof surfaces the tools pick on (mSurfaces).
		/// </summary>
		protected virtual void CreateSufaceBuffer()
		{
			mSurfaces = new List<AECRoofSurface>();
		}

		/// <summary>
		/// The roof surface the view ray meets first, its point in outInterPt; the base gathers the
		/// surfaces when none are gathered yet, the tools pick on them.
		/// </summary>
		protected virtual AECRoofSurface PickRoofSurface(Ray viewRay, ref Vector3 outInterPt)
		{
			if (mSurfaces == null)
				CreateSufaceBuffer();
			return null;
		}

		/// <summary>
		/// The roof section whose surface lies under the pixel of the view, the point met in point;
		/// null where no roof surface is.
		/// </summary>
		protected RoofSection PickRoofSection(IViewMapGeo viewMap, Point dc, ref Vector3 point)
		{
			if (viewMap == null)
				return null;
			Ray viewRay = viewMap.GetViewRay(dc);
			Vector3 hit = new Vector3();
			AECRoofSurface surface = PickRoofSurface(viewRay, ref hit);
			if (surface == null)
				return null;
			point = hit;
			return surface.ParentRoofSectionData;
		}

		/// <summary>
		/// The dormer's cursor at the point on the section: its front line, the dormer's width
		/// along the section's reference edge.
		/// </summary>
		protected Poly3ExList CreateTheCursor(RoofSection section, Vector3 point)
		{
			if (section == null || section.ReferenceEdge == null || point == null || DormerProps == null)
				return null;
			Vector3 dir = section.ReferenceEdge.p2 - section.ReferenceEdge.p1;
			dir.z = 0.0;
			if (Util.NearZero(dir.Length))
				return null;
			dir = dir.Normalized();
			Vector3List points = new Vector3List();
			points.Add(new Vector3(point));
			points.Add(point + dir * DormerProps.Width);
			Poly3ExList faces = new Poly3ExList();
			faces.Add(new Poly3Ex(new Poly3(points, false)));
			return faces;
		}

		/// <summary>
		/// The default properties of the dormer's walls (front, left and right).
		/// </summary>
		protected BasePropertiesCollList WallProps
		{
			get { return WallPropertiesOf(typeof(BaseWallProperties)); }
		}

		/// <summary>
		/// The default layouts of the dormer's walls (front, left and right).
		/// </summary>
		protected BasePropertiesCollList LayoutProps
		{
			get { return WallPropertiesOf(typeof(BaseLayoutProperties)); }
		}

		private BasePropertiesCollList WallPropertiesOf(Type propertiesType)
		{
			BasePropertiesCollList list = new BasePropertiesCollList();
			foreach (WallLocation location in new WallLocation[] { WallLocation.Front, WallLocation.Left, WallLocation.Right })
			{
				BaseProperties props = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(DormerObjectType, BaseDormer.WallSubType(location), propertiesType);
				if (props != null)
					list.Add(props);
			}
			return list;
		}

		#endregion
	}
}
