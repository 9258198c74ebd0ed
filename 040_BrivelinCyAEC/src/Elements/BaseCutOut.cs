using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;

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
