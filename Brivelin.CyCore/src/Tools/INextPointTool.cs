/*
 * Read-only current distance, current angle and previous point of a tool.
 */
using Brivelin.CyMath;


namespace Brivelin.CyCore.Tools
{
	public interface INextPointTool
	{
		double CurrentDistance
		{
			get;
		}

		double CurrentAngle
		{
			get;
		}

		Vector3 PreviousPoint
		{
			get;
		}
	}

}
