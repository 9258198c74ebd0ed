namespace NineRays.Decompiler {
    using System;

    /// <summary>
    /// Tag for classes that shall not be decompiled.
    /// </summary>
    class NotDecompile : Attribute {
    }
}
