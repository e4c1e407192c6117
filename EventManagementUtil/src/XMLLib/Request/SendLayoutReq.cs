using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    /// <summary>
    /// This class contains the required parameters and methods required for sending a layout to a monitor
    /// </summary>
    /// 
    [Serializable, XmlType("SendLayoutReq")]
    public class SendLayoutReq : EMReqBase
    {
        #region "Class variables"

        //Display Data
        private EMMonitorInfo m_MonitorInfo = null;

        //IP video and window attributes
        private ZENMETROLayoutSettings m_ZENMETROLayout = null;

        //Flag indicating weather to make this as default layout or not
        private bool m_bSetThisLayoutAsDefaultLayout = false;

        //FLag indicating whether to restart common viewer after subsequently this request
        private bool m_bRestartViewerAfterThisRequest;

        //Flag indicating whether to set more than one layout and if so request will contain mutilple layouts
        private bool m_bIsMultipleLayoutSendReq;

        //This holds the set of layouts in case of multiple send request.
        private SetMultipleLayoutReq m_MultipleLayoutSettings;

        #endregion "Class variables"

        #region "Constructor"

        #region "SetLayout"
        /// <summary>
        /// Constructor
        /// </summary>
        public SendLayoutReq()
        {
            // The parameterless constructor creates empty layout and monitor objects so
            // serialization always has both to write.
            m_ZENMETROLayout = new ZENMETROLayoutSettings();
            m_MonitorInfo = new EMMonitorInfo();
        }
        #endregion "SetLayout"

        #region "SetLayout"
        /// <summary>
        /// Constructor
        /// </summary>
        public SendLayoutReq(ZENMETROLayoutSettings ZENMETROLayout, EMMonitorInfo MonitorInfo)
        {
            // Stores the given references as they are, including null, so later changes to those
            // objects show up in this request.
            m_ZENMETROLayout = ZENMETROLayout;
            m_MonitorInfo = MonitorInfo;
        }
        #endregion "SetLayout"

        #endregion "Constructor"

        #region "Public Methods"
        #region "Properties"

        #region "Layout"
        /// <summary>
        /// Property Layout
        /// </summary>
        public ZENMETROLayoutSettings Layout
        {
            get
            {
                return m_ZENMETROLayout;
            }
            set
            {
                m_ZENMETROLayout = value;
            }
        }
        #endregion "Layout"

        #region "MonitorInfo"
        /// <summary>
        /// Property MonitorInfo
        /// </summary>
        public EMMonitorInfo MonitorInfo
        {
            get
            {
                return m_MonitorInfo;
            }
            set
            {
                m_MonitorInfo = value;
            }
        }
        #endregion //MonitorInfo

        #region "SetThisLayoutAsDefaultLayout"
        /// <summary>
        /// When set, the target keeps this layout as its default.
        /// </summary>
        public bool SetThisLayoutAsDefaultLayout
        {
            get
            {
                return m_bSetThisLayoutAsDefaultLayout;
            }
            set
            {
                m_bSetThisLayoutAsDefaultLayout = value;
            }
        }
        #endregion

        #region "RestartViewerAfterThisRequest"
        public bool RestartViewerAfterThisRequest
        {
            get
            {
                return m_bRestartViewerAfterThisRequest;
            }
            set
            {
                m_bRestartViewerAfterThisRequest = value;
            }
        }
        #endregion

        #region "IsMultipleLayoutSendReq"
        /// <summary>
        /// When true, the layouts to apply come from MultipleLayoutSettings, which stays null
        /// unless set.
        /// </summary>
        public bool IsMultipleLayoutSendReq
        {
            get
            {
                return m_bIsMultipleLayoutSendReq;
            }
            set
            {
                m_bIsMultipleLayoutSendReq = value;
            }
        }
        #endregion

        #region "MultipleLayoutSettings"
        /// <summary>
        /// Null by default; set it whenever IsMultipleLayoutSendReq is true.
        /// </summary>
        public SetMultipleLayoutReq MultipleLayoutSettings
        {
            get
            {
                return m_MultipleLayoutSettings;
            }
            set
            {
                m_MultipleLayoutSettings = value;
            }
        }
        #endregion
        #endregion "Properties"

        #endregion
    }
}
