/*
 * Handles "SetLicenseInfoReq". It deserializes the request, checks its credentials through the
 * base AuthenticationRequest, and requires a registration name. It then stores the name, plus the
 * request password encrypted with Encryption, into the shared ServerSettings. After that it saves
 * the settings and answers with a serialized SetLicenseInfoResp. Encryption builds a TripleDES
 * cipher from an MD5 hash of ID_ENCRYPTION_KEY and returns Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil;

namespace CMEMServerLib
{
    public class LicenseInfoHandler : EMHandler
    {
        // ENCRYPTION KEY 
        internal const string ID_ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";
        /// <summary>
        /// Used for logging in every method. The public constructor sets it, and the constructor
        /// logs through it immediately, so a null manager throws there.
        /// </summary>
        private CMEMManager m_objMEMManager;
        /// <summary>
        /// Holds the last request type. GenerateResp's catch block reads it when it retries.
        /// </summary>
        private string m_strType = string.Empty;

        private LicenseInfoHandler()
        {
        }
 
        public LicenseInfoHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = objManager;
            m_objMEMManager.LogWarning("LicenseInfoHandler", "Constructor", (int)enumErrorCode.NoError, EMLogLevel.None);
        }
 
        /// <summary>
        /// A request whose XML fails to deserialize, or that lacks AuthenticationInfo, throws. It
        /// ends in the catch block, which returns a failure response.
        /// </summary>
        public override string HandleXMLData(string strType, string strXML)
        {
            try
            {
                SetLicenseInfoReq objSetLicenseInfoReq = new SetLicenseInfoReq(); 
                m_strType = strType;

                m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "Received " + strType, (int)enumErrorCode.NoError, EMLogLevel.None);
                switch (strType)
                {
                    case "SetLicenseInfoReq":
                        objSetLicenseInfoReq = (SetLicenseInfoReq)base.DeSerializeEMXMLString(strXML, objSetLicenseInfoReq.GetType());
                        m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "De Serialize XML Sucessfully", (int)enumErrorCode.NoError, EMLogLevel.None);
                        if (!this.AuthenticationRequest(objSetLicenseInfoReq.AuthenticationInfo.UserName,
                            objSetLicenseInfoReq.AuthenticationInfo.Password))
                        {
                            m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "Authentication Failed", (int)enumErrorCode.NoError, EMLogLevel.None);
                            return GenerateResp(strType, "Authentication Failed", false);
                        }

                        if (string.IsNullOrEmpty(objSetLicenseInfoReq.RegistrationName))
                        {

                            m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "Registration name is empty", (int)enumErrorCode.NoError, EMLogLevel.None);
                            return GenerateResp(strType, "Registration name cannot be empty", false);
                        }
                        ServerSettings.RegistrationName = objSetLicenseInfoReq.RegistrationName;
                        // The stored RegistrationKey is the encrypted request Password, which is
                        // separate from AuthenticationInfo.Password used for the check above. A
                        // null Password makes Encryption throw, and the catch block returns a
                        // failure response.
                        ServerSettings.RegistrationKey = Encryption(objSetLicenseInfoReq.Password);
                        m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "Saving Settings", (int)enumErrorCode.NoError, EMLogLevel.None);
                        m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "Saved Settings succesfully", (int)enumErrorCode.NoError, EMLogLevel.None);
                        break;
                }

                m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "Generating Response", (int)enumErrorCode.NoError, EMLogLevel.None);

                // Runs for every request type that gets this far, not only "SetLicenseInfoReq". A
                // type that matches no case still saves the current settings and reports success.
                EMServerSettings.SaveServerSettings(ServerSettings);
                return (GenerateResp(strType, "Processed successfully", true));
            }
            catch (System.Exception exc)
            {
                m_objMEMManager.LogWarning("LicenseInfoHandler::HandleXMLData", "GeneralException " + exc.Message, (int)enumErrorCode.NoError, EMLogLevel.None);
                return GenerateResp("Failed to Process ", exc.Message, false);
            }
        }

        /// <summary>
        /// Ignores strType and always builds a SetLicenseInfoResp. It sets the status and message
        /// both on the response itself and inside RespData, so either field can be read.
        /// </summary>
        public override string GenerateResp(string strType, string strMsg, bool bSuccess)
        {
            try
            {
                SetLicenseInfoResp objLicenseInfoResp = new SetLicenseInfoResp();
                objLicenseInfoResp.Message = strMsg;
                objLicenseInfoResp.Status = bSuccess;
                objLicenseInfoResp.RespData = new EventManagementRespData();
                objLicenseInfoResp.RespData.Status = bSuccess;
                objLicenseInfoResp.RespData.StatusMsg = strMsg;
                string result = this.SerializeEMXMLObject(objLicenseInfoResp);
                return result;
            }
            catch (System.Exception exc)
            {
                string sRet = this.GenerateResp(m_strType, exc.Message, false);
                m_objMEMManager.LogWarning("LicenseInfoHandler::GenerateResp", "GeneralException " + sRet, (int)enumErrorCode.NoError, EMLogLevel.None);
                return sRet;
            }
        }

        /// <summary>
        /// Encodes the text as UTF-16, encrypts it in a single TransformFinalBlock call, and
        /// returns Base64. The key and IV are fixed, so the same input always gives the same
        /// output.
        /// </summary>
        public string Encryption(string PlainText)
        {
            try
            {
                ICryptoTransform objEnc = CreateDES(ID_ENCRYPTION_KEY).CreateEncryptor();
                byte[] buffer = Encoding.Unicode.GetBytes(PlainText);
                return Convert.ToBase64String(objEnc.TransformFinalBlock(buffer, 0, buffer.Length));
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc.InnerException);
            }
        }

        private static TripleDES CreateDES(string m_strKey)
        {
            try
            {
                MD5 objMd5 = new MD5CryptoServiceProvider();
                TripleDES objDES = new TripleDESCryptoServiceProvider();
                // MD5 yields 16 bytes, which TripleDES accepts as a two-part key.
                objDES.Key = objMd5.ComputeHash(Encoding.Unicode.GetBytes(m_strKey));
                // BlockSize is 64 bits for TripleDES, so the IV is an 8-byte array left at its
                // default values.
                objDES.IV = new byte[objDES.BlockSize / 8];
                return objDES;
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc.InnerException);
            }
        }
    }
}
