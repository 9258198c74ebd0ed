namespace Brivelin.CyPlugIn.Scripting {
    using System;
    using Brivelin.CyPlugIn.Application;

    /// <summary>
    /// Marks a type as open to scripts, in the given context.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, Inherited = false)]
    public sealed class ScriptableAttribute : Attribute {
        private readonly ContextType context;

        public ScriptableAttribute(ContextType context) {
            this.context = context;
        }

        public ContextType Context {
            get { return context; }
        }
    }
}
