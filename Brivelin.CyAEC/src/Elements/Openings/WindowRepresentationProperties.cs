using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// How a window is shown in the plan: its symbol, its jambs and the sill text beside it.
	/// </summary>
	[Serializable]
	public class WindowRepresentationProperties : OpeningRepresentationProperties
	{
		/// <summary>
		/// The default plan symbols of a window.
		/// </summary>
		public enum WindowRepresentationType
		{
			SingleLine,
			DoubleLine,
			Frame,
			FrameAndGlass
		}

		private WindowRepresentationType defaultRepresentationType = WindowRepresentationType.DoubleLine;
		private double jambWidth = 0.05;
		private bool useRabbetDepth;
		private bool showSillText = true;
		private bool showSillTextDimension = true;
		private bool showFinishedSillHeight;

		public WindowRepresentationProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		public WindowRepresentationProperties(WindowRepresentationProperties source)
			: base(source)
		{
		}

		protected WindowRepresentationProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			defaultRepresentationType = (WindowRepresentationType)info.GetInt32("DefaultRepresentationType");
			jambWidth = info.GetDouble("JambWidth");
			useRabbetDepth = info.GetBoolean("UseRabbetDepth");
			showSillText = info.GetBoolean("ShowSillText");
			showSillTextDimension = info.GetBoolean("ShowSillTextDimension");
			showFinishedSillHeight = info.GetBoolean("ShowFinishedSillHeight");
		}

		public WindowRepresentationType DefaultRepresentationType
		{
			get { return defaultRepresentationType; }
			set { defaultRepresentationType = value; }
		}

		public double JambWidth
		{
			get { return jambWidth; }
			set { jambWidth = value; }
		}

		public bool UseRabbetDepth
		{
			get { return useRabbetDepth; }
			set { useRabbetDepth = value; }
		}

		/// <summary>
		/// True to write the sill height beside the window in the plan.
		/// </summary>
		public bool ShowSillText
		{
			get { return showSillText; }
			set { showSillText = value; }
		}

		/// <summary>
		/// True to write the window's width and height with the sill text.
		/// </summary>
		public bool ShowSillTextDimension
		{
			get { return showSillTextDimension; }
			set { showSillTextDimension = value; }
		}

		/// <summary>
		/// True to give the sill height above the finished floor instead of the raw floor.
		/// </summary>
		public bool ShowFinishedSillHeight
		{
			get { return showFinishedSillHeight; }
			set { showFinishedSillHeight = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			WindowRepresentationProperties props = (WindowRepresentationProperties)destination;
			props.defaultRepresentationType = defaultRepresentationType;
			props.jambWidth = jambWidth;
			props.useRabbetDepth = useRabbetDepth;
			props.showSillText = showSillText;
			props.showSillTextDimension = showSillTextDimension;
			props.showFinishedSillHeight = showFinishedSillHeight;
		}

		public override object Clone()
		{
			return new WindowRepresentationProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("DefaultRepresentationType", (int)defaultRepresentationType);
			info.AddValue("JambWidth", jambWidth);
			info.AddValue("UseRabbetDepth", useRabbetDepth);
			info.AddValue("ShowSillText", showSillText);
			info.AddValue("ShowSillTextDimension", showSillTextDimension);
			info.AddValue("ShowFinishedSillHeight", showFinishedSillHeight);
		}
	}
}
