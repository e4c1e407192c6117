/*
 * Returns the stored license details. After a RetrieveLicenseInfoReq is deserialized and
 * authenticated, ServerSettings.RegistrationKey is decrypted. The reply holds the registration
 * name, the plain key, the echoed DestinationInfo and a HasLicense flag. Decryption decodes
 * Base64, then applies Triple DES with a key from CreateDES and decodes the result as UTF-16.
 * HasLicense is true exactly when the decrypted text is non-empty. Any exception, including a
 * malformed stored key, becomes a failure reply through an inherited GenerateResp overload that
 * uses m_strType.
 */
using System;
using System.Security.Cryptography;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    public class RetrieveLicenseDetailsHandler : EMHandler
    {
        public RetrieveLicenseDetailsHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
	    {
            // Assigns the field declared lower in the class. The log call needs it to be non-null.
            m_objMEMManager = objManager;
            m_objMEMManager.LogWarning("Constructor", "RetrieveLicenseDetailsHandler", -1, EMLogLevel.All);
	    }
		
        public override string HandleXMLData(string strType, String strXML)
        {
            try
            {
                EventManagementUtil.XMLLib.Request.RetrieveLicenseInfoReq Request = new EventManagementUtil.XMLLib.Request.RetrieveLicenseInfoReq();
                EventManagementUtil.XMLLib.Response.RetrieveLicenseInfoResp Response = new EventManagementUtil.XMLLib.Response.RetrieveLicenseInfoResp();
                string strDecryptedText = string.Empty;
                // Saved before anything can throw, so the catch below can report the request type.
                m_strType = strType;
                m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler::HandleXMLData", strType, -1, EMLogLevel.All);

                // DeSerializing the XML
                Request = (EventManagementUtil.XMLLib.Request.RetrieveLicenseInfoReq)DeSerializeEMXMLString(strXML, Request.GetType());
                m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler::HandleXMLData", "De Serialized XML successfully", -1, EMLogLevel.All);

                // Authenticate the user
                if (!AuthenticationRequest(Request.AuthenticationInfo.UserName, Request.AuthenticationInfo.Password))
                {
                    m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler::HandleXMLData", "Authentication Failed", -1, EMLogLevel.All);
                    return GenerateResp(strType, "Authentication Failed", false);
                }
                //Decrypt the Key
                if (!string.IsNullOrEmpty(ServerSettings.RegistrationKey))
                {
                    strDecryptedText = Decryption(ServerSettings.RegistrationKey);
                    m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler::HandleXMLData", "Key decrypted seccessfully", -1, EMLogLevel.All);
                }
                else
                {
                    m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler::HandleXMLData", "Key tag is empty", -1, EMLogLevel.All);
                }

                // Populating the response
                Response.DestinationInfo = Request.DestinationInfo;
                Response.RegistrationName = ServerSettings.RegistrationName;
                Response.RegistrationKey = strDecryptedText;
                // A key that decrypts to an empty string is treated the same as a missing one.
                if (string.IsNullOrEmpty(strDecryptedText))
                {
                    m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler:HandleXMLData", "No key entered", -1, EMLogLevel.All);
                    Response.HasLicense = false;
                }
                else
                {
                    m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler:HandleXMLData", "key processed successfully", -1, EMLogLevel.All);
                    Response.HasLicense = true;
                }
                m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler::HandleXMLData", "Generating Response", -1, EMLogLevel.All);
                return GenerateResp(Response);
            }
            catch (Exception Err)
            {
                m_objMEMManager.LogWarning("RetrieveLicenseDetailsHandler::HandleXMLData", Err.Message, -1, EMLogLevel.All);
                return GenerateResp(m_strType, Err.Message, false);
            }
        }

        /// <summary>
        /// Overwrites any RespData already on the response with a success status before serializing
        /// it.
        /// </summary>
        public string GenerateResp(EventManagementUtil.XMLLib.Response.RetrieveLicenseInfoResp objRetrieveLicenseInfoResp)
        {
            try
            {
                objRetrieveLicenseInfoResp.RespData = new EventManagementUtil.XMLLib.Objects.EventManagementRespData();
                objRetrieveLicenseInfoResp.RespData.Status = true;
                objRetrieveLicenseInfoResp.RespData.StatusMsg = "Successfull";
                return SerializeEMXMLObject(objRetrieveLicenseInfoResp);
            }
            catch (Exception Ex)
            {
                string strGenRes = GenerateResp(m_strType, Ex.Message, false);
                m_objMEMManager.LogWarning("RetrieveLayoutDetailsRequestHandler::GenerateResp", "GeneralException " + strGenRes, -1, EMLogLevel.All);
                return strGenRes;
            }
        }

        // The key LicenseInfoHandler encrypts with, so a stored key decrypts
        private const string ID_ENCRYPTION_KEY = LicenseInfoHandler.ID_ENCRYPTION_KEY;
        private CMEMManager m_objMEMManager;
        private string m_strType = string.Empty;
        /// <summary>
        /// A private parameterless constructor forces callers to supply a manager.
        /// </summary>
        private RetrieveLicenseDetailsHandler()
        {

        }

        /// <summary>
        /// The steps run in this order: Base64 to bytes, Triple DES decrypt, UTF-16 bytes to text.
        /// Invalid Base64 raises FormatException, and a wrong key usually fails the padding check.
        /// Both are rethrown and handled by HandleXMLData's catch.
        /// </summary>
        public string Decryption(string CypherText)
        {
            try
            {
                byte[] Buffer = Convert.FromBase64String(CypherText);
                TripleDES des = CreateDES(ID_ENCRYPTION_KEY);
                ICryptoTransform ct = des.CreateDecryptor();
                // TransformFinalBlock processes the whole buffer in one call and removes the
                // padding.
                byte[] output = ct.TransformFinalBlock(Buffer, 0, Buffer.Length);
                return System.Text.Encoding.Unicode.GetString(output);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// MD5 of the key's UTF-16 bytes gives 16 bytes, which Triple DES accepts as a two-part
        /// key. The IV is BlockSize/8 = 8 zero bytes, so the same plain text always encrypts to the
        /// same Base64 string. The encrypting side must use the same IV.
        /// </summary>
        private static TripleDES CreateDES(string m_strKey)
        {
            try
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                TripleDES des = new TripleDESCryptoServiceProvider();
                des.Key = md5.ComputeHash(System.Text.Encoding.Unicode.GetBytes(m_strKey));
                des.IV = new byte[des.BlockSize / 8];
                return des;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
    }
}
