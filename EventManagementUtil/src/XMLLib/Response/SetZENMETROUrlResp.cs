/*
 * Reply carrying a status flag and message for a URL setting request, serialized under the XML
 * type name SetZENMETROUrlResp.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    [System.Serializable]
    [XmlTypeAttribute(TypeName = "SetZENMETROUrlResp")]
    public class SetZENMETROUrlResp : EMRespBase
    {
        string m_strMessage;
        bool m_bStatus;

        /// <summary>
        /// Message starts empty rather than null, and Status stays false until set.
        /// </summary>
        public SetZENMETROUrlResp() : base()
        {
            m_strMessage = string.Empty;            
        } 
        
        public string Message 
        { 
            get { return m_strMessage; }
            set { m_strMessage = value; } 
        }
        
        public bool Status 
        {
            get { return m_bStatus; }
            set { m_bStatus = value; } 
        }
    }
}
