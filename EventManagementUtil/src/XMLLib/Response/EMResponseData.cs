/*
 * Defines response messages built on EMRespBase for system info, item block sending, viewer URL
 * settings, stopping a viewer, deleting a layout and adding an event item. Each type adds only its
 * own payload and status fields. The XmlRoot and XmlType attributes name the serialized element or
 * type, and that name can differ from the class name, as with SetViewerUrlResp.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using EventManagementUtil.XMLLib.Objects;


namespace EventManagementUtil.XMLLib.Response
{
    #region To send Multicell System Information - SystemInfoResponseEx
    /// <summary>
    /// The list is created when the object is constructed, so a new response has an empty
    /// ResourceDetails rather than null. As a public field it is serialized the same way as a
    /// property.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "SystemInfoResponseEx", IsNullable=false)]
    public class SystemInfoResponseEx : EMRespBase
    {
        public List<ResourceInfo> ResourceDetails = new List<ResourceInfo>();
    }
    #endregion
     
    #region To send Item Block for EM additions
    [Serializable]
    [XmlType(TypeName = "SendItemBlockDataResp")]
    public class SendItemBlockDataResp : EMRespBase
    {
        private bool m_bStatus;
        private string m_strMsg;
        /// <summary>
        /// A block response carries at most one block record, which is null until it is set.
        /// </summary>
        private ZENMETROCellItemBlockData m_ZENMETROItemBlockData;

        public bool Status
        {
            get { return m_bStatus; }
            set { m_bStatus = value; }
        }

        public string Msg
        {
            get { return m_strMsg; }
            set { m_strMsg = value; }
        }


        public ZENMETROCellItemBlockData ZENMETROItemBlockData
        {
            get { return m_ZENMETROItemBlockData; }
            set { m_ZENMETROItemBlockData = value; }
        }

        /// <summary>
        /// Status starts true, so this response reports success unless a caller sets it to false.
        /// </summary>
        public SendItemBlockDataResp()
            :base()
        {
            m_bStatus = true;
        }
    }
    #endregion

    #region To Set Http Viewer Url Details Response
    /// <summary>
    /// Adds nothing to EMRespBase; it exists only to give the message its own serialized type name.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "SetViewerUrlResp")]
    public class SetViewerUrlDetailsResp : EMRespBase
    { }
    #endregion

    #region To handle EM Specific Request

    #region Response Class for Stop Viewer
    [Serializable]
    [XmlType(TypeName = "StopViewerResp")]
    public class StopViewerResp : EMRespBase
    {
        private string m_strMessage;
        private bool m_bStatus;

        /// <summary>
        /// Only Message is initialized here, to empty. Status keeps its default of false, which is
        /// the opposite starting value from SendItemBlockDataResp.
        /// </summary>
        public StopViewerResp()
            :base()
        {
            m_strMessage = string.Empty;
        }

        public string Message
        {
            get { return m_strMessage; }
            set { m_strMessage = value; }
        }

        public bool Status
        {
            get { return m_bStatus; }
            set { m_bStatus = value; }
        }
    }
    #endregion

    #region Response class for Delete Focus Layouts
    [Serializable]
    [XmlType(TypeName = "DeleteLayoutResp")]
    public class DeleteLayoutResp : EMRespBase
    {
        private ZENMETROLayoutSettings m_Layout;

        public DeleteLayoutResp()
            : base()
        {
            // This null assignment matches the field's default, so Layout stays empty until the
            // caller fills it.
            m_Layout = null;
        }

        public ZENMETROLayoutSettings Layout
        {
            get { return m_Layout; }
            set { m_Layout = value; }
        }

    }
    #endregion

    #region Response class for Add Event Item
    [Serializable]
    [XmlType(TypeName = "AddEventItemResp")]
    public class AddEventItemResp : EMRespBase
    {
        private int m_iItemId;
        /// <summary>
        /// The item id and the event details are independent fields, and neither one is set from
        /// the other.
        /// </summary>
        private EventItem m_objEventDetails;
 
        /// <summary>
        /// Event Item Id to be fill in response while adding event items
        /// </summary>
        public int ItemId
        {
            get { return m_iItemId; }
            set { m_iItemId = value; }
        }

        /// <summary>
        /// Event Item Details for adding events
        /// </summary>
        public EventItem EventDetails
        {
            get { return this.m_objEventDetails; }
            set { this.m_objEventDetails = value; }
        } 
    }
    #endregion

    #endregion
}
