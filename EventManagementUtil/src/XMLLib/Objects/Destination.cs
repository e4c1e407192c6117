/*
 * Holds one destination's settings as a plain data object for XmlSerializer. Each public property
 * carries XmlAttribute, so an instance is written as a single Destination element with its id,
 * display name, IP address, port and monitor id as attributes. EventManagementSettings keeps these
 * objects in its DestinationDetails list. EventMaster, ProgramMaster and EventItem each carry an
 * int DestinationId of the same kind, and nothing in these classes checks that those values match
 * a Destination.
 */
using System;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    ///<summary>
    /// Structure for Destination  item.
    ///</summary>
    [Serializable]
    [XmlType(TypeName = "Destination")]
    public class Destination
    {
        #region Private Fields
        /// <summary>
        /// A new instance holds 0 in the int fields and null in the string fields. XmlSerializer
        /// leaves a null string attribute out of the output, and on read a missing attribute leaves
        /// the default in place.
        /// </summary>
        private int m_iDestinationId;
        private string m_strDisplayName;
        private string m_strIpAddress;
        private int m_iPort;
        private string m_strMonitorId;
        #endregion Private Fields

        #region Public Field
        /// <summary>
        /// Destination Id.
        /// </summary>
        [XmlAttribute("DestinationId")]
        public int DestinationId
        {
            get
            {
                return m_iDestinationId;
            }
            set
            {
                m_iDestinationId = value;
            }
        }
        /// <summary>
        /// Display Name.
        /// </summary>
        [XmlAttribute("DisplayName")]
        public string DisplayName
        {
            get
            {
                return m_strDisplayName;
            }
            set
            {
                m_strDisplayName = value;
            }
        }
        /// <summary>
        /// Ip Address.
        /// </summary>
        [XmlAttribute("IpAddress")]
        public string IpAddress
        {
            get
            {
                return m_strIpAddress;
            }
            // The address is kept as plain text: nothing here parses or validates it, and the Port
            // setter below likewise stores any int without a range check.
            set
            {
                m_strIpAddress = value;
            }
        }
        /// <summary>
        /// Port.
        /// </summary>
        [XmlAttribute("Port")]
        public int Port
        {
            get
            {
                return m_iPort;
            }
            set
            {
                m_iPort = value;
            }
        }
        /// <summary>
        /// Monitor Id.
        /// </summary>
        [XmlAttribute("MonitorId")]
        public string MonitorId
        {
            get
            {
                return m_strMonitorId;
            }
            set
            {
                m_strMonitorId = value;
            }
        }
        #endregion Public Field
    }

}
