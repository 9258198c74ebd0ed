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
	/// A hole through a wall.
	/// </summary>
	[Serializable]
	public class BaseHole : BaseOpening
	{
		public BaseHole(Document doc, BaseWall wall, BStory story, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, story, insertionPoint, properties, cloneProperties)
		{
		}

		public BaseHole(BaseHole source)
			: base(source)
		{
		}

		protected BaseHole(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseHoleProperties HoleProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseHoleProperties), true) as BaseHoleProperties; }
		}

		protected override double PaneThickness
		{
			get { return 0.0; }
		}

		public override object Clone()
		{
			BaseHole clone = new BaseHole(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseHole(this);
		}
	}
}
