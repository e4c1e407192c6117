/*
 * Serves layout-show log requests. Only the "RetrieveLayoutShowLogReq" type is handled, and any
 * other type returns an empty string. After the request is deserialized and authenticated, a
 * statistics collection is loaded with LoadFromCopy and filtered by the request's From, To and
 * LayoutID. The response carries those statistics together with the original request. Two private
 * GenerateResp overloads build the status-only failure reply and the success reply. Each falls
 * back to an inherited overload if serialization fails.
 */
using System;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    public class RetrieveLayoutShowLogRequestHandler : EMHandler
    {
        /// <summary>
        /// Used only for logging in this handler.
        /// </summary>
        private CMEMManager m_objCMEMManager;

        public RetrieveLayoutShowLogRequestHandler(CMEMManager manager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            this.m_objCMEMManager = manager;
        }

        public override string HandleXMLData(string strType, string strXML)
        {
            string strReturn = string.Empty;
            this.m_objCMEMManager.LogWarning("RetrieveLayoutShowLogRequestHandler::HandleXMLData.", strType, -1, EMLogLevel.All);
            // There is no default branch, so an unmatched type returns strReturn unchanged, which
            // is an empty string.
            switch (strType)
            {
                case "RetrieveLayoutShowLogReq":
                    try
                    {
                        RetrieveLayoutShowLogReq objRetrieveLayoutShowLogReq = (RetrieveLayoutShowLogReq)base.DeSerializeEMXMLString(strXML, typeof(RetrieveLayoutShowLogReq));
                        this.m_objCMEMManager.LogWarning("RetrieveLayoutShowLogRequestHandler::HandleXMLData", "Xml deserialized successfully " + strType, -1, EMLogLevel.All);
                        // A missing AuthenticationInfo throws here. The catch below returns that
                        // exception's message with status false.
                        if (!base.AuthenticationRequest(objRetrieveLayoutShowLogReq.AuthenticationInfo.UserName, objRetrieveLayoutShowLogReq.AuthenticationInfo.Password))
                        {
                            this.m_objCMEMManager.LogWarning("RetrieveLayoutShowLogRequestHandler::HandleXMLData", "Authentication Failed " + strType, -1, EMLogLevel.All);
                            strReturn = GenerateResp("Authentication Failed", false, strType);
                            return strReturn;
                        }
                        this.m_objCMEMManager.LogWarning("RetrieveLayoutShowLogRequestHandler::HandleXMLData", "Authenticated Successfully", -1, EMLogLevel.All);
                        ZENMETROLayoutShowStatsInfoCollection listStatsCollection = ZENMETROLayoutShowStatsInfoCollection.LoadFromCopy();
                        ZENMETROLayoutShowStatsInfoCollection sortedStatsCollection = listStatsCollection.GetLayoutShowStats(
                            objRetrieveLayoutShowLogReq.From, objRetrieveLayoutShowLogReq.To, objRetrieveLayoutShowLogReq.LayoutID);

                        RetrieveLayoutShowLogResp objRetrieveLayoutShowLogResp = new RetrieveLayoutShowLogResp();
                        objRetrieveLayoutShowLogResp.LayoutShowStats = sortedStatsCollection;
                        // Echoes the whole request, including its credentials fields, in the
                        // response so the caller can see which filter produced the statistics.
                        objRetrieveLayoutShowLogResp.RequestDetails = objRetrieveLayoutShowLogReq;
                        strReturn = GenerateResp(objRetrieveLayoutShowLogResp, strType);
                    }
                    catch (Exception ex)
                    {
                        // Every failure in this case, including deserialization and statistics
                        // loading, becomes a status-only reply with no LayoutShowStats.
                        strReturn = GenerateResp(ex.Message, false, strType);
                    }
                    break;
            }
            return strReturn;
        }

        /// <summary>
        /// Argument order is message, success flag, type. This is not the (type, message, flag)
        /// order used in the fallback calls below.
        /// </summary>
        private string GenerateResp(string msg, bool bSuccess, string strType)
        {
            try
            {
                RetrieveLayoutShowLogResp objZENMETROLogResp = new RetrieveLayoutShowLogResp();
                EventManagementRespData respStatus = new EventManagementRespData();
                respStatus.Status = bSuccess;
                respStatus.StatusMsg = msg;
                objZENMETROLogResp.RespData = respStatus;
                return base.SerializeEMXMLObject(objZENMETROLogResp);
            }
            catch (Exception Ex)
            {
                // The arguments are (string, string, bool), which matches neither private
                // overload, so this call binds to an inherited GenerateResp.
                string strGenRes = GenerateResp(strType, Ex.Message, false);
                m_objCMEMManager.LogWarning("RetrieveLayoutShowLogRequestHandler::GenerateResp", "GeneralException " + strGenRes, -1, EMLogLevel.All);
                return strGenRes;
            }
        }

        private string GenerateResp(object data, string strType)
        {
            try
            {
                // The "as" cast yields null for any object that is not a
                // RetrieveLayoutShowLogResp. The assignment below then throws and the catch builds
                // the fallback reply.
                RetrieveLayoutShowLogResp objZENMETROLogResp = data as RetrieveLayoutShowLogResp;
                EventManagementRespData respStatus = new EventManagementRespData();
                respStatus.Status = true;
                respStatus.StatusMsg = "Request processed successfully.";

                objZENMETROLogResp.RespData = respStatus;
                return base.SerializeEMXMLObject(objZENMETROLogResp);
            }
            catch (Exception Ex)
            {
                string strGenRes = GenerateResp(strType, Ex.Message, false);
                m_objCMEMManager.LogWarning("RetrieveLayoutShowLogRequestHandler::GenerateResp", "GeneralException " + strGenRes, -1, EMLogLevel.All);
                return strGenRes;
            }
        }


    }
}
