using System;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Switches of the application read as a number from the AppFlags setting of App.Config.
	/// </summary>
	[Flags]
	public enum GlobalConfigFlags
	{
		None = 0,
		BackupSolids = 1,
		DisableUndoRedo = 2
	}
}
