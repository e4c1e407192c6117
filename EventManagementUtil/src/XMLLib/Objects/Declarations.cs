/*
 * Holds a schema version constant and a delegate type for depth-first visits, which receives an
 * instance, its parent and a context.
 */
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    public struct Declarations
    {
        public const string SchemaVersion = "";
    }

    public delegate void DepthFirstTraversalDelegate(object instance, object parent, object context);

}
