/*
 * Declares the early-bound .NET view of a native leader entity: there is no managed body, so each
 * call goes through a runtime callable wrapper to the COM object. Casting a COM object to this
 * type issues a QueryInterface for the Guid above. Early-bound calls reach each member through the
 * vtable slot that its position in this list defines. Late-bound callers reach it through its
 * DispId instead. A ComImport interface takes its slots only from its own member list and not from
 * IAcadEntity, so every member must stay in its declared order, including the general ones ahead
 * of Coordinates. No member uses PreserveSig, so any failing HRESULT from the native side is
 * rethrown as a managed exception.
 */
namespace TeighaX {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// IAcadLeader Interface
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("A7072E19-38E6-4320-9045-B67E53179643")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IAcadLeader : IAcadEntity {
        
        /// <summary>
        /// Property Handle
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1024)]
        string Handle {
            // Read-only, since no setter is declared, so assigning Handle is a compile error
            // rather than a runtime failure. The native side returns a BSTR, and the marshaller
            // copies it into a managed string and then frees it, so the caller gets an ordinary
            // string with no native memory to release.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1024)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Property ObjectName
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1025)]
        string ObjectName {
            // Uses the same BSTR return path as Handle. DispId 1025 is how late-bound callers find
            // this getter. Early-bound calls use its position as the second member, so moving it
            // breaks one kind of caller and renumbering it breaks the other.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1025)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Method GetXData
        /// </summary>
        /// <param name="AppName">[IN] Type [BSTR]</param>
        /// <param name="XDataType">[OUT] Type [VARIANT*]</param>
        /// <param name="XDataValue">[OUT] Type [VARIANT*]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1026)]
        void GetXData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Method SetXData
        /// </summary>
        /// <param name="XDataType">[IN] Type [VARIANT]</param>
        /// <param name="XDataValue">[IN] Type [VARIANT]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1027)]
        void SetXData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// Method Delete
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1028)]
        void Delete();
        
        /// <summary>
        /// Property ObjectID
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1029)]
        int ObjectID {
            // Comes back as a plain 32-bit int with no MarshalAs, so no conversion takes place.
            // There is only a getter, so managed code can read this id but never assign it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1029)]
            get;
        }
        
        /// <summary>
        /// Property Application
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1030)]
        object Application {
            // Marshalled as IDispatch into an untyped object, so the caller receives a COM wrapper
            // rather than a typed interface. Casting that wrapper to an interface issues a
            // QueryInterface, and the cast throws InvalidCastException if the native object does
            // not support the interface asked for.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1030)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Property Database
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1031)]
        IAcadDatabase Database {
            // Unlike Application, this getter is typed, so the returned interface pointer is
            // wrapped directly as IAcadDatabase and needs no cast. TypeLibFuncAttribute(64) is
            // metadata for type library tools and does not change how the call is marshalled.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1031)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Property HasExtensionDictionary
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1032)]
        bool HasExtensionDictionary {
            // In a COM interface method a bool with no MarshalAs is marshalled as VARIANT_BOOL. A
            // native -1 therefore reads as true and 0 as false, and any other nonzero value also
            // reads as true.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1032)]
            get;
        }
        
        /// <summary>
        /// Method GetExtensionDictionary
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1033)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IAcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// Property OwnerID
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1034)]
        int OwnerID {
            // Uses the same plain int return as ObjectID and is equally read-only. Nothing on the
            // managed side checks the range of either value, so zero or a negative number is
            // passed through as the native side sent it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1034)]
            get;
        }
        
        /// <summary>
        /// Property Document
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1035)]
        object Document {
            // Like Application, this getter is typed as object and marshalled as IDispatch. The
            // caller gets an untyped wrapper and chooses which interface to cast it to, paying one
            // QueryInterface per cast.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1035)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Method Erase
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1141)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
        void Erase();
        
        /// <summary>
        /// Property TrueColor
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1302)]
        IAcadAcCmColor TrueColor {
            // The getter hands back a typed IAcadAcCmColor wrapper around the interface pointer
            // the native side returns. That wrapper holds a COM reference on the native object
            // until it is released or collected.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1302)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes the managed color object in as an interface pointer. TrueColor has
            // DispId 1302 yet is declared before Layer with 1281, so DispIds do not follow slot
            // order. Neither list may be renumbered or reordered to match the other.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1302)]
            set;
        }
        
        /// <summary>
        /// Property Layer
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1281)]
        string Layer {
            // The native BSTR is converted to a managed string and freed, as with Handle, so the
            // returned name is the caller's own string.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1281)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // For the call, the managed string is copied into a newly allocated BSTR, which the
            // marshaller frees once the call returns. A null string is passed as a null BSTR. The
            // native side decides whether that, or an unknown name, is accepted, and a refusal
            // arrives as an exception.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1281)]
            set;
        }
        
        /// <summary>
        /// Property Linetype
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1282)]
        string Linetype {
            // The getter returns the linetype name through the same BSTR-to-string conversion as
            // Layer.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1282)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // Uses the same input path as the Layer setter: a temporary BSTR that lives only for
            // this call. No name check is done in managed code before the value is sent.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1282)]
            set;
        }
        
        /// <summary>
        /// Property LinetypeScale
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1283)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
        double LinetypeScale {
            // ComAliasNameAttribute only records the type library alias ACAD_NOUNITS. On the
            // managed side the value is an ordinary double, returned as the native side produced
            // it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1283)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            get;
            // The double is passed by value with no managed check. A scale such as 0, -1 or NaN
            // reaches the engine unchanged, and only its reply, a success or an exception, shows
            // whether the value was valid.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1283)]
            set;
        }
        
        /// <summary>
        /// Property Visible
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1284)]
        bool Visible {
            // Like HasExtensionDictionary, this is read as a VARIANT_BOOL, so -1 becomes true and
            // 0 becomes false.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1284)]
            get;
            // The setter sends true as VARIANT_BOOL -1 and false as 0. Writing the value the
            // property already holds still makes a native call, because the wrapper keeps no cache
            // to compare against.
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1284)]
            set;
        }
        
        /// <summary>
        /// Method ArrayPolar
        /// </summary>
        /// <param name="NumberOfObjects">[IN] Type [INT]</param>
        /// <param name="AngleToFill">[IN] Type [double]</param>
        /// <param name="CenterPoint">[IN] Type [VARIANT]</param>
        /// <returns>Type [VARIANT*]</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1285)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ArrayPolar([System.Runtime.InteropServices.InAttribute()] int NumberOfObjects, [System.Runtime.InteropServices.InAttribute()] double AngleToFill, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// Method ArrayRectangular
        /// </summary>
        /// <param name="NumberOfRows">[IN] Type [INT]</param>
        /// <param name="NumberOfColumns">[IN] Type [INT]</param>
        /// <param name="NumberOfLevels">[IN] Type [INT]</param>
        /// <param name="DistBetweenRows">[IN] Type [double]</param>
        /// <param name="DistBetweenCols">[IN] Type [double]</param>
        /// <param name="DistBetweenLevels">[IN] Type [double]</param>
        /// <returns>Type [VARIANT*]</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1286)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ArrayRectangular([System.Runtime.InteropServices.InAttribute()] int NumberOfRows, [System.Runtime.InteropServices.InAttribute()] int NumberOfColumns, [System.Runtime.InteropServices.InAttribute()] int NumberOfLevels, [System.Runtime.InteropServices.InAttribute()] double DistBetweenRows, [System.Runtime.InteropServices.InAttribute()] double DistBetweenCols, [System.Runtime.InteropServices.InAttribute()] double DistBetweenLevels);
        
        /// <summary>
        /// Method Highlight
        /// </summary>
        /// <param name="HighlightFlag">[IN] Type [VARIANT_BOOL]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1287)]
        void Highlight([System.Runtime.InteropServices.InAttribute()] bool HighlightFlag);
        
        /// <summary>
        /// Method Copy
        /// </summary>
        /// <returns>Type [IDispatch*]</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1288)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Copy();
        
        /// <summary>
        /// Method Move
        /// </summary>
        /// <param name="FromPoint">[IN] Type [VARIANT]</param>
        /// <param name="ToPoint">[IN] Type [VARIANT]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1289)]
        void Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object FromPoint, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ToPoint);
        
        /// <summary>
        /// Method Rotate
        /// </summary>
        /// <param name="BasePoint">[IN] Type [VARIANT]</param>
        /// <param name="RotationAngle">[IN] Type [double]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1290)]
        void Rotate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.InAttribute()] double RotationAngle);
        
        /// <summary>
        /// Method Rotate3D
        /// </summary>
        /// <param name="Point1">[IN] Type [VARIANT]</param>
        /// <param name="Point2">[IN] Type [VARIANT]</param>
        /// <param name="RotationAngle">[IN] Type [double]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1291)]
        void Rotate3D([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.InAttribute()] double RotationAngle);
        
        /// <summary>
        /// Method Mirror
        /// </summary>
        /// <param name="Point1">[IN] Type [VARIANT]</param>
        /// <param name="Point2">[IN] Type [VARIANT]</param>
        /// <returns>Type [IDispatch*]</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1292)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Mirror([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2);
        
        /// <summary>
        /// Method Mirror3D
        /// </summary>
        /// <param name="Point1">[IN] Type [VARIANT]</param>
        /// <param name="Point2">[IN] Type [VARIANT]</param>
        /// <param name="point3">[IN] Type [VARIANT]</param>
        /// <returns>Type [IDispatch*]</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1293)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Mirror3D([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object point3);
        
        /// <summary>
        /// Method ScaleEntity
        /// </summary>
        /// <param name="BasePoint">[IN] Type [VARIANT]</param>
        /// <param name="ScaleFactor">[IN] Type [double]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1294)]
        void ScaleEntity([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [System.Runtime.InteropServices.InAttribute()] double ScaleFactor);
        
        /// <summary>
        /// Method TransformBy
        /// </summary>
        /// <param name="TransformationMatrix">[IN] Type [VARIANT]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1295)]
        void TransformBy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object TransformationMatrix);
        
        /// <summary>
        /// Method Update
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1296)]
        void Update();
        
        /// <summary>
        /// Method GetBoundingBox
        /// </summary>
        /// <param name="MinPoint">[OUT] Type [VARIANT*]</param>
        /// <param name="MaxPoint">[OUT] Type [VARIANT*]</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1297)]
        void GetBoundingBox([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MinPoint, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// Method IntersectWith
        /// </summary>
        /// <param name="IntersectObject">[IN] Type [IDispatch*]</param>
        /// <param name="option">[IN] Type [AcExtendOption]</param>
        /// <returns>Type [VARIANT*]</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1298)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object IntersectWith([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IntersectObject, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcExtendOption")] AcExtendOption option);
        
        /// <summary>
        /// Property PlotStyleName
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1299)]
        string PlotStyleName {
            // The getter returns the plot style name as a BSTR, which is copied into a managed
            // string and freed.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1299)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter sends the name in a temporary BSTR. Whether a given style name is allowed
            // is decided natively, and a failure HRESULT surfaces as a managed exception at this
            // assignment.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1299)]
            set;
        }
        
        /// <summary>
        /// Property Lineweight
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1300)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight Lineweight {
            // AcLineWeight is an enum alias. The native int is cast straight to the enum, so an
            // out-of-range value can still be returned without an exception.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1300)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            get;
            // The enum is sent as its underlying integer. Casting an arbitrary int to AcLineWeight
            // compiles, and only the engine decides whether it is valid.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1300)]
            set;
        }
        
        /// <summary>
        /// Property Hyperlinks
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1301)]
        IAcadHyperlinks Hyperlinks {
            // Read-only: the interface gives no way to replace the collection, only to reach it
            // through the returned IAcadHyperlinks wrapper. That wrapper keeps a COM reference on
            // the native collection while it lives.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1301)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Property Material
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1399)]
        string Material {
            // The getter returns the material name as a managed string built from the native BSTR.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1399)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter passes the managed string in as a BSTR that the marshaller allocates
            // before the call and frees after it. A null reference is sent as a null BSTR.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1399)]
            set;
        }
        
        /// <summary>
        /// Property EntityName
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1397)]
        string EntityName {
            // This read-only BSTR getter carries the same TypeLibFuncAttribute(64) as Database.
            // That attribute only marks the getter in type library metadata and has no effect on
            // the call.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1397)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Property EntityType
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1398)]
        int EntityType {
            // This read-only getter returns an int. The TypeLibFunc and DispId attributes are
            // listed in the opposite order to EntityName's, which makes no difference because the
            // order of attributes is not significant.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.InteropServices.DispIdAttribute(1398)]
            get;
        }
        
        /// <summary>
        /// Property color
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1280)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR color {
            // The getter exposes the value as the ACAD_COLOR enum. The native integer is converted
            // straight into that enum type, so a number with no named member still arrives, and
            // code that switches on it needs a default case.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1280)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            // The setter sends the enum as its underlying integer. Here both accessors carry
            // TypeLibFuncAttribute(64), whereas neither TrueColor accessor does, and the attribute
            // changes nothing at run time.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(64)]
            [System.Runtime.InteropServices.DispIdAttribute(1280)]
            set;
        }
        
        /// <summary>
        /// Property Coordinates
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        object Coordinates {
            // The whole point list comes back in one VARIANT. If that VARIANT holds a SAFEARRAY,
            // the marshaller converts it into a managed array, so callers should test or cast the
            // returned object before indexing into it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            // A managed double[] assigned here is wrapped as a VARIANT holding a SAFEARRAY of
            // doubles. Other shapes are wrapped too, and the engine accepts or rejects them, with
            // a rejection raised as an exception at the assignment.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(64)]
            set;
        }
        
        /// <summary>
        /// Property Normal
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1537)]
        object Normal {
            // Read-only VARIANT: no setter is declared, so managed code can read the normal but
            // cannot assign it. An empty VARIANT would arrive as null, so callers should check for
            // null before they cast the value.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1537)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Property StyleName
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1542)]
        string StyleName {
            // The getter returns the style name as a managed string built from the native BSTR.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1542)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter sends the name as a BSTR that lives only for the call. An unknown style
            // name is not caught here; the native side either accepts it or fails the call, and a
            // failure turns into an exception.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1542)]
            set;
        }
        
        /// <summary>
        /// Property Type
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcLeaderType")]
        AcLeaderType Type {
            // The getter returns the value as the AcLeaderType enum, converted straight from the
            // native integer with no check that it matches a named member.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(65)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcLeaderType")]
            get;
            // The setter sends the enum as its integer, so a cast such as (AcLeaderType)99
            // compiles and is passed on. Only the native call can reject it.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcLeaderType")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(65)]
            set;
        }
        
        /// <summary>
        /// Method Evaluate
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(66)]
        void Evaluate();
        
        /// <summary>
        /// Property Coordinate
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Coordinate")]
        [System.Runtime.InteropServices.DispIdAttribute(67)]
        object this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            // IndexerNameAttribute makes the accessors compile as get_Coordinate and
            // set_Coordinate. C# callers write leader[i], while other .NET languages see a
            // property named Coordinate. The int index is passed straight through with no managed
            // bounds check, so an index the native side rejects, such as -1, comes back as an
            // exception.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(67)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            // Assigning leader[i] sends one VARIANT for a single index, whereas Coordinates
            // replaces the whole list at once. A double[] given here is wrapped as a SAFEARRAY in
            // the same way as for Coordinates.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(67)]
            set;
        }
        
        /// <summary>
        /// Property Annotation
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(68)]
        IAcadEntity Annotation {
            // The getter returns a wrapper typed as IAcadEntity. To reach members of a more
            // specific entity, the caller casts that wrapper, which triggers a QueryInterface.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(68)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes the interface pointer of any IAcadEntity wrapper. A null reference
            // is sent as a null pointer, and what that does is decided natively.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(68)]
            set;
        }
        
        /// <summary>
        /// Property ArrowheadSize
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1543)]
        double ArrowheadSize {
            // The getter returns a plain double. It has no ComAliasName, unlike ScaleFactor, but
            // both marshal the same way because the alias is metadata only.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1543)]
            get;
            // The setter passes the double by value with no managed range check, so 0 or a
            // negative size reaches the native side unchanged.
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1543)]
            set;
        }
        
        /// <summary>
        /// Property ArrowheadType
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(69)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
        AcDimArrowheadType ArrowheadType {
            // The getter returns AcDimArrowheadType, converted directly from the native integer.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(69)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
            get;
            // The setter sends the enum as its integer. Setting ArrowheadType and ArrowheadBlock
            // are separate native calls, and this interface defines no order between them.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcDimArrowheadType")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(69)]
            set;
        }
        
        /// <summary>
        /// Property DimensionLineColor
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
        ACAD_COLOR DimensionLineColor {
            // This uses the same ACAD_COLOR enum as color but is bound to DispId 13 rather than
            // 1280. A late-bound caller that uses the wrong number reaches a different member, or
            // fails if no member has that number.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            get;
            // The setter sends the enum as its integer with no managed check, so any cast value
            // reaches the engine.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_COLOR")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            set;
        }
        
        /// <summary>
        /// Property DimensionLineWeight
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1550)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
        AcLineWeight DimensionLineWeight {
            // The line weight for the leader line uses the same AcLineWeight enum as Lineweight,
            // so it can be read and set separately from the entity's general lineweight.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1550)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            get;
            // The setter sends the AcLineWeight value across as its integer, through DispId 1550,
            // which differs from the 1300 used by Lineweight.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_LWEIGHT")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1550)]
            set;
        }
        
        /// <summary>
        /// Property ScaleFactor
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1553)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
        double ScaleFactor {
            // Like LinetypeScale, this carries the ACAD_NOUNITS alias and is marshalled as a bare
            // double.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1553)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            get;
            // The setter passes the factor by value with no managed check, so a value such as 0
            // reaches the engine unchanged, and only the native call can refuse it.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.ACAD_NOUNITS")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1553)]
            set;
        }
        
        /// <summary>
        /// Property VerticalTextPosition
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1554)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcDimVerticalJustification")]
        AcDimVerticalJustification VerticalTextPosition {
            // The getter returns AcDimVerticalJustification, converted directly from the native
            // integer.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1554)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcDimVerticalJustification")]
            get;
            // The setter sends the enum as its underlying integer. Any rejection comes back as an
            // exception from the failure HRESULT.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.ComAliasNameAttribute("TeighaX.AcDimVerticalJustification")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1554)]
            set;
        }
        
        /// <summary>
        /// Property TextGap
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1549)]
        double TextGap {
            // The getter returns a plain double with no alias and no MarshalAs, so it is copied
            // straight across.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1549)]
            get;
            // The setter passes the gap by value, and nothing on the managed side limits its sign
            // or size.
            [param: System.Runtime.InteropServices.In()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1549)]
            set;
        }
        
        /// <summary>
        /// Property ArrowheadBlock
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(70)]
        string ArrowheadBlock {
            // The getter returns the block name through the usual BSTR-to-string copy, with the
            // native string freed once it has been copied.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(70)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // As the last member, this setter occupies the final vtable slot of the interface.
            // Appending a member after it keeps the earlier slots in place, but inserting one
            // anywhere above it shifts every later slot.
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(70)]
            set;
        }
    }
}
