namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// An element standing on a roof (a roof window, a roof panel): told when its roof was
	/// computed again, so it follows the roof's surfaces.
	/// </summary>
	public interface IRoofElement
	{
		void OnParentRebuilt();
	}
}
