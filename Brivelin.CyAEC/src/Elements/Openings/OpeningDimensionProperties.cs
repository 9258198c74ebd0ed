/*
 * Holds an opening's width, height and sill height and keeps them in range: width and height above
 * zero, a sill height of zero or more. The property setters and ReadDefaults check these values,
 * while the copy constructor, the serialization constructor and CopyValuesTo move the fields
 * directly. ReadDefaults, WriteDefaults, GetObjectData and the serialization constructor all use
 * the same three keys.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Width, height and sill height of an opening: what the window, door, hole and cut-out
	/// properties share.
	/// </summary>
	[Serializable]
	public abstract class OpeningDimensionProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private double width;
		private double height;
		private double parapetHeight;

		protected OpeningDimensionProperties(Type baseObjectType, int subType, double width, double height, double parapetHeight)
			: base(baseObjectType, subType)
		{
			// Goes through the property setters so the range checks apply; a zero width throws
			// here, before the object can be used.
			Width = width;
			Height = height;
			ParapetHeight = parapetHeight;
		}

		protected OpeningDimensionProperties(OpeningDimensionProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			width = source.width;
			height = source.height;
			parapetHeight = source.parapetHeight;
		}

		protected OpeningDimensionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Read without range checks; the keys must match the ones GetObjectData writes.
			width = info.GetDouble("Width");
			height = info.GetDouble("Height");
			parapetHeight = info.GetDouble("ParapetHeight");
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

		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			// Without a config category nothing is read, and false reports it.
			if (cat == null)
				return false;
			// The current value is the fallback, so a missing key keeps it. A stored value out of
			// range is skipped rather than thrown: a stored width of 0 leaves the width as it was.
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
			OpeningDimensionProperties props = destination as OpeningDimensionProperties;
			// The runtime types must match exactly, so another subclass of this base is refused.
			// Derived overrides call this first and then cast the destination, which relies on
			// this check.
			if (props == null || props.GetType() != GetType())
				throw new BaseArgumentException("Parameter 'destination' is not of type '" + GetType().Name + "'.");
			props.objectName = objectName;
			props.width = width;
			props.height = height;
			props.parapetHeight = parapetHeight;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Width", width);
			info.AddValue("Height", height);
			info.AddValue("ParapetHeight", parapetHeight);
		}
	}
}
