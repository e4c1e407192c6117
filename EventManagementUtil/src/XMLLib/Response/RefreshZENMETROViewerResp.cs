/*
 * Reply to a viewer refresh request, carrying a status flag and a message under the XML type name
 * RefreshZENMETROViewerResp.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{	
    [System.Serializable]    
	[XmlTypeAttribute(TypeName="RefreshZENMETROViewerResp")]
	public class RefreshZENMETROViewerResp : EMRespBase
	{
        string m_strMessage;
        bool m_bStatus;

        /// <summary>
        /// Message starts as an empty string and Status as false, so a reply missing either element
        /// still reads as Status false with no text.
        /// </summary>
        public RefreshZENMETROViewerResp():base()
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
