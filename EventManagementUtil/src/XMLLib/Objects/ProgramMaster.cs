using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// Structure for ProgramMaster  item.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "ProgramMaster")]
    public class ProgramMaster
    {
        #region Private Fields
        /// <summary>
        /// Together with EventId and DestinationId, this identifies the programme. Nothing here
        /// checks that the IDs match the event that holds this programme.
        /// </summary>
        private int m_iProgramId;
        /// <summary>
        /// Repeats the EventId of the containing EventMaster. Changing one does not update the
        /// other.
        /// </summary>
        private int m_iEventId;
        private int m_iDestinationId;
        private string m_strProgramTitle;
        /// <summary>
        /// Date and time are held as two separate strings. Any code that builds a moment from them
        /// must parse and join both.
        /// </summary>
        private string m_strProgramDate;
        private string m_strProgramTime;
        /// <summary>
        /// Written as an attribute, so line breaks in the text are normalized when the file is read
        /// back.
        /// </summary>
        private string m_strDescription;       
        private List<EventItem> m_EventItemDetails;      
        #endregion Private Fields

       #region Constructor
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public ProgramMaster()
        {
            // Created here so that a programme without items loads with an empty list, and
            // XmlSerializer can add to it on load.
            m_EventItemDetails = new List<EventItem>();
        }
        #endregion Constructor
 
        #region public fields
        /// <summary>
        /// Property Name.This field Contains Program Id.
        /// </summary>
        [XmlAttribute("ProgramId")]
        public int ProgramId
        {
            // Defaults to 0 when the attribute is missing from the file.
            get
            {
                return m_iProgramId;
            }
            set
            {
                m_iProgramId = value;
            }
        }
        /// <summary>
        /// Propert Name.this field Contains Event Id.
        /// </summary>
        [XmlAttribute("EventId")]
        public int EventId
        {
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
        /// Property Name.This field Contains Program Title.
        /// </summary>
        [XmlAttribute("ProgramTitle")]
        public string ProgramTitle
        {
            get
            {
                return m_strProgramTitle;
            }
            set
            {
                m_strProgramTitle = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains Program Date.
        /// </summary>
        [XmlAttribute("ProgramDate")]
        public string ProgramDate
        {
            get
            {
                return m_strProgramDate;
            }
            set
            {
                m_strProgramDate = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains Program Time.
        /// </summary>
        [XmlAttribute("ProgramTime")]
        public string ProgramTime
        {
            get
            {
                return m_strProgramTime;
            }
            set
            {
                m_strProgramTime = value;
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
        /// Using this property we can set or get Event Item Details.
        /// </summary>
        public List<EventItem>  EventItemDetails
        {
            get
            {
                return m_EventItemDetails;
            }
            // Assigning null leaves the programme with no item elements when saved. On reload the
            // list is empty again.
            set
            {
                m_EventItemDetails = value;
            }
        }
        #endregion public fields
    }
}
