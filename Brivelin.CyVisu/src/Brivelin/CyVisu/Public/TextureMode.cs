/*
 * Pairs a texture mode with a set of flags. The CylinderTopBottomPlanar property reads and writes
 * one bit of those flags.
 */
using System;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// Summary description for TextureModeParams.
	/// </summary>
	public struct TextureModeParams {
		public TextureModeParams(TextureMode mode) {
			Mode = mode;
			// Only the Cylinder mode starts with CylinderTopBottomPlanar set, and every other mode
			// starts with no flags.
			Flags = (mode == TextureMode.Cylinder) ? TextureFlags.CylinderTopBottomPlanar : default(TextureFlags);
		}
		public TextureMode Mode;
		public TextureFlags Flags;
		public Boolean CylinderTopBottomPlanar {
			// True only when that bit is set, whatever the other flags hold.
			get { return (Flags & TextureFlags.CylinderTopBottomPlanar) == TextureFlags.CylinderTopBottomPlanar; }
			set {
				if (value) { Flags |= TextureFlags.CylinderTopBottomPlanar; }
				else { Flags &= ~TextureFlags.CylinderTopBottomPlanar; }
			}
		}
	}
}
