using System;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// Structure for EventItem  item.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "EventItem")]
    public class EventItem
    {
        #region Private Fields
        /// <summary>
        /// Items hold no list of their own. The four IDs repeat the whole parent chain, so an item
        /// can be matched without walking the tree.
        /// </summary>
        private int m_iEventItemId;
        private int m_iProgramId;
        /// <summary>
        /// Must agree with the EventId of the parent programme. Nothing in this class enforces
        /// that.
        /// </summary>
        private int m_iEventId;
        private int m_iDestinationId;
        private string m_strItemName;
        private string m_strDescription;
        /// <summary>
        /// Free text. Nothing here ties it to the extension of FileName.
        /// </summary>
        private string m_strFileType;
        /// <summary>
        /// Stored exactly as written. Whether it is a full path or a name relative to another
        /// folder depends on the code that reads it.
        /// </summary>
        private string m_strFileName;
        /// <summary>
        /// The unit is not fixed here. The value defaults to 0 when the attribute is missing, and
        /// negative values are not rejected.
        /// </summary>
        private int m_iDelay;
        #endregion Private Fields

        #region Public Fields
        /// <summary>
        /// Property Name.This field Contains Event Item Id.
        /// </summary>
        [XmlAttribute("EventItemId")]
        public int EventItemId
        {
            // Written as an attribute of the EventItem element.
            get
            {
                return m_iEventItemId;
            }
            set
            {
                m_iEventItemId = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains Program Id.
        /// </summary>
        [XmlAttribute("ProgramId")]
        public int ProgramId
        {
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
        /// Property Name.This field Contains Event Id.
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
        /// Property Name.This field Contains Item Name.
        /// </summary>
        [XmlAttribute("ItemName")]
        public string ItemName
        {
            get
            {
                return m_strItemName;
            }
            set
            {
                m_strItemName = value;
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
        /// Property Name.This field Contains File Type.
        /// </summary>
        [XmlAttribute("FileType")]
        public string FileType
        {
            get
            {
                return m_strFileType;
            }
            set
            {
                m_strFileType = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains File Name.
        /// </summary>
        [XmlAttribute("FileName")]
        public string FileName
        {
            get
            {
                return m_strFileName;
            }
            set
            {
                m_strFileName = value;
            }
        }
        /// <summary>
        /// Property Name.This field Contains Delay.
        /// </summary>
        [XmlAttribute("Delay")]
        public int Delay
        {
            // Any int is accepted and stored as written. Range checks are left to the callers.
            get
            {
                return m_iDelay;
            }
            set
            {
                m_iDelay = value;
            }
        }
        #endregion Public Fields
    }
}
