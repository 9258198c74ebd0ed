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
	/// A door: its leaf closes the opening.
	/// </summary>
	[Serializable]
	public class BaseDoor : BaseOpening
	{
		/// <param name="placement">Places the opening (a plan import): its translation plus the
		/// insertion point, on the wall's lower level; null to take the insertion point alone.</param>
		public BaseDoor(Document doc, BaseWall wall, Transform3D placement, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, null, placement == null ? insertionPoint : PlacedOrigin(placement, insertionPoint, wall), properties, cloneProperties)
		{
		}

		public BaseDoor(BaseDoor source)
			: base(source)
		{
		}

		protected BaseDoor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseDoorProperties DoorProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseDoorProperties), true) as BaseDoorProperties; }
		}

		protected override double PaneThickness
		{
			get { return 0.06; }
		}

		public override object Clone()
		{
			BaseDoor clone = new BaseDoor(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseDoor(this);
		}

		/// <summary>
		/// The size of the door's model file, or null.
		/// </summary>
		public Vector3 ObjectSize
		{
			get { return ModelSize(DoorProps == null ? null : DoorProps.ObjectFile); }
		}
	}
}
