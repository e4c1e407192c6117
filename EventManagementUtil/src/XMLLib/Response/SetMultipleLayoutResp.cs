/*
 * Response with no fields of its own. Its XML type name is ShowMultipleLayoutResp, not the class
 * name.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    [XmlType(TypeName = "ShowMultipleLayoutResp")]
    [Serializable]
     public class SetMultipleLayoutResp:EMRespBase
    {
        public SetMultipleLayoutResp() { }
    }
}
