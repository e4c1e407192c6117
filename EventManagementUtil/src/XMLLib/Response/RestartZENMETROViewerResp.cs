using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    /// <summary>
    /// class for the rstart zenmetro viewer response
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "RestartZENMETROViewerResp")]
    public class RestartZENMETROViewerResp : EMRespBase
    {

    }
}
