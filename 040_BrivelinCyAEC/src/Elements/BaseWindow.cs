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
	/// A window: its pane closes the opening.
	/// </summary>
	[Serializable]
	public class BaseWindow : BaseOpening
	{
		public BaseWindow(Document doc, BaseWall wall, BStory story, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, story, insertionPoint, properties, cloneProperties)
		{
		}

		public BaseWindow(BaseWindow source)
			: base(source)
		{
		}

		protected BaseWindow(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseWindowProperties WindowProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseWindowProperties), true) as BaseWindowProperties; }
		}

		protected override double PaneThickness
		{
			get { return 0.06; }
		}

		public override object Clone()
		{
			BaseWindow clone = new BaseWindow(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseWindow(this);
		}
	}
}
