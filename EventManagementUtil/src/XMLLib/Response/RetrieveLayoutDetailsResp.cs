/*
 * Adds the layout ID list, a message and a status flag to EMRespBase's members, all of them mapped
 * by XmlSerializer under the type name RetrieveLayoutDetailsResp.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    /// <summary>
    /// The IDs of the layouts stored on the display, answering RetrieveLayoutDetailsReq.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "RetrieveLayoutDetailsResp")]
    public class RetrieveLayoutDetailsResp : EMRespBase
    {
        /// <summary>
        /// Starts as an empty list, so a response without IDs gives an empty list rather than null,
        /// unless the setter is handed null.
        /// </summary>
        private List<string> m_LayoutID = new List<string>();
        private string m_strRespMessage;
        private bool m_bStatus;

        public List<string> LayoutID
        {
            get { return m_LayoutID; }
            set { m_LayoutID = value; }
        }

        public string RespMessage
        {
            get { return m_strRespMessage; }
            set { m_strRespMessage = value; }
        }

        public bool Status
        {
            get { return m_bStatus; }
            set { m_bStatus = value; }
        }
    }
}
