using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The sill text of a window in the plan (its sill height, and its size when asked for),
	/// placed in front of the window; it follows the window.
	/// </summary>
	[Serializable]
	public class BSillText : BChildText
	{
		public BSillText(Document doc, BaseOpening opening, IView view, TextProperties properties)
			: base(doc, opening, view, properties, true, typeof(BSillText), 0)
		{
		}

		public BSillText(BSillText source)
			: base(source)
		{
		}

		protected BSillText(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			BSillText clone = new BSillText(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BSillText(this);
		}
	}
}
