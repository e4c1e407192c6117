/*
 * Holds the outcome of an authentication request on top of the RespData inherited from EMRespBase,
 * serialized under the XML type name AuthenticationResp. AuthenticationSucceeded starts false, so
 * a flag that is unset or left out of the XML means failure.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request {

    [Serializable]
    [XmlType("AuthenticationResp")]
    public class AuthenticationResp : EventManagementUtil.XMLLib.Response.EMRespBase {
        private bool m_bAuthenticationSucceeded;
        public bool AuthenticationSucceeded {
            get {
                return m_bAuthenticationSucceeded;
            }
            set {
                m_bAuthenticationSucceeded = value;
            }
        }

        public AuthenticationResp() {
            m_bAuthenticationSucceeded = false;
        }
    }
}
