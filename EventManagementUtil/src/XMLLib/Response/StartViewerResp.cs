/*
 * XML response message, serialized as StartViewerResp, that adds a text message and a boolean
 * status to the common EMRespBase response data.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "StartViewerResp")]
    public class StartViewerResp : EMRespBase
    {
        private string m_strMessage;
        
        private bool m_bStatus;

        /// <summary>
        /// Message starts empty rather than null; Status keeps its default of false until set.
        /// </summary>
        public StartViewerResp()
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
