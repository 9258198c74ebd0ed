using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// What a roof panel's model file tells of the panel (its roof panel chunk): its type, peak
	/// power and how it is laid on the roof.
	/// </summary>
	[Serializable]
	public class BaseRoofPanelContour
	{
		private BaseRoofPanelProperties.RoofPanelType panelType = BaseRoofPanelProperties.RoofPanelType.Generator;
		private double peakPower;
		private BaseRoofPanelProperties.RoofPanelPositionType positionType = BaseRoofPanelProperties.RoofPanelPositionType.ParentRoof;

		public BaseRoofPanelProperties.RoofPanelType PanelType
		{
			get { return panelType; }
			set { panelType = value; }
		}

		/// <summary>
		/// The peak power of a generator panel (kWp).
		/// </summary>
		public double PeakPower
		{
			get { return peakPower; }
			set { peakPower = value; }
		}

		public BaseRoofPanelProperties.RoofPanelPositionType PositionType
		{
			get { return positionType; }
			set { positionType = value; }
		}
	}
}
