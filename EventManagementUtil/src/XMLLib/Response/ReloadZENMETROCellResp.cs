/*
 * Carries the reply to a ReloadZENMETROCell request as a text message and a success flag.
 * XmlSerializer maps it to an XML type named ReloadZENMETROCellResp, reading and writing the two
 * values through the public properties.
 */
namespace EventManagementUtil.XMLLib.Response
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Response content for ReloadZENMETROCell request.
    /// </summary>
    [XmlType(TypeName = "ReloadZENMETROCellResp")]
    [Serializable()]
    public class ReloadZENMETROCellResp : EMRespBase
    {
        #region private variables
        /// <summary>
        /// Response message.
        /// </summary>
        private string m_strMessage;
        /// <summary>
        /// Success/failure status.
        /// </summary>
        private bool m_bStatus;
        #endregion private variables

        #region constructors/destructors        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ReloadZENMETROCellResp()
        {
            // Message starts empty rather than null, so an unset message is written as an empty
            // element instead of being left out. Status needs no setup because a bool defaults to
            // false, so the reply reads as a failure until it is set.
            m_strMessage = string.Empty;
        }
        #endregion constructors/destructors

        #region properties
        /// <summary>
        /// Response message.
        /// </summary>
        public string Message
        {
            get
            {
                return m_strMessage;
            }
            set
            {
                m_strMessage = value;
            }
        }

        /// <summary>
        /// Success/failure status.
        /// </summary>
        public bool Status
        {
            get
            {
                return m_bStatus;
            }
            set
            {
                m_bStatus = value;
            }
        }
        #endregion properties
    }
}
