/*
 * XML-serializable response, with root element getSystemInfoResp, carrying system information and
 * settings information on top of EMRespBase.
 */
using System;
using EventManagementUtil.XMLLib.Objects;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    [Serializable]
    [XmlRoot(ElementName = "getSystemInfoResp", IsNullable = false)]
    public class getSystemInfoResp : EMRespBase
    {

        #region Member Variables

        /// <summary>
        /// No constructor assigns these, so both start null and are left out of the XML until they
        /// are set.
        /// </summary>
        private systemInfo m_objSystemInfo;
        private SettingsInfo m_objSettingsInfo;


        #endregion

        #region Properties

        public SettingsInfo SettingsInfo
        {
            get { return m_objSettingsInfo; }
            set { m_objSettingsInfo = value; }
        }

        public systemInfo SystemInfo
        {
            get { return m_objSystemInfo; }
            set { m_objSystemInfo = value; }
        }

        #endregion
    }
}
