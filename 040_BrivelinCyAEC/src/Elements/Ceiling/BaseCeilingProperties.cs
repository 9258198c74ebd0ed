using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Ceiling
{
	/// <summary>
	/// Thickness of a ceiling and the level of its top above the story's level.
	/// </summary>
	[Serializable]
	public class BaseCeilingProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private double thickness = 0.2;
		private double level = Brivelin.CyAEC.Model.StoryProperties.DefaultHeight;
		private bool useMaterialFillProps;
		private LineProperties lineProps;
		private bool instance;

		public BaseCeilingProperties(bool instance)
			: base(typeof(BaseCeiling), 0)
		{
			lineProps = new LineProperties(LineProperties.Default);
			this.instance = instance;
		}

		public BaseCeilingProperties(BaseCeilingProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			lineProps = new LineProperties();
			source.CopyValuesTo(this);
			instance = source.instance;
		}

		protected BaseCeilingProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			thickness = info.GetDouble("Thickness");
			level = info.GetDouble("Level");
			useMaterialFillProps = info.GetBoolean("UseMaterialFillProps");
			lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			instance = info.GetBoolean("Instance");
		}

		public double Thickness
		{
			get { return thickness; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A slab must be thicker than zero.");
				thickness = value;
			}
		}

		public double Level
		{
			get { return level; }
			set { level = value; }
		}

		public bool UseMaterialFillProps
		{
			get { return useMaterialFillProps; }
			set { useMaterialFillProps = value; }
		}

		public LineProperties LineProps
		{
			get { return lineProps; }
		}

		/// <summary>
		/// Follows the thickness of the build-up.
		/// </summary>
		public void OnThicknessChanged(double newThickness)
		{
			if (newThickness > 0.0)
				thickness = newThickness;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			double t = cat.GetValue<double>("Thickness", thickness);
			if (t > 0.0)
				thickness = t;
			level = cat.GetValue<double>("Level", level);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			cat.SetValue("Thickness", thickness);
			cat.SetValue("Level", level);
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			BaseCeilingProperties props = destination as BaseCeilingProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseCeilingProperties'.");
			props.objectName = objectName;
			props.thickness = thickness;
			props.level = level;
			props.useMaterialFillProps = useMaterialFillProps;
			props.lineProps.CopyValuesFrom(lineProps);
		}

		public override object Clone()
		{
			return new BaseCeilingProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Thickness", thickness);
			info.AddValue("Level", level);
			info.AddValue("UseMaterialFillProps", useMaterialFillProps);
			info.AddValue("LineProps", lineProps);
			info.AddValue("Instance", instance);
		}
	}
}
