using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A bearer: a beam built like a wall between two levels, standing on the story (upstand
	/// beam) or hanging from the ceiling (downstand beam).
	/// </summary>
	[Serializable]
	public class BaseBearer : BaseWall
	{
		/// <param name="doc">The document.</param>
		/// <param name="story">The story.</param>
		/// <param name="start">Start of the axis at the bottom level.</param>
		/// <param name="end">End of the axis.</param>
		/// <param name="bottomLevel">Level of the underside.</param>
		/// <param name="topLevel">Level of the top; above the underside.</param>
		/// <param name="properties">The bearer's wall and build-up properties.</param>
		public BaseBearer(Document doc, BStory story, Vector3 start, Vector3 end, double bottomLevel, double topLevel, System.Collections.IEnumerable properties)
			: base(doc, story, new Vector3(start.x, start.y, bottomLevel), new Vector3(end.x, end.y, bottomLevel), 0.0, 0.0, properties)
		{
			if (topLevel - bottomLevel < Tolerance)
				throw new BaseArgumentOutOfRangeException("topLevel", topLevel, "A bearer's top must lie above its underside.");
			WallProps.AutoHeight = false;
			WallProps.Height = topLevel - bottomLevel;
			ConstructSolidGeometry();
		}

		public BaseBearer(BaseBearer source)
			: base(source)
		{
		}

		protected BaseBearer(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			BaseBearer clone = new BaseBearer(this);
			clone.objectGuid = Guid.NewGuid();
			clone.ConstructSolidGeometry();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseBearer(this);
		}
	}
}
