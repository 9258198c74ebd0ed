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

		/// <summary>
		/// Copied with its height point, the label is not pasted on its own: it becomes the pasted
		/// point's label, inserted and removed with it and out of the undo entry as a placed
		/// point's (pasted on its own, an Undo removed it twice: with its point and by itself).
		/// </summary>
		public override bool PrepareForPasting(Document document, BFoil foil, Brivelin.CyCore.Collections.BaseObjectCollList copyObjects, Brivelin.CyCore.Collections.BaseObjectCollList pasteObjects)
		{
			bool success = base.PrepareForPasting(document, foil, copyObjects, pasteObjects);
			TerrainFormHeightPoint heightPoint = Parent as TerrainFormHeightPoint;
			if (heightPoint == null || !pasteObjects.Contains(heightPoint))
				return success;
			heightPoint.Label = this;
			// a point pasted before its label is inserted already
			if (success && heightPoint.Foil != null)
				document.Insert(this, heightPoint.Foil, Document.UndoMode.None);
			return false;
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
