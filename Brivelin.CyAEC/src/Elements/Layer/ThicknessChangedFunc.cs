namespace Brivelin.CyAEC.Elements.Layer
{
	/// <summary>
	/// Called when the total thickness of a build-up changed.
	/// </summary>
	public delegate void ThicknessChangedFunc(double thickness);
}
