namespace EventManagementUtil
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    ///  This class defines the modules and info
    /// </summary>
    public class EMAddinSecurityModule
    {
        #region variables

        /// <summary>
        /// The module name
        /// </summary>
        private string m_strNameField;

        /// <summary>
        /// The module data
        /// </summary>
        private string m_strValueField;

        /// <summary>
        /// The screen array
        /// </summary>
        private List<EMAddinSecurityModuleScreen> m_EMAddinSecurityModuleScreenArray;

        #endregion variables

        #region properties

        /// <summary>
        /// Gets or sets the module name
        /// </summary>
        public string Name
        {
            get { return m_strNameField; }
            set { m_strNameField = value; }
        }

        /// <summary>
        /// Gets or sets the module value
        /// </summary>
        public string Value
        {
            get { return m_strValueField; }
            set { m_strValueField = value; }
        }

        /// <summary>
        /// Gets or sets the Screen array
        /// </summary>
        [XmlElementAttribute("Screen")]
        public List<EMAddinSecurityModuleScreen> Screen
        {
            // Because of XmlElement, each screen is written as its own repeated Screen element
            // directly inside the module, with no wrapper element. The getter returns the live
            // list, so edits to it change this module.
            get { return m_EMAddinSecurityModuleScreenArray; }
            set { m_EMAddinSecurityModuleScreenArray = value; }
        }

        #endregion properties

        /// <summary>
        /// Constructor
        /// </summary>
        public EMAddinSecurityModule()
        {
            this.m_strNameField = string.Empty;
            // Value starts as the string "0", so a module read from XML without a Value element
            // keeps "0" rather than null.
            this.m_strValueField = "0";
            this.m_EMAddinSecurityModuleScreenArray = new List<EMAddinSecurityModuleScreen>();
        }
    }
}
