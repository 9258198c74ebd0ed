using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A flat element over a plan outline with holes, between two levels: the common part of
	/// ceilings and floors. Its solid is the outline raised from its bottom to its top level,
	/// less the holes.
	/// </summary>
	[Serializable]
	public abstract class BaseSlab : AECElement
	{
		protected Poly2 contour;
		protected Poly2List holes;
		private bool automatic;

		/// <param name="doc">The document.</param>
		/// <param name="foil">The story's foil, whose plane gives the story's level.</param>
		/// <param name="contour">The plan outline.</param>
		/// <param name="holes">Holes through it, or null.</param>
		/// <param name="properties">Its slab properties and build-up; copies are kept.</param>
		protected BaseSlab(Document doc, BFoil foil, Poly2 contour, Poly2List holes, System.Collections.IEnumerable properties)
			: base(doc)
		{
			if (contour == null)
				throw new BaseArgumentNullException("contour");
			if (contour.PointCount < 3 || Math.Abs(contour.Area) < BaseWall.Tolerance)
				throw new BaseArgumentException("The outline encloses no area.");
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			this.contour = new Poly2(contour);
			this.contour.Closed = true;
			this.holes = holes != null ? new Poly2List(holes) : new Poly2List();
			foreach (BaseProperties props in properties)
				objectProps.Add((BaseProperties)props.Clone());
			if (SlabProps == null)
				throw new BaseArgumentException("The properties hold no slab properties.");
			if (foil != null && foil.WorkingPlane != null)
				transformation.MoveTo(0.0, 0.0, foil.WorkingPlane.PlanePoint.z);
			AddBaseMaterial();
			ConstructSolidGeometry();
		}

		protected BaseSlab(BaseSlab source)
			: base(source)
		{
			contour = new Poly2(source.contour);
			holes = new Poly2List();
			foreach (Poly2 hole in source.holes)
				holes.Add(new Poly2(hole));
			automatic = source.automatic;
		}

		protected BaseSlab(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			contour = (Poly2)info.GetValue("Contour", typeof(Poly2));
			holes = new Poly2List((Poly2[])info.GetValue("Holes", typeof(Poly2[])));
			automatic = info.GetBoolean("Automatic");
		}

		/// <summary>
		/// The slab's thickness and level.
		/// </summary>
		protected SlabProperties SlabProps
		{
			get { return objectProps.GetTypedObject(typeof(SlabProperties), true) as SlabProperties; }
		}

		/// <summary>
		/// True when the outline follows the story's walls.
		/// </summary>
		public bool Automatic
		{
			get { return automatic; }
			set { automatic = value; }
		}

		public double Thickness
		{
			get { return SlabProps.Thickness; }
		}

		/// <summary>
		/// The level of the story's foil the slab lies on.
		/// </summary>
		protected double FoilLevel
		{
			get { return transformation.Matrix.Origin.z; }
		}

		/// <summary>
		/// The plan outline.
		/// </summary>
		public Poly2 Contour
		{
			get { return contour; }
		}

		/// <summary>
		/// The holes through the slab.
		/// </summary>
		public Poly2List Holes
		{
			get { return holes; }
		}

		/// <summary>
		/// The level of the slab's underside.
		/// </summary>
		public abstract double BottomLevel { get; }

		/// <summary>
		/// Adds a hole through the slab; it must lie inside the outline.
		/// </summary>
		public void AddHole(Poly2 hole)
		{
			if (hole == null)
				throw new BaseArgumentNullException("hole");
			foreach (Vector2 p in hole.Points)
			{
				if (!contour.IsPointInside(p))
					throw new BaseArgumentException("The hole does not lie in the slab.");
			}
			holes.Add(new Poly2(hole));
			ConstructSolidGeometry();
		}

		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			Poly2List contours = new Poly2List();
			contours.Add(Oriented(contour, true));
			foreach (Poly2 hole in holes)
				contours.Add(Oriented(hole, false));
			Solid solid = new Solid();
			solid.PolyBoxWithHoles(contours, BottomLevel, Thickness);
			solids.Add(solid);
		}

		/// <summary>
		/// Volume of the slab less its holes.
		/// </summary>
		public double Volume
		{
			get
			{
				double v = 0.0;
				foreach (Solid solid in solids)
					v += solid.Volume();
				return v;
			}
		}

		/// <summary>
		/// Builds the slab anew from its changed properties.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			ConstructSolidGeometry();
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (!(viewMan is ViewManTopView))
			{
				base.Insert2DRep(viewMan);
				return;
			}
			V2DObjectBehaviorFlags flags = V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable;
			viewMan.InsertPoly2(this, contour, LineProperties.Default, FillProperties.Empty, flags, drawingPriority);
			foreach (Poly2 hole in holes)
				viewMan.InsertPoly2(this, hole, LineProperties.Default, FillProperties.Empty, flags, drawingPriority);
		}

		// Its outline stands in world coordinates, its origin at (0, 0, level).
		protected override bool GrippedByItsCorner
		{
			get { return true; }
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);
			contour.Translate(new Vector2(translation));
			foreach (Poly2 hole in holes)
				hole.Translate(new Vector2(translation));
		}

		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			contour.Transform(matrix);
			foreach (Poly2 hole in holes)
				hole.Transform(matrix);
		}

		/// <summary>
		/// The outline and holes turn with the slab (a building rotated, the selection rotated).
		/// </summary>
		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			base.Rotate(center, axis, angle, createUndoEntry);
			contour = Rotated(contour, center, axis, angle);
			for (int i = 0; i < holes.Count; i++)
				holes[i] = Rotated(holes[i], center, axis, angle);
		}

		private static Poly2 Rotated(Poly2 poly, Vector3 center, Vector3 axis, double angle)
		{
			Poly3 poly3 = new Poly3(poly, center.z);
			poly3.Rotate(center, axis, angle);
			Poly2 rotated = new Poly2(poly3);
			rotated.Closed = poly.Closed;
			return rotated;
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			ConstructSolidGeometry();
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Contour", contour);
			Poly2[] array = new Poly2[holes.Count];
			for (int i = 0; i < holes.Count; i++)
				array[i] = holes[i];
			info.AddValue("Holes", array);
			info.AddValue("Automatic", automatic);
		}

		protected static Poly2 Oriented(Poly2 poly, bool clockwise)
		{
			bool isClockwise = poly.Winding == Util.WindingRule.Clockwise;
			if (isClockwise == clockwise)
				return new Poly2(poly);
			Vector2List reversed = new Vector2List();
			for (int i = poly.PointCount - 1; i >= 0; i--)
				reversed.Add(new Vector2(poly[i]));
			return new Poly2(reversed, true);
		}

		/// <summary>
		/// The slab's build-up; a slab without one gets a single layer of its thickness.
		/// </summary>
		public Layer.BaseLayoutProperties Layout
		{
			get
			{
				Layer.BaseLayoutProperties layout = objectProps.GetTypedObject(typeof(Layer.BaseLayoutProperties)) as Layer.BaseLayoutProperties;
				if (layout == null)
				{
					layout = new Layer.BaseLayoutProperties(GetType(), SlabProps.BaseObjectSubType, true);
					if (Thickness > 0.0)
						layout.AdjustLayout(Thickness);
					objectProps.Add(layout);
				}
				return layout;
			}
		}
	}
}
