/*
 * Holds a support's section type, width, depth, height, automatic height and line settings, and
 * moves them through the dialog defaults, copying, cloning and serialization. The size setters
 * reject values of zero or less, and ReadDefaults keeps that rule for stored defaults. The copy
 * constructor creates an empty line-properties object first and then fills it through
 * CopyValuesTo. CopyValuesTo leaves the instance flag alone, so the copy constructor sets it
 * itself. The serialization constructor reads the same keys that GetObjectData writes.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Support
{
	/// <summary>
	/// Section, size and height of a support. The section is the sub type, so rectangular and
	/// elliptical supports keep their own defaults.
	/// </summary>
	[Serializable]
	public class BaseSupportProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private Transform3D textureTransform = new Transform3D();
		private SupportType supportType;
		private double width = 0.3;
		private double depth = 0.3;
		private double height = 2.5;
		private bool autoHeight = true;
		private LineProperties lineProps;
		/// <summary>
		/// Set only by the constructors and by serialization; CopyValuesTo never touches it.
		/// </summary>
		private bool instance;

		public BaseSupportProperties(SupportType supportType)
			: this(supportType, false)
		{
		}

		public BaseSupportProperties(SupportType supportType, bool instance)
			: base(typeof(BaseSupport), (int)supportType)
		{
			this.supportType = supportType;
			this.instance = instance;
			lineProps = new LineProperties(LineProperties.Default);
		}

		public BaseSupportProperties(BaseSupportProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			// CopyValuesTo fills the destination's existing line properties with CopyValuesFrom
			// and does not replace the object, so it must exist before that call.
			lineProps = new LineProperties();
			source.CopyValuesTo(this);
			instance = source.instance;
		}

		protected BaseSupportProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Each key and type here must match what GetObjectData writes, or loading a saved
			// support fails.
			textureTransform = (Transform3D)info.GetValue("TextureTransform", typeof(Transform3D));
			supportType = (SupportType)info.GetInt32("SupportType");
			width = info.GetDouble("Width");
			depth = info.GetDouble("Depth");
			height = info.GetDouble("Height");
			autoHeight = info.GetBoolean("AutoHeight");
			lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			instance = info.GetBoolean("Instance");
		}

		public SupportType SupportType
		{
			// Only the getter maps Column to Elliptical. The field keeps Column, so serialization
			// and CopyValuesTo still pass Column on unchanged.
			get { return supportType == SupportType.Column ? SupportType.Elliptical : supportType; }
		}

		public double Width
		{
			get { return width; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A support must be wider than zero.");
				width = value;
			}
		}

		public double Depth
		{
			get { return depth; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A support must be deeper than zero.");
				depth = value;
			}
		}

		public double Height
		{
			get { return height; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A support must be higher than zero.");
				height = value;
			}
		}

		/// <summary>
		/// True: a new support reaches up to the story's ceiling.
		/// </summary>
		public bool AutoHeight
		{
			get { return autoHeight; }
			set { autoHeight = value; }
		}

		public LineProperties LineProps
		{
			get { return lineProps; }
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			// The current field value is the fallback when the category has no entry. A stored
			// size of zero or less is ignored, as the setters would reject it. Example: a stored
			// Width of 0 leaves width at 0.3.
			double w = cat.GetValue<double>("Width", width);
			if (w > 0.0)
				width = w;
			double d = cat.GetValue<double>("Depth", depth);
			if (d > 0.0)
				depth = d;
			double h = cat.GetValue<double>("Height", height);
			if (h > 0.0)
				height = h;
			// AutoHeight has no range, so any stored value is taken as it is.
			autoHeight = cat.GetValue<bool>("AutoHeight", autoHeight);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			cat.SetValue("Width", width);
			cat.SetValue("Depth", depth);
			cat.SetValue("Height", height);
			cat.SetValue("AutoHeight", autoHeight);
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			// Copying onto itself would change nothing, so it returns before the type check.
			if (ReferenceEquals(destination, this))
				return;
			BaseSupportProperties props = destination as BaseSupportProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseSupportProperties'.");
			props.textureTransform = new Transform3D(textureTransform);
			props.objectName = objectName;
			// The raw field is copied, so a Column support stays Column in the copy even though
			// the property reports Elliptical.
			props.supportType = supportType;
			props.width = width;
			props.depth = depth;
			props.height = height;
			props.autoHeight = autoHeight;
			// The destination keeps its own line-properties object and only takes over the values.
			props.lineProps.CopyValuesFrom(lineProps);
		}

		public override object Clone()
		{
			return new BaseSupportProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("TextureTransform", textureTransform);
			info.AddValue("SupportType", (int)supportType);
			info.AddValue("Width", width);
			info.AddValue("Depth", depth);
			info.AddValue("Height", height);
			info.AddValue("AutoHeight", autoHeight);
			info.AddValue("LineProps", lineProps);
			info.AddValue("Instance", instance);
		}

		/// <summary>
		/// The placement of the texture on the element's faces.
		/// </summary>
		public Transform3D TextureTransform
		{
			get { return textureTransform; }
		}
	}
}
