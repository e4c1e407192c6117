namespace EventManagementUtil.XMLLib.Request
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Request body for ReloadZENMETROCell request.
    /// </summary>
    [XmlRoot(ElementName = "ReloadZENMETROCellReq", IsNullable = false)]
    [Serializable()]
    public class ReloadZENMETROCellReq : EMReqBase
    {
        #region private variables
        /// <summary>
        /// Script to be invoked.
        /// </summary>
        private string m_strScriptName;
        /// <summary>
        /// Script Params.
        /// </summary>
        private object[] m_arrReloadParams;
        #endregion private variables
        #region constructors/destructors
        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="strScriptName">Script to be invoked</param>
        /// <param name="arrParams">Reload parameters</param>
        public ReloadZENMETROCellReq(string strScriptName, object[] arrParams)
        {
            // The array is stored by reference, so later changes to the caller's array are seen
            // through ReloadParam.
            m_strScriptName = strScriptName;
            m_arrReloadParams = arrParams;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ReloadZENMETROCellReq()
        {
            // The parameterless constructor is what XmlSerializer uses when it creates the object
            // during deserialisation. ReloadParam stays null until it is set.
            m_strScriptName = string.Empty;
            m_arrReloadParams = null;
        }
        #endregion constructors/destructors
        #region properties
        /// <summary>
        /// To get the script name
        /// </summary>
        public string ScriptName
        {
            get
            {
                return m_strScriptName;
            }
            set
            {
                m_strScriptName = value;
            }
        }

        /// <summary>
        /// To get params.
        /// </summary>
        public object[] ReloadParam
        {
            get
            {
                return m_arrReloadParams;
            }
            set
            {
                m_arrReloadParams = value;
            }
        }
        #endregion
    }
}
