/*
 * An XML-serializable request that carries the destination machine whose desktop image is
 * requested.
 */
using System;

namespace EventManagementUtil.XMLLib.Request
{
    /// <summary>
    /// This class contains the required parameters and methods required for providing the Desktop Image
    /// </summary>
    [Serializable, System.Xml.Serialization.XmlRoot(ElementName = "DesktopImageReq", IsNullable = false)]
    public class DesktopImageReq : EMReqBase
    {
        private DestinationInfo m_Destination = null;

        public DestinationInfo Destination
        {
            get
            {
                return this.m_Destination;
            }
            set
            {
                this.m_Destination = value;
            }
        }

        public DesktopImageReq()
        {
            m_Destination = new DestinationInfo();
        }

        public DesktopImageReq(DestinationInfo destination)
        {
            m_Destination = destination;
        }
    }
}
