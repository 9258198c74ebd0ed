/*
 * Typed list of snap data; duplicates are kept unless IsUnique is set.
 */
using System;

namespace Brivelin.CyCore.Collections
{
	[Serializable]
	public class SnapDataList : UniqueList<SnapData> { }
}
