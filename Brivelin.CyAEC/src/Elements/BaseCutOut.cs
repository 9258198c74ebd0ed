using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A cut-out: a gap in a wall that is left open.
	/// </summary>
	[Serializable]
	public class BaseCutOut : BaseOpening
	{
		public BaseCutOut(Document doc, BaseWall wall, BStory story, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, story, insertionPoint, properties, cloneProperties)
		{
		}

		public BaseCutOut(BaseCutOut source)
			: base(source)
		{
		}

		protected BaseCutOut(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseCutOutProperties CutOutProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseCutOutProperties), true) as BaseCutOutProperties; }
		}

		protected override double PaneThickness
		{
			get { return 0.0; }
		}

		/// <summary>
		/// A cut-out must also leave some of the wall behind it.
		/// </summary>
		public override void CheckFits(BaseWall wall)
		{
			base.CheckFits(wall);
			if (CutOutProps.Depth >= wall.Thickness)
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("depth", CutOutProps.Depth, "A cut-out must be shallower than its wall.");
		}

		/// <summary>
		/// A cut-out is a recess: the plan keeps the wall whole.
		/// </summary>
		public override bool CutsPlan
		{
			get { return false; }
		}

		/// <summary>
		/// The recess: the cut-out's size, its depth into the wall from the wall's left face.
		/// </summary>
		public override Brivelin.CySolid.Solid OpeningSolid
		{
			get
			{
				double depth = CutOutProps.Depth;
				if (InsertionWall == null)
					return CreateBox(depth, 0.0);
				if (CutOutProps.AutoHeight)
					Height = InsertionWall.Height - Level;
				// The box reaches a little out of the face so no skin is left on it.
				return CreateBox(depth + 0.01, 0.0, InsertionWall.Thickness / 2.0 - depth / 2.0 + 0.005);
			}
		}

		/// <summary>
		/// A cut-out put in its wall (its tool inserts it first, then hands it to the wall) is drawn
		/// anew in the views, now with its recess.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			base.ConstructSolidGeometry();
			if (InsertionWall != null)
				RedrawInViews();
		}

		/// <summary>
		/// In a plan the cut-out shows the recess it leaves in its wall's left face, with the lines
		/// and filling of its representation (the top view page).
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (!(viewMan is ViewManTopView) || InsertionWall == null)
			{
				base.Insert2DRep(viewMan);
				return;
			}
			CutOutRepresentationProperties rep = objectProps.GetTypedObject(typeof(CutOutRepresentationProperties)) as CutOutRepresentationProperties ?? new CutOutRepresentationProperties();
			double depth = CutOutProps.Depth;
			double angle = RefNormalRotationZ;
			Vector3 along = new Vector3(Math.Cos(angle), Math.Sin(angle), 0.0);
			Vector3 across = new Vector3(-Math.Sin(angle), Math.Cos(angle), 0.0);
			Vector3 face = transformation.Matrix.Origin + (InsertionWall.Thickness / 2.0) * across;
			Vector3List points = new Vector3List();
			points.Add(face + (-Width / 2.0) * along);
			points.Add(face + (Width / 2.0) * along);
			points.Add(face + (Width / 2.0) * along + (-depth) * across);
			points.Add(face + (-Width / 2.0) * along + (-depth) * across);
			V2DObjectBehaviorFlags flags = V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable;
			viewMan.InsertPoly2(this, new Poly2(points, true), rep.TopViewLineProps, rep.TopViewFillProps, flags, InsertionWall.DrawingPriority + 1);
		}

		public override object Clone()
		{
			BaseCutOut clone = new BaseCutOut(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseCutOut(this);
		}
	}
}
