using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// Structure for EventManagementSettings  item.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "EventManagementSettings")]
    public class EventManagementSettings
    {
        #region Private Fields
        /// <summary>
        /// Created in the constructor so that a file without destinations loads as an empty list,
        /// not null. XmlSerializer adds loaded items to the list returned by the getter.
        /// </summary>
        private List<Destination> m_DestinationDetails;

        private List<EventMaster> m_EventDetails;
        #endregion Private Fields

        #region Constructor
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public EventManagementSettings()
        {
            // XmlSerializer needs this public parameterless constructor. It runs before any
            // element is read, so values from the file overwrite these defaults.
            m_DestinationDetails = new List<Destination>();
            m_EventDetails = new List<EventMaster>();
            // Matches the default for bool. Kept so the starting value is visible here.
            m_bPreview = false;
        }
        #endregion Constructor

        #region public fields
        /// <summary>
        /// Gets/Sets the preview flag.
        /// </summary>
        public bool Preview
        {
            // Serialized as a child element named Preview. Its value is false when the element is
            // missing.
            get
            {
                return m_bPreview;
            }
            set
            {
                m_bPreview = value;
            }
        }

        /// <summary>
        /// Declared after the properties. XmlSerializer orders elements by public member
        /// declaration, so the position of a private field does not matter.
        /// </summary>
        private bool m_bPreview;
        /// <summary>
        /// Using this property we can set or get Destination details.
        /// </summary>
        public List<Destination> DestinationDetails
        {
            get
            {
                return m_DestinationDetails;
            }
            set
            {
                m_DestinationDetails = value;
            }
        }
        /// <summary>
        /// Using this property we can set or get Event Details which contains in destination.
        /// only one event will be active at time.
        /// </summary>
        public List<EventMaster> EventDetails
        {
            // The list is not limited to one active event, and nothing in this class enforces that
            // rule. Any such limit has to be kept by the code that fills it.
            get
            {
                return m_EventDetails;
            }
            // Setting null here writes no event elements. Loading that file again gives an empty
            // list, not null.
            set
            {
                m_EventDetails = value;
            }
        }
        #endregion public fields

       

    }
}
