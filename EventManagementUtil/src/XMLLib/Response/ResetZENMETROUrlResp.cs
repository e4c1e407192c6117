/*
 * Response with a text Message and a Status flag, serialized under the XML type name
 * ResetZENMETROUrlResp. Message starts as an empty string rather than null, while Status starts
 * false.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response {

    [Serializable]
    [XmlType("ResetZENMETROUrlResp")]
    public class ResetZENMETROUrlResp : EMRespBase {

        private string m_strMessage;
        private bool m_bStatus;

        public ResetZENMETROUrlResp() {
            m_strMessage = string.Empty;
        }

        public string Message {
            get { return m_strMessage; }
            set { m_strMessage = value; }
        }

        public bool Status {
            get { return m_bStatus; }
            set { m_bStatus = value; }
        }
    }
}
