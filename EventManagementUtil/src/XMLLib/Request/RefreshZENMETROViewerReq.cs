/*
 * XML-serializable request under the type name RefreshZENMETROViewerReq, carrying monitor
 * information, layout settings and a frame refresh string in addition to the EMReqBase fields. The
 * constructor fills all three members, so a new request serializes with each element present;
 * XmlSerializer leaves out null members.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlType(TypeName = "RefreshZENMETROViewerReq")]
    public class RefreshZENMETROViewerReq : EMReqBase
    {
        private EMMonitorInfo m_MonitorInfo;
        private ZENMETROLayoutSettings m_ZENMETROLayout;
        private string m_strFrameRefresh;

        public RefreshZENMETROViewerReq()
        {
            m_MonitorInfo = new EMMonitorInfo();
            m_ZENMETROLayout = new ZENMETROLayoutSettings();
            // Frame refresh defaults to the text Default. It is a free string, not an enum, so any
            // value passes serialization.
            m_strFrameRefresh = "Default";
        }

        public EMMonitorInfo MonitorInfo
        {
            get { return m_MonitorInfo; }
            set { m_MonitorInfo = value; }
        }

        /// <summary>
        /// The element name on the wire is Layout, not ZENMETROLayout, because XmlSerializer uses
        /// property names.
        /// </summary>
        public ZENMETROLayoutSettings Layout
        {
            get { return m_ZENMETROLayout; }

            set { m_ZENMETROLayout = value; }
        }

        public string FrameRefresh
        {
            get { return m_strFrameRefresh; }
            set { m_strFrameRefresh = value; }
        }
    }
}
