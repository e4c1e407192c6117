/*
 * Lists the layouts stored on this server in answer to an XML request, returning a serialized
 * response string on every path. The body is deserialized as RetrieveLayoutDetailsReq whatever
 * strType says, and its credentials are checked with AuthenticationRequest. The handler then
 * enumerates the subfolders of the layouts directory, resolved by ZENMETROPath.GetActualPath, and
 * sends them back as the LayoutID list of a RetrieveLayoutDetailsResp. Exceptions and
 * authentication failures are answered through the overload keyed by the request type, which is
 * kept in m_strType.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;



using EventManagementUtil;
using EventManagementUtil.XMLLib;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    public class RetrieveLayoutDetailsRequestHandler : EMHandler
    {
         #region Member Variables

        /// <summary>
        /// Logging target, assigned only by the public constructor.
        /// </summary>
        CMEMManager m_objMEMManager;
        /// <summary>
        /// Request type saved by HandleXMLData so the catch blocks and GenerateResp's fallback can
        /// label their failure responses.
        /// </summary>
        string m_strType = string.Empty;
        
        #endregion

        #region Constructor and Initialization

        /// <summary>
        /// Hidden so every instance has the manager that all methods log through.
        /// </summary>
        private RetrieveLayoutDetailsRequestHandler()
        { }

        public RetrieveLayoutDetailsRequestHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = objManager;
            m_objMEMManager.LogWarning("Constuctor. ", "RetrieveLayoutDetailsRequestHandler", -1, EMLogLevel.INFO);
        }

        #endregion

        #region Public Methords

        /// <summary>
        /// Unlike the delete handler, strType is not switched on; any incoming type is parsed as
        /// RetrieveLayoutDetailsReq.
        /// </summary>
        public override string HandleXMLData(string strType, string strXML)
        {
            string strResponse = string.Empty;

            try
            {
                RetrieveLayoutDetailsReq objLayoutDetailsReq = new RetrieveLayoutDetailsReq();
                string strActualLayoutsPath = string.Empty;
                List<string> strLayoutID = new List<string>();
                m_strType = strType;

                m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::HandleXMLData. ", strType, -1, EMLogLevel.INFO);


                objLayoutDetailsReq = (RetrieveLayoutDetailsReq)DeSerializeEMXMLString(strXML, objLayoutDetailsReq.GetType());
                m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::HandleXMLData.", "De-serialized successfully", -1, EMLogLevel.INFO);

                if (!AuthenticationRequest(objLayoutDetailsReq.AuthenticationInfo.UserName, objLayoutDetailsReq.AuthenticationInfo.Password))
                {
                    m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::HandleXMLData.", "Authentication Failed", -1, EMLogLevel.INFO);

                    // Authentication failure uses the type-string overload, so that response
                    // carries no LayoutID list.
                    strResponse = GenerateResp (strType, "Authentication Failed", false);
                    return strResponse;
                }

                //Construct Local Layout Path
                strActualLayoutsPath = ZENMETROPath.GetActualPath("\\Files\\Layouts");

                //Get all the directories under this folder.
                if (Directory.Exists(strActualLayoutsPath))
                {
                    // Directory.GetDirectories yields paths prefixed with strActualLayoutsPath, so
                    // a folder "7" under "D:\\App\\Files\\Layouts" is returned as
                    // "D:\\App\\Files\\Layouts\\7", not as "7".
                    string[] sDirectories = Directory.GetDirectories(strActualLayoutsPath);
                    
                    foreach (string strDirName in sDirectories)
                    {
                        strLayoutID.Add (strDirName.ToString());                        
                    }

                    m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::HandleXMLData.", "Layout ID fetched sucessfully", -1, EMLogLevel.INFO);
                    // A layouts folder that exists but is empty still gives Status true with an
                    // empty list.
                    strResponse = GenerateResp(strLayoutID, "Layout ID fetched sucessfully", true);                    
                }
                else 
                {
                    m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::HandleXMLData.", "No Layout ID is present", -1, EMLogLevel.INFO);
                    // Sends the still-empty list with Status false, so the typed response shape is
                    // kept even when nothing exists.
                    strResponse = GenerateResp(strLayoutID, "No Layout ID is present", false);
                }
            }
            catch (XmlException Err)
            {
                m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::HandleXMLData.", "XmlException" + Err.Message, -1, EMLogLevel.INFO);
                strResponse = GenerateResp (m_strType, Err.Message, false);
            }
            catch (System.Exception Ex)
            {
                m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::HandleXMLData.", "GeneralException" + Ex.Message, -1, EMLogLevel.INFO);
                strResponse = GenerateResp (m_strType, Ex.Message, false);
            }

            return strResponse;
        }
        #endregion

        #region Private Method 

        /// <summary>
        /// Fills LayoutID, RespMessage and Status and serializes them; if that throws, it returns
        /// the type-string overload's output and logs it.
        /// </summary>
        private string GenerateResp(List<string> strLayoutID, string strMSg, bool bSuccess)
        {
            try
            {
                RetrieveLayoutDetailsResp objRetrieveLayoutDetailsResp = new RetrieveLayoutDetailsResp();                
                m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::GenerateResp.", "Generating response. ", -1, EMLogLevel.INFO);

                objRetrieveLayoutDetailsResp.LayoutID = strLayoutID;
                objRetrieveLayoutDetailsResp.RespMessage = strMSg;
                objRetrieveLayoutDetailsResp.Status = bSuccess;
                return SerializeEMXMLObject (objRetrieveLayoutDetailsResp);
            }
            catch (System.Exception Ex)
            {
                string strResp = GenerateResp(m_strType, Ex.Message, false);
                m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::GenerateResp", "GeneralException " + strResp, -1, EMLogLevel.INFO);

                return strResp;
            }
        }
        #endregion
    }
}
