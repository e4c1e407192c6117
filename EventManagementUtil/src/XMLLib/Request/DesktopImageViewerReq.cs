/*
 * XML-serializable request, rooted at element DesktopImageViewerReq, that adds a destination
 * description to the EMReqBase fields.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [XmlRoot(ElementName = "DesktopImageViewerReq", IsNullable = false)]
    [Serializable]
    public class DesktopImageViewerReq : EMReqBase
    {
        #region Member variables
        private DestinationInfo m_Destination;
        #endregion

        #region Properties

        public DestinationInfo Destination
        {
            get { return m_Destination; }
            set { m_Destination = value; }
        }

        #endregion

        public DesktopImageViewerReq()
        {
            // The parameterless constructor, which XmlSerializer needs, supplies a new
            // DestinationInfo so Destination is not null by default.
            this.m_Destination = new DestinationInfo();
        }

        public DesktopImageViewerReq(DestinationInfo destination)
        {
            this.m_Destination = destination;
        }
    }
}
