namespace Brivelin.CyPlugIn.Application {

    /// <summary>
    /// The context in which scripts reach a type: Object means through an instance (an object a
    /// script holds or gets returned).
    /// </summary>
    public enum ContextType {
        Object
    }
}
