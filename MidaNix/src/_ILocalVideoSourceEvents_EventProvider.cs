namespace MidaNix
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    // Event provider for _ILocalVideoSourceEvents
    internal sealed partial class _ILocalVideoSourceEvents_EventProvider : global::MidaNix._ILocalVideoSourceEvents_Event, System.IDisposable
    {
        
        // Connection Point Container object for this connection point
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        // Array of EventSinkHelpers (wrapper objects that actually receive the events)
        private ArrayList m_aEventSinkHelpers;
        
        // Connection Point for this Sink type
        private IConnectionPoint m_ConnectionPoint;
        
        // This routine initializes the provider.  It finds the ConnectionPoint
        // associated with this EventProvider
        private void Init()
        {
            // This section retrieves the ConnectionPoint associated with the this EventProvider
            IConnectionPoint pCP = null;
            // Guid(byte[]) requires exactly 16 bytes and reads the first three fields
            // little-endian, so the bytes do not match the textual GUID order.
            System.Guid g = new System.Guid(new byte[] {245, 67, 6, 191, 50, 37, 218, 65, 152, 154, 136, 106, 201, 70, 202, 187});
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            m_ConnectionPoint = pCP;
            // Create our contained list.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public _ILocalVideoSourceEvents_EventProvider(object RCWofOwner)
        {
            // The cast throws InvalidCastException unless the owner implements
            // IConnectionPointContainer. Init is not called here, so the connection point lookup
            // happens later.
            m_ConnectionPointContainer = ((IConnectionPointContainer)(RCWofOwner));
        }
        
        public void Dispose()
        {
            // No sink is ever advised here, so there is nothing to unadvise and no finalizer needs
            // to run.
            System.GC.SuppressFinalize(this);
        }
    }
}
