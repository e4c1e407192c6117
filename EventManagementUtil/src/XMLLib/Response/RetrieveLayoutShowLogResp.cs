/*
 * Reply to a layout show log request. It echoes the request details and carries a collection of
 * show statistics, under the XML type name RetrieveLayoutShowLogResp.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Response
{
    [System.Serializable]
    [XmlTypeAttribute(TypeName = "RetrieveLayoutShowLogResp")]
    public class RetrieveLayoutShowLogResp : EMRespBase
    {
        RetrieveLayoutShowLogReq m_RequestDetails;
        ZENMETROLayoutShowStatsInfoCollection m_LayoutShowStats;
        
        /// <summary>
        /// Both members start as empty objects, so a reply whose XML omits them still gives callers
        /// non-null RequestDetails and LayoutShowStats.
        /// </summary>
        public RetrieveLayoutShowLogResp()
        {
            m_RequestDetails = new RetrieveLayoutShowLogReq();
            m_LayoutShowStats = new ZENMETROLayoutShowStatsInfoCollection();
        }

        public RetrieveLayoutShowLogReq RequestDetails
        {
            get
            {
                return m_RequestDetails;
            }
            set
            {
                m_RequestDetails = value;
            }
        }

        public ZENMETROLayoutShowStatsInfoCollection LayoutShowStats
        {
            get
            {
                return m_LayoutShowStats;
            }
            set
            {
                m_LayoutShowStats = value;
            }
        }
    }
}
