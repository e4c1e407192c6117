using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    /// <summary>
    /// Request that makes the viewer show a URL. EMServerSettings stores it as URLViewSettings.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "SetViewerUrlReq")]
    public class SetViewerUrlDetailsReq : EMReqBase
    {
        private EMViewerUrlSettings m_ViewerUrlSettings;

        public SetViewerUrlDetailsReq()
        {
            m_ViewerUrlSettings = new EMViewerUrlSettings();
        }

        public EMViewerUrlSettings ViewerUrlSettings
        {
            get { return m_ViewerUrlSettings; }
            set { m_ViewerUrlSettings = value; }
        }
    }
}
