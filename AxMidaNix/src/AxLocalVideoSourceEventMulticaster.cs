/*
 * Implements the MidaNix _ILocalVideoSourceEvents interface and keeps the AxLocalVideoSource
 * instance passed in at construction.
 */
namespace AxMidaNix {
    
    
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// reach this object only through its implemented interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxLocalVideoSourceEventMulticaster : MidaNix._ILocalVideoSourceEvents {
        
        private AxLocalVideoSource parent;
        
        public AxLocalVideoSourceEventMulticaster(AxLocalVideoSource parent) {
            this.parent = parent;
        }
    }
}
