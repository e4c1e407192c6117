/*
 * Sends a string as an HTTP POST body and reports every failure as an EventManagementException. In
 * asynchronous mode, which the constructor turns on, SendData prepares the inherited
 * EMClientRequest, starts BeginGetRequestStream with the static SendCallback, and blocks on
 * allDone. SendCallback writes DataPacket as UTF-8, reads the whole reply and passes it to
 * OnReceiveData. If anything throws, it instead calls OnError with a code from 1307 to 1313, sets
 * SendFailed and aborts the request; both paths set allDone. SendData then turns a SendFailed
 * result into an exception built from the inherited LastError values, and wraps its own exceptions
 * under codes 1301 to 1306.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

using EventManagementUtil.EMException;
using EventManagementUtil.EMMessages;
using System.Threading;

namespace EventManagementUtil.EMCOMM {
    public abstract class EMCommClientEx : EMCommClient {
        private const int errSendDataFailed = 1002;
        private const int errReceiveDataFailed = 1003;

        private  EMCommClientEx EMCommClientInstance;

        private string m_strSendData;
        private bool Asynchronous;
        /// <summary>
        /// Tells the thread waiting in SendData that SendCallback has finished, whether the send
        /// succeeded or failed; it starts unsignalled and is reset before each asynchronous send.
        /// </summary>
        public ManualResetEvent allDone = new ManualResetEvent(false);

        public string DataPacket {
            get {
                return m_strSendData;
            }
            set {
                m_strSendData = value;
            }
        }
        public bool IsAsynchronous {
            get {
                return Asynchronous;
            }
            set {
                Asynchronous = value;
            }
        }

        public EMCommClientEx() {
            EMCommClientInstance = this;
            // New instances take the asynchronous path in SendData unless IsAsynchronous is set to
            // false.
            Asynchronous = true;
        }
        ~EMCommClientEx() {
        }
        /// <summary>
        /// Forwards to the base implementation and returns true whatever that call yields.
        /// </summary>
        override public bool ReceiveData(ref string strData) {
            base.ReceiveData(ref strData);
            return true;
        }

        override public bool SendData(string strDataPacket) {
            try {
                // In synchronous mode the base SendData does the work and its result is ignored;
                // the method still returns true unless it throws.
                if (Asynchronous == false) {
                    base.SendData(strDataPacket);
                } else {
                    ReCreateEMClient();
                    // Resetting before the request starts keeps a Set left over from an earlier
                    // send from releasing WaitOne before this send's callback has run.
                    allDone.Reset();
                    // Cleared here so that a failure recorded by a previous send is not rethrown
                    // for this one.
                    SendFailed = false;
                    // SendCallback reads the body from DataPacket, so it must be stored before
                    // BeginGetRequestStream is called.
                    DataPacket = strDataPacket;

                    EMClientRequest.Method = "POST";
                    EMClientRequest.ContentType = "application/x-www-form-urlencoded";
                    // The instance is passed as the async state because SendCallback is static and
                    // gets it back from AsyncState.
                    this.EMClientRequest.BeginGetRequestStream(new AsyncCallback(SendCallback), this);

                    // Blocks with no timeout until SendCallback calls allDone.Set, which each of
                    // its success and catch paths does.
                    allDone.WaitOne();

                    // SendCallback reports a failure only through SendFailed and OnError, so the
                    // exception is built here from the inherited LastError, LastErrorDesc and
                    // LastErrorDescDetailed values as they stand after the callback.
                    if (SendFailed) {

                        EventManagementException EMException = new EventManagementException();

                        EMException.EMDetailedDesc = LastErrorDescDetailed;
                        EMException.EMErrorDesc = LastErrorDesc;
                        EMException.EMErrorCode = LastError;

                        throw EMException;
                    }
                }
                return true;
            } catch (EventManagementException efEx) {
                throw efEx;
            } catch (ProtocolViolationException prEx) {
                EventManagementException EMException = new EventManagementException();
                EMException.EMErrorDesc = EMCommMessages.GetMessage(1301) + prEx.Message;
                EMException.EMDetailedDesc = prEx.ToString();
                EMException.EMErrorCode = 1301;
                throw EMException;
            } catch (WebException webEx) {
                EventManagementException EMException = new EventManagementException();
                EMException.EMErrorDesc = EMCommMessages.GetMessage(1302) + webEx.Message;
                EMException.EMDetailedDesc = webEx.ToString();
                EMException.EMErrorCode = 1302;
                throw EMException;
            } catch (ObjectDisposedException disEx) {
                EventManagementException EMException = new EventManagementException();
                EMException.EMErrorDesc = EMCommMessages.GetMessage(1303) + disEx.Message;
                EMException.EMDetailedDesc = disEx.ToString();
                EMException.EMErrorCode = 1303;
                throw EMException;
            } catch (InvalidOperationException invEx) {
                EventManagementException EMException = new EventManagementException();
                EMException.EMErrorDesc = EMCommMessages.GetMessage(1304) + invEx.Message;
                EMException.EMDetailedDesc = invEx.ToString();
                EMException.EMErrorCode = 1304;
                throw EMException;
            } catch (NotSupportedException notSupEx) {
                EventManagementException EMException = new EventManagementException();
                EMException.EMErrorDesc = EMCommMessages.GetMessage(1305) + notSupEx.Message;
                EMException.EMDetailedDesc = notSupEx.ToString();
                EMException.EMErrorCode = 1305;
                throw EMException;
            } catch (Exception e) {
                EventManagementException EMException = new EventManagementException();
                EMException.EMErrorDesc = EMCommMessages.GetMessage(1306) + e.Message;
                EMException.EMDetailedDesc = e.ToString();
                EMException.EMErrorCode = 1306;
                throw EMException;
            }
        }

        /// <summary>
        /// Runs once the request stream is available. It writes DataPacket, waits for the reply
        /// with the synchronous GetResponse, and hands the full body to OnReceiveData. Each path
        /// sets SendFailed before allDone so that SendData reads the right result.
        /// </summary>
        private static void SendCallback(IAsyncResult asynchronousResult) {
            EMCommClientEx EMCommClientInstance = (EMCommClientEx)asynchronousResult.AsyncState;
            EMCommClientInstance.SendFailed = false;
            HttpWebResponse resEventManagmentServerResponse = null;

            try {
                Stream postStream = EMCommClientInstance.EMClientRequest.EndGetRequestStream(asynchronousResult);
                string strRequestData = EMCommClientInstance.DataPacket;

                // The body is sent as the UTF-8 bytes of DataPacket with no further encoding; for
                // example, "a=1" becomes 3 bytes. A null DataPacket makes GetBytes throw
                // ArgumentNullException, which is handled as code 1310.
                Byte[] byteData = Encoding.UTF8.GetBytes(strRequestData);

                postStream.Write(byteData, 0, byteData.Length);
                postStream.Close();

                resEventManagmentServerResponse = (HttpWebResponse) EMCommClientInstance.EMClientRequest.GetResponse();

                Stream streamResponse = resEventManagmentServerResponse.GetResponseStream();
                StreamReader sreader = new StreamReader(streamResponse);
                string strResultData = sreader.ReadToEnd();

                // The whole reply is read into one string before OnReceiveData runs; an exception
                // thrown by that handler falls into the catch blocks below and marks the send as
                // failed.
                EMCommClientInstance.OnReceiveData(strResultData);

                streamResponse.Close();
                sreader.Close();

                EMCommClientInstance.SendFailed = false;
                resEventManagmentServerResponse.Close();

                EMCommClientInstance.allDone.Set();

            } catch (WebException webEx) {

                string strErrorMessage = EMCommMessages.GetMessage(1307);
                strErrorMessage += webEx.Message;
                // Every catch block follows the same steps: report through OnError with its own
                // code, set SendFailed, abort the request, and set allDone so that SendData stops
                // waiting.
                EMCommClientInstance.OnError(1307, strErrorMessage, webEx.ToString());
                EMCommClientInstance.SendFailed = true;

                EMCommClientInstance.EMClientRequest.Abort();
                EMCommClientInstance.allDone.Set();

            } catch (ProtocolViolationException ProtEx) {

                string strErrorMessage = EMCommMessages.GetMessage(1308);
                strErrorMessage += ProtEx.Message;
                EMCommClientInstance.OnError(1308, strErrorMessage, ProtEx.ToString());
                EMCommClientInstance.SendFailed = true;

                EMCommClientInstance.EMClientRequest.Abort();
                EMCommClientInstance.allDone.Set();

            } catch (IOException ioEx) {

                string strErrorMessage = EMCommMessages.GetMessage(1309);
                strErrorMessage += ioEx.Message;
                EMCommClientInstance.OnError(1309, strErrorMessage, ioEx.ToString());
                EMCommClientInstance.SendFailed = true;

                EMCommClientInstance.EMClientRequest.Abort();
                EMCommClientInstance.allDone.Set();

            } catch (ArgumentNullException nullEx) {

                string strErrorMessage = EMCommMessages.GetMessage(1310);
                strErrorMessage += nullEx.Message;
                EMCommClientInstance.OnError(1310, strErrorMessage, nullEx.ToString());
                EMCommClientInstance.SendFailed = true;

                EMCommClientInstance.EMClientRequest.Abort();
                EMCommClientInstance.allDone.Set();

            } catch (InvalidOperationException invEx) {

                string strErrorMessage = EMCommMessages.GetMessage(1311);
                strErrorMessage += invEx.Message;
                EMCommClientInstance.OnError(1311, strErrorMessage, invEx.ToString());
                EMCommClientInstance.SendFailed = true;

                EMCommClientInstance.EMClientRequest.Abort();
                EMCommClientInstance.allDone.Set();

            } catch (NotSupportedException notSupEx) {

                string strErrorMessage = EMCommMessages.GetMessage(1312);
                strErrorMessage += notSupEx.Message;
                EMCommClientInstance.OnError(1312, strErrorMessage, notSupEx.ToString());
                EMCommClientInstance.SendFailed = true;

                EMCommClientInstance.EMClientRequest.Abort();
                EMCommClientInstance.allDone.Set();

            } catch (Exception e) {

                string strErrorMessage = EMCommMessages.GetMessage(1313);
                strErrorMessage += e.Message;
                EMCommClientInstance.OnError(1313, strErrorMessage, e.ToString());
                EMCommClientInstance.SendFailed = true;

                EMCommClientInstance.EMClientRequest.Abort();
                EMCommClientInstance.allDone.Set();
            } finally {
                // A failed read or reply handler still releases the connection.
                if (resEventManagmentServerResponse != null)
                    resEventManagmentServerResponse.Close();
            }
        }

        /// <summary>
        /// Passes straight to the base handler; SendCallback uses a different overload that takes
        /// the code first plus a detailed text.
        /// </summary>
        override public void OnError(string strErrorDesc, int iErrorCode) {
            base.OnError(strErrorDesc, iErrorCode);
        }

        /// <summary>
        /// Throws the given exception unchanged; it is not wrapped in an EventManagementException
        /// here.
        /// </summary>
        public void ThrowException(Exception Ex) {
            throw Ex;
        }
    }
}
