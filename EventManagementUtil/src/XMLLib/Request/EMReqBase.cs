/*
 * Abstract base that gives each derived request an AuthenticationInfo property, which stays null
 * unless it is set or loaded.
 */
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Request
{
    public abstract class EMReqBase
    {
        private AuthenticationReq m_AuthenticationInfo;

        public AuthenticationReq AuthenticationInfo
        {
            get { return m_AuthenticationInfo; }
            set { m_AuthenticationInfo = value; }
        }

    } 
}
