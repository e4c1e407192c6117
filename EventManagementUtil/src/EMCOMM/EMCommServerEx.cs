/*
 * Runs a blocking HTTP accept loop on top of EMCommServer, hands each accepted request to
 * OnClientRequest, and writes XML replies back to clients. StartListening starts the server, then
 * repeatedly begins an asynchronous GetContext and waits for it until StopListening clears
 * m_bContinueListen. The static ListenerCallback recovers the server instance from the async state
 * and records any failure through the three-argument OnError. It also sets m_bReadReqFailed, which
 * the loop reads after each wait to decide whether to call LogWarning. Failures in the loop and in
 * the response writer are rethrown as EventManagementException, with a numeric code and message
 * text from EMCommMessages.
 */
using System;
using System.Text;
using System.Net;

namespace EventManagementUtil.EMCOMM
{
    public abstract partial class EMCommServerEx : EMCommServer
    {
        private const int errorEMServerExStopFailed = 2002;
        /// <summary>
        /// Last-error state, written only by OnError(int, string, string); the two-argument OnError
        /// overload leaves these fields untouched.
        /// </summary>
        private int m_iLastError;
        private string m_strLastErrorDesc;
        private string m_strLasterrorDetDesc;
        /// <summary>
        /// Reset to false at the start of every ListenerCallback run and set true by any of its
        /// catch blocks; StartListening reads it after each wait.
        /// </summary>
        private Boolean m_bReadReqFailed = false;

        public EMCommServerEx()
        {
        }

        ~EMCommServerEx()
        {
        }

        /// <summary>
        /// Holds the code from the most recent OnError(int, string, string) call; the setter lets
        /// callers overwrite or clear it directly.
        /// </summary>
        public int LastErrorCode
        {
            get { return m_iLastError; }
            set { m_iLastError = value; }
        }

        public string LastErrorDetailedDesc
        {
            get { return m_strLasterrorDetDesc; }
            set { m_strLasterrorDetDesc = value; }
        }

        public string LastErrorDesc
        {
            get { return m_strLastErrorDesc; }
            set { m_strLastErrorDesc = value; }
        }

        /// <summary>
        /// This function Starts the server and asynchronously starts to
        /// listen to all the requests from Clients
        /// </summary>
        /// <returns>Returns a Boolean to indicate whether server started listening or not.</returns>
        public override Boolean StartListening()
        {
            IAsyncResult result;

            try
            {
                // If the server cannot be started, return false without entering the accept loop
                // and without throwing.
                if (!this.StartEMServer())
                {
                    return false;
                }

                // The flag is tested once per iteration, so a StopListening call takes effect only
                // after the current wait returns.
                while (m_bContinueListen)
                {
                    // Passing this as the async state is how the static callback finds the
                    // instance whose listener and error fields it must use.
                    result = EMServerListener.BeginGetContext(new System.AsyncCallback(ListenerCallback), this);
                    // Blocking here means only one context is outstanding at a time, and
                    // StartListening does not return until the loop ends.
                    result.AsyncWaitHandle.WaitOne();
                    if (m_bReadReqFailed)
                    {
                        LogWarning();
                    }
                }
                // Reached only when the loop exits because m_bContinueListen became false.
                return true;
            }
            catch (EventManagementUtil.EMException.EventManagementException eEMException)
            {
                // Rethrown separately so an EventManagementException is not caught by the
                // catch-all below and rewrapped as code 1415.
                throw eEMException;
            }
            catch (HttpListenerException httpExcep)
            {
                // Each exception type gets its own code (1411 to 1415). The description is the
                // catalogue text for that code followed by the original message, and the detailed
                // description holds the full ToString output. Catch order matters:
                // ObjectDisposedException derives from InvalidOperationException, so its block
                // must come first to keep code 1412 reachable.
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorDesc =
                    EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1411)
                    + httpExcep.Message;
                eEMException.EMDetailedDesc = httpExcep.ToString();
                eEMException.EMErrorCode = 1411;
                throw eEMException;
            }
            catch (ObjectDisposedException objExcep)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorDesc =
                    EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1412)
                    + objExcep.Message;
                eEMException.EMDetailedDesc = objExcep.ToString();
                eEMException.EMErrorCode = 1412;
                throw eEMException;
            }
            catch (InvalidOperationException ioExcep)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorDesc =
                    EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1413)
                    + ioExcep.Message;
                eEMException.EMDetailedDesc = ioExcep.ToString();
                eEMException.EMErrorCode = 1413;
                throw eEMException;
            }
            catch (System.Threading.AbandonedMutexException absMutx)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorDesc =
                    EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1414)
                    + absMutx.Message;
                eEMException.EMDetailedDesc = absMutx.ToString();
                eEMException.EMErrorCode = 1414;
                throw eEMException;
            }
            catch (Exception srcExcep)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorDesc =
                    EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1415)
                    + srcExcep.Message;
                eEMException.EMDetailedDesc = srcExcep.ToString();
                eEMException.EMErrorCode = 1415;
                throw eEMException;
            }
        }

        /// <summary>
        /// This function stops EM server from listening any further request from EM clients
        /// </summary>
        /// <returns>Returns a boolean indicating whether server stopped lisitening or not.</returns>
        public override Boolean StopListening()
        {
            // The flag is cleared before the base stop, so the accept loop exits at its next check
            // instead of issuing another BeginGetContext.
            m_bContinueListen = false;
            return base.StopListening();
        }

        /// <summary>
        /// Forwards only to the base class; LastErrorCode and the description properties are not
        /// updated by this overload.
        /// </summary>
        public override void OnError(int errCode, string strErrorDesc)
        {
            base.OnError(errCode, strErrorDesc);
        }

        /// <summary>
        /// Each call overwrites all three values, so only the most recent error is kept. Callers
        /// wanting history must read the properties before the next error arrives.
        /// </summary>
        public virtual void OnError(int iErrorCode, string strDescription, string strDetailedDescription)
        {
            m_iLastError = iErrorCode;
            m_strLastErrorDesc = strDescription;
            m_strLasterrorDetDesc = strDetailedDescription;
        }

        /// <summary>
        /// Sends EMXMLResponse as a UTF-8 body with content type text/xml on the given context. A
        /// null EMXMLResponse makes Encoding.GetBytes throw ArgumentNullException, which surfaces
        /// as code 1422.
        /// </summary>
        public virtual void OnAddToResponseQueue(String EMXMLResponse, HttpListenerContext EMClientContext)
        {
            try
            {
                // Obtain a response object.
                HttpListenerResponse response = EMClientContext.Response;

                // Construct a response.
                response.ContentType = "text/xml";
                string strResponse = EMXMLResponse;
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(strResponse);
                // The length is the encoded byte count, not the character count. For example, "é"
                // is one character but two UTF-8 bytes, so ContentLength64 is 2. The length must
                // be set before anything is written to the output stream.
                response.ContentLength64 = buffer.Length;
                System.IO.Stream output = response.OutputStream;
                // Closing the output stream completes the response, so nothing more can be written
                // to this context after this method.
                output.Write(buffer, 0, buffer.Length);
                // You must close the output stream.
                output.Close();
            }
            catch (ArgumentOutOfRangeException argOut)
            {
                // Codes 1421 to 1427 follow catch order. ArgumentOutOfRangeException and
                // ArgumentNullException derive from ArgumentException, so they must precede its
                // block to keep their own codes. Any other exception falls through to 1427.
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorCode = 1421;
                eEMException.EMErrorDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1421)
                    + argOut.Message;
                eEMException.EMDetailedDesc = argOut.ToString();
                throw eEMException;
            }
            catch (ArgumentNullException argNull)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorCode = 1422;
                eEMException.EMErrorDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1422)
                    + argNull.Message;
                eEMException.EMDetailedDesc = argNull.ToString();
                throw eEMException;
            }
            catch (ArgumentException argExp)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorCode = 1423;
                eEMException.EMErrorDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1423)
                    + argExp.Message;
                eEMException.EMDetailedDesc = argExp.ToString();
                throw eEMException;
            }
            catch (ObjectDisposedException objDispExp)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorCode = 1424;
                eEMException.EMErrorDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1424)
                    + objDispExp.Message;
                eEMException.EMDetailedDesc = objDispExp.ToString();
                throw eEMException;
            }
            catch (System.IO.IOException ioExc)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorCode = 1425;
                eEMException.EMErrorDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1425)
                    + ioExc.Message;
                eEMException.EMDetailedDesc = ioExc.ToString();
                throw eEMException;
            }
            catch (NotSupportedException notSupp)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorCode = 1426;
                eEMException.EMErrorDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1426)
                    + notSupp.Message;
                eEMException.EMDetailedDesc = notSupp.ToString();
                throw eEMException;
            }
            catch (Exception exp)
            {
                EventManagementUtil.EMException.EventManagementException eEMException =
                    new EventManagementUtil.EMException.EventManagementException();
                eEMException.EMErrorCode = 1427;
                eEMException.EMErrorDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1427)
                    + exp.Message;
                eEMException.EMDetailedDesc = exp.ToString();
                throw eEMException;
            }
        }

        /// <summary>
        /// The Function which gets called when there is a new connection request from the client
        /// </summary>
        public static void ListenerCallback(IAsyncResult result)
        {
            // AsyncState is the server instance passed to BeginGetContext in StartListening.
            EMCommServerEx EMServerExObj = (EMCommServerEx)result.AsyncState;
            // Cleared for every call so the flag describes only this request and not an earlier
            // failed one.
            EMServerExObj.m_bReadReqFailed = false;
            try
            {
                // When the listener is no longer listening, the pending context is neither ended
                // nor handled, and no error is flagged.
                if (EMServerExObj.EMServerListener.IsListening)
                {
                    // EndGetContext completes the accept started by BeginGetContext. Because
                    // OnClientRequest also runs inside this try, its exceptions are mapped to
                    // codes 1416 to 1420 as well.
                    HttpListenerContext context = EMServerExObj.EMServerListener.EndGetContext(result);
                    EMServerExObj.OnClientRequest(context);
                }
            }
            catch (ArgumentNullException argNullEx)
            {
                // The callback never rethrows. Each failure is recorded through OnError, and
                // m_bReadReqFailed is set so the accept loop logs a warning and keeps listening.
                string strErrDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1416)
                                    + argNullEx.Message;
                string strDetailedErrDsec = argNullEx.ToString();
                Int32 eErrCode = 1416;
                EMServerExObj.m_bReadReqFailed = true;
                EMServerExObj.OnError(eErrCode, strErrDesc, strDetailedErrDsec);
            }
            catch (ObjectDisposedException objDispExep)
            {
                string strErrDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1417)
                                    + objDispExep.Message;
                string strDetailedErrDsec = objDispExep.ToString();
                Int32 eErrCode = 1417;
                EMServerExObj.m_bReadReqFailed = true;
                EMServerExObj.OnError(eErrCode, strErrDesc, strDetailedErrDsec);
            }
            catch (InvalidOperationException InvOpExe)
            {
                // Placed after the ObjectDisposedException block because that type derives from
                // InvalidOperationException and needs its own code, 1417.
                string strErrDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1418)
                                    + InvOpExe.Message;
                string strDetailedErrDsec = InvOpExe.ToString();
                Int32 eErrCode = 1418;
                EMServerExObj.m_bReadReqFailed = true;
                EMServerExObj.OnError(eErrCode, strErrDesc, strDetailedErrDsec);
            }
            catch (ArgumentException argExp)
            {
                // Follows the ArgumentNullException block for the same reason:
                // ArgumentNullException derives from ArgumentException and keeps code 1416.
                string strErrDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1419)
                                    + argExp.Message;
                string strDetailedErrDsec = argExp.ToString();
                Int32 eErrCode = 1419;
                EMServerExObj.m_bReadReqFailed = true;
                EMServerExObj.OnError(eErrCode, strErrDesc, strDetailedErrDsec);
            }
            catch (Exception excep)
            {
                // Any exception not matched above is recorded as code 1420, so nothing leaves the
                // callback unhandled.
                string strErrDesc = EventManagementUtil.EMMessages.EMCommMessages.GetMessage(1420)
                                    + excep.Message;
                string strDetailedErrDsec = excep.ToString();
                Int32 eErrCode = 1420;
                EMServerExObj.m_bReadReqFailed = true;
                EMServerExObj.OnError(eErrCode, strErrDesc, strDetailedErrDsec);
            }
        }
    }
}
