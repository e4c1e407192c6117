/*
 * Base class for XML request handlers. Each subclass parses a request string in HandleXMLData and
 * answers with the serialized response string that GenerateResp builds from a request type name, a
 * message and a success flag. The handler holds one EMServerSettings object, which subclasses read
 * and change, and AuthenticationRequest checks request credentials against it. LoadSettings and
 * SaveToXML move settings between the file named by CMEMManager.SETTINGS_FILE and the serializer
 * inherited from EventManagementXMLSerializer. IsEMHTMLViewerExists scans the process list for the
 * viewer.
 */
using System;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.EMXMLSerializer;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    /// <summary>
    /// Inherits SerializeEMXMLObject and DeSerializeEMXMLString, so every handler can turn request
    /// and response objects to and from XML strings without creating its own serializer.
    /// </summary>
    public abstract class EMHandler : EventManagementXMLSerializer
    {
        /// <summary>
        /// Every credential check and every settings read or write by a subclass goes through this
        /// one object. Handlers built with the same instance therefore see each other's changes.
        /// </summary>
        private EMServerSettings m_serverSettings;

        /// <summary>
        /// Starts from a freshly constructed settings object, not from the settings file. Call
        /// LoadSettings to get stored values.
        /// </summary>
        public EMHandler()
        {
            m_serverSettings = new EMServerSettings();
        }

        /// <summary>
        /// Keeps the caller's reference rather than a copy, so changes made by the handler appear
        /// in the caller's object. A null here makes AuthenticationRequest throw on first use.
        /// </summary>
        public EMHandler(EMServerSettings settings)
        {
            m_serverSettings = settings;
        }

        public EMServerSettings ServerSettings
        {
            get { return m_serverSettings; }
        }

        /// <summary>
        /// Takes the request type name and the raw request XML, and returns the response XML as a
        /// string. Subclasses return a failure response rather than throw, using GenerateResp.
        /// </summary>
        public abstract string HandleXMLData(string strType, string strXML);

        /// <summary>
        /// Picks the response class that pairs with the request type name, for example
        /// "DeleteLayoutReq" gives DeleteLayoutResp. It wraps bSuccess and strMsg in a new
        /// EventManagementRespData and serializes the result. Each case differs only in the
        /// response class it creates. "SetViewerUrlReq" pairs with SetViewerUrlDetailsResp.
        /// Matching is exact and case-sensitive.
        /// </summary>
        public virtual string GenerateResp(string strType, string strMsg, bool bSuccess)
        {
            try
            {
                EMRespBase objRespData = null;
                EventManagementRespData objTempRespData;

                switch (strType)
                {
                    case "SendLayoutReq":
                        objRespData = new SendLayoutResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "AuthenticationReq":
                        objRespData = new AuthenticationResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "DeleteLayoutReq":
                        objRespData = new DeleteLayoutResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "DesktopImageReq":
                        objRespData = new DesktopImageResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "getSystemInfoReq":
                        objRespData = new getSystemInfoResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "SetLicenseInfoReq":
                        objRespData = new SetLicenseInfoResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "RetrieveLayoutDetailsReq":
                        objRespData = new RetrieveLayoutDetailsResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "RetrieveLicenseInfoReq":
                        objRespData = new RetrieveLicenseInfoResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "SendItemBlockDataReq":
                        objRespData = new SendItemBlockDataResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "StartStreamingReq":
                        objRespData = new StartStreamingResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "StopStreamingReq":
                        objRespData = new StopStreamingResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "SystemOperationReq":
                        objRespData = new SystemOperationResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "SetViewerUrlReq":
                        objRespData = new SetViewerUrlDetailsResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "ResetViewerUrlReq":
                        objRespData = new ResetViewerUrlResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "SetMultipleLayoutReq":
                        objRespData = new SetMultipleLayoutResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "ResetMultipleLayoutReq":
                        objRespData = new ResetMultipleLayoutResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;
                      
                    case "StartZENMETROViewerReq":
                        objRespData = new StartZENMETROViewerResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;

                    case "RestartZENMETROViewerReq":
                        objRespData = new RestartZENMETROViewerResp();
                        objTempRespData = new EventManagementRespData();
                        objTempRespData.Status = bSuccess;
                        objTempRespData.StatusMsg = strMsg;
                        objRespData.RespData = objTempRespData;
                        break;
                    // Any unlisted name, including null, still yields a response: a plain
                    // EMRespBase with the same status data. A caller therefore always gets status
                    // XML back.
                    default:
                        objRespData = new EMRespBase();
                        objRespData.RespData = new EventManagementRespData();
                        objRespData.RespData.Status = bSuccess;
                        objRespData.RespData.StatusMsg = strMsg;
                        break;
                }

                return SerializeEMXMLObject(objRespData);
            }
            catch (Exception exc)
            {
                // When serialization fails, the caller receives the bare exception text instead of
                // XML. Do not assume the returned string always parses.
                return exc.Message;
            }
        }


        /// <summary>
        /// Succeeds without checking anything when both configured values are null or empty.
        /// Otherwise both request values must equal the configured ones exactly, compared ordinally
        /// and case-sensitively. Example: configured user "admin" with password "" accepts
        /// ("admin", "") but rejects ("admin", null), because null does not equal "".
        /// </summary>
        public virtual bool AuthenticationRequest(string strUserName, string strPassword)
        {
            try
            {
                // No authentication is required
                if (string.IsNullOrEmpty( ServerSettings.SecurityUserName) && string.IsNullOrEmpty(ServerSettings.SecurityPassword ))
                {
                    return true;
                }

                if (strUserName == ServerSettings.SecurityUserName && strPassword == ServerSettings.SecurityPassword)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                // Rethrows as a plain Exception carrying the original message and inner exception.
                // Callers cannot catch by the original exception type.
                throw new Exception(exc.Message, exc.InnerException);
            }
        }

        /// <summary>
        /// Reads the whole settings file into an XmlDocument and passes its InnerXml back through
        /// the XML deserializer. A missing file or malformed XML throws to the caller. No default
        /// settings are returned on failure.
        /// </summary>
        public virtual EMServerSettings LoadSettings()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CMEMManager.SETTINGS_FILE);
                string strXMLData = xmlDoc.InnerXml;
      
                EventManagementXMLSerializer objEMXML = new EventManagementXMLSerializer();
                return (EMServerSettings)objEMXML.DeSerializeEMXMLString(strXMLData, typeof(EMServerSettings));
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc.InnerException);
            }
        }

       /// <summary>
       /// Serializes the settings, then loads the text into an XmlDocument before saving. Malformed
       /// output therefore throws before the file is overwritten. A successful save replaces the
       /// file named by CMEMManager.SETTINGS_FILE.
       /// </summary>
       public virtual void SaveToXML(EMServerSettings objEMServerSettings)
       {
            try
            {
                EventManagementXMLSerializer objTempXML = new EventManagementXMLSerializer();
                string strXMLData = objTempXML.SerializeEMXMLObject(objEMServerSettings);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strXMLData);
                xmlDoc.Save(CMEMManager.SETTINGS_FILE);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc.InnerException);
            }
        }

        /// <summary>
        /// Returns true as soon as at least one running process matches.
        /// </summary>
        public bool IsEMHTMLViewerExists()
        {
            try
            {
                int nCount = 0;
                System.Diagnostics.Process[] procList = System.Diagnostics.Process.GetProcesses();

                foreach (System.Diagnostics.Process proc in procList)
                {
                    // ProcessName has no ".exe" extension. Lower-casing both sides makes
                    // "EMHTMLViewer" match. The ".vshost" name also counts a copy running under
                    // the Visual Studio hosting process.
                    if (proc.ProcessName.ToLower() == "emhtmlviewer" || proc.ProcessName.ToLower() == "emhtmlviewer.vshost")
                    {
                        nCount++;
                    }
                }

                if (nCount > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc.InnerException);
            }
        }
    }
}
