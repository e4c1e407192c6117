/*
 * XML-serializable request carrying a user name and password, serialized under the root element
 * AuthenticationReq.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlRoot(ElementName = "AuthenticationReq", IsNullable = false)]
    public class AuthenticationReq
    {
        #region Member variables
        private string m_strUserName;
        private string m_strPassword;
        #endregion

        
        #region Properties

        public string UserName
        {
            get { return m_strUserName; }
            set { m_strUserName = value; }
        }

        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }
        #endregion

        #region Consructors

        /// <summary>
        /// Stores the arguments as given, so null values pass through unchanged.
        /// </summary>
        public AuthenticationReq(string strUserName,string strPassword)
        {
            this.m_strUserName = strUserName;
            this.m_strPassword = strPassword;
        }
        
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. This one starts both fields as
        /// empty strings rather than null.
        /// </summary>
        public AuthenticationReq()
        {
            this.m_strUserName = string.Empty;
            this.m_strPassword = string.Empty;
        }

        #endregion
    }
}
