using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// This class holds an event item together with its raw item buffer
    /// </summary>
    [Serializable, XmlType("EventItemData")]
    public class EventItemData : EventItem
    {
        /// <summary>
        /// Raw bytes carried alongside the inherited event item fields; null unless assigned.
        /// </summary>
        byte[] m_itemBuffer;

        public byte[] ItemBuffer
        {
            get
            {
                return m_itemBuffer;
            }
            set
            {
                m_itemBuffer = value;
            }
        }
    }
}
