using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// Structure for EventMaster  item.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "EventMaster")]
    public class EventMaster
    {
        #region Private Fields
        /// <summary>
        /// Integer attributes that are missing from the file load as 0. Treat 0 as "not set" only
        /// if the IDs in use never start at 0.
        /// </summary>
        private int m_iEventId;
        /// <summary>
        /// Repeats the link to the parent destination. Nothing in this class keeps it in step with
        /// the DestinationDetails entries.
        /// </summary>
        private int m_iDestinationId;
        private string m_strEventTitle;
        /// <summary>
        /// Dates are kept as raw text and never parsed here. Ordering or range checks depend on the
        /// format the writer chose.
        /// </summary>
        private string m_strStartDate;
        private string m_strEndDate;
        private string m_strLocation;
        /// <summary>
        /// Written as an XML attribute, so line breaks in the text are normalized to spaces when
        /// the file is read back.
        /// </summary>
        private string m_strDescription;
       
        private List<ProgramMaster> m_ProgramDetails;     
        #endregion Private Fields

        #region Constructor
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public EventMaster()
        {
            // Created here so that deserialization adds programs to an existing list. It also
            // keeps ProgramDetails non-null for events without programs.
            m_ProgramDetails = new List<ProgramMaster>();
        }
        #endregion Constructor       

        #region public fields
        /// <summary>
        /// Property Name.This field Contains Event Id.
        /// </summary>
        [XmlAttribute("EventId")]
        public int EventId
        {
            // Written as the EventId attribute on the EventMaster element. Items are matched by
            // this value, so it should be unique within EventDetails.
            get
            {
                return m_iEventId;
            }
            set
            {
                m_iEventId = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains Destination Id.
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
        /// Property Name.This field Contains Event Title.
        /// </summary>
        [XmlAttribute("EventTitle")]
        public string EventTitle
        {
            get
            {
                return m_strEventTitle;
            }
            set
            {
                m_strEventTitle = value;
            }
        }
        ///<summary>
        /// Property Name.This field Contains Start Date.
        /// </summary>
        [XmlAttribute("StartDate")]
        public string StartDate
        {
            get
            {
                return m_strStartDate;
            }
            set
            {
                m_strStartDate = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains End Date.
        /// </summary>
        [XmlAttribute("EndDate")]
        public string EndDate
        {
            get
            {
                return m_strEndDate;
            }
            set
            {
                m_strEndDate = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains Location.
        /// </summary>
        [XmlAttribute("Location")]
        public string Location
        {
            get
            {
                return m_strLocation;
            }
            set
            {
                m_strLocation = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains Description.
        /// </summary>
        [XmlAttribute("Description")]
        public string Description
        {
            get
            {
                return m_strDescription;
            }
            set
            {
                m_strDescription = value;
            }
        }
        /// <summary>
        /// Using this property we can set or get Program Details.
        /// </summary>
        public List<ProgramMaster> ProgramDetails
        {
            get
            {
                return m_ProgramDetails;
            }
            set
            {
                m_ProgramDetails = value;
            }
        }        
        #endregion public fields
    }
}
