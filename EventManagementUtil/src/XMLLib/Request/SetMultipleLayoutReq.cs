/*
 * A request carrying a layout group together with the monitor and destination it targets, plus two
 * flags for viewer start-up and restart. It inherits AuthenticationInfo from EMReqBase, and
 * EMServerSettings keeps one as MultipleLayoutShowSettings.
 */
using System;
using System.Xml.Serialization;

using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable()]
    [XmlType(TypeName = "SetMultipleLayoutReq")]
    public class SetMultipleLayoutReq:EMReqBase
    {
        private ZENMETROLayoutGroup m_LayoutGroup;
        private EMMonitorInfo m_MonitorInfo;
        private DestinationInfo m_Destination;
        private bool m_DoNotProcessOnViewerStartUp;
        private bool m_bRestartViewerAfterThisRequest;

        /// <summary>
        /// Stores the given group as passed, including null, creates new monitor and destination
        /// objects, and sets both flags to false.
        /// </summary>
        public SetMultipleLayoutReq(ZENMETROLayoutGroup  layoutGroup)
        {
            m_LayoutGroup = layoutGroup;
            m_MonitorInfo = new EMMonitorInfo();
            m_DoNotProcessOnViewerStartUp = false;
            m_Destination = new DestinationInfo();
            m_bRestartViewerAfterThisRequest = false;
        }
        /// <summary>
        /// XmlSerializer uses this constructor when reading. Unlike the other one it leaves
        /// Destination null, so it stays null unless the XML contains a Destination element.
        /// </summary>
        public SetMultipleLayoutReq()
        {
            m_LayoutGroup = new ZENMETROLayoutGroup();
            m_MonitorInfo = new EMMonitorInfo();
            m_DoNotProcessOnViewerStartUp = false;
            m_bRestartViewerAfterThisRequest = false;
        }

        public EMMonitorInfo MonitorInfo
        {
            get { return m_MonitorInfo; }
            set { m_MonitorInfo = value; }
        }

        public ZENMETROLayoutGroup LayoutGroup
        {
            get { return m_LayoutGroup; }
            set { m_LayoutGroup = value; }
        }

        public bool DoNotProcessOnViewerStartUp
        {
            set { m_DoNotProcessOnViewerStartUp = value; }
            get { return m_DoNotProcessOnViewerStartUp; }
        }
        public DestinationInfo Destination
        {
            get { return m_Destination; }
            set { m_Destination = value; }
        }

        public bool RestartViewerAfterThisRequest
        {
            get { return m_bRestartViewerAfterThisRequest; }
            set { m_bRestartViewerAfterThisRequest = value; }
        }
    }
}
