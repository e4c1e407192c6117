using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Response
{
    /// <summary>
    /// Class representing the AddEventResp object and its properties
    /// </summary>
    [Serializable()]
    [XmlType(TypeName = "AddEventResp")]
    public class AddEventResp : EMRespBase
    {
        #region Field declarations

        
        /// <summary>
        /// Holds the settings returned by the server for an add event request; stays null when the
        /// reply carries none.
        /// </summary>
        private EventManagementSettings m_objSettings = null;

        #endregion

        #region Properties

        /// <summary>
        /// Property representing the Settings
        /// </summary>
        public EventManagementSettings Settings
        {
            get
            {
                return m_objSettings;
            }
            set
            {
                m_objSettings = value;
            }
        }
        #endregion
       
    }
}
