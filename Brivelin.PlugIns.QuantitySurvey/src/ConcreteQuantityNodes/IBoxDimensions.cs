/*
 * Declares a way to get an element's box dimensions as one vector.
 */
using Brivelin.CyMath;

namespace ConcreteQuantityNodes {
	interface IBoxDimensions {
		Vector3 GetDimensions ();
	}
}
