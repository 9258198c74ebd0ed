using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Materials;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// The terrain of an environment: a block whose top surface is a grid over its plan
	/// rectangle. The surface passes through the height points and height lines on the terrain
	/// foil; the terrain forms (hills, hollows, plateaus, banks, drains, slopes) and garden
	/// elements (beds, paths, terraces, water) then change it in the order of the foil. It gives
	/// the height of its surface at any point of its plan.
	/// </summary>
	[Serializable]
	public class BTerrain : BaseTerrain
	{
		/// <summary>
		/// How a terrain element combines with the terrain.
		/// </summary>
		public enum TerrainOp
		{
			/// <summary>The element's height is added to the terrain.</summary>
			Add,
			/// <summary>The terrain takes the element's height where it lies.</summary>
			Replace,
			/// <summary>The element is placed as height points instead of as one element.</summary>
			Insert,
			// Names the pages and tools use for the same three modes.
			Union = Add,
			Subtraction = Replace,
			Erase = Insert, Shape = Insert, Negative = Insert, SELECT = Insert, Select = Insert,
			CombineMap = Insert, SUBTRACT = Insert, Intersection = Insert, And = Insert
		}

		/// <summary>Material index of the terrain's sides and bottom in its solid.</summary>
		public const int BaseMaterialIndex = 0;
		/// <summary>Material index of the terrain's surface in its solid.</summary>
		public const int TopMaterialIndex = 1;

		[NonSerialized]
		private double[,] heights;
		[NonSerialized]
		private bool computed;

		public BTerrain(Document doc, BaseTerrainProperties properties)
			: base(doc)
		{
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			objectProps.Add((BaseTerrainProperties) properties.Clone());
			// The ground lies beneath the elements on it: drawn first, picked after them.
			DrawingPriority = 0;
			ConstructSolidGeometry();
		}

		public BTerrain(BTerrain source)
			: base(source)
		{
		}

		protected BTerrain(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#region Properties

		public BaseTerrainProperties Props
		{
			get { return objectProps[0] as BaseTerrainProperties; }
		}

		/// <summary>
		/// The terrain forms and garden elements on the terrain's foil, in their order.
		/// </summary>
		public List<BaseTerrainElement> Elements
		{
			get
			{
				List<BaseTerrainElement> elements = new List<BaseTerrainElement>();
				if (objectFoil != null)
				{
					foreach (IBaseObject item in objectFoil.BaseObjectList)
					{
						BaseTerrainElement element = item as BaseTerrainElement;
						if (element != null)
							elements.Add(element);
					}
				}
				return elements;
			}
		}

		/// <summary>
		/// Level of the bottom of the terrain block.
		/// </summary>
		public double BottomLevel
		{
			get
			{
				Compute();
				double min = double.MaxValue;
				foreach (double z in heights)
					min = Math.Min(min, z);
				return Props.AutoHeight ? min - 1.0 : min - Props.Height;
			}
		}

		#endregion

		#region Surface

		/// <summary>
		/// Height of the terrain surface at (x, y), interpolated in the grid cell holding the
		/// point; a point outside the terrain gets the height of the nearest edge.
		/// </summary>
		public double GetHeight(double x, double y)
		{
			Compute();
			BaseTerrainProperties props = Props;
			int n = props.Segments;
			double u = (x - props.TranslationX) / props.Width * n;
			double v = (y - props.TranslationY) / props.Depth * n;
			u = Math.Max(0.0, Math.Min(n, u));
			v = Math.Max(0.0, Math.Min(n, v));
			int i = Math.Min((int) Math.Floor(u), n - 1);
			int j = Math.Min((int) Math.Floor(v), n - 1);
			double fu = u - i;
			double fv = v - j;
			return heights[i, j] * (1 - fu) * (1 - fv) + heights[i + 1, j] * fu * (1 - fv)
				+ heights[i, j + 1] * (1 - fu) * fv + heights[i + 1, j + 1] * fu * fv;
		}

		/// <summary>
		/// Computes the heights of the grid: the surface through the height points and lines,
		/// then each other element applied in the order of the foil.
		/// </summary>
		private void Compute()
		{
			if (computed && heights != null)
				return;
			BaseTerrainProperties props = Props;
			int n = props.Segments;
			heights = new double[n + 1, n + 1];

			List<BaseTerrainElement> elements = Elements;
			Vector3List heightPoints = new Vector3List();
			foreach (BaseTerrainElement element in elements)
			{
				TerrainFormHeightPoint point = element as TerrainFormHeightPoint;
				if (point != null)
					heightPoints.Add(new Vector3(point.Props.Point));
				TerrainFormHeightLine line = element as TerrainFormHeightLine;
				if (line != null)
					line.AddHeightPoints(heightPoints);
			}

			foreach (BaseTerrainElement element in elements)
				element.PrepareTerrain(heightPoints);

			for (int i = 0; i <= n; i++)
			{
				for (int j = 0; j <= n; j++)
				{
					double x = props.TranslationX + props.Width * i / n;
					double y = props.TranslationY + props.Depth * j / n;
					double z = TerrainMath.InterpolateHeight(x, y, heightPoints);
					foreach (BaseTerrainElement element in elements)
					{
						if (element is TerrainFormHeightPoint || element is TerrainFormHeightLine)
							continue;
						z = element.Apply(x, y, z);
					}
					heights[i, j] = z;
				}
			}
			computed = true;
		}

		#endregion

		#region AECElement

		/// <summary>
		/// Computes the surface again; the garden elements on it follow.
		/// </summary>
		public override void Rebuild(bool onlyThis)
		{
			if (IsUpdateLocked)
			{
				rebuildPending = true;
				return;
			}
			computed = false;
			base.Rebuild(onlyThis);
			if (!onlyThis)
			{
				foreach (BaseTerrainElement element in Elements)
					element.OnTerrainComputed(this);
			}
		}

		/// <summary>
		/// Builds the terrain block: the surface as triangles of the grid, the four sides down
		/// to the bottom level and the bottom.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			SetVisualizationMaterials(Props.Materials);
			Compute();
			BaseTerrainProperties props = Props;
			int n = props.Segments;
			double bottom = BottomLevel;
			Vector3[,] grid = new Vector3[n + 1, n + 1];
			for (int i = 0; i <= n; i++)
				for (int j = 0; j <= n; j++)
					grid[i, j] = new Vector3(props.TranslationX + props.Width * i / n, props.TranslationY + props.Depth * j / n, heights[i, j]);

			Poly3List faces = new Poly3List();
			List<int> materials = new List<int>();
			for (int i = 0; i < n; i++)
			{
				for (int j = 0; j < n; j++)
				{
					faces.Add(Face(grid[i, j], grid[i + 1, j], grid[i + 1, j + 1]));
					materials.Add(TopMaterialIndex);
					faces.Add(Face(grid[i, j], grid[i + 1, j + 1], grid[i, j + 1]));
					materials.Add(TopMaterialIndex);
				}
			}
			// The sides run along the border of the grid, counter-clockwise seen from above.
			Vector3List border = new Vector3List();
			for (int i = 0; i < n; i++) border.Add(grid[i, 0]);
			for (int j = 0; j < n; j++) border.Add(grid[n, j]);
			for (int i = n; i > 0; i--) border.Add(grid[i, n]);
			for (int j = n; j > 0; j--) border.Add(grid[0, j]);
			Poly3 bottomFace = new Poly3();
			bottomFace.Closed = true;
			for (int k = 0; k < border.Count; k++)
			{
				Vector3 a = border[k];
				Vector3 b = border[(k + 1) % border.Count];
				Poly3 side = new Poly3();
				side.Closed = true;
				side.Points.Add(new Vector3(a.x, a.y, bottom));
				side.Points.Add(new Vector3(b.x, b.y, bottom));
				side.Points.Add(new Vector3(b));
				side.Points.Add(new Vector3(a));
				faces.Add(side);
				materials.Add(BaseMaterialIndex);
			}
			for (int k = border.Count - 1; k >= 0; k--)
				bottomFace.Points.Add(new Vector3(border[k].x, border[k].y, bottom));
			faces.Add(bottomFace);
			materials.Add(BaseMaterialIndex);

			Solid solid = new Solid();
			solid.Construct(faces, materials.ToArray());
			solids.Add(solid);
		}

		/// <summary>
		/// Gives the 3D view one scene material per material of the list, in its order.
		/// </summary>
		private void SetVisualizationMaterials(AECMaterialList materials)
		{
			DisposeVisualizationObject(true);
			ClearVisualizationMaterials();
			foreach (AECMaterial material in materials)
			{
				IMaterial visuMaterial = material.CreateVisuMaterial();
				if (visuMaterial == null)
					return;
				visuMaterial.LockDispose = true;
				visualizationMaterials.Add(visuMaterial);
			}
		}

		private static Poly3 Face(Vector3 a, Vector3 b, Vector3 c)
		{
			Poly3 face = new Poly3();
			face.Closed = true;
			face.Points.Add(new Vector3(a));
			face.Points.Add(new Vector3(b));
			face.Points.Add(new Vector3(c));
			return face;
		}

		public override void OnReconstructSolidGeometry()
		{
			computed = false;
			ConstructSolidGeometry();
		}

		#endregion

		#region BaseObject

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		public override bool IsMutableBy(Modifications modification)
		{
			// The terrain stays where it is; its size and place are set in its properties.
			return !FlagSet.AnyFlagsSet(modification, Modifications.Delete | Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ |
				Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ);
		}

		/// <summary>
		/// Draws the outline of the terrain in the plan.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (!(viewMan is ViewManTopView))
				return;
			BaseTerrainProperties props = Props;
			Poly3 outline = new Poly3();
			outline.Closed = true;
			outline.Points.Add(new Vector3(props.TranslationX, props.TranslationY, 0.0));
			outline.Points.Add(new Vector3(props.TranslationX + props.Width, props.TranslationY, 0.0));
			outline.Points.Add(new Vector3(props.TranslationX + props.Width, props.TranslationY + props.Depth, 0.0));
			outline.Points.Add(new Vector3(props.TranslationX, props.TranslationY + props.Depth, 0.0));
			viewMan.InsertPoly3Ex(this, new Poly3Ex(outline), props.LineProps, Brivelin.CyGUI.Drawing.FillProperties.Empty,
				V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
		}

		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			Rebuild(false);
		}

		public override object Clone()
		{
			BTerrain clone = new BTerrain(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BTerrain(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainName");
		}

		#endregion
	}
}
