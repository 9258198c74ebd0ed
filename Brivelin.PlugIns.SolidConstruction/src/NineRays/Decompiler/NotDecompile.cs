using System;

namespace NineRays.Decompiler {
	//optional addition for decompiler
	//it can be used to not decompile some types or methods
	internal class NotDecompile : Attribute {
	}
}
