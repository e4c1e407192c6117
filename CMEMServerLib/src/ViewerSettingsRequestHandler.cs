/*
 * Handles the five request types that change what the viewer shows. The body is deserialized into
 * its request type, the credentials are checked, and the request is stored in the shared settings.
 * LastRequestName is set along with it; this is the mode the viewer shows, and returns to when it
 * starts. The settings are then saved and the viewer refreshed through a
 * StartZENMETROViewerRequestHandler, whose StartViewerResp gives the reply's status and message.
 */
using System;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    /// <summary>
    /// Requests that change what the viewer shows: each stores its content in the settings, saves
    /// them, and refreshes the viewer, answering with the viewer's result.
    /// </summary>
    public class ViewerSettingsRequestHandler : EMHandler
    {
        private CMEMManager m_objMEMManager;

        public ViewerSettingsRequestHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = objManager;
        }

        public override string HandleXMLData(string strType, string strXML)
        {
            try
            {
                m_objMEMManager.LogWarning("ViewerSettingsRequestHandler::HandleXMLData", "Received " + strType, -1, EMLogLevel.INFO);
                // This first switch only deserializes. A type missing from it leaves objReq null,
                // so the authentication step throws into the catch and the client gets a failed
                // reply.
                EMReqBase objReq = null;
                switch (strType)
                {
                    case "StartStreamingReq":
                        objReq = (EMReqBase)DeSerializeEMXMLString(strXML, typeof(StartStreamingReq));
                        break;
                    case "SetViewerUrlReq":
                        objReq = (EMReqBase)DeSerializeEMXMLString(strXML, typeof(SetViewerUrlDetailsReq));
                        break;
                    case "ResetViewerUrlReq":
                        objReq = (EMReqBase)DeSerializeEMXMLString(strXML, typeof(ResetViewerUrlReq));
                        break;
                    case "SetMultipleLayoutReq":
                        objReq = (EMReqBase)DeSerializeEMXMLString(strXML, typeof(SetMultipleLayoutReq));
                        break;
                    case "ResetMultipleLayoutReq":
                        objReq = (EMReqBase)DeSerializeEMXMLString(strXML, typeof(ResetMultipleLayoutReq));
                        break;
                }
                // Credentials are checked before anything in the settings changes.
                if (!this.AuthenticationRequest(objReq.AuthenticationInfo.UserName, objReq.AuthenticationInfo.Password))
                {
                    m_objMEMManager.LogWarning("ViewerSettingsRequestHandler::HandleXMLData", "Authentication Failed", -1, EMLogLevel.Error);
                    return GenerateResp(strType, "Authentication Failed", false);
                }
                // Set requests store their content and make it the current mode. Reset requests
                // clear their content and fall back to the single layout if one was set, or else
                // to an empty mode, for which the viewer shows nothing. A reset changes the mode
                // whatever mode was current.
                switch (strType)
                {
                    case "StartStreamingReq":
                        ServerSettings.LastRequestName = "StartStreamingReq";
                        // The layout stays stored after a URL or a group is set, so a later reset
                        // can return to it.
                        ServerSettings.LastSetLayout = ((StartStreamingReq)objReq).Layout;
                        break;
                    case "SetViewerUrlReq":
                        ServerSettings.LastRequestName = "SetViewerUrlReq";
                        ServerSettings.URLViewSettings = (SetViewerUrlDetailsReq)objReq;
                        break;
                    case "ResetViewerUrlReq":
                        ServerSettings.URLViewSettings = null;
                        ServerSettings.LastRequestName = (ServerSettings.LastSetLayout != null) ? "StartStreamingReq" : string.Empty;
                        break;
                    case "SetMultipleLayoutReq":
                        ServerSettings.LastRequestName = "SetMultipleLayoutReq";
                        ServerSettings.MultipleLayoutShowSettings = (SetMultipleLayoutReq)objReq;
                        break;
                    case "ResetMultipleLayoutReq":
                        ServerSettings.MultipleLayoutShowSettings = null;
                        ServerSettings.LastRequestName = (ServerSettings.LastSetLayout != null) ? "StartStreamingReq" : string.Empty;
                        break;
                }
                // Saved before the refresh, so the settings file already holds the new mode when
                // the viewer shows it or restarts.
                EMServerSettings.SaveServerSettings(ServerSettings);

                // As for StartZENMETROViewerReq: a layout with a DirectX video source is shown by
                // restarting the viewer.
                StartZENMETROViewerRequestHandler handler = new StartZENMETROViewerRequestHandler(m_objMEMManager, ServerSettings);
                // A group or URL mode never restarts the viewer.
                bool bRestart = ServerSettings.LastRequestName == "StartStreamingReq" && ServerSettings.LastSetLayout != null
                    && ServerSettings.LastSetLayout.IsLayoutContainsAnyDirectXVideoSource();
                StartViewerResp objStartViewerResp = handler.RefreshViewerContents(bRestart ? ZENMETRORefreshMode.ByRestartingViewer : ZENMETRORefreshMode.WithoutRestarting);
                // The viewer's status and message become the reply; a refresh that throws is
                // answered by the catch.
                return GenerateResp(strType, objStartViewerResp.Message, objStartViewerResp.Status);
            }
            catch (Exception ex)
            {
                m_objMEMManager.LogWarning("ViewerSettingsRequestHandler::HandleXMLData", "GeneralException " + ex.Message, -1, EMLogLevel.Error);
                return GenerateResp(strType, ex.Message, false);
            }
        }
    }
}
