/*
 * Request message with no fields of its own; only the EMReqBase data is serialized, under the name
 * ResetViewerUrlReq.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "ResetViewerUrlReq")]
    public class ResetViewerUrlReq : EMReqBase
    {
        public ResetViewerUrlReq()
        {
        }
    }
}
