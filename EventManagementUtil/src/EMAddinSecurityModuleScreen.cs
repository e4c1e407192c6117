namespace EventManagementUtil
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    ///  This class defines the screens and info
    /// </summary>
    public class EMAddinSecurityModuleScreen
    {
        #region variables

        /// <summary>
        /// The Screen name
        /// </summary>
        private string m_strNameField;

        /// <summary>
        /// The Screen data
        /// </summary>
        private string m_strValueField;

        /// <summary>
        /// The Sub screen array
        /// </summary>
        private List<EMAddinSecurityModuleScreenSubScreen> m_AddinSecurityModuleScreenSubScreenArray;

        #endregion variables

        #region properties

        /// <summary>
        /// Gets or sets the Screen name
        /// </summary>
        public string Name
        {
            get { return m_strNameField; }
            set { m_strNameField = value; }
        }

        /// <summary>
        /// Gets or sets the Screen value
        /// </summary>
        public string Value
        {
            get { return m_strValueField; }
            set { m_strValueField = value; }
        }

        /// <summary>
        /// Gets or sets the Sub Screen array
        /// </summary>
        [XmlElementAttribute("SubScreen")]
        public List<EMAddinSecurityModuleScreenSubScreen> SubScreen
        {
            // Because of XmlElement, sub screens appear as repeated SubScreen elements directly
            // under the screen, with no wrapper element. Callers get the live list, not a copy.
            get { return m_AddinSecurityModuleScreenSubScreenArray; }
            set { m_AddinSecurityModuleScreenSubScreenArray = value; }
        }

        #endregion properties

        /// <summary>
        /// Constructor
        /// </summary>
        public EMAddinSecurityModuleScreen()
        {
            // These defaults match the module: an empty name, a Value of "0" and an empty sub
            // screen list. A Screen element missing any of these children keeps the default here
            // instead of null.
            m_strNameField = string.Empty;
            m_strValueField = "0";
            m_AddinSecurityModuleScreenSubScreenArray = new List<EMAddinSecurityModuleScreenSubScreen>();
        }
    }
}
