using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// A room-dividing wall: a line that splits a room in two without a wall of its own, e.g.
	/// between a kitchen and a dining area. It has no solid and is drawn as its dashed axis.
	/// </summary>
	[Serializable]
	public class DivideRoomWall : BaseWall
	{
		public DivideRoomWall(Document doc, BStory story, Vector3 start, Vector3 end, double startAngle, double endAngle, System.Collections.IEnumerable properties)
			: base(doc, story, start, end, startAngle, endAngle, properties)
		{
		}

		public DivideRoomWall(DivideRoomWall source)
			: base(source)
		{
		}

		protected DivideRoomWall(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// A room-dividing wall has no body.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			LineProperties line = new LineProperties(WallProps.WallFaceLineProps[0]);
			line.PenStyle = PenStyle.Dash;
			viewMan.InsertLineSegment(this, centerLine.p1, centerLine.p2, line,
				V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable, drawingPriority);
		}

		public override object Clone()
		{
			DivideRoomWall clone = new DivideRoomWall(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new DivideRoomWall(this);
		}
	}
}
