/*
 * Holds a file name and a last-modified value as plain strings, serializable to XML under a fixed
 * type name.
 */
using System;
using System.Xml.Serialization;

namespace IxneVioWebServiceImpl.Requests
{
    /// <summary>
    /// This request class is used to retrieve the latest version of 'Layout
    /// Information' through webservice on Server.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "IxneVioGetLatestLayoutInfoReq")]
    public class IxneVioGetLatestLayoutInfoReq : IxneVioReqBase
    {
        #region Property.
        private string m_strFilename;
        /// <summary>
        /// Kept as text, and nothing here parses it or checks its format.
        /// </summary>
        private string m_strLastModified;

        public string Filename
        {
            get { return m_strFilename; }
            set { m_strFilename = value; }
        }
        public string LastModified
        {
            get { return m_strLastModified; }
            set { m_strLastModified = value; }
        }
        #endregion
        
        /// <summary>
        /// Starts both fields as empty strings rather than null, so a default-built request still
        /// carries empty values.
        /// </summary>
        public IxneVioGetLatestLayoutInfoReq()
        {
            m_strFilename = string.Empty;
            m_strLastModified = string.Empty;
        }
        
        /// <summary>
        /// Unlike the parameterless form, stores the arguments as given, so nulls stay null.
        /// </summary>
        public IxneVioGetLatestLayoutInfoReq(string Filename, string LastModified)
        {
            m_strFilename = Filename;
            m_strLastModified = LastModified;
        }
    }
}
