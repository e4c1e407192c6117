/*
 * XML-serializable request under the type name StartStreamingReq, carrying monitor information,
 * layout settings and a flag that asks for a viewer restart after the request. The constructor
 * creates both objects so neither property starts null.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlType(TypeName = "StartStreamingReq")]
    public class StartStreamingReq:EMReqBase
    {
        #region member variables
        private EMMonitorInfo m_MonitorInfo;
        private ZENMETROLayoutSettings m_ZENMETROLayout;
        private bool m_bRestartViewerAfterThisRequest;
        #endregion

        #region Constructors

        public StartStreamingReq()
        {
            m_MonitorInfo = new EMMonitorInfo();
            m_ZENMETROLayout = new ZENMETROLayoutSettings();
            // Restart stays off unless the sender sets it.
            m_bRestartViewerAfterThisRequest = false;
        }
        #endregion

        #region Properties

        public EMMonitorInfo MonitorInfo
        {
            get { return m_MonitorInfo; }
            set { m_MonitorInfo = value; }
        }

        /// <summary>
        /// Serialized as the element Layout, taken from the property name, not the field name.
        /// </summary>
        public ZENMETROLayoutSettings Layout
        {
            get { return m_ZENMETROLayout; }
            set { m_ZENMETROLayout = value; }
        }

        public bool RestartViewerAfterThisRequest
        {
            get { return m_bRestartViewerAfterThisRequest; }
            set { m_bRestartViewerAfterThisRequest = value; }
        }
        #endregion
    }
}
