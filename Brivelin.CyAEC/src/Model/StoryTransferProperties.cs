using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// What a new story takes over from the story it is made from: its properties (a copy of
	/// the base story's) and whether it goes above or below it. BBuilding.AddStory makes the
	/// story from it.
	/// </summary>
	[Serializable]
	public class StoryTransferProperties : BaseProperties, ICyDialogDefaultsProvider
	{
		private StoryProperties storyProps;
		private bool above = true;
		[NonSerialized]
		private BStory baseStory;

		public StoryTransferProperties()
			: base(typeof(BStory), 0)
		{
			storyProps = new StoryProperties();
		}

		/// <summary>
		/// Starts from a copy of the base story's properties.
		/// </summary>
		public StoryTransferProperties(BStory baseStory)
			: this()
		{
			if (baseStory == null)
				throw new BaseArgumentNullException("baseStory");
			this.baseStory = baseStory;
			storyProps.CopyValuesFrom(baseStory.Props);
			storyProps.Parent = baseStory.Parent;
		}

		public StoryTransferProperties(StoryTransferProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			storyProps = new StoryProperties();
			source.CopyValuesTo(this);
		}

		protected StoryTransferProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			storyProps = (StoryProperties) info.GetValue("StoryProps", typeof(StoryProperties));
			above = info.GetBoolean("Above");
		}

		/// <summary>
		/// Properties of the new story.
		/// </summary>
		public StoryProperties StoryProps
		{
			get { return storyProps; }
		}

		/// <summary>
		/// True when the new story goes above the base story.
		/// </summary>
		public bool Above
		{
			get { return above; }
			set { above = value; }
		}

		/// <summary>
		/// The story the new one is made from, or null.
		/// </summary>
		public BStory BaseStory
		{
			get { return baseStory; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			StoryTransferProperties props = destination as StoryTransferProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'StoryTransferProperties'.");
			props.objectName = objectName;
			props.above = above;
			props.baseStory = baseStory;
			storyProps.CopyValuesTo(props.storyProps);
		}

		#region ICyDialogDefaultsProvider Members

		/// <summary>
		/// Reads where the last new story went (above or below) from the configuration.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory rootCategory = eventArgs.ConfigCategory;
			if (rootCategory == null)
				return false;
			CyConfigOption option = rootCategory.Options["Above"];
			if (option != null && option.Value != null)
				above = Convert.ToBoolean(option.Value);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory rootCategory = eventArgs.ConfigCategory;
			if (rootCategory == null)
				return false;
			rootCategory.Options["Above", true].Value = above;
			return rootCategory.Configuration.PersistChanges();
		}

		#endregion

		public override object Clone()
		{
			return new StoryTransferProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("StoryProps", storyProps);
			info.AddValue("Above", above);
		}
	}
}
