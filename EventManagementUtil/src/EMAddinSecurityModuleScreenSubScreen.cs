namespace EventManagementUtil
{
    using System.Xml.Serialization;

    /// <summary>
    ///  This class defines the sub screen and info
    /// </summary>
    public class EMAddinSecurityModuleScreenSubScreen
    {
        #region variables

        /// <summary>
        /// The Sub Screen name
        /// </summary>
        private string m_strNameField;

        /// <summary>
        /// The Sub Screen data
        /// </summary>
        private string m_strValueField;

        #endregion variables

        #region properties

        /// <summary>
        /// Gets or sets the Sub Screen name
        /// </summary>
        public string Name
        {
            get { return m_strNameField; }
            set { m_strNameField = value; }
        }

        /// <summary>
        /// Gets or sets the Sub Screen value
        /// </summary>
        public string Value
        {
            get { return m_strValueField; }
            set { m_strValueField = value; }
        }

        #endregion properties

        /// <summary>
        /// Constructor
        /// </summary>
        public EMAddinSecurityModuleScreenSubScreen()
        {
            // A sub screen is a leaf with only a name and a value. XML missing either element
            // leaves the empty name or the "0" value set here.
            m_strNameField = string.Empty;
            m_strValueField = "0";
        }
    }
}
