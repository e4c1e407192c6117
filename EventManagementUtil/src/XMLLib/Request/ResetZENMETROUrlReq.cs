/*
 * XML request message, serialized as ResetZENMETROUrlReq, that adds a monitor description and a
 * layout settings object to the common EMReqBase request data.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "ResetZENMETROUrlReq")]
    public class ResetZENMETROUrlReq : EMReqBase
    {
        private EMMonitorInfo m_MonitorInfo;
        private ZENMETROLayoutSettings m_ZENMETROLayout;

        /// <summary>
        /// Both members start as new empty objects rather than null, so reading MonitorInfo or
        /// Layout on a fresh request never returns null.
        /// </summary>
        public ResetZENMETROUrlReq()
        {
            m_MonitorInfo = new EMMonitorInfo();
            m_ZENMETROLayout = new ZENMETROLayoutSettings();
        }
        public EMMonitorInfo MonitorInfo
        {
            get { return m_MonitorInfo; }
            set { m_MonitorInfo = value; }
        }
        public ZENMETROLayoutSettings Layout
        {
            get { return m_ZENMETROLayout; }
            set { m_ZENMETROLayout = value; }
        }

    }
}
