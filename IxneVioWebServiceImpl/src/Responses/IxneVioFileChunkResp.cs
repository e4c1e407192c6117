/*
 * Declares an empty XML-serializable response type that adds nothing to its base.
 */
using System;
using System.Xml.Serialization;

namespace IxneVioWebServiceImpl.Responses
{
    [Serializable]
    [XmlType(TypeName = "IxneVioFileChunkResp")]
    public class IxneVioFileChunkResp : IxneVioRespBase
    {
    }
}
