/*
 * A named resource paired with its attributes; the attribute list starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    public class ResourceInfo
    {
        public string Name;
        public List<AttributeInfo> Attributes = new List<AttributeInfo>();
    } 
}
