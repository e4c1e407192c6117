/*
 * XML-serializable response under the type name DesktopImageViewerResp, reporting a success flag,
 * a Base64 string payload and a message.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Response
{
    [XmlType(TypeName = "DesktopImageViewerResp")]
    [Serializable]
    public class DesktopImageViewerResp : EMRespBase
    {
        #region member variables
        private bool m_bSucceeded;
        private string m_strBase64;
        private string m_strMsg;
        #endregion

        #region Properties

        public bool Succeeded
        {
            get { return m_bSucceeded; }
            set { m_bSucceeded = value; }
        }

        /// <summary>
        /// Carries the payload as Base64 text so that binary content can travel inside the XML.
        /// </summary>
        public string Base64
        {
            get { return m_strBase64; }
            set { m_strBase64 = value; }
        }

        public string Message
        {
            get { return m_strMsg; }
            set { m_strMsg = value; }
        }
        #endregion

        public DesktopImageViewerResp()
        {
            // Starts as not succeeded with an empty payload. Message is left null, so
            // XmlSerializer omits it until it is set.
            this.m_bSucceeded = false;
            this.m_strBase64 = string.Empty;
        }
    }


}
