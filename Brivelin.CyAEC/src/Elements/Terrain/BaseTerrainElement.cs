using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Materials;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// Base of the terrain forms (hill, hollow, plateau, bank, drain, slope, height points and
	/// lines) and garden elements (bed, path, terrace, water) placed on the terrain foil. Each
	/// changes the height of the terrain surface where it lies; the terrain (BTerrain) combines
	/// them in the order of the foil. Its plan outline is drawn in 2D; in 3D it shows through
	/// the terrain surface.
	/// </summary>
	[Serializable]
	public abstract class BaseTerrainElement : AECElement
	{
		protected BaseTerrainElement(Document doc, BaseTerrainElementProperties properties)
			: base(doc)
		{
			if (properties == null)
				throw new Brivelin.PrilaZo.BaseArgumentNullException("properties");
			// The tools hand in their shared properties and reuse them for the next element.
			objectProps.Add((BaseTerrainElementProperties) properties.Clone());
		}

		protected BaseTerrainElement(BaseTerrainElement source)
			: base(source)
		{
		}

		protected BaseTerrainElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#region Properties

		/// <summary>
		/// The element's properties.
		/// </summary>
		public BaseTerrainElementProperties ElementProps
		{
			get { return objectProps.Count > 0 ? objectProps[0] as BaseTerrainElementProperties : null; }
		}

		/// <summary>
		/// How the element changes the terrain.
		/// </summary>
		public BTerrain.TerrainOp CombineMode
		{
			get { return ElementProps.CombineMode; }
		}

		/// <summary>
		/// The heights the element gives the terrain, sampled on a grid of Segments by Segments
		/// over its extent (only where it changes the terrain); a tool turns them into height
		/// points when the element is placed in Insert mode.
		/// </summary>
		public Vertex3List HeightPoints
		{
			get
			{
				Vertex3List points = new Vertex3List();
				double minX, minY, maxX, maxY;
				GetExtent(out minX, out minY, out maxX, out maxY);
				int n = ElementProps.Segments;
				for (int i = 0; i <= n; i++)
				{
					for (int j = 0; j <= n; j++)
					{
						double x = minX + (maxX - minX) * i / n;
						double y = minY + (maxY - minY) * j / n;
						double weight = GetWeight(x, y);
						if (weight > 0.0)
							points.Add(new Vertex3(x, y, ElementHeight * weight, 0.0, 0.0, 0.0, 0.0, 1.0));
					}
				}
				return points;
			}
		}

		/// <summary>
		/// The terrain the element lies on, or null.
		/// </summary>
		protected BTerrain Terrain
		{
			get
			{
				BEnvironment env = AECManager.GetEnvironment(objectDocument);
				return env != null ? env.Terrain.TerrainObject as BTerrain : null;
			}
		}

		#endregion

		#region Terrain

		/// <summary>
		/// The plan extent of the element.
		/// </summary>
		public abstract void GetExtent(out double minX, out double minY, out double maxX, out double maxY);

		/// <summary>
		/// How strongly the element acts at (x, y): 1 where it has its full height, 0 outside.
		/// </summary>
		public abstract double GetWeight(double x, double y);

		/// <summary>
		/// The plan outline drawn in 2D.
		/// </summary>
		public abstract Poly3 GetOutline();

		/// <summary>
		/// The terrain height at (x, y) with this element applied to the height z it had before:
		/// Add raises it by the element's height, Replace moves it towards the element's height.
		/// </summary>
		public virtual double Apply(double x, double y, double z)
		{
			double weight = GetWeight(x, y);
			if (weight <= 0.0)
				return z;
			if (CombineMode == BTerrain.TerrainOp.Replace)
				return z + (ElementHeight - z) * weight;
			return z + ElementHeight * weight;
		}

		/// <summary>
		/// The height the element gives the terrain: its Height, negative for hollows and drains.
		/// </summary>
		protected virtual double ElementHeight
		{
			get { return ElementProps.Height; }
		}

		/// <summary>
		/// Called by the terrain before it computes its surface, with the height points and
		/// height line points the surface passes through.
		/// </summary>
		public virtual void PrepareTerrain(Vector3List heightPoints)
		{
		}

		/// <summary>
		/// Called by the terrain after it computed its surface: garden elements take their level
		/// from it.
		/// </summary>
		public virtual void OnTerrainComputed(BTerrain terrain)
		{
		}

		/// <summary>
		/// A flat slab of the given thickness under the level z over the closed outline, for the
		/// 3D view of a garden element.
		/// </summary>
		protected void AddSlab(Vector3List outline, double z, double thickness)
		{
			if (outline.Count < 3)
				return;
			if (solids.Count == 0)
				SetVisualizationMaterials(ElementProps.Materials);
			Poly3 bottom = new Poly3();
			Poly3 top = new Poly3();
			bottom.Closed = true;
			top.Closed = true;
			foreach (Vector3 p in outline)
			{
				bottom.Points.Add(new Vector3(p.x, p.y, z - thickness));
				top.Points.Add(new Vector3(p.x, p.y, z));
			}
			Solid slab = new Solid();
			slab.PolyBox(bottom, top);
			solids.Add(slab);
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

		private void RebuildTerrain()
		{
			BTerrain terrain = Terrain;
			if (terrain != null)
				terrain.Rebuild(false);
		}

		#endregion

		#region BaseObject

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		public override bool IsMutableBy(Modifications modification)
		{
			// Its plan geometry moves (Translate) but does not turn.
			return !Brivelin.PrilaZo.FlagSet.AnyFlagsSet(modification, Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ);
		}

		protected override bool GrippedByItsCorner
		{
			get { return true; }
		}

		public override Vector3 GetMutationOrigin(Modifications modification)
		{
			// Gripped by its extent's corner: a slope or a height point has no box.
			double minX, minY, maxX, maxY;
			GetExtent(out minX, out minY, out maxX, out maxY);
			return new Vector3(minX, minY, transformation.Matrix.Origin.z);
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (!(viewMan is ViewManTopView))
				return;
			Poly3 outline = GetOutline();
			if (outline == null || outline.Points.Count == 0)
				return;
			viewMan.InsertPoly3Ex(this, new Poly3Ex(outline), ElementProps.LineProps, ElementProps.FillProps,
				V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
		}

		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			RebuildTerrain();
		}

		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			RebuildTerrain();
		}

		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			RebuildTerrain();
		}

		/// <summary>
		/// A copy pasted (Edit > Paste, Copy by point) is put on the view's active foil; it goes
		/// on to its terrain's foil, where the placing tools put terrain elements and the terrain
		/// reads them, with its label (a height point's, inserted with it).
		/// </summary>
		public override void OnPastedObject(CopyObjectsEventArgs eventArgs)
		{
			base.OnPastedObject(eventArgs);
			BTerrain terrain = Terrain;
			if (terrain != null && objectFoil != null && objectFoil != terrain.Foil)
			{
				Brivelin.CyCore.Collections.BaseObjectCollList pasted = new Brivelin.CyCore.Collections.BaseObjectCollList(new BaseObject[] { this });
				foreach (IBaseObject copy in objectFoil.BaseObjectList)
					if (copy is Brivelin.CyCore.Text.BChildText && ((Brivelin.CyCore.Text.BChildText)copy).Parent == this)
						pasted.Add(copy);
				objectDocument.ChangeObjectFoil(pasted, terrain.Foil, false);
				terrain.Rebuild(false);
			}
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);
			Translate(translation);
			RebuildTerrain();
		}

		/// <summary>
		/// Moves the element's plan geometry.
		/// </summary>
		protected abstract void Translate(Vector3 translation);

		#endregion
	}
}
