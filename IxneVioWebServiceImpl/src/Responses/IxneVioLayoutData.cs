using System.Xml.Serialization;

namespace IxneVioWebServiceImpl.Responses
{
    /// <summary>
    /// Holds the information of a single 'Layout' returned by the webservice
    /// on Server.
    /// </summary>
    public class IxneVioLayoutData
    {
        #region Properties.
        private string m_strLayoutName;
        private string m_strLayoutDescription;
        private string m_strLayoutPath;
        private string m_strUploadTime;
        
        /// <summary>
        /// Name of the 'Layout'
        /// </summary>
        public string LayoutName
        {
            get { return m_strLayoutName; }
            set { m_strLayoutName = value; }
        }

        /// <summary>
        /// Description of the 'Layout'.
        /// </summary>
        public string LayoutDescription
        {
            get { return m_strLayoutDescription; }
            set { m_strLayoutDescription = value; }
        }

        /// <summary>
        /// LayoutPath of the 'Layout'
        /// </summary>
        public string LayoutPath
        {
            get { return m_strLayoutPath; }
            set { m_strLayoutPath = value; }
        }

        /// <summary>
        /// Time at which 'Layout' was uploaded.
        /// </summary>
        public string UploadTime
        {
            // Kept as text; the shown code neither parses it nor checks its format.
            get { return m_strUploadTime; }
            set { m_strUploadTime = value; }
        }
        #endregion

        /// <summary>
        /// Every field starts as empty, so serializing a default instance never writes a missing
        /// element for these strings.
        /// </summary>
        public IxneVioLayoutData()
        {
            m_strLayoutName = string.Empty;
            m_strLayoutDescription = string.Empty;
            m_strLayoutPath = string.Empty;
            m_strUploadTime = string.Empty;
        }

        /// <summary>
        /// Values are stored as given; null arguments are not swapped for empty strings here.
        /// </summary>
        public IxneVioLayoutData(string LayoutName, string LayoutDescription, string LayoutPath, string UploadTime)
        {
            m_strLayoutName = LayoutName;
            m_strLayoutDescription = LayoutDescription;
            m_strLayoutPath = LayoutPath;
            m_strUploadTime = UploadTime;
        }
    }
}
