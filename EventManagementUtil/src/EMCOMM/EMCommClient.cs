using System;
using System.Text;
using System.Net;
using System.IO;
using EventManagementUtil.EMMessages;
using EventManagementUtil.EMCOMM;
using EventManagementUtil.EMException;

namespace EventManagementUtil.EMCOMM
{
	/// <summary>
	/// Summary description for EMCommClient.
	/// </summary>
	public abstract class EMCommClient
	{
		#region Constructors
		public EMCommClient()
		{
			// LastError reports -1 until some caller passes an error code to OnError.
			m_iErrorCode = -1;
			m_strErrorData = string.Empty;
			m_strDetailedErrorDesc = string.Empty;
			m_bSendFailed = false;
		}
		#endregion

		#region Destructors

		~EMCommClient()
		{

		}
		#endregion
		#region EMClientRequest Property

		/// <summary>
		/// The request object that SendData writes to and ReceiveData reads from; each
		/// ConnectToServer call replaces it, and subclasses can also reach the backing field
		/// directly.
		/// </summary>
		public HttpWebRequest EMClientRequest
		{
			get
			{
				return (m_objEMClientRequest);
			}
			set
			{
				m_objEMClientRequest = value;
			}
		}

		#endregion EMClientRequest Property

		#region SendFailed Property

		public bool SendFailed
		{
			get
			{
				return (m_bSendFailed);
			}
			set
			{
				m_bSendFailed = value;
			}
		}

		#endregion SendFailed Property

		#region LastError Property

		/// <summary>
		/// None of the methods here call OnError; they throw instead, so this value reflects only
		/// what callers or subclasses record.
		/// </summary>
		public int LastError
		{
			get
			{
				return (m_iErrorCode);
			}
		}

		#endregion LastError Property

		#region LastErrorDesc Property

		public string LastErrorDesc
		{
			get
			{
				return (m_strErrorData);
			}
		}

		#endregion LastErrorDesc Property


		#region LastErrorDescDesc Property

		/// <summary>
		/// Only the three-argument OnError overload sets this, so the two-argument overload leaves
		/// an earlier detailed text in place.
		/// </summary>
		public string LastErrorDescDetailed
		{
			get
			{
				return (m_strDetailedErrorDesc);
			}
		}

		#endregion LastErrorDescDesc Property

		#region ConnectToServer(strServerAddress, lPort) Method
		/// <summary>
		/// Make a Server Connection
		/// </summary>
		/// <param name="iPort">Server port no</param>
		/// <param name="strServerAddress">Server IP Address</param>
		/// <returns>true if success,false if failure</returns>
		/// <exception cref="EventManagementException">Throws EventManagementException for any kind of failure</exception>
		public bool ConnectToServer(string strServerAddress,int iPort)
		{
			bool bReturn = true;
			string strConnectString;
			EventManagementException objEMException;	
			try
			{
				// Kept so that ReCreateEMClient can build an identical request later.
				m_strIP = strServerAddress;
				m_iPort = iPort;
				strConnectString = "http://";
				strConnectString += m_strIP +":" + m_iPort.ToString() +"/"; 
				EMClientRequest = (HttpWebRequest)WebRequest.Create(strConnectString);
				bReturn = true;
			}
			catch(ArgumentNullException exAE)
			{
				bReturn = false;
				// Each catch maps one exception type to its own code and keeps both the short
				// message and the full ToString text for diagnosis.
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1314;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1314) + exAE.Message;
				objEMException.EMDetailedDesc = exAE.ToString();
				throw objEMException;
			}
			catch(System.Security.SecurityException exSE)
			{
				bReturn = false;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1315;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1315) + exSE.Message;
				objEMException.EMDetailedDesc = exSE.ToString();
				throw objEMException;
			}
			catch(NotSupportedException exNS)
			{
				bReturn = false;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1316;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1316) + exNS.Message;
				objEMException.EMDetailedDesc = exNS.ToString();
				throw objEMException;
			}
			catch(Exception ex)
			{
				bReturn = false;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1317;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1317) + ex.Message;
				objEMException.EMDetailedDesc = ex.ToString();
				throw objEMException;
			}
			// Every catch throws, so this is reached only on success and always returns true.
			return bReturn;
		}
		#endregion ConnectToServer Method

		#region Disconnect Method
		/// <summary>
		/// Disconnect a Server Connection
		/// </summary>
		/// <returns>true if success,false if failure</returns>
		/// <exception cref="EventManagementException">Throws EventManagementException for any kind of failure</exception>
		public bool Disconnect()
		{
			// No connection is held between calls, since ReceiveData closes each response, so this
			// does nothing and reports success.
			return true;
		}
		
		#endregion Disconnect Method

		#region ReCreateEMClient Method

		public virtual bool ReCreateEMClient()
		{
 
            return ConnectToServer(m_strIP, m_iPort);
 
		}
		#endregion ReCreateEMClient Method

		#region SendData(strDataPacket) Method
		/// <summary>
		/// Send Data to the Server
		/// </summary>
		/// <param name="strDataPacket">The datamessage to be sent to the ems server</param>
		/// <returns>true if success,false if failure</returns>
		/// <exception cref="EventManagementException">Throws EventManagementException for any kind of failure</exception>
		public virtual bool SendData(string strDataPacket)
		{
			bool bReturn = true;

            try
            {
                // The method must be set before GetRequestStream, because a request that keeps the
                // default GET cannot carry a body.
                EMClientRequest.Method = "POST";
                string szData = strDataPacket;
                UTF8Encoding utf8e = new UTF8Encoding();
                // Byte count can exceed character count: "é" encodes to two bytes. Writing uses
                // Data.Length for this reason.
                byte[] Data = utf8e.GetBytes(szData);

                // The declared charset matches the UTF-8 encoding used to produce the bytes above.
                EMClientRequest.ContentType = "text/html; charset=UTF-8";

                Stream stream = EMClientRequest.GetRequestStream();
                try
                {
                    stream.Write(Data, 0, Data.Length);
                }
                finally
                {
                    // Closing the stream completes the request body, so it must happen before
                    // GetResponse is called in ReceiveData; a failed write closes it too.
                    stream.Close();
                }

                bReturn = true;
            }
			catch(ArgumentOutOfRangeException exAOE)
			{
				// ArgumentOutOfRangeException and ArgumentNullException both derive from
				// ArgumentException, so their catches must come before the ArgumentException catch
				// or they would never be reached.
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode =  1318;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1318) + exAOE.Message;
				objEMException.EMDetailedDesc = exAOE.ToString();
				throw objEMException;
			}
			catch(ArgumentNullException exAE)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1319;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1319) + exAE.Message;
				objEMException.EMDetailedDesc = exAE.ToString();
				throw objEMException;
			}
			catch(ArgumentException exAE)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1320;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1320)+ exAE.Message;
				objEMException.EMDetailedDesc = exAE.ToString();
				throw objEMException;
			}
			catch(ObjectDisposedException exOD)
			{
				// ObjectDisposedException and ProtocolViolationException derive from
				// InvalidOperationException. Their catches must come before that one to keep their
				// own codes.
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1321;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1321) + exOD.Message;
				objEMException.EMDetailedDesc = exOD.ToString();
				throw objEMException;
			}
			catch(WebException exWE)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1322;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1322) + exWE.Message;
				objEMException.EMDetailedDesc = exWE.ToString();
				throw objEMException;
			}
			catch(ProtocolViolationException exPVE)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1323;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1323) + exPVE.Message;
				objEMException.EMDetailedDesc = exPVE.ToString();
				throw objEMException;
			}
			catch(InvalidOperationException exIOE)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1324;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1324) + exIOE.Message;
				objEMException.EMDetailedDesc = exIOE.ToString();
				throw objEMException;
			}
			catch(NotSupportedException exNS)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1325;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1325) + exNS.Message;
				objEMException.EMDetailedDesc = exNS.ToString();
				throw objEMException;
			}
			catch(System.IO.IOException exIO)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1326;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1326) + exIO.Message;
				objEMException.EMDetailedDesc = exIO.ToString();
				throw objEMException;
			}
			catch(Exception ex)
			{
				// Anything not matched above, including failures from a subclass override, ends up
				// here with code 1327.
				bReturn = false;
			
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1327;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1327) + ex.Message;
				objEMException.EMDetailedDesc = ex.ToString();
				throw objEMException;
			}
			// As in ConnectToServer, only the success path reaches this line.
			return bReturn;
		}
		#endregion SendData Method

		#region ReceiveData(ref strData) Method
		/// <summary>
		/// Receive Data From the Server
		/// </summary>
		/// <param name="strData">the datamessage to be received</param>
		/// <returns>true if success,false if failure</returns>
		/// <exception cref="EventManagementException">Throws EventManagementException for any kind of failure</exception>
		public virtual bool ReceiveData(ref string strData)
		{
			bool bReturn = true;
			try
			{
				// GetResponse completes the request started by SendData. An HTTP error status
				// arrives as a WebException rather than as a response.
				EMClientResponse = (HttpWebResponse)EMClientRequest.GetResponse();
				Stream objStream = EMClientResponse.GetResponseStream();
			
				// The reader decodes with its default encoding and does not read the charset from
				// the response headers.
				StreamReader sr=new StreamReader(objStream);
				strData = sr.ReadToEnd();
				// The hook receives the full body before the streams close. If an override throws,
				// the exception is mapped by its type like any other failure.
				OnReceiveData(strData);

				objStream.Close();
				sr.Close();
				bReturn = true;
			}
			catch(NotSupportedException exNS)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1328;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1328) + exNS.Message;
				objEMException.EMDetailedDesc = exNS.ToString();
				throw objEMException;
			}
			catch(WebException exWE)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1329;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1329) + exWE.Message;
				objEMException.EMDetailedDesc = exWE.ToString();
				// An error status comes with a response of its own, which holds the connection.
				if (exWE.Response != null)
					exWE.Response.Close();
				// The exception still goes to the caller after the error response has been
				// released.
				throw objEMException;
			}
			catch(InvalidOperationException exIOE)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1330;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1330) + exIOE.Message;
				objEMException.EMDetailedDesc = exIOE.ToString();
				throw objEMException;
			}
			catch(IOException exIO)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1331;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1331) + exIO.Message;
				objEMException.EMDetailedDesc = exIO.ToString();
				throw objEMException;
			}
			catch(OutOfMemoryException exOM)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1332;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1332) + exOM.Message;
				objEMException.EMDetailedDesc = exOM.ToString();
				throw objEMException;
			}
			catch(Exception ex)
			{
				bReturn = false;
				EventManagementException objEMException;
				objEMException = new EventManagementException();
				objEMException.EMErrorCode = 1333;
				objEMException.EMErrorDesc = EMCommMessages.GetMessage (1333) + ex.Message;
				objEMException.EMDetailedDesc = ex.ToString();
				throw objEMException;
			}
			finally
			{
				// Closing the response releases the connection for reuse, after a failed read or
				// hook too.
				if (EMClientResponse != null)
					EMClientResponse.Close();
			}
			// Reached only when the read and the hook both succeed.
			return bReturn;
		}
		#endregion ReceiveData Method

		#region OnReceiveData Method
		/// <summary>
		/// The default does nothing. Subclasses override it to act on each complete response text.
		/// </summary>
		protected virtual void OnReceiveData(string strData)
		{
			
		}
		#endregion OnReceiveData Method

		#region OnError Method
		/// <summary>
		/// Records a code and a short description for the LastError and LastErrorDesc properties.
		/// </summary>
		public virtual void OnError(string strErrorDesc,int iErrorCode)
		{
			m_iErrorCode = iErrorCode;
			m_strErrorData = strErrorDesc;
		}
		/// <summary>
		/// Also records the detailed text read back by LastErrorDescDetailed.
		/// </summary>
		public virtual void OnError(int iErrorCode,string strErrorDesc,string strErrorDetailedDesc)
		{
			m_iErrorCode = iErrorCode;
			m_strErrorData = strErrorDesc;
			m_strDetailedErrorDesc = strErrorDetailedDesc;
		}
		#endregion OnError Method

		#region Constants

		private const int errConnectionFailed = 1001;
		private const int errSendDataFailed = 1002;
		private const int errReceiveDataFailed = 1003;

        public const int ERR_SEND_DATA_EX_FAILED = 1004;
		#endregion Constants
		#region Member Variables

		/// <summary>
		/// Written by ConnectToServer and read again by ReCreateEMClient to rebuild the request.
		/// </summary>
		private string m_strIP;
		private int m_iPort;
			

        //comm member variables

        protected internal HttpWebRequest m_objEMClientRequest;

        /// <summary>
        /// Keeps a reference to the most recent response even after ReceiveData has closed it.
        /// </summary>
        protected internal HttpWebResponse EMClientResponse;//HttpWebResponse
		/// <summary>
		/// These three fields are filled only through the OnError overloads, apart from their
		/// constructor defaults.
		/// </summary>
		private int m_iErrorCode;
        private string m_strErrorData;
        private string m_strDetailedErrorDesc;

		private bool m_bSendFailed;

			
		#endregion Member Variables
	}
}
