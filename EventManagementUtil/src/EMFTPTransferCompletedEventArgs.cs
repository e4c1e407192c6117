/*
 * Carries the outcome of one FTP transfer: which kind of transfer it was, whether it succeeded,
 * and the exception if it failed. The constructor that is used sets the starting success flag, and
 * both the flag and the error can still be changed afterwards.
 */
using System;
using System.Xml.Serialization;


namespace EventManagementUtil
{
    public class EMFTPTransferCompletedEventArgs
    {
        bool m_bCompletedSuccessfully;
        EMFtpTransferType m_TransferType;
        Exception m_ErrorDetails;

        public EMFtpTransferType TransferType
        {
            get { return m_TransferType; }
        }

        public bool CompletedSuccessfully
        {
            get { return m_bCompletedSuccessfully; }
            set { m_bCompletedSuccessfully = value; }

        }

        public Exception ErrorDetails
        {
            get { return m_ErrorDetails; }
            set { m_ErrorDetails = value; }
        }

        /// <summary>
        /// Success form: the flag starts true and ErrorDetails starts null.
        /// </summary>
        public EMFTPTransferCompletedEventArgs(EMFtpTransferType TransferType)
        {
            m_bCompletedSuccessfully = true;
            m_TransferType = TransferType;
            m_ErrorDetails = null;

        }

        /// <summary>
        /// Failure form: the flag starts false even when errorDetails is null.
        /// </summary>
        public EMFTPTransferCompletedEventArgs(EMFtpTransferType TransferType, Exception errorDetails)
        {
            m_bCompletedSuccessfully = false;
            m_TransferType = TransferType;
            m_ErrorDetails = errorDetails;
        }


    }
}
