/*
 * XML request message, serialized as SetLicenseInfoReq, that adds a registration name and a
 * password string to the common EMReqBase request data.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "SetLicenseInfoReq")]
    public class SetLicenseInfoReq : EMReqBase
    {
        public string RegistrationName
        {
            get { return m_strRegistrationName; }
            set { m_strRegistrationName = value; }

        }
        public string Password
        {
            get { return m_strPassword; }
            set  { m_strPassword = value;}
        }
        /// <summary>
        /// Both strings start empty rather than null, so an unset request still serializes both
        /// elements.
        /// </summary>
        public SetLicenseInfoReq()
        {
            m_strPassword= string.Empty;
            m_strRegistrationName= string.Empty;
        }
        private string m_strRegistrationName;
        private string m_strPassword;

    }
}
