using System;

namespace Brivelin.CyAEC.Elements.Stair
{
	/// <summary>Section of a newel or a stave.</summary>
	public enum eNewelNStaves
	{
		Round,
		Square,
		Freeform
	}

	/// <summary>Section of a handrail or a foot rail.</summary>
	public enum eRailform
	{
		RailType01,
		RailType02,
		RailType03
	}

	/// <summary>
	/// The railing on one side of a stair: handrail, foot rail, newels and staves with their
	/// sections and sizes.
	/// </summary>
	[Serializable]
	public class HandrailProperties : ICloneable
	{
		public bool CreateHandrail = true;
		public bool WoodenHandrail;
		public bool Handrail = true;
		public bool Foodrail = true;
		public double Displacement = 0.05;
		public double HandrailHeight = 0.9;
		public double HandrailWidth = 0.06;
		public double HandrailThickness = 0.04;
		public eRailform Handrailform = eRailform.RailType01;
		public double FoodrailHeight = 0.1;
		public double FoodrailWidth = 0.06;
		public double FoodrailThickness = 0.04;
		public eRailform Foodrailform = eRailform.RailType01;
		public eNewelNStaves Newelform = eNewelNStaves.Square;
		public double NewelWidth = 0.1;
		public double NewelDiameter = 0.1;
		public double NewelThickness = 0.1;
		public eNewelNStaves Stavesform = eNewelNStaves.Square;
		public double StavesWidth = 0.03;
		public double StavesDiameter = 0.03;
		public double StavesThickness = 0.03;
		public double StavesDisplacement = 0.05;
		public double StavesDistance = 0.12;

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
