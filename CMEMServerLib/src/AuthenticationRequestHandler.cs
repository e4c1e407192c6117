/*
 * Checks credentials for the request types the display server routes here, which by
 * CreateHandler's default are all types it maps nowhere else. Only AuthenticationReq is checked,
 * against the settings through the base handler's AuthenticationRequest. Any other type gets a
 * failure reply built from its name.
 */
using System;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;

namespace CMEMServerLib
{
    /// <summary>
    /// Answers AuthenticationReq with whether the credentials are accepted, and any request type
    /// the server does not know with a failure.
    /// </summary>
    public class AuthenticationRequestHandler : EMHandler
    {
        /// <summary>
        /// The server, used here only for its LogWarning.
        /// </summary>
        private CMEMManager m_objMEMManager;

        public AuthenticationRequestHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = objManager;
        }

        public override string HandleXMLData(string strType, string strXML)
        {
            // An unmapped type is logged at Error level, which LogWarning always writes.
            if (strType != "AuthenticationReq")
            {
                m_objMEMManager.LogWarning("AuthenticationRequestHandler::HandleXMLData", "Unknown request " + strType, -1, EMLogLevel.Error);
                return GenerateResp(strType, "Unknown request " + strType, false);
            }
            try
            {
                // A body that does not deserialize as AuthenticationReq throws, and the catch
                // answers it with a failed reply carrying the exception message.
                AuthenticationReq objReq = (AuthenticationReq)DeSerializeEMXMLString(strXML, typeof(AuthenticationReq));
                bool bAuthenticated = this.AuthenticationRequest(objReq.UserName, objReq.Password);
                AuthenticationResp objResp = new AuthenticationResp();
                objResp.AuthenticationSucceeded = bAuthenticated;
                objResp.RespData = new EventManagementRespData();
                objResp.RespData.Status = bAuthenticated;
                objResp.RespData.StatusMsg = bAuthenticated ? "Authenticated" : "Authentication Failed";
                return SerializeEMXMLObject(objResp);
            }
            catch (Exception ex)
            {
                return GenerateResp(strType, ex.Message, false);
            }
        }
    }
}
