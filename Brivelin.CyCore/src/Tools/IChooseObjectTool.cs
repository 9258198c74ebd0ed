/*
 * Tool contract with detection arguments and a settable current BaseObject.
 */
using Brivelin.CyGUI;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;


namespace Brivelin.CyCore.Tools
{
	public interface IChooseObjectTool
	{
		ObjectDetectionArgs DetectionArgs
		{
			get;
		}

		BaseObject CurrentObject
		{
			get;
			set;
		}
	}

}
