/*
 * Reply with no fields of its own beyond EMRespBase, serialized under the XML type name
 * ResetViewerUrlResp.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Response
{
    [System.Serializable]
    [XmlTypeAttribute(TypeName = "ResetViewerUrlResp")]
    public class ResetViewerUrlResp : EMRespBase
    {
        public ResetViewerUrlResp()
        {
        }
    }
}
