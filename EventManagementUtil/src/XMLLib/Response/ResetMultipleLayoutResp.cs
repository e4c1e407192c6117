/*
 * XML response message, serialized as ResetMultipleLayoutResp, that adds a collection of layout
 * show statistics to the common EMRespBase response data.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Response
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "ResetMultipleLayoutResp")]
    public class ResetMultipleLayoutResp : EMRespBase
    {
        private ZENMETROLayoutShowStatsInfoCollection m_LayoutShowStats;
        
        public ZENMETROLayoutShowStatsInfoCollection LayoutShowStats
        {
            get { return m_LayoutShowStats; }
            set { m_LayoutShowStats = value; }
        }

        /// <summary>
        /// LayoutShowStats stays null until it is set or filled in by deserialization.
        /// </summary>
        public ResetMultipleLayoutResp()
        {

        }
    }

}
