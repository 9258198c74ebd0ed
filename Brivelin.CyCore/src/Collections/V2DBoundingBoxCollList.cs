/*
 * Typed list of 2D bounding boxes; duplicates are kept unless IsUnique is set.
 */
using System;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
	[Serializable]
	public class V2DBoundingBoxCollList : UniqueList<V2DBoundingBox> { }
}
