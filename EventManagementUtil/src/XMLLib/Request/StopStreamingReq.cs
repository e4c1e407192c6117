/*
 * XML-serializable request under the type name StopStreamingReq that carries only monitor
 * information beyond the EMReqBase fields.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlType(TypeName = "StopStreamingReq")]
    public class StopStreamingReq : EMReqBase
    {
        #region member variables
        EMMonitorInfo m_MonitorInfo;
        #endregion

        #region Constructors

        public StopStreamingReq()
        {
            // Created up front so MonitorInfo is not null on a new request.
            m_MonitorInfo = new EMMonitorInfo();
        }
        #endregion

        #region Properties

        public EMMonitorInfo MonitorInfo
        {
            get { return m_MonitorInfo; }
            set { m_MonitorInfo = value; }
        }

        #endregion
    }
}
