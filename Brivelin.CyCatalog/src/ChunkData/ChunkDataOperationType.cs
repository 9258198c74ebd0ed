/*
 * Per-chunk save operations, valued 0 to 4, matching operation combo indices.
 */
using System.Windows.Forms;

using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCatalog.ChunkData
{
	public enum ChunkDataOperationType
	{
		None = 0,
		Add = 1,
		AddReplace = 2,
		Replace = 3,
		Remove = 4
	}
}
