/*
 * An estate: a closed plan polygon with fill properties. It is drawn only in the top view, as a
 * flat outline at height zero, and its area comes from the polygon. The constructor copies the
 * caller's polygon, so later changes to either one do not reach the other. Move shifts the
 * polygon's points in x and y, and the boundary is written to file with the element.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// An estate of the environment: its boundary in the plan, drawn on the terrain foil, and
	/// its area.
	/// </summary>
	[Serializable]
	public class BEstate : AECElement
	{
		private Poly2 boundary;

		public BEstate(Document doc, BEnvironment environment, Poly2 boundary)
			: base(doc)
		{
			if (environment == null)
				throw new BaseArgumentNullException("environment");
			// Fewer than three points enclose no area: a two-point boundary throws here.
			if (boundary == null || boundary.Points.Count < 3)
				throw new BaseArgumentException("An estate needs a boundary of at least three points.", "boundary");
			// Closed is set on the copy, so the caller's polygon keeps its own flag.
			this.boundary = new Poly2(boundary);
			this.boundary.Closed = true;
			objectProps.Add(new Filled2DProperties(typeof(BEstate), 0));
			// The estate is drawn on the ground, beneath the elements within it.
			DrawingPriority = 1;
		}

		public BEstate(BEstate source)
			: base(source)
		{
			boundary = new Poly2(source.boundary);
		}

		protected BEstate(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			boundary = (Poly2) info.GetValue("Boundary", typeof(Poly2));
		}

		public Filled2DProperties Props
		{
			// Reads index 0, so it depends on the Filled2DProperties added by the first
			// constructor being the first properties entry.
			get { return objectProps[0] as Filled2DProperties; }
		}

		/// <summary>
		/// The boundary of the estate.
		/// </summary>
		public Poly2 Boundary
		{
			get { return boundary; }
		}

		/// <summary>
		/// The area inside the boundary.
		/// </summary>
		public double Area
		{
			get { return boundary.Area; }
		}

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		public override bool IsMutableBy(Modifications modification)
		{
			return true;
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Views other than the top view draw nothing for the estate.
			if (!(viewMan is ViewManTopView))
				return;
			Poly3 outline = new Poly3();
			outline.Closed = true;
			foreach (Vector2 p in boundary.Points)
				outline.Points.Add(new Vector3(p.x, p.y, 0.0));
			viewMan.InsertPoly3Ex(this, new Poly3Ex(outline), Props.LineProps, Props.FillProps,
				V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable);
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move(translation, createUndoEntry);
			// Only x and y of the translation reach the boundary. For example, a move by (2, 3, 5)
			// shifts each point by 2 and 3, and the 5 is dropped.
			foreach (Vector2 p in boundary.Points)
			{
				p.x += translation.x;
				p.y += translation.y;
			}
		}

		public override object Clone()
		{
			BEstate clone = new BEstate(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BEstate(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strEstate");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Boundary", boundary);
		}
	}
}
