using System.Collections.Generic;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Elements.Roof;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The roof's quantities, from the surfaces the roof kernel computed: the area of the surfaces
	/// less their openings, and the length of the edges of a RoofLengthType, each edge shared by
	/// two surfaces counted once.
	/// </summary>
	public partial class BaseRoof : IAreaProvider, ILengthProvider
	{
		/// <summary>
		/// The area of all roof surfaces (the roof's dormers are elements of their own); a roof not
		/// computed yet has area 0.
		/// </summary>
		public AreaResult GetAreaResult(params object[] options)
		{
			Poly3ExList faces = new Poly3ExList();
			Vector3 level = new Vector3(0.0, 0.0, GetLevelZ());
			foreach (Poly3 surface in GetRoofPolygons())
			{
				if (Util.NearZero(surface.Area))
					continue;
				Poly3Ex face = new Poly3Ex(WorldPoly(surface, level));
				CyRoofSurface roofSurface = surface as CyRoofSurface;
				if (roofSurface != null && roofSurface.Holes != null)
				{
					foreach (Poly3 hole in roofSurface.Holes)
						face.AddHole(WorldPoly(hole, level));
				}
				faces.Add(face);
			}
			return FormulaCreator.CreateAreaResult(faces);
		}

		public double GetArea(params object[] options)
		{
			AreaResult result = GetAreaResult(options);
			return result == null ? 0.0 : result.Area;
		}

		/// <summary>
		/// The edges of the RoofLengthType given first in the options (every edge without one),
		/// each a polygon of its two points.
		/// </summary>
		public LengthResult GetLengthResult(params object[] options)
		{
			RoofLengthType type = options != null && options.Length > 0 && options[0] is RoofLengthType ? (RoofLengthType)options[0] : RoofLengthType.DEFAULT;
			Vector3 level = new Vector3(0.0, 0.0, GetLevelZ());
			List<Poly3> edges = new List<Poly3>();
			List<int> kinds = new List<int>();
			List<int> uses = new List<int>();
			foreach (Poly3 surface in GetRoofPolygons())
			{
				int count = surface.Points.Count;
				for (int i = 0; i < count; i++)
				{
					Vector3 p1 = surface.Points[i];
					Vector3 p2 = surface.Points[(i + 1) % count];
					if (p1.NearEqual(p2))
						continue;
					int found = edges.FindIndex(e => (e.Points[0].NearEqual(p1) && e.Points[1].NearEqual(p2)) || (e.Points[0].NearEqual(p2) && e.Points[1].NearEqual(p1)));
					if (found >= 0)
					{
						uses[found]++;
						continue;
					}
					CyRoofEdge edge = p1 as CyRoofEdge;
					edges.Add(new Poly3(new Vector3List { new Vector3(p1), new Vector3(p2) }, false));
					kinds.Add(edge != null && edge.Info != null ? edge.Info.TypeID : CyRoofEdgeInfo.EDGE_Nothing);
					uses.Add(1);
				}
			}
			Poly3List result = new Poly3List();
			for (int i = 0; i < edges.Count; i++)
			{
				if (IsEdgeOf(type, kinds[i], uses[i]))
				{
					edges[i].Translate(level);
					result.Add(edges[i]);
				}
			}
			return FormulaCreator.CreateLengthResult(result);
		}

		public double GetLength(params object[] options)
		{
			double length = 0.0;
			foreach (Poly3 edge in GetLengthResult(options).Polygons)
				length += edge.Length;
			return length;
		}

		/// <summary>
		/// Whether an edge of the kernel's kind, belonging to so many surfaces, is of the length type.
		/// </summary>
		private static bool IsEdgeOf(RoofLengthType type, int kind, int uses)
		{
			switch (type)
			{
				case RoofLengthType.Eave:
					return kind == CyRoofEdgeInfo.EDGE_Eaves;
				case RoofLengthType.Ridge:
					return kind == CyRoofEdgeInfo.EDGE_Ridge || kind == CyRoofEdgeInfo.EDGE_HalfRidge;
				case RoofLengthType.Gable:
				case RoofLengthType.Verge:
					return kind == CyRoofEdgeInfo.EDGE_Verge;
				case RoofLengthType.Hip:
					return kind == CyRoofEdgeInfo.EDGE_Angle;
				case RoofLengthType.Valley:
					return kind == CyRoofEdgeInfo.EDGE_Valley || kind == CyRoofEdgeInfo.EDGE_AngleValley || kind == CyRoofEdgeInfo.EDGE_ValleyBoard;
				case RoofLengthType.Outline:
					return uses == 1;
				case RoofLengthType.Face:
					return kind == CyRoofEdgeInfo.EDGE_Crease || kind == CyRoofEdgeInfo.EDGE_Aufschiebung;
				default:
					return true;
			}
		}

		private static Poly3 WorldPoly(Poly3 poly, Vector3 level)
		{
			Poly3 world = new Poly3(poly);
			world.Translate(level);
			return world;
		}
	}
}
