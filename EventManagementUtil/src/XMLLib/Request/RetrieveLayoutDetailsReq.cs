/*
 * Request with no fields of its own, serialized under the XML type name RetrieveLayoutDetailsReq;
 * any data it carries is inherited from EMReqBase.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request
{
    [System.Serializable]
    [XmlTypeAttribute(TypeName = "RetrieveLayoutDetailsReq")]
    public class RetrieveLayoutDetailsReq : EMReqBase
    {
        public RetrieveLayoutDetailsReq()
            : base()
        {
        }
    }
}
