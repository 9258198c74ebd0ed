using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Name, level and height of a story, with the preset heights of its floor and ceiling
	/// build-up.
	/// </summary>
	[Serializable]
	public class StoryProperties : BaseProperties, ICyDialogPageProvider
	{
		/// <summary>Height of a new story.</summary>
		public const double DefaultHeight = 2.75;

		private double level;
		private double height = DefaultHeight;
		private double floorHeightPreset;
		private double ceilingHeightPreset;

		public StoryProperties()
			: base(typeof(BStory), 0)
		{
			objectName = ResourceHelper.GetString("strDefaultStoryName");
		}

		public StoryProperties(StoryProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected StoryProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			level = info.GetDouble("Level");
			height = info.GetDouble("Height");
			floorHeightPreset = info.GetDouble("FloorHeightPreset");
			ceilingHeightPreset = info.GetDouble("CeilingHeightPreset");
		}

		/// <summary>
		/// The level of the story's floor.
		/// </summary>
		public double Level
		{
			get { return level; }
			set { level = value; }
		}

		/// <summary>
		/// The height from floor to floor of the story above.
		/// </summary>
		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Thickness of the floor build-up on the story's level.
		/// </summary>
		public double FloorHeightPreset
		{
			get { return floorHeightPreset; }
			set { floorHeightPreset = value; }
		}

		/// <summary>
		/// Thickness of the ceiling under the story above.
		/// </summary>
		public double CeilingHeightPreset
		{
			get { return ceilingHeightPreset; }
			set { ceilingHeightPreset = value; }
		}

		/// <summary>
		/// Names a story inserted above or below the current one.
		/// </summary>
		public void SetDefaultName(bool above)
		{
			objectName = ResourceHelper.GetString(above ? "strDefaultUpperStoryName" : "strDefaultLowerStoryName");
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			StoryProperties props = destination as StoryProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'StoryProperties'.");
			props.objectName = objectName;
			props.level = level;
			props.height = height;
			props.floorHeightPreset = floorHeightPreset;
			props.ceilingHeightPreset = ceilingHeightPreset;
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			return ModelPages.AddPage(args, new StoryPropertiesPage(), this);
		}

		public override object Clone()
		{
			return new StoryProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Level", level);
			info.AddValue("Height", height);
			info.AddValue("FloorHeightPreset", floorHeightPreset);
			info.AddValue("CeilingHeightPreset", ceilingHeightPreset);
		}
	}
}
