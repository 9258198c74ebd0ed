/*
 * Imports the COM interface of a drawing database, used to copy objects, to turn a handle string
 * or integer object ID back into a live object, and to reach the model space, block, layer and
 * linetype collections. Declaration order fixes each vtable slot, so the DispIds 4, 18, 19, 1, 3,
 * 9 and 10 do not set the order.
 */
#pragma warning disable 1591

namespace TeighaX {
    using System.Runtime.InteropServices;
    
    
    /// <member>TeighaX.IAcadDatabase.CopyObjects</member>
    /// <member>TeighaX.IAcadDatabase.HandleToObject</member>
    /// <member>TeighaX.IAcadDatabase.ObjectIdToObject</member>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("236374B2-E248-484D-91D4-C13FA726645D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
    public interface IAcadDatabase {
        
        /// <summary>
        /// IdPairs is a by-reference VARIANT, so the callee can write back into the caller's
        /// variable, and Optional lets late-bound callers omit Owner and IdPairs.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CopyObjects([In, MarshalAs(UnmanagedType.Struct)] object Objects, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Owner, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object IdPairs);
        
        /// <summary>
        /// Returns IDispatch, so the caller casts the result to the expected interface, such as
        /// IAcadCircle.
        /// </summary>
        [DispId(18)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object HandleToObject([In, MarshalAs(UnmanagedType.BStr)] string Handle);
        
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ObjectIdToObject([In] int ObjectID);

        /// <summary>
        /// The block that holds the drawing's model-space entities (named *Model_Space).
        /// </summary>
        [DispId(1)]
        IAcadBlock ModelSpace { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Every block of the drawing, model space and paper space included.
        /// </summary>
        [DispId(3)]
        IAcadBlocks Blocks { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(9)]
        IAcadLayers Layers { [DispId(9)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(10)]
        IAcadLineTypes Linetypes { [DispId(10)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
#pragma warning restore 1591
