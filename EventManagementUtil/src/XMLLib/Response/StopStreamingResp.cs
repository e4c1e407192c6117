/*
 * Reply with no fields of its own beyond EMRespBase, serialized under the XML type name
 * StopStreamingResp.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;
 

namespace EventManagementUtil.XMLLib.Response
{    
    [System.Serializable]     
    [XmlTypeAttribute(TypeName = "StopStreamingResp")]
    public class StopStreamingResp : EMRespBase
    {               
        public StopStreamingResp()
        {           
        }   
        
    }
}
