/*
 * Carries one chunk of a file's bytes back to the caller as an XML-serializable response. It also
 * holds the file name, destination directory, chunk number, buffer length, total file length and a
 * HasBlocks flag. All of these are plain get/set values with no checks between them.
 */
using System;
using System.Xml.Serialization;

namespace IxneVioWebServiceImpl.Responses
{
    [Serializable]
    [XmlType(TypeName = "IxneVioFileChunkDownloadResp")]
    public class IxneVioFileChunkDownloadResp : IxneVioRespBase
    {
        #region Property.
        /// <summary>
        /// XmlSerializer writes a byte array as base64 text, so the raw chunk bytes travel inside
        /// the XML.
        /// </summary>
        private byte[] m_FileContent;
        private string m_strFileName;
        private string m_strDestinationDirectory;
        private long m_lFileLength;
        private bool m_bHasBlocks;
        private int m_iChunkNumber;
        /// <summary>
        /// Set separately from FileContent, so nothing here makes it match the array's actual
        /// length.
        /// </summary>
        private int m_iCurrentBuffLength;

        public byte[] FileContent
        {
            get { return m_FileContent; }
            set { m_FileContent = value; }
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
        
        public long FileLength
        {
            get { return m_lFileLength; }
            set { m_lFileLength = value; }
        }

        public bool HasBlocks
        {
            get { return m_bHasBlocks; }
            set { m_bHasBlocks = value; }
        }

        public int ChunkNumber
        {
            get { return m_iChunkNumber; }
            set { m_iChunkNumber = value; }
        }

        public int CurrentBuffLength
        {
            get { return m_iCurrentBuffLength; }
            set { m_iCurrentBuffLength = value; }
        }
        #endregion

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, and it leaves every field at its
        /// default of null, 0 or false.
        /// </summary>
        public IxneVioFileChunkDownloadResp()
        {

        }

        /// <summary>
        /// Sets every field except FileLength, which stays 0 until its setter is called.
        /// </summary>
        public IxneVioFileChunkDownloadResp(byte[] FileContent, string strFileName, string strDestinationDirectory, bool HasBlocks, int ChunkNumber, int CurrentBuffLength)
        {
            m_FileContent = FileContent;
            m_strFileName = strFileName;
            m_strDestinationDirectory = strDestinationDirectory;
            m_bHasBlocks = HasBlocks;
            m_iChunkNumber = ChunkNumber; 
            m_iCurrentBuffLength = CurrentBuffLength; 
        }
    }
}
