using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Size and sill height of an opening in a wall, and its rabbet: the rebate of the reveal that
	/// the frame sits in.
	/// </summary>
	[Serializable]
	public class BaseOpeningProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private double width;
		private double height;
		private double parapetHeight;
		private RabbetType rabbetType = RabbetType.None;
		private double rabbetLeft;
		private double rabbetRight;
		private double rabbetTop;
		private double rabbetBottom;
		private double rabbetDepth;

		public BaseOpeningProperties(Type baseObjectType, int subType, double width, double height, double parapetHeight)
			: base(baseObjectType, subType)
		{
			Width = width;
			Height = height;
			ParapetHeight = parapetHeight;
		}

		public BaseOpeningProperties(BaseOpeningProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected BaseOpeningProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			width = info.GetDouble("Width");
			height = info.GetDouble("Height");
			parapetHeight = info.GetDouble("ParapetHeight");
			rabbetType = (RabbetType)info.GetInt32("RabbetType");
			rabbetLeft = info.GetDouble("RabbetLeft");
			rabbetRight = info.GetDouble("RabbetRight");
			rabbetTop = info.GetDouble("RabbetTop");
			rabbetBottom = info.GetDouble("RabbetBottom");
			rabbetDepth = info.GetDouble("RabbetDepth");
		}

		/// <summary>
		/// Width of the opening along the wall.
		/// </summary>
		public double Width
		{
			get { return width; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "An opening must be wider than zero.");
				width = value;
			}
		}

		/// <summary>
		/// Height of the opening.
		/// </summary>
		public double Height
		{
			get { return height; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "An opening must be higher than zero.");
				height = value;
			}
		}

		/// <summary>
		/// Height of the opening's bottom (the sill) above the wall's lower level.
		/// </summary>
		public double ParapetHeight
		{
			get { return parapetHeight; }
			set
			{
				if (value < 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "An opening cannot start below its wall.");
				parapetHeight = value;
			}
		}

		public RabbetType RabbetType
		{
			get { return rabbetType; }
			set { rabbetType = value; }
		}

		public double RabbetLeft
		{
			get { return rabbetLeft; }
			set { rabbetLeft = value; }
		}

		public double RabbetRight
		{
			get { return rabbetRight; }
			set { rabbetRight = value; }
		}

		public double RabbetTop
		{
			get { return rabbetTop; }
			set { rabbetTop = value; }
		}

		public double RabbetBottom
		{
			get { return rabbetBottom; }
			set { rabbetBottom = value; }
		}

		public double RabbetDepth
		{
			get { return rabbetDepth; }
			set { rabbetDepth = value; }
		}

		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			double w = cat.GetValue<double>("Width", width);
			if (w > 0.0)
				width = w;
			double h = cat.GetValue<double>("Height", height);
			if (h > 0.0)
				height = h;
			double p = cat.GetValue<double>("ParapetHeight", parapetHeight);
			if (p >= 0.0)
				parapetHeight = p;
			return true;
		}

		public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			cat.SetValue("Width", width);
			cat.SetValue("Height", height);
			cat.SetValue("ParapetHeight", parapetHeight);
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			BaseOpeningProperties props = destination as BaseOpeningProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseOpeningProperties'.");
			props.objectName = objectName;
			props.width = width;
			props.height = height;
			props.parapetHeight = parapetHeight;
			props.rabbetType = rabbetType;
			props.rabbetLeft = rabbetLeft;
			props.rabbetRight = rabbetRight;
			props.rabbetTop = rabbetTop;
			props.rabbetBottom = rabbetBottom;
			props.rabbetDepth = rabbetDepth;
		}

		public override object Clone()
		{
			return new BaseOpeningProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Width", width);
			info.AddValue("Height", height);
			info.AddValue("ParapetHeight", parapetHeight);
			info.AddValue("RabbetType", (int)rabbetType);
			info.AddValue("RabbetLeft", rabbetLeft);
			info.AddValue("RabbetRight", rabbetRight);
			info.AddValue("RabbetTop", rabbetTop);
			info.AddValue("RabbetBottom", rabbetBottom);
			info.AddValue("RabbetDepth", rabbetDepth);
		}
	}
}
