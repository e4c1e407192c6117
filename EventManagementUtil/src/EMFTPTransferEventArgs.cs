using System;

namespace EventManagementUtil
{
    /// <summary>
    /// FTP progress event args
    /// </summary>
    public class EMFTPTransferEventArgs
    {

        /// <summary>
        /// FTP progress
        /// </summary>
        private int m_iProgressPercentage;

        /// <summary>
        /// FTP transfer operation type
        /// </summary>
        private EMFtpTransferType m_TransferType;

        /// <summary>
        /// FTP oepration 
        /// </summary>
        private EMFtpProgressType m_ProgressType;

        /// <summary>
        /// To Identify whether progress in predictable or not
        /// </summary>
        private bool m_bIsPredictableProgress;

        /// <summary>
        /// FTP current destination server
        /// </summary>
        private DestinationInfo m_CurrentFtpServer;

        /// <summary>
        /// Total FTP byte size
        /// </summary>
        private long m_iTotalFileByteSize;

        /// <summary>
        /// Byte size transfered already
        /// </summary>
        private long m_iBytesTransfered;



        /// <summary>
        /// FTP Progress
        /// </summary>
        public int ProgressPercentage
        {
            // Read-only: the percentage and transfer type are fixed at construction, while the
            // other fields can be changed by handlers.
            get { return m_iProgressPercentage; }            
        }

        /// <summary>
        /// FTP transfer type
        /// </summary>
        public EMFtpTransferType TransferType
        {
            get { return m_TransferType; }
        }

        /// <summary>
        /// FTP progress type
        /// </summary>
        public EMFtpProgressType ProgressType
        {
            get { return m_ProgressType; }
            set { m_ProgressType = value; }
        }

        /// <summary>
        /// FTP status
        /// </summary>
        private string m_strStatus;
        public string Status
        {
            get { return m_strStatus; }
            set { m_strStatus = value; }
        }

        /// <summary>
        /// To Identify whether it is predictable progress or not
        /// </summary>
        public bool IsPredictableProgress
        {
            get { return m_bIsPredictableProgress; }
            set { m_bIsPredictableProgress = value; }
        }

        /// <summary>
        /// Current destination server info
        /// </summary>
        public DestinationInfo CurrentFtpServer
        {
            get { return m_CurrentFtpServer; }
            set { m_CurrentFtpServer = value; }
        }

        /// <summary>
        /// Total FTP byte size
        /// </summary>
        public long TotalFileByteSize
        {
            get { return m_iTotalFileByteSize; }
            set { m_iTotalFileByteSize = value; }
        }

        /// <summary>
        /// Byte size transfered
        /// </summary>
        public long BytesTransfered
        {
            get { return m_iBytesTransfered; }
            set { m_iBytesTransfered = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iProgressPercentage">Ftp progress</param>
        /// <param name="strStatus">FTP status</param>
        /// <param name="TransferType">FTP transfer type</param>
        /// <param name="ProgressType">FTP progress type</param>
        /// <param name="bIsPredictableProgress">To Identify whether progress is predictable or not</param>
        /// <param name="CurrentFtpServer">Destination info</param>
        public EMFTPTransferEventArgs(int iProgressPercentage, string strStatus, EMFtpTransferType TransferType, EMFtpProgressType ProgressType, bool bIsPredictableProgress, DestinationInfo CurrentFtpServer)
        {
            // TotalFileByteSize and BytesTransfered are not set here and stay 0 until assigned.
            this.m_iProgressPercentage = iProgressPercentage;
            this.m_strStatus = strStatus;
            this.m_TransferType = TransferType;
            this.m_ProgressType = ProgressType;
            this.m_bIsPredictableProgress = bIsPredictableProgress;
            this.m_CurrentFtpServer = CurrentFtpServer;
        }//End of Constructor

    }//End of EMFTPTransferEventArgs
}
