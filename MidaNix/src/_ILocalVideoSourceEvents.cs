namespace MidaNix
{
    /// <summary>
    /// The control's outgoing (source) dispinterface. It declares no events that this code
    /// handles; the sink helper and AxLocalVideoSourceEventMulticaster implement it.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("BF0643F5-2532-41DA-989A-886AC946CABB")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _ILocalVideoSourceEvents
    {
    }

    /// <summary>
    /// The managed event interface over _ILocalVideoSourceEvents; its provider is
    /// _ILocalVideoSourceEvents_EventProvider.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(MidaNix._ILocalVideoSourceEvents), typeof(MidaNix._ILocalVideoSourceEvents_EventProvider))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface _ILocalVideoSourceEvents_Event
    {
    }

    /// <summary>
    /// The coclass interface: creating it creates LocalVideoSourceClass.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("FB1A7DA9-1BE2-4A8A-9CFA-9B0E61C173A0")]
    [global::System.Runtime.InteropServices.CoClassAttribute(typeof(MidaNix.LocalVideoSourceClass))]
    public interface LocalVideoSource : MidaNix.ILocalVideoSource, MidaNix._ILocalVideoSourceEvents_Event
    {
    }
}
