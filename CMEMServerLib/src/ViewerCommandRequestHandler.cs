/*
 * Relays StopStreamingReq and DesktopImageReq to the viewer over its TCP port. Each request is
 * deserialized and its credentials checked. A matching viewer request is then serialized and sent
 * through DNBTCPClientListener.ViewerRequest on StartViewerPort, and the viewer's XML reply is
 * turned back into a reply for the client. Desktop image requests are always answered as
 * DesktopImageResp with the destination echoed. Stop requests get the base handler's generic
 * reply.
 */
using System;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    /// <summary>
    /// Requests passed on to the viewer as they are: StopStreamingReq stops it, DesktopImageReq
    /// fetches its screen image.
    /// </summary>
    public class ViewerCommandRequestHandler : EMHandler
    {
        private CMEMManager m_objMEMManager;

        public ViewerCommandRequestHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = objManager;
        }

        public override string HandleXMLData(string strType, string strXML)
        {
            // Declared outside the try so the catch can still answer in DesktopImageResp form once
            // the request has been parsed.
            DesktopImageReq objDesktopImageReq = null;
            try
            {
                // Logged at INFO, so it is written only with a detailed LogLevel.
                m_objMEMManager.LogWarning("ViewerCommandRequestHandler::HandleXMLData", "Received " + strType, -1, EMLogLevel.INFO);
                switch (strType)
                {
                    case "StopStreamingReq":
                        StopStreamingReq objStopReq = (StopStreamingReq)DeSerializeEMXMLString(strXML, typeof(StopStreamingReq));
                        if (!this.AuthenticationRequest(objStopReq.AuthenticationInfo.UserName, objStopReq.AuthenticationInfo.Password))
                        {
                            return GenerateResp(strType, "Authentication Failed", false);
                        }
                        // The stop request carries no content; the viewer answers StopViewerReq
                        // with a StopViewerResp.
                        string strStopResult = DNBTCPClientListener.ViewerRequest(SerializeEMXMLObject(new StopViewerReq()), ServerSettings.StartViewerPort);
                        StopViewerResp objStopViewerResp = DeSerializeEMXMLString(strStopResult, typeof(StopViewerResp)) as StopViewerResp;
                        // If the reply does not come back as a StopViewerResp, its raw text is
                        // passed on as the failure message.
                        if (objStopViewerResp == null)
                        {
                            return GenerateResp(strType, strStopResult, false);
                        }
                        return GenerateResp(strType, objStopViewerResp.Message, objStopViewerResp.Status);

                    case "DesktopImageReq":
                        objDesktopImageReq = (DesktopImageReq)DeSerializeEMXMLString(strXML, typeof(DesktopImageReq));
                        if (!this.AuthenticationRequest(objDesktopImageReq.AuthenticationInfo.UserName, objDesktopImageReq.AuthenticationInfo.Password))
                        {
                            return GenerateDesktopImageResp(objDesktopImageReq.Destination, false, string.Empty, "Authentication Failed");
                        }
                        // The viewer captures its primary screen and returns it as Base64 PNG
                        // text, which is passed through unchanged.
                        string strImageResult = DNBTCPClientListener.ViewerRequest(SerializeEMXMLObject(new DesktopImageViewerReq(objDesktopImageReq.Destination)), ServerSettings.StartViewerPort);
                        DesktopImageViewerResp objViewerResp = DeSerializeEMXMLString(strImageResult, typeof(DesktopImageViewerResp)) as DesktopImageViewerResp;
                        if (objViewerResp == null)
                        {
                            return GenerateDesktopImageResp(objDesktopImageReq.Destination, false, string.Empty, strImageResult);
                        }
                        return GenerateDesktopImageResp(objDesktopImageReq.Destination, objViewerResp.Succeeded, objViewerResp.Base64, objViewerResp.Message);
                }
                // Reached only for a type this handler has no case for; CreateHandler routes just
                // these two types here.
                return string.Empty;
            }
            catch (Exception ex)
            {
                m_objMEMManager.LogWarning("ViewerCommandRequestHandler::HandleXMLData", "GeneralException " + ex.Message, -1, EMLogLevel.Error);
                // objDesktopImageReq is null when the failure came before a desktop image request
                // was parsed, so a generic reply is used instead.
                if (objDesktopImageReq != null)
                {
                    return GenerateDesktopImageResp(objDesktopImageReq.Destination, false, string.Empty, ex.Message);
                }
                return GenerateResp(strType, ex.Message, false);
            }
        }

        /// <summary>
        /// RespData.Status mirrors bSucceeded, so the client sees the same result in both places.
        /// </summary>
        private string GenerateDesktopImageResp(DestinationInfo destination, bool bSucceeded, string strBase64, string strMsg)
        {
            DesktopImageResp objResp = new DesktopImageResp();
            objResp.Destination = destination;
            objResp.Succeeded = bSucceeded;
            objResp.Base64 = strBase64;
            objResp.RespData = new EventManagementRespData();
            objResp.RespData.Status = bSucceeded;
            objResp.RespData.StatusMsg = strMsg;
            return SerializeEMXMLObject(objResp);
        }
    }
}
