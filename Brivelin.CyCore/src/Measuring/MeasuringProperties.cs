/*
 * Holds the settings of a quick measurement: a line style and a fill style that it owns, plus a
 * permanence flag. The copy constructor and Clone build new line and fill objects. CopyValuesTo
 * instead writes into the destination's existing ones, so references handed out by LineProps or
 * FillProps keep seeing the updates. Dialog defaults store only the flag and the line settings.
 * Serialization stores all three under keys that the streaming constructor reads back.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Measuring
{
	/// <summary>
	/// How a quick measurement (<see cref="BMeasuring"/>) is drawn: its line and fill, and whether it
	/// stays in the drawing (<see cref="Permanent"/>) or is removed when the next one is made.
	/// </summary>
	[Serializable]
	public class MeasuringProperties : BaseProperties, ICyDialogDefaultsProvider
	{
		private readonly LineProperties lineProps;
		private readonly FillProperties fillProps;
		private bool permanent;

		public MeasuringProperties()
			: base(typeof(BMeasuring), 0)
		{
			// The default is a solid blue line of width 0.25 with an empty white fill.
			lineProps = new LineProperties(LineStyle.Solid, 0.25f, Color.Blue);
			fillProps = new FillProperties(FillStyle.Empty, Color.White);
		}

		public MeasuringProperties(MeasuringProperties source)
			: base(source)
		{
			if (source == null) throw new BaseArgumentNullException("source");
			lineProps = new LineProperties(source.lineProps);
			fillProps = new FillProperties(source.fillProps);
			permanent = source.permanent;
		}

		protected MeasuringProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These keys must match the ones written in GetObjectData, or deserialization fails.
			lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			fillProps = (FillProperties)info.GetValue("FillProps", typeof(FillProperties));
			permanent = info.GetBoolean("Permanent");
		}

		public LineProperties LineProps { get { return lineProps; } }

		public FillProperties FillProps { get { return fillProps; } }

		/// <summary>True: a measurement stays when the next one is made; false: only the last one is shown.</summary>
		public bool Permanent { get { return permanent; } set { permanent = value; } }

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (object.ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");
			// Copying onto itself returns early, before the type check.
			if (object.ReferenceEquals(destination, this)) return;
			MeasuringProperties d = destination as MeasuringProperties;
			if (d == null) throw new BaseArgumentException("Parameter 'destination' is not of type 'MeasuringProperties'.");
			// Both fields are readonly, so values go into the destination's existing objects
			// rather than replacing them.
			d.lineProps.CopyValuesFrom(lineProps);
			d.fillProps.CopyValuesFrom(fillProps);
			d.permanent = permanent;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			// If the event carries no config category, the method changes nothing and returns
			// false.
			if (cat == null) return false;
			// A missing "Permanent" entry reads as false; fill settings are not read here.
			permanent = cat.GetValue<bool>("Permanent", false);
			lineProps.ReadDefaults(eventArgs);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null) return false;
			cat.SetValue("Permanent", permanent);
			// The flag is stored before this call, even if writing the line settings reports
			// false.
			return lineProps.WriteDefaults(eventArgs);
		}

		public override object Clone()
		{
			return new MeasuringProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("LineProps", lineProps);
			info.AddValue("FillProps", fillProps);
			info.AddValue("Permanent", permanent);
		}
	}
}
