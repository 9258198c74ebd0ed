using System;

namespace NineRays.Decompiler {

  /// <summary>A class that represents an attribute stating that the annotated method should not be decompiled
  ///      </summary>
  internal class NotDecompile : Attribute {
  } // End Of Class

} // End Of Namespace
