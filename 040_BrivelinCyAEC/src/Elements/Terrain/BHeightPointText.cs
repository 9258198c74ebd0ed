using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// The label of a height point showing its height, placed beside the point; it is inserted
	/// and removed with the point.
	/// </summary>
	[Serializable]
	public class BHeightPointText : BChildText
	{
		public BHeightPointText(Document doc, TerrainFormHeightPoint heightPoint, IView view, TextProperties properties)
			: base(doc, heightPoint, view, properties, true, typeof(BHeightPointText), 0)
		{
			heightPoint.Label = this;
		}

		public BHeightPointText(BHeightPointText source)
			: base(source)
		{
		}

		protected BHeightPointText(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			BHeightPointText clone = new BHeightPointText(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BHeightPointText(this);
		}
	}
}
