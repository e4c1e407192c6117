/*
 * Downloads one layout file from the IxneVio web service in chunks. DownloadFile asks for chunk
 * ChunkCount and writes the returned bytes to a temp-folder file named by the response. It repeats
 * while the response reports more blocks. The properties must be set before DownloadFile, or
 * before BeginDownload, which runs DownloadFile on a new thread. After a failure the whole
 * download restarts from chunk 0 after a growing wait. Once the retries run out, the error goes to
 * on_ErrorOccured, or is thrown if nothing subscribes.
 */
using System;
using IxneVioWebServiceImpl;
using IxneVioWebServiceImpl.Requests;
using IxneVioWebServiceImpl.Responses;
using System.IO;

namespace CMEMServerLib
{
    class IxneVioLayoutDownloader
    {
        private string m_strWebserviceUrl;
        private string m_strDestinationID;
        private string m_strUsername;
        private string m_strPassword;
        private string m_strLayoutPath;
        private int m_iChunkCount;
        /// <summary>
        /// Built from each response's FileName inside the temp folder; it is valid once
        /// DownloadFile has returned.
        /// </summary>
        private string m_strDownloadedFilePath;

        /// <summary>
        /// Minutes to wait before the next retry. It is never reset, so it limits retries for the
        /// life of this instance.
        /// </summary>
        private int m_iRetryWaitMinutes = 1;

        public string WebserviceUrl
        {
            get { return m_strWebserviceUrl; }
            set { m_strWebserviceUrl = value; }
        }
        public string DestinationID
        {
            get { return m_strDestinationID; }
            set { m_strDestinationID = value; }
        }
        public string Username
        {
            get { return m_strUsername; }
            set { m_strUsername = value; }
        }
        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }
        public string LayoutPath
        {
            get { return m_strLayoutPath; }
            set { m_strLayoutPath = value; }
        }

        public string DownloadedFilePath
        {
            get { return m_strDownloadedFilePath; }
            set { m_strDownloadedFilePath = value; }
        }
        public int ChunkCount
        {
            get { return m_iChunkCount; }
            set { m_iChunkCount = value; }
        }

        public IxneVioLayoutDownloader()
        {
        }
        public delegate void OnDownloadProgress(object sender, Exception ex);
        public event OnDownloadProgress On_Download_Progress;

        public delegate void OnDownloadStatusChanged(object sender, Exception ex);
        public event OnDownloadStatusChanged On_Download_Status_Changed;

        public delegate void onErrorOccured(object sender, Exception ex);
        public event onErrorOccured on_ErrorOccured;

        /// <summary>
        /// Returns at once while DownloadFile runs on a new thread.
        /// </summary>
        public void BeginDownload()
        {
            System.Threading.Thread objThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.DownloadFile));
            objThread.Start();
        }
        public void DownloadFile()
        {
            IxneVioWebService service = new IxneVioWebService();
            service.Url = m_strWebserviceUrl;
            int iChunkSize = 512 * 1024; //512KB
            long lFileLength = 0;
            long lTotalBytesReceived = 0;
            // Reset on every call, so a retry asks for every chunk again from 0 and recreates the
            // file.
            m_iChunkCount = 0;
            try
            {
                IxneVioFileChunkDownloadResp objDownloadResp = null;
                do
                {
                    IxneVioFileChunkDownloadReq objDownloadRequest = new IxneVioFileChunkDownloadReq(ChunkCount, Path.GetFileName(m_strLayoutPath), m_strLayoutPath);
                    // Counted in whole chunk sizes before the chunk arrives, so it is an upper
                    // bound on the bytes received.
                    lTotalBytesReceived += iChunkSize;
                    string strDownloadReq = IxneVioUtils.GetSerilizedXml(objDownloadRequest);
                    string strFileDownloadResp = service.DownloadLayout(m_strDestinationID, m_strUsername, m_strPassword, strDownloadReq);

                    objDownloadResp = IxneVioUtils.DeserializeXml(strFileDownloadResp, typeof(IxneVioFileChunkDownloadResp)) as IxneVioFileChunkDownloadResp;
                    lFileLength = objDownloadResp.FileLength;

                    // For a 1,200,000-byte file, the three chunks give 43, 87 and then 100, with
                    // Math.Min capping the last one. A zero-length file reports 100.
                    long lPercentage = objDownloadResp.FileLength == 0 ? 100 : Math.Min(lTotalBytesReceived, objDownloadResp.FileLength) * 100 / objDownloadResp.FileLength;
                    int iDownloadProgress = Convert.ToInt32(lPercentage);
                    string strText = "Downloading Layout file.";
                    FileMode openMode;
                    // Chunk 0 truncates any earlier file of the same name and later chunks append,
                    // so the chunks must be written in order.
                    if (objDownloadResp.ChunkNumber == 0)
                        openMode = FileMode.Create;
                    else
                        openMode = FileMode.Append;

                    m_strDownloadedFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(objDownloadResp.FileName));
                    // Only CurrentBuffLength bytes of FileContent are written.
                    WriteToFile(objDownloadResp.FileContent, m_strDownloadedFilePath, objDownloadResp.CurrentBuffLength, openMode);
                    ChunkCount++;

                } while (objDownloadResp.HasBlocks);
            }
            catch (Exception Ex)
            {
                // The first failure waits 1 minute, the second 3 and the third 5. At the fourth
                // failure the wait is 7, so the code falls through to reporting the error.
                if (m_iRetryWaitMinutes <= 5)
                {
                    System.Threading.Thread.Sleep(1 * 60 * 1000 * m_iRetryWaitMinutes);
                    m_iRetryWaitMinutes += 2;
                    // The retry is a recursive call. The return skips reporting here because the
                    // inner call reports its own failure.
                    DownloadFile();
                    return;
                }
                if (on_ErrorOccured == null)
                {
                    throw Ex;
                }
                on_ErrorOccured(this, Ex);
            }            
        }
        /// <summary>
        /// Opens, writes and closes the file once per chunk. Any IO error is rethrown as a plain
        /// Exception with the same message, which DownloadFile's catch handles like any other
        /// failure.
        /// </summary>
        private static bool WriteToFile(byte[] buffer, string strFileName, int iCurrentBuffLength, FileMode openMode)
        {
            try
            {
                using (System.IO.FileStream objFs = System.IO.File.Open(strFileName, openMode))
                {
                    if (objFs != null)
                    {
                        objFs.Write(buffer, 0, iCurrentBuffLength);
                        objFs.Close();
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex.InnerException);
            }
        }
    }
}
