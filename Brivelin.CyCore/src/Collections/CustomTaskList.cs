/*
 * Typed list of custom tasks; duplicates are skipped only when IsUnique is set.
 */
using System;

namespace Brivelin.CyCore.Collections
{
	[Serializable]
	public class CustomTaskList : UniqueList<CustomTask> { }
}
