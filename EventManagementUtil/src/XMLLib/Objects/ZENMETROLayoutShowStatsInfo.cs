/*
 * Each property is a plain get and set over its own field, so an entry missing from the XML keeps
 * the defaults: DateTime.MinValue, 0 or null.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// One entry of the layout show log: which layout was shown, and when.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "ZENMETROLayoutShowStatsInfo")]
    public class ZENMETROLayoutShowStatsInfo
    {
        private DateTime m_Time;
        private int m_iLayoutID;
        private string m_strLayoutName;

        public DateTime Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        /// <summary>
        /// LayoutID and LayoutName are set separately, and nothing here checks that they name the
        /// same layout.
        /// </summary>
        public int LayoutID
        {
            get { return m_iLayoutID; }
            set { m_iLayoutID = value; }
        }

        public string LayoutName
        {
            get { return m_strLayoutName; }
            set { m_strLayoutName = value; }
        }
    }
}
