using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;


namespace Brivelin.PlugIns.Quantities.Visibilities {
	/// <summary>
	/// The story as one element among the elements: its floor area or its space (BStory's own
	/// area and volume), beside the story entries of the rooms' group.
	/// </summary>
	[Serializable]
	public class StoryData : QuantitiesVisibility {
		public StoryData(QuantitiesType type) : base(typeof(BStory), type == QuantitiesType.Volume ? 2 : 3, 0, type) {
			if (type == QuantitiesType.Volume) {
				this.subTypeName = ResourceHelper.GetString("strVolume");
			}
			else {
				this.subTypeName = ResourceHelper.GetString("strFloorArea");
				this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			}
			AddToBeInvisibleObjects();
		}

		public StoryData(StoryData source) : base(source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			AddToBeInvisibleObjects();
		}

		protected StoryData(SerializationInfo info, StreamingContext context) : base(info, context) {
			AddToBeInvisibleObjects();
		}

		public override object Clone() {
			return new StoryData(this);
		}

		/// <summary>
		/// The story's area and volume take no options.
		/// </summary>
		public override object[] Params {
			get {
				return null;
			}
		}

		/// <summary>
		/// The slabs and meshes are hidden, so the story's outline is seen through them.
		/// </summary>
		private void AddToBeInvisibleObjects() {
			this.objectsToBeInvisible.Add(typeof(BMeshObject));
			this.objectsToBeInvisible.Add(typeof(BaseCeiling));
			this.objectsToBeInvisible.Add(typeof(BaseFloor));
		}
	}
}
