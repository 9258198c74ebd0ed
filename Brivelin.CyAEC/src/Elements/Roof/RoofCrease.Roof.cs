using System;
using System.Collections;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// What a roof crease knows of its computed roof: the kernel crease made from it, the frame
	/// and surfaces of its roof plane, the roof element it belongs to, and the roof windows and
	/// panels placed on it.
	/// </summary>
	public partial class RoofCrease
	{
		private eCreaseTyp typ = eCreaseTyp.Standard;
		private double fixWidth;
		[NonSerialized]
		private CyRoofCreaseBase creaseReference;
		[NonSerialized]
		private ArrayList roofWindowList;
		[NonSerialized]
		private ArrayList roofPanels;

		/// <summary>
		/// The kind of the crease.
		/// </summary>
		public eCreaseTyp Typ
		{
			get { return typ; }
			set { typ = value; }
		}

		/// <summary>
		/// The fixed width of the crease (of a dormer's crease); 0 lets the roof give it.
		/// </summary>
		public double FixWidth
		{
			get { return fixWidth; }
			set { fixWidth = value; }
		}

		/// <summary>
		/// The kernel crease computed from this crease (see CreateCyRoofCrease), or null before the
		/// roof is computed.
		/// </summary>
		public CyRoofCreaseBase CreaseReference
		{
			get { return creaseReference; }
			set { creaseReference = value; }
		}

		/// <summary>
		/// The roof element the crease's section belongs to, or null.
		/// </summary>
		public AECRoofElement ParentRoof
		{
			get
			{
				object parent = parentSection == null ? null : parentSection.ParentObject;
				AECRoofElement roof = parent as AECRoofElement;
				if (roof == null && parent is AECProperties)
					roof = ((AECProperties)parent).Parent as AECRoofElement;
				return roof;
			}
		}

		public AECRoofElement ParentRoofElement
		{
			get { return ParentRoof; }
		}

		/// <summary>
		/// The level the crease's heights are measured from: that of its roof.
		/// </summary>
		public double GetLevelZ()
		{
			AECRoofElement roof = ParentRoof;
			return roof == null ? 0.0 : roof.GetLevelZ();
		}

		/// <summary>
		/// The thickness of the roof's cladding.
		/// </summary>
		public double RoofCladdingThickness
		{
			get
			{
				RoofStyleBaseProperties props = RoofProperties;
				return props == null ? 0.0 : props.CladdingProps.CladdingThickness;
			}
		}

		/// <summary>
		/// The thickness of the roof's construction: the rafters and the cladding on them; set, the
		/// rafters take the height that gives it over the cladding.
		/// </summary>
		public double ConstructionThickness
		{
			get { return GetWoodDimension(RoofComponentType.Rafter, true) + RoofCladdingThickness; }
			set { SetWoodDimension(RoofComponentType.Rafter, true, value - RoofCladdingThickness); }
		}

		private RoofStyleBaseProperties RoofProperties
		{
			get
			{
				object parent = parentSection == null ? null : parentSection.ParentObject;
				RoofStyleBaseProperties props = parent as RoofStyleBaseProperties;
				if (props == null && parent is AECRoofElement)
					props = ((AECRoofElement)parent).RoofProps;
				return props;
			}
		}

		/// <summary>
		/// The frame of the crease's roof plane (see CyRoofCreaseBase.ComputeMatrix): computed
		/// from the kernel crease, or from the section's base line and the pitch before the roof
		/// is computed.
		/// </summary>
		public Matrix34 GetMatrix()
		{
			if (creaseReference != null)
				return creaseReference.ComputeMatrix();
			Vector3 p1 = parentSection == null ? new Vector3() : parentSection.ReferenceEdge.p1;
			Vector3 p2 = parentSection == null ? new Vector3(1.0, 0.0, 0.0) : parentSection.ReferenceEdge.p2;
			Vector3 x = new Vector3(p2.x - p1.x, p2.y - p1.y, 0.0);
			if (x.Length < Util.EpsDefault)
				x = new Vector3(1.0, 0.0, 0.0);
			x = x.Normalized();
			Vector3 inward = new Vector3(-x.y, x.x, 0.0);
			Vector3 y = inward * Math.Cos(pitch) + new Vector3(0.0, 0.0, Math.Sin(pitch));
			Vector3 z = Vector3.CrossProduct(x, y);
			Vector3 origin = new Vector3(p1.x, p1.y, height);
			return new Matrix34(x.x, x.y, x.z, y.x, y.y, y.z, z.x, z.y, z.z, origin.x, origin.y, origin.z);
		}

		/// <summary>
		/// The surfaces the kernel computed for the crease; empty before the roof is computed.
		/// </summary>
		public Poly3List GetSurfaces()
		{
			Poly3List surfaces = new Poly3List();
			if (creaseReference == null)
				return surfaces;
			for (int i = 0; i < creaseReference.GetSurfaceCount(); i++)
				surfaces.Add(creaseReference.GetSurface(i));
			return surfaces;
		}

		/// <summary>
		/// The directions of the rafters' head plane on the crease: down square to the roof plane,
		/// along the base line and up the slope; false before the roof is computed.
		/// </summary>
		public bool GetRafterHeadPlaneDirs(ref Vector3 bottomDir, ref Vector3 sideDir, ref Vector3 slopeDir)
		{
			if (creaseReference == null)
				return false;
			Matrix34 matrix = GetMatrix();
			bottomDir = matrix.MultNormalNotNormalize(new Vector3(0.0, 0.0, -1.0));
			sideDir = matrix.MultNormalNotNormalize(new Vector3(1.0, 0.0, 0.0));
			slopeDir = matrix.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0));
			return true;
		}

		#region Roof windows and panels

		/// <summary>
		/// The roof windows placed on the crease.
		/// </summary>
		public ArrayList RoofWindowList
		{
			get
			{
				if (roofWindowList == null)
					roofWindowList = new ArrayList();
				return roofWindowList;
			}
		}

		/// <summary>
		/// The roof panels placed on the crease.
		/// </summary>
		public ArrayList RoofPanels
		{
			get
			{
				if (roofPanels == null)
					roofPanels = new ArrayList();
				return roofPanels;
			}
		}

		/// <summary>
		/// Places the roof window on the crease: its outline (GetReplacementPoly) goes as a hole
		/// tagged with it into the surface it stands on, in place of its earlier one, so that the
		/// rafters are trimmed around it; false for no window.
		/// </summary>
		public virtual bool PlaceRoofWindow(BaseRoofWindow win)
		{
			if (win == null)
				return false;
			if (!RoofWindowList.Contains(win))
				RoofWindowList.Add(win);
			win.SetParentRoofCrease(this);
			Matrix34 matrix = GetMatrix();
			Vector3 pos = win.Transformation.Matrix.Origin;
			foreach (CyRoofSurface surface in GetSurfaces())
			{
				for (int i = surface.Holes == null ? -1 : surface.Holes.Count - 1; i >= 0; i--)
					if (((CyRoofSurface)surface.Holes[i]).Tag == win)
						surface.Holes.RemoveAt(i);
				if (!new Brivelin.CyMath.Geo2D.Poly2(surface).IsPointInside(new Vector2(pos.x, pos.y)))
					continue;
				CyRoofSurface hole = new CyRoofSurface();
				hole.Tag = win;
				ReplacementHoleAddEdges(GetReplacementPoly(matrix, Matrix34.Invert(matrix), win), hole);
				surface.AddHole(hole);
			}
			return true;
		}

		/// <summary>
		/// Places the roof panel on the crease; false for no panel.
		/// </summary>
		public virtual bool PlaceRoofPanel(BaseRoofPanel panel)
		{
			if (panel == null)
				return false;
			if (!RoofPanels.Contains(panel))
				RoofPanels.Add(panel);
			panel.SetParentRoofCrease(this);
			return true;
		}

		/// <summary>
		/// The outline the window takes out of the crease's surface, in the crease's frame (MInv
		/// takes world points there): its width along the eaves and its height up the slope round
		/// its origin, taken through M when one is given.
		/// </summary>
		public virtual Poly3 GetReplacementPoly(Matrix34 M, Matrix34 MInv, BaseRoofWindow win)
		{
			if (win == null || MInv == null)
				return null;
			Vector3 origin = new Vector3(win.Transformation.Matrix.Origin);
			origin.z -= GetLevelZ();
			Vector3 local = MInv.MultPoint(origin);
			Poly3 poly = new Poly3();
			foreach (int[] corner in new int[][] { new[] { -1, -1 }, new[] { 1, -1 }, new[] { 1, 1 }, new[] { -1, 1 } })
			{
				Vector3 p = new Vector3(local.x + corner[0] * win.Width / 2.0, local.y + corner[1] * win.Height / 2.0, 0.0);
				poly.Points.Add(M == null ? p : M.MultPoint(p));
			}
			poly.Closed = true;
			return poly;
		}

		/// <summary>
		/// Gives the surface the polygon's points as its edges (a hole cut into a roof surface).
		/// </summary>
		public static void ReplacementHoleAddEdges(Poly3 poly, CyRoofSurface surface)
		{
			if (poly == null || surface == null)
				return;
			foreach (Vector3 p in poly.Points)
				surface.Points.Add(new CyRoofEdge(p.x, p.y, p.z, new CyRoofEdgeInfo(surface)));
		}

		#endregion

		#region Defaults

		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs == null ? null : eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			pitch = cat.GetValue<double>("Pitch", pitch);
			height = cat.GetValue<double>("Height", height);
			overhang = cat.GetValue<double>("Overhang", overhang);
			return true;
		}

		public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs == null ? null : eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			cat.SetValue("Pitch", pitch);
			cat.SetValue("Height", height);
			cat.SetValue("Overhang", overhang);
			return true;
		}

		#endregion
	}
}
