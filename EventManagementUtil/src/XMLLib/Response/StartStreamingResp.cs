/*
 * Reply with no fields of its own beyond EMRespBase, serialized under the XML type name
 * StartStreamingResp.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;
 

namespace EventManagementUtil.XMLLib.Response
{    
    [System.Serializable]     
    [XmlTypeAttribute(TypeName = "StartStreamingResp")]
    public class StartStreamingResp : EMRespBase
    {       
        public StartStreamingResp()
        {           
        }   
        
    }
}
