using System;

namespace EventManagementUtil.EMException
{
	/// <summary>
	/// Exception carrying an error code, a short and a detailed description, and the time it was
	/// created.
	/// </summary>
	public class EventManagementException : System.Exception
	{
        /// <summary>
        /// Default description used by constructors that take no message.
        /// </summary>
        const string EM_GENERIC_ERROR = "Failed to establish connection with server";

		private int    m_iErrorCode;
		private string m_strErrorDesc;
		private string m_strDetailedDesc;
        private DateTime m_dtExceptionTime; 
		/// <summary>
		/// Holds the message of a failure raised while collecting inner exception details; empty
		/// otherwise.
		/// </summary>
		protected string m_strLastErrorMessage;
		
		public int EMErrorCode
		{
			get
			{
				return m_iErrorCode;
			}
			set
			{
				m_iErrorCode = value;
			}
		}

		public string EMErrorDesc
		{
			get
			{
				return m_strErrorDesc;
			}
			set
			{
				m_strErrorDesc = value;
			}
		}

		public string EMDetailedDesc
		{
			get
			{
				return m_strDetailedDesc;
			}
			set
			{
				m_strDetailedDesc = value;
			}
		}

        public DateTime EMExceptionTime
        {
            get
            {
                return this.m_dtExceptionTime;
            }
        }

        /// <summary>
        /// Property to expose the error message
        /// </summary>
        public string LastError
        {
            get
            {
                return m_strLastErrorMessage;
            }
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public EventManagementException()
            : this(0, EM_GENERIC_ERROR, string.Empty)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">int type parameter holdig the error number</param>
		public EventManagementException(int iErrorCode) 
            : this(iErrorCode, EM_GENERIC_ERROR, string.Empty)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">int type parameter holdig the error number</param>
		/// <param name="strErrorDesc">string type parameter holdig the error message</param>
		public EventManagementException(int iErrorCode, string strErrorDesc) 
            : this(iErrorCode, strErrorDesc, string.Empty)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objInnerException">Exception type parameter holdig the previous exception of the exception</param>
		public EventManagementException(System.Exception objInnerException) 
            : this(0, objInnerException)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>		
		/// <param name="iErrorCode">int type parameter holdig the error number</param>
		/// <param name="objInnerException">Exception type parameter holdig the previous exception of the exception</param>
		public EventManagementException(int iErrorCode, System.Exception objInnerException) 
            : this(iErrorCode, EM_GENERIC_ERROR, objInnerException)
		{
		  
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strErrorDesc">string type parameter holdig the error message</param>
		/// <param name="objInnerException">Exception type parameter holdig the previous exception of the exception</param>
		public EventManagementException(string strErrorDesc, System.Exception objInnerException)
            : this(0, strErrorDesc, objInnerException)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">int type parameter holdig the error number</param>
		/// <param name="strErrorDesc">string type parameter holdig the error message</param>
		/// <param name="strDetailedDesc">string type parameter holdig the detailed error message</param>
		public EventManagementException(int iErrorCode, string strErrorDesc, string strDetailedDesc) : base(strErrorDesc)
		{
            // Set through the properties so the stored values match what callers read back.
            this.EMErrorCode  = iErrorCode;
            this.EMErrorDesc = strErrorDesc;
            this.EMDetailedDesc = strDetailedDesc;
            // Local time of construction, not of the original failure.
            m_dtExceptionTime = DateTime.Now;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iErrorCode">int type parameter holdig the error number</param>
		/// <param name="strErrorDesc">string type parameter holdig the error message</param>
		/// <param name="objInnerException">Exception type parameter holdig the previous exception of the exception</param>
		public EventManagementException(int iErrorCode, string strErrorDesc, Exception objInnerException) 
            : base(strErrorDesc, objInnerException)
		{
			this.EMErrorCode  = iErrorCode;
			this.EMErrorDesc = strErrorDesc;

            string strMessage = string.Empty;
            // The detailed text is built from the whole inner exception chain, not from a caller
            // string.
            this.EMDetailedDesc = GetInnerExceptionMessages(objInnerException, strMessage);
            m_dtExceptionTime = DateTime.Now;
		}

        /// <summary>
        /// Function to get all the previous inner messages
        /// </summary>
        /// <param name="objInnerException">Exception type parameter, previous exception to the exception</param>
        /// <param name="strMessage">String type parameter</param>
        /// <returns>returns string type</returns>
        protected string GetInnerExceptionMessages(Exception objInnerException, string strMessage)
		{
            // Recursive walk down the InnerException chain, appending message, source and stack
            // trace for each level; a null exception ends the walk and returns the text gathered
            // so far.
            try
            {
                if (null == objInnerException)
                {
                    return strMessage;
                }
                strMessage = strMessage + "\r\n Error      : " + objInnerException.Message;
                strMessage = strMessage + "\r\n Source     : " + objInnerException.Source;
                strMessage = strMessage + "\r\n StackTrace : " + objInnerException.StackTrace;
                return GetInnerExceptionMessages(objInnerException.InnerException, strMessage);

            }
            catch (System.Exception objException)
            {
                // Any failure while reading a level keeps the partial text and records the cause
                // in LastError instead of throwing from a constructor.
                m_strLastErrorMessage = objException.Message;
                return strMessage;
            }
		}
	}
}
