using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;

namespace Brivelin.CyAEC.Elements.Stair
{
	/// <summary>
	/// The label of a stair in the plan (its risers, riser height and going), placed at the foot
	/// of its walking line; it is inserted and removed with the stair.
	/// </summary>
	[Serializable]
	public class BStairText : BChildText
	{
		public BStairText(Document doc, BaseStair stair, IView view, TextProperties properties)
			: base(doc, stair, view, properties, true, typeof(BStairText), 0)
		{
			stair.Label = this;
		}

		public BStairText(BStairText source)
			: base(source)
		{
		}

		protected BStairText(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// A label in its automatic place is put where the turned or mirrored stair now has its
		/// foot, along its walking line, upright; one moved by hand follows the stair.
		/// </summary>
		protected override void OnParentTransformed(BaseObjectEventArgs eventArgs)
		{
			ChildTextProperties childText = ChildTextProps;
			if (childText != null && childText.AutoPlace)
				RebuildText();
			else
				base.OnParentTransformed(eventArgs);
		}

		public override object Clone()
		{
			BStairText clone = new BStairText(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BStairText(this);
		}
	}
}
