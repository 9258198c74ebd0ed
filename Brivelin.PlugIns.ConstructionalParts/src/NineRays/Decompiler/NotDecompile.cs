/*
 * Declares an empty, internal attribute class with no members, usable only as a marker.
 */
using System;

namespace NineRays.Decompiler {
	class NotDecompile : Attribute {
	}
}
