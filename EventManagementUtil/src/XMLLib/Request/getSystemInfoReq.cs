using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Response;

namespace EventManagementUtil.XMLLib.Request
{
    /// <summary>
    /// Requesting for getSystemInfo command
    /// </summary>
    [System.Serializable]
    [XmlRootAttribute("getSystemInfoReq",IsNullable=false)]
    public class getSystemInfoReq:EMReqBase
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public getSystemInfoReq():base()
        { 
        }   
    }
}
