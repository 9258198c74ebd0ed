namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// How two walls meeting at a point are joined.
	/// </summary>
	public enum IntersectionMode
	{
		/// <summary>The faces of both walls are joined: the outlines meet in a mitre or a T.</summary>
		Layout,
		/// <summary>As Layout; the walls' axes are first moved onto the common point.</summary>
		LocationAndDimensions,
		/// <summary>As Layout; the joining wall's axis ends on the other wall's axis.</summary>
		ToMasterCenterLine
	}
}
