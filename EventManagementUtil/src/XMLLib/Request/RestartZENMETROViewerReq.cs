using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request
{
    /// <summary>
    /// class for restart zenmetro viewer request
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "RestartZENMETROViewerReq")]
    public class RestartZENMETROViewerReq : EMReqBase
    {

    }
}
