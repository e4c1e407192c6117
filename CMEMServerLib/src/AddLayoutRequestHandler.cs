/*
 * Receives a layout send request as XML, renders the layout to an HTML file, and optionally
 * updates server settings and refreshes the viewer. HandleXMLData deserializes the request, checks
 * its credentials, checks that the monitor and layout IDs are valid file-name components, and
 * writes the generated HTML to a path built from those IDs. Flags on the request then decide which
 * defaults are stored and saved through EMServerSettings. Every outcome, including exceptions,
 * becomes a serialized SendLayoutResp string. m_strType carries the request type into
 * GenerateResp's fallback path.
 */
using System;
using System.Xml;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
namespace CMEMServerLib
{
    /// <summary>
    /// Provides ability to handle AddLayoutRequest messages that will add new layout file.
    /// </summary>
    public class AddLayoutRequestHandler : EMHandler
    {
        /// <summary>
        /// Used for all logging, and passed on to the viewer handler when a refresh is requested.
        /// </summary>
        private CMEMManager m_objMEMManager;
        /// <summary>
        /// Set by HandleXMLData on every call and read only by GenerateResp's error fallback.
        /// </summary>
        private string m_strType=string.Empty;
        
        /// <summary>
        /// Private, so instances can only be built with a manager and server settings.
        /// </summary>
        private AddLayoutRequestHandler() 
        {
            
        }
        //**********************************************************************
        /// <summary>
        /// Two argument constructor to initialize data members
        /// </summary>
        /// <param name="objManager"></param>
        /// <param name="serverSettings"></param>
        //**********************************************************************
        public AddLayoutRequestHandler(CMEMManager objManager,EMServerSettings serverSettings)
            :base(serverSettings)
        {
            
            m_objMEMManager = objManager;
            m_objMEMManager.LogWarning("Constructor. ", "AddLayoutRequestHandler", -1, EMLogLevel.elError);

        }
        /// <summary>
        /// Returns response XML for "SendLayoutReq", or an empty string for any other request type
        /// because the default case builds no response.
        /// </summary>
        public override string HandleXMLData(string strType, string strXML)
        {
            string strRespXML = string.Empty;
            try
            {
                ZENMETROLayoutSettings objZENMETROSetting = new ZENMETROLayoutSettings();
               
                SendLayoutReq objSendLayoutReq = new SendLayoutReq();
                string strFilePath=string.Empty;
                string html=string.Empty;
                string strMonitorID=string.Empty;
                this.m_strType = strType;
                m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData.", "Request received " + strType, -1, EMLogLevel.elError);
                switch (strType)
                {
                    case "SendLayoutReq":


                        // Any exception from deserialization or from the property accesses below
                        // is turned into a failure response by the catch blocks at the end.
                        objSendLayoutReq = (SendLayoutReq)this.DeSerializeEMXMLString(strXML, objSendLayoutReq.GetType());
                        m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData", "Xml deserialized successfully "+strType, -1, EMLogLevel.elError);
                        // A null AuthenticationInfo throws NullReferenceException, which ends in
                        // the general catch block.
                        if (!this.AuthenticationRequest(objSendLayoutReq.AuthenticationInfo.UserName, objSendLayoutReq.AuthenticationInfo.Password))
                        {
                            m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData", "Authentication Failed "+strType, -1, EMLogLevel.elError);
                            strRespXML = GenerateResp("Authentication Failed", false);
                            return strRespXML;
                        }
                        m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData", "SendLayoutReq Successfully Authenticated", -1, EMLogLevel.elError);
                        strMonitorID = objSendLayoutReq.MonitorInfo.MonitorID;
                        // Runs before the file path is built, so neither ID can climb out of or
                        // switch directories. For example, ".." or "a/b" is rejected. Null or
                        // empty IDs pass this check.
                        if (!IsSinglePathComponent(strMonitorID) || !IsSinglePathComponent(objSendLayoutReq.Layout.LayoutID.ToString()))
                        {
                            m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData", "Invalid monitor or layout ID " + strType, -1, EMLogLevel.elError);
                            strRespXML = GenerateResp("Invalid monitor or layout ID", false);
                            return strRespXML;
                        }
                        
                        strFilePath = ZENMETROPath.GetDefaultHtmlFilePath(objSendLayoutReq.Layout.LayoutID.ToString(),objSendLayoutReq.MonitorInfo.MonitorID);
                        
                        if (m_objMEMManager != null && objSendLayoutReq != null)
                        {
                            // DirectXVideoSource is copied from server settings only when
                            // UseDirectXVideoSource is on and is cleared otherwise. It must be set
                            // before GenerateHTMLContent so the HTML reflects it.
                            objZENMETROSetting = objSendLayoutReq.Layout;
                            objZENMETROSetting.DirectXVideoSource = (this.ServerSettings.UseDirectXVideoSource == true) ? this.ServerSettings.DirectXVideoSource : string.Empty;
                            html = objZENMETROSetting.GenerateHTMLContent();
                            
                            // Creates the file or overwrites an existing one. A missing directory
                            // or an I/O error throws into the general catch block.
                            System.IO.File.WriteAllText(strFilePath, html);
                            m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData", strType + "Files saved into " + strFilePath, -1, EMLogLevel.elError);
                            // This success response stands unless the viewer refresh below
                            // replaces it.
                            strRespXML = GenerateResp("Request processed successfully", true);

                            // Records the IDs as the last viewed monitor and layout and saves the
                            // settings. This is independent of the default-layout branches below.
                            if (objSendLayoutReq.Layout.SetAsDefaultDisplayLayout == true)
                            {
                                ServerSettings.LastViewedMonitorID = objSendLayoutReq.MonitorInfo.MonitorID;
                                ServerSettings.LastViewedLayoutID = objSendLayoutReq.Layout.LayoutID.ToString();
                                strRespXML = GenerateResp("Request processed successfully", true);
                                EMServerSettings.SaveServerSettings(ServerSettings);
                            }
                            // The multiple-layout case is checked first. A request with both flags
                            // set stores its MultipleLayoutSettings and never reaches the
                            // single-layout branch.
                            if (objSendLayoutReq.IsMultipleLayoutSendReq == true && objSendLayoutReq.SetThisLayoutAsDefaultLayout == true)
                            {
                                this.ServerSettings.LastRequestName="SetMultipleLayoutReq";
                                this.ServerSettings.MultipleLayoutShowSettings = objSendLayoutReq.MultipleLayoutSettings;
                                strRespXML = GenerateResp("Request processed successfully", true);
                                EMServerSettings.SaveServerSettings(ServerSettings);
                            }
                            else if (objSendLayoutReq.SetThisLayoutAsDefaultLayout == true)
                            {
                                // Stores this layout as LastSetLayout, which the refresh step
                                // below inspects.
                                this.ServerSettings.LastRequestName = "StartStreamingReq";
                                this.ServerSettings.LastSetLayout = objSendLayoutReq.Layout;
                                strRespXML = GenerateResp("Request processed successfully", true);
                                EMServerSettings.SaveServerSettings(ServerSettings);
                            }
                            if (objSendLayoutReq.RestartViewerAfterThisRequest == true)
                            {
                                // LastSetLayout may come from an earlier request if this one did
                                // not set it. A layout with any DirectX video source forces a full
                                // viewer restart; otherwise the viewer refreshes in place.
                                StartZENMETROViewerRequestHandler handler = new StartZENMETROViewerRequestHandler(m_objMEMManager, ServerSettings);
                                StartViewerResp StartResp = null;
                                if (ServerSettings.LastSetLayout != null && (ServerSettings.LastSetLayout.IsLayoutContainsAnyDirectXVideoSource() == true))
                                {
                                    StartResp = handler.RefreshViewerContents(ZENMETRORefreshMode.ByRestartingViewer);
                                }
                                else
                                {
                                    StartResp = handler.RefreshViewerContents(ZENMETRORefreshMode.WithoutRestarting);
                                }
                                // This uses the three-argument overload and overwrites the earlier
                                // response. A failure carries the viewer's message, e.g. Message
                                // "X" gives "failed to start the viewer because X".
                                if (StartResp.Status == true)
                                {
                                    strRespXML = GenerateResp(strType, "Request processed successfully", true);

                                }
                                else
                                {
                                    string strErrMsg = string.Format("failed to start the viewer because {0}", StartResp.Message);
                                    strRespXML = GenerateResp(strType, strErrMsg, false);
                                }
                            }

                        }
                        else
                        {
                            // Reached when m_objMEMManager is null. In that case this logging call
                            // itself throws and control passes to the general catch block.
                            m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData" + strType, "Failed to Process, SendLayoutReq or CMEMManager is null " + strFilePath, -1, EMLogLevel.elError);
                            strRespXML = GenerateResp("Failed to Process ", false);
                        }
                      
                        break;
                    default:
                        break;
                }
            }
            catch (XmlException ex)
            {
                // XML parse errors are caught before the general handler. Both return the
                // exception message as a failed response.
                m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData", "XmlException " + ex.Message, -1, EMLogLevel.elError);
                strRespXML = GenerateResp(ex.Message, false);
            }
            catch (Exception ex)
            {
                m_objMEMManager.LogWarning("AddLayoutRequestHandler::HandleXMLData", "GeneralException " + ex.Message, -1, EMLogLevel.elError);
                strRespXML = GenerateResp(ex.Message, false);
            }
            return strRespXML;
        }
       
        /// <summary>
        /// Accepts a name with no invalid file-name characters, which include directory separators,
        /// that is not "." or "..". Null or empty returns true, so callers get no protection
        /// against empty IDs from this check.
        /// </summary>
        private static bool IsSinglePathComponent(string strName)
        {
            if (string.IsNullOrEmpty(strName))
            {
                return true;
            }
            return strName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0 && strName != "." && strName != "..";
        }

        /// <summary>
        /// Puts the same status and message into both RespData and the top-level fields. If
        /// serialization throws, it falls back to the base three-argument overload, using m_strType
        /// and the exception message.
        /// </summary>
        private string GenerateResp(string msg, bool bSuccess)
        {
            try
            {
                SendLayoutResp objResp = new SendLayoutResp();
                objResp.RespData = new EventManagementRespData();
                objResp.RespData.Status = bSuccess;
                objResp.RespData.StatusMsg = msg;
                objResp.LayoutStatus = bSuccess;
                objResp.Message = msg;
                
                return SerializeEMXMLObject(objResp);
            }
            catch (Exception ex)
            {
                string strResp = GenerateResp(m_strType, ex.Message, false);
                m_objMEMManager.LogWarning("AddLayoutRequestHandler::GenerateResp", "GeneralException " + strResp, -1, EMLogLevel.elError);
                return strResp;
            }
        }
    }
}
