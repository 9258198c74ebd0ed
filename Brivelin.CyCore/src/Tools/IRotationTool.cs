/*
 * A tool whose current angle can be set but not read back.
 */
namespace Brivelin.CyCore.Tools
{
	public interface IRotationTool
	{
		double CurrentAngle
		{
			set;
		}
	}
}
