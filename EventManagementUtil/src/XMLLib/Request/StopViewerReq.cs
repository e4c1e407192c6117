/*
 * Request with no fields of its own beyond EMReqBase, serialized under the type name
 * StopViewerReq.
 */
using System.Xml.Serialization;
using System;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlType(TypeName = "StopViewerReq")]
    public class StopViewerReq:EMReqBase
    {


        public StopViewerReq()
        {
        }
    }
}
