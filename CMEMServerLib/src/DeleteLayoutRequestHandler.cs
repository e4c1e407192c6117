/*
 * Deletes one stored layout in answer to an XML request, and always returns a serialized response
 * string instead of throwing. The request is deserialized into DeleteLayoutReq and its embedded
 * credentials are checked with AuthenticationRequest. The layout's folder is then resolved from
 * its LayoutID with ZENMETROPath, and that folder is removed recursively. Outcomes where the
 * request was parsed produce a DeleteLayoutResp that echoes the request's Layout. Exceptions
 * instead fall back to the overload keyed by the request type, which HandleXMLData records in
 * m_strType.
 */
using System;
using System.Xml;
using System.IO;



using EventManagementUtil;
using EventManagementUtil.XMLLib;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    class DeleteLayoutRequestHandler : EMHandler
    {
        #region Member Variables

        /// <summary>
        /// Set only by the public constructor and used here solely for logging.
        /// </summary>
        CMEMManager m_objMEMManager;
        /// <summary>
        /// Request type from the most recent HandleXMLData call, read later by the catch blocks and
        /// by GenerateResp's fallback path.
        /// </summary>
        string m_strType = string.Empty;

        #endregion

        #region Constructor and Initialization

        /// <summary>
        /// Hidden so that no instance can exist without m_objMEMManager, which every method
        /// dereferences for logging.
        /// </summary>
        private DeleteLayoutRequestHandler()
        {}

        public DeleteLayoutRequestHandler(CMEMManager objManager, EMServerSettings serverSettings )
            : base( serverSettings )
        {
            m_objMEMManager = objManager;
            m_objMEMManager.LogWarning("Constructor. ", "DeleteLayoutRequestHandler", -1, EMLogLevel.INFO);
        }

        #endregion

        #region Public Methords

        /// <summary>
        /// Only the "DeleteLayoutReq" type is acted on; any other strType matches no case and
        /// returns the initial empty string.
        /// </summary>
        public override string HandleXMLData(string strType, string strXML)
        {
            string strResponse = string.Empty;

            try
            {
                DeleteLayoutReq objDeleteLayoutReq = new DeleteLayoutReq();                
                string strPath = string.Empty;
                m_strType = strType;

                m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::HandleXMLData.", strType, -1, EMLogLevel.INFO);
                switch (strType)
                {
                    case "DeleteLayoutReq":

                        // Malformed XML surfaces here as an XmlException, which the first catch
                        // turns into a failure response.
                        objDeleteLayoutReq = (DeleteLayoutReq)DeSerializeEMXMLString(strXML, objDeleteLayoutReq.GetType());
                        m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::HandleXMLData", "Xml deserialized successfully " + strType, -1, EMLogLevel.INFO);

                        // A request without AuthenticationInfo throws a NullReferenceException
                        // here, which ends in the general catch.
                        if (!AuthenticationRequest(objDeleteLayoutReq.AuthenticationInfo.UserName, objDeleteLayoutReq.AuthenticationInfo.Password))
                        {
                            m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::HandleXMLData.", "Authentication Failed" + strType, -1, EMLogLevel.INFO);
                            // Returns before any file-system access, echoing the request's Layout
                            // with Status false.
                            strResponse = GenerateResp(objDeleteLayoutReq.Layout, "Authentication Failed", false);
                            return strResponse;   
                        }
                        
                        //Construct Local Layout Path
                        strPath = ZENMETROPath.GetPathTillLayoutID(objDeleteLayoutReq.Layout.LayoutID.ToString());

                        //If Layout Path doesnt exists, return failure.
                        if (!Directory.Exists(strPath))
                        {
                            // A missing folder is reported as an ordinary failure response, not as
                            // an exception.
                            m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::HandleXMLData.", "Layout doesnot exists " + strPath, -1, EMLogLevel.INFO);
                            strResponse = GenerateResp(objDeleteLayoutReq.Layout, "Layout doesnot exists, failed to delete", false);
                        }
                        else
                        {
                            //If Exists, delete the directory and its contents.
                            Directory.Delete(strPath, true);
                            // Reached only if Directory.Delete returned; a delete that throws
                            // (locked file, denied access) goes to the general catch, so no
                            // success response is built.
                            m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::HandleXMLData.", "Layout deleted successfully " + strPath, -1, EMLogLevel.INFO);

                            //Sucessfull response.
                            strResponse = GenerateResp(objDeleteLayoutReq.Layout, "Layout deleted successfully", true);    
                        }
                        break;
               }
            }
            catch (XmlException Err)
            {
                m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::HandleXMLData.", "XMLException " + Err.Message, -1, EMLogLevel.INFO);
                // Uses the type-string overload because the request may never have been
                // deserialized, so no Layout is available to echo.
                strResponse = GenerateResp (m_strType, Err.Message, false);
            }
            catch (System.Exception Ex)
            {
                m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::HandleXMLData.", "GeneralException " + Ex.Message, -1, EMLogLevel.INFO);
                strResponse = GenerateResp (m_strType, Ex.Message, false);
            }

            return strResponse;
        }
        #endregion

        #region Private Method 

        /// <summary>
        /// Wraps objLayout together with a new RespData holding bSuccess and msg, then serializes
        /// the result; if that throws, it returns the type-string overload's response and logs that
        /// text.
        /// </summary>
        private string GenerateResp(ZENMETROLayoutSettings objLayout, string msg, bool bSuccess)
        {
            try
            {
                DeleteLayoutResp objDeleteLayoutResp = new DeleteLayoutResp();                                
                objDeleteLayoutResp.RespData = new EventManagementRespData ();
                objDeleteLayoutResp.Layout = objLayout;
                objDeleteLayoutResp.RespData.Status = bSuccess;
                objDeleteLayoutResp.RespData.StatusMsg = msg;
                                
                return SerializeEMXMLObject (objDeleteLayoutResp);
            }
            catch (System.Exception Ex)
            {
                string strResp = GenerateResp(m_strType, Ex.Message, false);
                m_objMEMManager.LogWarning("DeleteLayoutRequestHandler::GenerateResp", "GeneralException " + strResp , -1, EMLogLevel.INFO);

                return strResp;
            }
        }
        #endregion
    }
}
