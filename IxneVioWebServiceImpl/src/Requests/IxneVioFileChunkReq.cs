/*
 * Declares an empty XML-serializable request type that adds nothing to its base.
 */
using System;
using System.Xml.Serialization;

namespace IxneVioWebServiceImpl.Requests
{
    [Serializable]
    [XmlType(TypeName = "IxneVioFileChunkReq")]
    public class IxneVioFileChunkReq : IxneVioReqBase
    {
    }
}
