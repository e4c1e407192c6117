using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    /// <summary>
    /// The display server's answer to DesktopImageReq: the destination asked, and the viewer's
    /// screen image as Base64 text when Succeeded is true.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "DesktopImageResp")]
    public class DesktopImageResp : EMRespBase
    {
        private DestinationInfo m_Destination;
        private bool m_bSucceeded;
        private string m_strBase64;

        public DestinationInfo Destination
        {
            get { return m_Destination; }
            set { m_Destination = value; }
        }

        public bool Succeeded
        {
            get { return m_bSucceeded; }
            set { m_bSucceeded = value; }
        }

        public string Base64
        {
            get { return m_strBase64; }
            set { m_strBase64 = value; }
        }
    }
}
