/*
 * Group scene node whose preview object type can be read and set.
 */
using System;

namespace Brivelin.CyVisu.Public;

public interface IMaterialPreviewNode : IGroupNode, ISceneNode, ICloneable
{
	PreviewObjectType ObjectType { get; set; }
}
