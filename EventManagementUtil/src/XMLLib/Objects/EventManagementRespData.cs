/*
 * Response data fragment that carries a success flag and a status message; XmlTypeAttribute sets
 * its XML type name to EventManagementRespData.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    [System.Serializable]
    [XmlTypeAttribute(TypeName = "EventManagementRespData")]
    public class EventManagementRespData
    {
        /// <summary>
        /// Stays false, and StatusMsg stays null, when the XML omits them.
        /// </summary>
        private bool m_bStatus;
        public bool Status
        {
            get
            {
                return m_bStatus;
            }
            set
            {
                m_bStatus = value;
            }
        }

        private string m_strStatusMsg;
        public string StatusMsg
        {
            get
            {
                return m_strStatusMsg;
            }
            set
            {
                m_strStatusMsg = value;
            }
        }
    }
}
