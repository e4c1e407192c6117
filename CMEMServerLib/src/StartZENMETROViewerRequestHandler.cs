/*
 * Handles "StartZENMETROViewerReq" and "RestartZENMETROViewerReq". It checks credentials and then
 * asks the running EMHTMLViewer to refresh. RefreshViewerContents serializes a viewer request and
 * sends it through DNBTCPClientListener.ViewerRequest to ServerSettings.StartViewerPort. It turns
 * the reply into a StartViewerResp. HandleXMLData wraps that reply's status and message with the
 * base GenerateResp, which maps each request name to its matching response class.
 */
using System;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil;

namespace CMEMServerLib
{
    public class StartZENMETROViewerRequestHandler : EMHandler
    {
        private CMEMManager m_objMEMManager;

        public StartZENMETROViewerRequestHandler(CMEMManager manager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = manager;
        }

        /// <summary>
        /// A type name matching neither case returns the empty string, not XML. A null deserialized
        /// request causes a null dereference, which the catch block turns into a failure response.
        /// </summary>
        public override string HandleXMLData(string strType, string strXML)
        {
            string strRetVal = string.Empty;
            m_objMEMManager.LogWarning("StartZENMETROViewerRequestHandler::HandleXMLData", "Received " + strType, (int)enumErrorCode.NoError, EMLogLevel.None);

            try
            {
                switch (strType)
                {
                    case "StartZENMETROViewerReq":

                        StartZENMETROViewerReq objStartZENMETROViewerReq =
                            DeSerializeEMXMLString(strXML, typeof(StartZENMETROViewerReq)) as StartZENMETROViewerReq;
                        m_objMEMManager.LogWarning("StartZENMETROViewerRequestHandler::HandleXMLData",
                            "De Serialized StartZENMETROViewerReq successfully", (int)enumErrorCode.NoError, EMLogLevel.None);
                       
                        if (!this.AuthenticationRequest(objStartZENMETROViewerReq.AuthenticationInfo.UserName,
                            objStartZENMETROViewerReq.AuthenticationInfo.Password))
                        {
                            m_objMEMManager.LogWarning("StartZENMETROViewerRequestHandler::HandleXMLData",
                                "Authentication Failed", (int)enumErrorCode.NoError, EMLogLevel.None);
                            return GenerateResp(strType, "Authentication Failed", false);
                        }

                       
                        // Checked here and again inside RefreshViewerContents. This check returns
                        // the failure before a refresh mode is chosen.
                        if (!IsEMHTMLViewerExists())
                        {
                            m_objMEMManager.LogWarning("StartZENMETROViewerRequestHandler::HandleXMLData",
                                "EMHTMLViewer is not running, Check whether Viewer is started, also check whether the user has administrative previlage",
                                 (int)enumErrorCode.NoError, EMLogLevel.None);
                            return GenerateResp("StartZENMETROViewerReq", 
                                "EMHTMLViewer is not running, please restart the machine also check whether the user has administrative previlage", false);

                        }

                        // Restarts the viewer only when the last request was "StartStreamingReq"
                        // and the last layout contains a DirectX video source. Any other state,
                        // including a null LastSetLayout, refreshes without restarting.
                        if (ServerSettings.LastRequestName == "StartStreamingReq" && ServerSettings.LastSetLayout != null && ServerSettings.LastSetLayout.IsLayoutContainsAnyDirectXVideoSource())
                        {
                            StartViewerResp objStartViewerResp = RefreshViewerContents(ZENMETRORefreshMode.ByRestartingViewer);
                            strRetVal = GenerateResp("StartZENMETROViewerReq", objStartViewerResp.Message, objStartViewerResp.Status);
                        }
                        else
                        {
                            StartViewerResp objStartViewerResp = RefreshViewerContents(ZENMETRORefreshMode.WithoutRestarting);
                            strRetVal = GenerateResp("StartZENMETROViewerReq", objStartViewerResp.Message, objStartViewerResp.Status);
                        }

                       
                        break;

                    case "RestartZENMETROViewerReq":
                        RestartZENMETROViewerReq objRestartReq =
                            DeSerializeEMXMLString(strXML, typeof(RestartZENMETROViewerReq)) as RestartZENMETROViewerReq;
                        // Unlike the start path, this path skips the process check and the logging
                        // here. RefreshViewerContents still reports a missing viewer.
                        if (!this.AuthenticationRequest(objRestartReq.AuthenticationInfo.UserName,
                            objRestartReq.AuthenticationInfo.Password))
                        {
                            return GenerateResp(strType, "Authentication Failed", false);
                        }
                        StartViewerResp objRestartResp = RefreshViewerContents(ZENMETRORefreshMode.ByRestartingViewer);
                        strRetVal = GenerateResp(strType, objRestartResp.Message, objRestartResp.Status);
                        break;
                }

            }
            catch (Exception exc)
            {
                strRetVal = GenerateResp(strType, exc.Message, false);
            }
            return strRetVal;
        }

        /// <summary>
        /// Never throws and never returns null. Every failure, whether the viewer is missing, the
        /// reply cannot be parsed, or an exception occurs, becomes a StartViewerResp with Status
        /// false and a message.
        /// </summary>
        public StartViewerResp RefreshViewerContents(ZENMETRORefreshMode refreshMode)
        {
            StartViewerResp objStartViewerResp = null;

            try
            {
                if (!IsEMHTMLViewerExists())
                {
                    objStartViewerResp = new StartViewerResp();
                    objStartViewerResp.Status = false;
                    objStartViewerResp.Message = "EMHTMLViewer is not running, please restart the machine also check whether the user has administrative privilage";
                    return objStartViewerResp;
                }

                switch (refreshMode)
                {
                    case ZENMETRORefreshMode.ByRestartingViewer:
                        // The restart request is sent as a new, unfilled RestartZENMETROViewerReq.
                        // It carries no settings.
                        RestartZENMETROViewerReq objRestartViewerReq = new RestartZENMETROViewerReq();
                        string strRestartViewerresult = DNBTCPClientListener.ViewerRequest(
                                    SerializeEMXMLObject(objRestartViewerReq), ServerSettings.StartViewerPort);

                        objStartViewerResp = DeSerializeEMXMLString(strRestartViewerresult, typeof(StartViewerResp))
                             as StartViewerResp;
                        // When the reply does not deserialize to a StartViewerResp, the raw reply
                        // text becomes the failure message, so the viewer's text still reaches the
                        // client.
                        if (objStartViewerResp == null)
                        {
                            objStartViewerResp = new StartViewerResp();
                            objStartViewerResp.Status = false;
                            objStartViewerResp.Message = strRestartViewerresult;
                        }
                        
                        break;

                    case ZENMETRORefreshMode.WithoutRestarting:
                        StartViewerReq objStartViewerReq = new StartViewerReq();
                        // Passes the last request name as the mode and the whole current settings
                        // object. The viewer can then redraw from LastRequestName and the stored
                        // layout.
                        objStartViewerReq.Mode = ServerSettings.LastRequestName;
                        objStartViewerReq.Settings = ServerSettings;

                        string strViewerresult = DNBTCPClientListener.ViewerRequest(
                            SerializeEMXMLObject(objStartViewerReq), ServerSettings.StartViewerPort);
 
                        objStartViewerResp = DeSerializeEMXMLString(strViewerresult, typeof(StartViewerResp))
                             as StartViewerResp;
                        if (objStartViewerResp == null)
                        {
                            objStartViewerResp = new StartViewerResp();
                            objStartViewerResp.Status = false;
                            objStartViewerResp.Message = strViewerresult;
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                objStartViewerResp = new StartViewerResp();
                objStartViewerResp.Status = false;
                objStartViewerResp.Message = exc.Message;
            }
            return objStartViewerResp;
        }
    }
}
