/*
 * Declares the managed view of a native COM control that selects a local video source.
 * ILocalVideoSource describes its dual interface, and LocalVideoSourceClass is the creatable
 * coclass whose extern members pass every call to the native object.
 * _ILocalVideoSourceEvents_SinkHelper is the object that receives the control's event calls, and
 * its cookie records the subscription. A caller creates LocalVideoSourceClass, sets stock
 * appearance properties and the capture source by string, and may open the control's property
 * dialog. Apart from the sink's constructor, no member here has a managed body, so all behavior
 * lives in the native control.
 */
using MidaNix;
using System;

namespace MidaNix
{
    /// <summary>
    /// Hidden from type-library browsers and exposes no class interface of its own; it exists only
    /// to receive the control's event calls through _ILocalVideoSourceEvents.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden))]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _ILocalVideoSourceEvents_SinkHelper : MidaNix._ILocalVideoSourceEvents
    {
        /// <summary>
        /// Holds the cookie for this sink's connection-point subscription; zero means not
        /// connected, and the same value is needed to unsubscribe.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only code in this assembly can create a sink, and each new sink starts
        /// unsubscribed.
        /// </summary>
        internal _ILocalVideoSourceEvents_SinkHelper()
        {
            // The field would already default to zero; setting it here keeps the not-connected
            // state explicit until a subscription stores a real cookie.
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// Describes the native dual interface. FDual and FDispatchable let clients call it either
    /// through the vtable or through IDispatch by DISPID. FNonExtensible means no members are added
    /// at run time. Because ComImport interfaces map members to vtable slots in declaration order,
    /// reordering, inserting or removing members here would make calls land on the wrong native
    /// function.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("FB1A7DA9-1BE2-4A8A-9CFA-9B0E61C173A0")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ILocalVideoSource
    {
        /// <summary>
        /// DISPID -512 is the standard OLE Font property, so hosts setting the stock font reach
        /// this member; let_ marks a by-value property put, not a by-reference set.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-512)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FBindable | global::System.Runtime.InteropServices.TypeLibFuncFlags.FRequestEdit)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Font([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IFontDisp")] stdole.IFontDisp ppFont);
        /// <summary>
        /// The string is marshalled as a BSTR in both directions through ref, so the chosen capture
        /// source comes back in the same argument after the dialog closes.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InvokePropertyDialog([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strSelectedVideoCaptureSource);
        /// <summary>
        /// DISPID -501 is the standard stock BackColor property. The uint carries an OLE_COLOR,
        /// where the low byte is red, so 0x000000FF is pure red.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-501)]
        uint BackColor { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// This property shares DISPID -512 with let_Font. Its setter is the by-reference
        /// assignment, so a host that needs by-value put semantics must call let_Font instead.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-512)]
        stdole.IFontDisp Font { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// DISPID -513 is the stock ForeColor property. It uses the same OLE_COLOR layout as
        /// BackColor.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-513)]
        uint ForeColor { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// DISPID -518 is the stock Caption property, so containers that edit stock captions reach
        /// this member by DISPID without knowing the interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-518)]
        string Caption { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// DISPID 1 holds the capture source as a string. Its accepted values are decided by the
        /// native control, so the setter's reaction to an unknown or empty name is not visible
        /// here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        string VideoSource { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Get-only and a single string. The list of devices comes back in whatever layout the
        /// native control produces, and callers must parse it themselves.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string AvailableDirectXDevices { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// ComImport with extern members means every call goes to the native object; these declarations
    /// must keep the same DISPIDs and signatures as ILocalVideoSource.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("3940C03B-7C4D-4A39-95A0-701E0BFC4B74")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("MidaNix._ILocalVideoSourceEvents\0\0")]
    public class LocalVideoSourceClass : MidaNix.ILocalVideoSource, MidaNix.LocalVideoSource, MidaNix._ILocalVideoSourceEvents_Event
    {

        /// <summary>
        /// Mirrors ILocalVideoSource.let_Font; the DISPID and marshalling must stay identical to
        /// the interface declaration.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-512)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FBindable | global::System.Runtime.InteropServices.TypeLibFuncFlags.FRequestEdit)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void let_Font([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IFontDisp")] stdole.IFontDisp ppFont);
        /// <summary>
        /// Mirrors ILocalVideoSource.InvokePropertyDialog with the same DISPID 3. Because the
        /// parameter is ref, C# requires the caller to pass a variable that is already assigned,
        /// even if only the dialog's result matters.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InvokePropertyDialog([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strSelectedVideoCaptureSource);
        /// <summary>
        /// Extern with DISPID -501. The getter and setter go straight to the native BackColor, so
        /// there is no managed validation of the color value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-501)]
        public virtual extern uint BackColor { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The setter here is the by-reference Font assignment. It shares DISPID -512 with let_Font
        /// above, and both must keep that DISPID to reach the control's single stock font.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-512)]
        public virtual extern stdole.IFontDisp Font { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Extern with DISPID -513, matching ILocalVideoSource.ForeColor. Changing either DISPID
        /// alone would send calls to a different property.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-513)]
        public virtual extern uint ForeColor { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Extern pass-through for the stock Caption. The string is marshalled to and from the
        /// native object on each access, with no managed copy kept.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-518)]
        public virtual extern string Caption { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Extern with DISPID 1, matching the interface. Each read asks the native control, so the
        /// value reflects its current source rather than a cached managed field.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern string VideoSource { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Only a getter is declared, here and on the interface, so assigning to
        /// AvailableDirectXDevices fails at compile time.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern string AvailableDirectXDevices { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; }
    }
}
