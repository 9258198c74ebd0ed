using Brivelin.CyMath;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// The type of the preview object.
	/// </summary>
	public enum PreviewObjectType {
		/// <summary>
		/// These are the shapes available for a preview object.
		/// </summary>
		Sphere,
		Cylinder,
		Box,
		Torus
	};
}
