namespace Brivelin.CyMath.HiddenLine
{
	/// <summary>
	/// Holds the internal classes of the hidden-line engine (faces, corners, edges, segments and
	/// their lists); they are declared in the files of HiddenLineCore.
	/// </summary>
	internal partial class HiddenLineParts
	{
	}
}
