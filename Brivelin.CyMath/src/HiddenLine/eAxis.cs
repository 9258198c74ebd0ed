/*
 * Internal enum of the three axes, valued 0, 1 and 2 by declaration order.
 */
namespace Brivelin.CyMath.HiddenLine
{
	internal enum eAxis
	{
		X, Y, Z
	}
}
