using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Thickness and level of a slab (<see cref="BaseSlab"/>), how its outline is drawn and whether
	/// it is filled with its material's fill: what ceiling and floor properties share.
	/// </summary>
	[Serializable]
	public abstract class SlabProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private Transform3D textureTransform = new Transform3D();
		private double thickness;
		private double level;
		private bool useMaterialFillProps;
		private LineProperties lineProps;
		private bool instance;

		/// <param name="baseObjectType">The slab class.</param>
		/// <param name="thickness">Thickness of a new slab.</param>
		/// <param name="level">Level of a new slab (its top for a ceiling, its underside for a
		/// floor) above the story's level.</param>
		/// <param name="instance">True for the properties of one slab or tool, false for the
		/// defaults registered with the program.</param>
		protected SlabProperties(Type baseObjectType, double thickness, double level, bool instance)
			: base(baseObjectType, 0)
		{
			Thickness = thickness;
			this.level = level;
			this.instance = instance;
			lineProps = new LineProperties(LineProperties.Default);
		}

		protected SlabProperties(SlabProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			lineProps = new LineProperties();
			source.CopyValuesTo(this);
			instance = source.instance;
		}

		protected SlabProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			textureTransform = (Transform3D)info.GetValue("TextureTransform", typeof(Transform3D));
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
			SlabProperties props = destination as SlabProperties;
			props.textureTransform = new Transform3D(textureTransform);
			if (props == null || props.GetType() != GetType())
				throw new BaseArgumentException("Parameter 'destination' is not of type '" + GetType().Name + "'.");
			props.objectName = objectName;
			props.thickness = thickness;
			props.level = level;
			props.useMaterialFillProps = useMaterialFillProps;
			props.lineProps.CopyValuesFrom(lineProps);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("TextureTransform", textureTransform);
			info.AddValue("Thickness", thickness);
			info.AddValue("Level", level);
			info.AddValue("UseMaterialFillProps", useMaterialFillProps);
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
