using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    /// <summary>   The Server which is going to receive ZENMETRO Viewer Starting xml message
    /// returns the ZENMETROViewerResp message serialized as xml which will be picked up using serializationFormatter   </summary>
    [XmlType(TypeName = "StartZENMETROViewerResp")]
    [Serializable]
    public class StartZENMETROViewerResp:EMRespBase
    {
        /// <summary>
        /// Carries only what EMRespBase holds; the type name alone tells the receiver which request
        /// this answers.
        /// </summary>
        public StartZENMETROViewerResp(){}

     
    }
}
