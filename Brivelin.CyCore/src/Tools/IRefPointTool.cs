/*
 * Exposes a tool's reference point as a read-only Vector3.
 */
using Brivelin.CyGUI;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;


namespace Brivelin.CyCore.Tools
{
	public interface IRefPointTool
	{
		Vector3 RefPoint
		{
			get;
		}
	}

}
