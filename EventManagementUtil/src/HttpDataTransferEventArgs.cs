/*
 * Holds one progress, status or error report about one destination. Each constructor fills a
 * different subset of fields, and all of them chain through the two-argument one, so Destination
 * and Status are always set first. Fields a constructor skips keep their defaults: 0, false, null,
 * or the enum's default value. ProgressPercentage has no setter, so only the percentage
 * constructor can give it a value.
 */
using System;
using EventManagementUtil.XMLLib.Response;

namespace EventManagementUtil
{
    /// <summary>
    /// HTTP progress event args, the HTTP twin of EMFTPTransferEventArgs: passed as the user state
    /// of ReportProgress by HttpFileTranferZENMETROClient and HttpReqZENMETROClient.
    /// </summary>
    public class HttpDataTransferEventArgs
    {
        private DestinationInfo m_Destination;
        private string m_strStatus;
        private int m_iProgressPercentage;
        private long m_iTotalFileByteSize;
        private long m_iBytesTransfered;
        private bool m_bIsPredictableProgress;
        private HttpDataTransferProgressType m_ProgressType;
        private bool m_bErrorOccured;
        private EMRespBase m_Resp;

        /// <summary>
        /// Destination server the progress belongs to
        /// </summary>
        public DestinationInfo Destination
        {
            get { return m_Destination; }
            set { m_Destination = value; }
        }

        /// <summary>
        /// Status text, or the error message when ErrorOccured is true
        /// </summary>
        public string Status
        {
            get { return m_strStatus; }
            set { m_strStatus = value; }
        }

        /// <summary>
        /// Read-only: it stays 0 unless the three-argument constructor supplied it.
        /// </summary>
        public int ProgressPercentage
        {
            get { return m_iProgressPercentage; }
        }

        public long TotalFileByteSize
        {
            get { return m_iTotalFileByteSize; }
            set { m_iTotalFileByteSize = value; }
        }

        public long BytesTransfered
        {
            get { return m_iBytesTransfered; }
            set { m_iBytesTransfered = value; }
        }

        /// <summary>
        /// False unless the byte-count constructor or the setter turns it on.
        /// </summary>
        public bool IsPredictableProgress
        {
            get { return m_bIsPredictableProgress; }
            set { m_bIsPredictableProgress = value; }
        }

        public HttpDataTransferProgressType ProgressType
        {
            get { return m_ProgressType; }
            set { m_ProgressType = value; }
        }

        public bool ErrorOccured
        {
            get { return m_bErrorOccured; }
            set { m_bErrorOccured = value; }
        }

        /// <summary>
        /// The server's response, when one was received
        /// </summary>
        public EMRespBase Resp
        {
            get { return m_Resp; }
            set { m_Resp = value; }
        }

        /// <summary>
        /// The base constructor; the other three call it before setting their own fields.
        /// </summary>
        public HttpDataTransferEventArgs(DestinationInfo Destination, string strStatus)
        {
            this.m_Destination = Destination;
            this.m_strStatus = strStatus;
        }

        public HttpDataTransferEventArgs(DestinationInfo Destination, string strStatus, int iProgressPercentage)
            : this(Destination, strStatus)
        {
            this.m_iProgressPercentage = iProgressPercentage;
            // Percentage reports are always tagged TOTAL_PROGRESS; the status-only and error
            // constructors leave ProgressType at the enum's default.
            this.m_ProgressType = HttpDataTransferProgressType.TOTAL_PROGRESS;
        }

        /// <summary>
        /// The message goes into Status, and the flag is stored as given, so a false flag yields a
        /// plain status report.
        /// </summary>
        public HttpDataTransferEventArgs(DestinationInfo Destination, bool bErrorOccured, string strMessage)
            : this(Destination, strMessage)
        {
            this.m_bErrorOccured = bErrorOccured;
        }

        /// <summary>
        /// Byte counts are stored as given and no percentage is derived, so ProgressPercentage
        /// stays 0 in this form.
        /// </summary>
        public HttpDataTransferEventArgs(DestinationInfo Destination, long iTotalFileByteSize, long iBytesTransfered, string strStatus, bool bIsPredictableProgress, HttpDataTransferProgressType ProgressType)
            : this(Destination, strStatus)
        {
            this.m_iTotalFileByteSize = iTotalFileByteSize;
            this.m_iBytesTransfered = iBytesTransfered;
            this.m_bIsPredictableProgress = bIsPredictableProgress;
            this.m_ProgressType = ProgressType;
        }
    }
}
