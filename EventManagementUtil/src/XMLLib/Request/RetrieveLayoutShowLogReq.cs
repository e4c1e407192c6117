/*
 * An XML-serializable request for show session logs. It names a destination, a monitor, a layout
 * ID and name, and a From–To time window. All values are plain properties with no checks, such as
 * whether From precedes To.
 */
using System;
using EventManagementUtil.XMLLib.Objects;
namespace EventManagementUtil.XMLLib.Request
{
    /// <summary>
    /// This class contains the required parameters and methods required for Retrieving the show session logs
    /// </summary>
    /// 
    [Serializable, System.Xml.Serialization.XmlType("RetrieveLayoutShowLogReq")]
    public class RetrieveLayoutShowLogReq : EMReqBase
    {

        private DateTime m_From;
        private DateTime m_To;
        private DestinationInfo m_Destination;
        private EMMonitorInfo m_Monitor;
        /// <summary>
        /// Defaults to 0, and LayoutName defaults to null; nothing here validates either.
        /// </summary>
        private int m_iLayoutID;
        private string m_strLayoutName;

        public RetrieveLayoutShowLogReq()
        {
            // Both ends of the window start at the same construction moment, giving a zero-length
            // range until the caller sets them.
            m_From = DateTime.Now;
            m_To = DateTime.Now;
            m_Destination = new DestinationInfo();
            m_Monitor = new EMMonitorInfo();
        }

        public DateTime From
        {
            get
            {
                return m_From;
            }
            set
            {
                m_From = value;
            }
        }

        public DateTime To
        {
            get
            {
                return m_To;
            }
            set
            {
                m_To = value;
            }
        }

        public DestinationInfo Destination
        {
            get
            {
                return m_Destination;
            }
            set
            {
                m_Destination = value;
            }
        }

        public EMMonitorInfo Monitor
        {
            get
            {
                return m_Monitor;
            }
            set
            {
                m_Monitor = value;
            }
        }

        public int LayoutID
        {
            get
            {
                return m_iLayoutID;
            }
            set
            {
                m_iLayoutID = value;
            }
        }

        public string LayoutName
        {
            get
            {
                return m_strLayoutName;
            }
            set
            {
                m_strLayoutName = value;
            }
        }

    }
}
