/*
 * Carries a request for one numbered chunk of a named file, plus a destination directory, as an
 * XML-serializable type.
 */
using System;
using System.Xml.Serialization;

namespace IxneVioWebServiceImpl.Requests
{
    [Serializable]
    [XmlType(TypeName = "IxneVioFileChunkDownloadReq")]
    public class IxneVioFileChunkDownloadReq : IxneVioReqBase
    {
        #region Property.
        private int m_iChunkNumber;
        private string m_strFileName;
        private string m_strDestinationDirectory;

        public int ChunkNumber
        {
            get { return m_iChunkNumber; }
            set { m_iChunkNumber = value; }
        }

        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public string DestinationDirectory
        {
            get { return m_strDestinationDirectory; }
            set { m_strDestinationDirectory = value; }
        }
        #endregion

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild the request, and it leaves
        /// the chunk number at 0 and both strings null.
        /// </summary>
        public IxneVioFileChunkDownloadReq()
        {
        }

        /// <summary>
        /// Stores the arguments exactly as passed, with no checks on range or null.
        /// </summary>
        public IxneVioFileChunkDownloadReq(int iChunkNumber, string strFileName, string strDestinationDirectory)
        {
            m_iChunkNumber = iChunkNumber;
            m_strFileName = strFileName;
            m_strDestinationDirectory = strDestinationDirectory;
        }
    }
}
