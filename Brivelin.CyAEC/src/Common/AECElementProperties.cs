namespace Brivelin.CyAEC.Common
{
	/// <summary>
	/// Sub types of the properties of elements that have only one kind (a flat roof).
	/// </summary>
	public enum AECElementProperties
	{
		None = 0
	}
}
