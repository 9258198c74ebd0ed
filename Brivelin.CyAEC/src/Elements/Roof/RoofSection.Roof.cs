using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// What a roof section holds beyond its creases: its jamb wall (knee wall) and the purlin on
	/// it, the wall under it, and its defaults.
	/// </summary>
	public partial class RoofSection
	{
		private JampSillProperties jampSillProps;
		private JampSillInfPurlinProperties jampPurlProps;
		private SectionWallInfo wallInfo;

		/// <summary>
		/// The jamb wall (knee wall) the section stands on.
		/// </summary>
		public JampSillProperties JampSillProps
		{
			get
			{
				if (jampSillProps == null)
					jampSillProps = new JampSillProperties();
				return jampSillProps;
			}
		}

		/// <summary>
		/// The inferior purlin on the jamb wall.
		/// </summary>
		public JampSillInfPurlinProperties JampPurlProps
		{
			get
			{
				if (jampPurlProps == null)
					jampPurlProps = new JampSillInfPurlinProperties();
				return jampPurlProps;
			}
		}

		/// <summary>
		/// The wall under the section (a dormer's wall).
		/// </summary>
		public SectionWallInfo WallInfo
		{
			get
			{
				if (wallInfo == null)
					wallInfo = new SectionWallInfo();
				return wallInfo;
			}
		}

		/// <summary>
		/// How far short of the ridge the rafters of the top crease end.
		/// </summary>
		public double RafterRidgeCutProjection
		{
			get { return roofCreases.Count > 0 ? roofCreases[roofCreases.Count - 1].RafterRidgeCutProjection : 0.0; }
		}

		/// <summary>
		/// Reads the defaults of the creases' kind (the first crease's).
		/// </summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			if (roofCreases.Count > 0)
				roofCreases[0].ReadDefaults(eventArgs);
			return true;
		}

		public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			if (roofCreases.Count > 0)
				roofCreases[0].WriteDefaults(eventArgs);
			return true;
		}
	}
}
