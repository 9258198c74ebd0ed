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
