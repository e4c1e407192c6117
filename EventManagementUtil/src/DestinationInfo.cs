/*
 * Describes one remote machine as a connectable endpoint, plus a typed list of such endpoints. The
 * endpoint holds an address, port, numeric ID, display name, credentials, authentication and FTP
 * flags, default directory and monitor info. Request classes embed it, and the layout retrieval
 * client reads its address, port and credentials to connect and to fill the request's
 * authentication block.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil
{
    /// <summary>
    /// Object to have information of a particualr machine.
    /// </summary>
    public class DestinationInfo
    {
        //Destination ID of the machine
        private int    m_iDestinationID;
        //IP Address
        private string m_strServerIPAddress;
        //Port number
        private int    m_iServerPort;

        //Display name of the machine
        private string m_strDisplayName;

        //Indicates whether this machine requires authentication to access it
        private bool   m_bRequiredAuth;

        /// <summary>
        /// Only the four-argument constructor or the MonitorInfo setter assigns this, so a
        /// default-constructed instance holds null here.
        /// </summary>
        private EMMonitorInfo m_MonitorInfo;

        private string m_strDefaultDirectory;
        //User name
        private string m_strUserName;
        //Password
        private string m_strPassword;

        /// <summary>
        /// Both constructors set this to false; only the IsProtocolFtp setter turns it on.
        /// </summary>
        private bool m_bIsProtocolFtp;

        public DestinationInfo()
        {
            // A default instance points at the local loopback address on port 5000 with ID 0, so
            // it stays connectable locally until its values are overwritten.
            m_strServerIPAddress = "127.0.0.1";
            m_iServerPort = 5000;
            m_iDestinationID = 0;
            m_bIsProtocolFtp = false;
        }

        public DestinationInfo(int iDestinationID, string strServerIp, int iServerPort, EMMonitorInfo monitorInfo)
        {
            // The caller supplies the address, port, ID and monitor. Display name, credentials and
            // default directory stay null, and RequiredAuth stays false, until they are set
            // through the properties.
            m_strServerIPAddress = strServerIp;
            m_iServerPort = iServerPort;
            m_iDestinationID = iDestinationID;
            m_MonitorInfo = monitorInfo;
            m_bIsProtocolFtp = false;
        }

        public string DefaultDirectory
        {
            get
            {
                return m_strDefaultDirectory;
            }
            set
            {
                m_strDefaultDirectory = value;
            }
        }

        public EMMonitorInfo MonitorInfo
        {
            get
            {
                return m_MonitorInfo;
            }
            set
            {
                m_MonitorInfo = value;
            }
        }

        /// <summary>
        /// When true, the layout retrieval client sends UserName and Password with its request;
        /// when false it sends empty strings for both, whatever those properties hold.
        /// </summary>
        public bool RequiredAuth
        {
            get
            {
                return m_bRequiredAuth;
            }
            set
            {
                m_bRequiredAuth = value;
            }
        }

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

        public string ServerIPAddress
        {
            get
            {
                return m_strServerIPAddress;
            }
            set
            {
                m_strServerIPAddress = value;
            }
        }

        public int ServerPort
        {
            get
            {
                return m_iServerPort;
            }
            set
            {
                m_iServerPort = value;
            }
        }
        public string Password
        {
            get
            {
                return m_strPassword;
            }
            set
            {
                m_strPassword = value;
            }
        }

        public int DestinationID
        {
            get
            {
                return m_iDestinationID;
            }
            set
            {
                m_iDestinationID = value;
            }
        }

        public string UserName
        {
            get
            {
                return m_strUserName;
            }
            set
            {
                m_strUserName = value;
            }
        }

        public bool IsProtocolFtp
        {
            get
            {
                return m_bIsProtocolFtp;
            }
            set
            {
                m_bIsProtocolFtp = value;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}:{2})", m_strDisplayName, m_strServerIPAddress, m_iServerPort);
        }
    }

    /// <summary>
    /// typed collection for holding DestinationInfo objects
    /// </summary>
    public class DestinationInfoCollection : CollectionBase
    {
        /// <summary>
        /// indexer for this typed collection
        /// </summary>
        public DestinationInfo this[int iIndex]
        {
            get
            {
                // The as-cast yields null rather than throwing if an item of another type was
                // added through the untyped IList interface, but an out-of-range index still
                // throws. There is no setter, so an item can only be replaced by removing it and
                // adding another.
                return (List[iIndex]) as DestinationInfo;
            }
        }

        /// <summary>
        /// overloaded function to add a new item to this  collection
        /// </summary>
        public void Add(DestinationInfo item)
        {
            // Appends at the end and accepts null and duplicate references; the order of Add calls
            // is the index order.
            List.Add(item);
        }
    }
}
