namespace Brivelin.CyPlugIn.Scripting {
    using System;

    /// <summary>
    /// Marks a type whose instances may be handed back to scripts as results.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, Inherited = false)]
    public sealed class ReturnableAttribute : Attribute {
    }
}
