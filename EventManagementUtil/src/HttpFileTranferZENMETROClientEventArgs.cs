/*
 * Data objects handed to the transfer client's two notifications, naming which layout or layout
 * group was just sent and to which destination. They do not derive from EventArgs; the client's
 * own delegate types take them directly, and all their properties can be set again.
 */
using EventManagementUtil.XMLLib.Objects;
namespace EventManagementUtil
{
    /// <summary>
    /// Passed to OnSingleLayoutSend after a layout request has succeeded for a destination.
    /// </summary>
    public class ZENMETROLayoutTransferEventArgs
    {
        public ZENMETROLayoutTransferEventArgs(ZENMETROLayoutSettings Layout, DestinationInfo Destination)
        {
            m_Layout = Layout;
            m_Destination = Destination;
        }

        private ZENMETROLayoutSettings m_Layout;
        private DestinationInfo m_Destination;


        public ZENMETROLayoutSettings Layout
        {
            set { m_Layout = value; }
            get { return m_Layout; }
        }

        public DestinationInfo Destination
        {
            set { m_Destination = value; }
            get { return m_Destination; }
        }
    }
    /// <summary>
    /// Passed to On_Layout_Group_Sent after every layout of a group has reached a destination.
    /// </summary>
    public class ZENMETROMultipleLayoutTransferEventArgs
    {
        public ZENMETROMultipleLayoutTransferEventArgs(ZENMETROLayoutGroup LayoutGroup, DestinationInfo Destination)
        {
            m_LayoutGroup = LayoutGroup;
            m_Destination = Destination;
        }

        private ZENMETROLayoutGroup m_LayoutGroup;
        private DestinationInfo m_Destination;

        
        /// <summary>
        /// Although it is named Layout, this property holds the whole layout group.
        /// </summary>
        public ZENMETROLayoutGroup Layout
        {
            set { m_LayoutGroup = value; }
            get { return m_LayoutGroup; }
        }

        public DestinationInfo Destination
        {
            set { m_Destination = value; }
            get { return m_Destination; }
        }
    }
}
