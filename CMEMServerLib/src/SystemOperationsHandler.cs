/*
 * Handles "SystemOperationReq". It deserializes the request, checks its credentials, and for a
 * shut-down or restart operation builds a success response and then launches Windows' shutdown
 * command. GenerateResp always produces a SystemOperationResp. If serialization fails, it falls
 * back to the base EMHandler mapping, using the type saved in m_strType.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using EventManagementUtil.XMLLib.Objects;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Management;
using System.Web.Services;
using System.Web.Services.Protocols;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using EventManagementUtil;
namespace CMEMServerLib
{
    public class SystemOperationsHandler : EMHandler
    {
        private CMEMManager m_objMEMManager;
        /// <summary>
        /// Set at the start of HandleXMLData so the fallback in GenerateResp knows the request
        /// type.
        /// </summary>
        private string m_strType = string.Empty;

        private SystemOperationsHandler()
        {
        }

        public SystemOperationsHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = objManager;
            m_objMEMManager.LogWarning("Constuctor. ", "SystemOperationsHandler", (int)enumErrorCode.NoError, EMLogLevel.None);
        }


        /// <summary>
        /// Ignores strType. Every response, including one for an unexpected type, is serialized as
        /// SystemOperationResp.
        /// </summary>
        public override string GenerateResp(string strType, string strMsg, bool bSuccess)
        {
            try
            {
                SystemOperationResp objSystemOperationsResp = new SystemOperationResp();

                EventManagementRespData objTempResp = new EventManagementRespData();
                objTempResp.Status = bSuccess;
                objTempResp.StatusMsg = strMsg;
                objSystemOperationsResp.RespData = objTempResp;

                return this.SerializeEMXMLObject(objSystemOperationsResp);
            }
            catch (System.Exception exc)
            {
                // Calls base, not this, so a second failure cannot recurse into the same override.
                string sRet = base.GenerateResp(m_strType, exc.Message, false);
                m_objMEMManager.LogWarning("SystemOperationsHandler::GenerateResp", "GeneralException " + sRet, (int)enumErrorCode.NoError, EMLogLevel.None);
                return sRet;
            }
        }

        /// <summary>
        /// Any operation other than shut down or restart passes authentication and then returns the
        /// empty string. An unparsable request or missing AuthenticationInfo or OperationData lands
        /// in the catch block.
        /// </summary>
        public override string HandleXMLData(string strType, string strXML)
        {
            string strRetVal = string.Empty;
            m_strType = strType;
            m_objMEMManager.LogWarning("SystemOperationsHandler::HandleXMLData", "Received " + strType, (int)enumErrorCode.NoError, EMLogLevel.None);

            try
            {
                SystemOperationReq _objSystemOperationsReq = new SystemOperationReq();
                _objSystemOperationsReq = (SystemOperationReq)base.DeSerializeEMXMLString(strXML, _objSystemOperationsReq.GetType());

                m_objMEMManager.LogWarning("SystemOperationsHandler::HandleXMLData", "Deserialized XML successfully", (int)enumErrorCode.NoError, EMLogLevel.None);
                if (!this.AuthenticationRequest(_objSystemOperationsReq.AuthenticationInfo.UserName,
                        _objSystemOperationsReq.AuthenticationInfo.Password))
                {
                    m_objMEMManager.LogWarning("SystemOperationsHandler::HandleXMLData", "Authentication Failed", (int)enumErrorCode.NoError, EMLogLevel.None);
                    return GenerateResp(strType, "Authentication Failed", false);
                }
                if (_objSystemOperationsReq.OperationData.Operation == EMOperation.EM_OP_SHUT_DOWN)
                {
                    m_objMEMManager.LogWarning("SystemOperationsHandler::HandleXMLData", "Request Processed Susccesfully. System will shutdown now.", (int)enumErrorCode.NoError, EMLogLevel.None);
                    // The response is built before the command is launched. The string is ready to
                    // return while shutdown proceeds.
                    strRetVal = GenerateResp(strType, "Request Processed Susccesfully. System will shutdown now. ", true);                   
                    
                    //Shutdown system
                    this.ShutDown();
                }
                else if (_objSystemOperationsReq.OperationData.Operation == EMOperation.EM_OP_RE_START)
                {
                    m_objMEMManager.LogWarning("SystemOperationsHandler::HandleXMLData", "Request Processed Susccesfully. System will restart now.", (int)enumErrorCode.NoError, EMLogLevel.None);
                    // If launching the command throws, the catch block replaces this success text
                    // with a failure response.
                    strRetVal = GenerateResp(strType, "Request Processed Susccesfully. System will restart now. ", true);

                    //Restart system
                    this.Restart();
                }
            }
            catch (System.Exception exc)
            {
                m_objMEMManager.LogWarning("SystemOperationsHandler::HandleXMLData", "GeneralException " + exc.Message, (int)enumErrorCode.NoError, EMLogLevel.None);
                strRetVal = GenerateResp(strType, "Failed to process the request, " + exc.Message, false);
                    
            }
            return strRetVal;
        }

        public void ShutDownWindows(object strOption)
        {
            m_objMEMManager.LogWarning("SystemOperationsHandler::ShutDownWindows ",
                                        strOption.ToString(), (int)enumErrorCode.NoError, EMLogLevel.None);
            try
            {
            }
            catch (Exception exc)
            {
                m_objMEMManager.LogWarning("SystemOperationsHandler::ShutDownWindows Failed", exc.ToString(), (int)enumErrorCode.NoError, EMLogLevel.None);
                throw new Exception(exc.Message, exc.InnerException);
            }
        }

        /// <summary>
        /// Runs "shutdown /s" as a separate process and returns at once. The machine powers off
        /// later, outside this call.
        /// </summary>
        private void ShutDown()
        {
            try
            {
                System.Diagnostics.Process.Start("shutdown", "/s");
            }
            catch (Exception exc)
            {
                m_objMEMManager.LogWarning("SystemOperationsHandler::ShutDown Failed. ", exc.Message, (int)enumErrorCode.NoError, EMLogLevel.None);
                throw new Exception(exc.Message, exc.InnerException);
            }
        }

        /// <summary>
        /// Runs "shutdown /r" the same way. This method only starts the restart and does not wait
        /// for it.
        /// </summary>
        private void Restart()
        {
            try
            {
                System.Diagnostics.Process.Start("shutdown", "/r");
            }
            catch (Exception exc)
            {
                m_objMEMManager.LogWarning("SystemOperationsHandler::Restart", exc.Message, (int)enumErrorCode.NoError, EMLogLevel.Error);
                throw new Exception(exc.Message, exc.InnerException);
            }
        }
    }
}
