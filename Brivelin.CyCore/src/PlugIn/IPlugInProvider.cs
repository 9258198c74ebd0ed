/*
 * Pairs a LoadPlugIns call with a read-only LoadedPlugIns list.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;

namespace Brivelin.CyCore.PlugIn
{
	public interface IPlugInProvider
	{
		PlugInDataList LoadedPlugIns
		{
			get;
		}

		void LoadPlugIns();
	}
}
