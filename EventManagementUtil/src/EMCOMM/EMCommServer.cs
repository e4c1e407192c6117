/*
 * Runs a blocking HTTP accept loop on one HttpListener, and derived classes handle each request by
 * overriding OnClientRequest. A caller sets URIPrefixes or Port before calling StartListening.
 * StartEMServer then registers the addresses and starts the listener, and StartListening passes
 * each received context to OnClientRequest until m_bContinueListen turns false. StopListening
 * clears that flag and closes the shared listener, which unblocks a pending GetContext. Listener
 * failures are rewrapped as EventManagementException, with a numeric code and an EMCommMessages
 * text followed by the original message.
 */
using System;
using EventManagementUtil.EMException;
using EventManagementUtil.EMMessages;
using System.Net;

namespace EventManagementUtil.EMCOMM
{
    /// <summary>
    /// Base class for HTTP based remote communication server
    /// </summary>
    public abstract class EMCommServer
    {
        /// <summary>
        /// The HTTP listener
        /// </summary>
        protected internal HttpListener EMServerListener;


        private const int errorEMServerListenFailed = 2001;
        private const int errorEMServerStopFailed = 2002;

        /// <summary>
        /// Zero or less means no loopback fallback address can be built, so URIPrefixes must be set
        /// instead.
        /// </summary>
        private int EMServerPort;

        private string[] EMURIPrefixes;

        /// <summary>
        /// Set only through OnError and read back by LastError; it stays 0 until OnError runs.
        /// </summary>
        private int EMErrCode;

        private string strEMErrorDesc;

        /// <summary>
        /// Controls the communications life cycle.
        /// </summary>
        protected bool m_bContinueListen;

       
        /// <summary>
        /// Constructor for EMCommServer
        /// </summary>
        public EMCommServer()
        {
            // One listener serves the object's whole life, so after StopListening closes it a
            // second StartListening would hit ObjectDisposedException while adding prefixes.
            EMServerListener = new HttpListener();
            EMServerPort = 0;
            EMErrCode = 0;
            strEMErrorDesc = "";
            // Nothing in this class sets the flag back to true once StopListening clears it.
            m_bContinueListen = true;
        }

        /// <summary>
        /// Destructor for EMCommServer
        /// </summary>
        ~EMCommServer()
        {
        }

        /// <summary>
        /// The server port
        /// </summary>
        public int Port
        {
            // Not validated; it is read only when URIPrefixes is null.
            get { return EMServerPort; }
            set { EMServerPort = value; }
        }

        /// <summary>
        /// The URI Prefixes for EM communication the server support.
        /// </summary>
        public string[] URIPrefixes
        {
            // When this is not null it takes precedence over Port, even if the array is empty.
            get { return EMURIPrefixes; }
            set { EMURIPrefixes = value; }
        }


        /// <summary>
        /// Gets the last error code.
        /// </summary>
        public int LastError
        {
            get { return EMErrCode; }

        }

        /// <summary>
        /// Starts listening for clients requests
        /// </summary>
        /// <returns>Indicates weather listening started successfully</returns>
        public virtual bool StartListening()
        {
            HttpListenerContext EMClientContext;

            EventManagementException EMExp;

            try
            {
                // This returns false only when there are no prefixes and Port is not positive;
                // other start failures arrive as exceptions.
                if (!StartEMServer())
                {
                    return false;
                }

                // The flag is checked only between requests, so clearing it does not interrupt a
                // GetContext that is already waiting.
                while (m_bContinueListen)
                {
                    // GetContext blocks, and each request is handled on this thread before the
                    // next is accepted, so a slow OnClientRequest delays every later client.
                    EMClientContext = EMServerListener.GetContext();
                    OnClientRequest(EMClientContext);
                }

                return true;

            }
            catch (EventManagementException EMExp1)
            {
                // Passing this type through unchanged keeps the codes from StartEMServer (1407 to
                // 1410) and from an overriding OnClientRequest, instead of turning them into 1403
                // below.
                throw EMExp1;
            }
            catch (HttpListenerException HttpListenerExp)
            {
                // This includes closing the listener while GetContext is waiting, so a normal stop
                // usually ends here rather than at return true.
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1400;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1400) + HttpListenerExp.Message;
                EMExp.EMDetailedDesc = HttpListenerExp.ToString();
                throw EMExp;
            }
            catch (ObjectDisposedException ObjectDisposedExp)
            {
                // ObjectDisposedException derives from InvalidOperationException, so this clause
                // must stay above the next one for 1401 to be reachable.
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1401;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1401) + ObjectDisposedExp.Message;
                EMExp.EMDetailedDesc = ObjectDisposedExp.ToString();
                throw EMExp;
            }
            catch (InvalidOperationException InvalidOpExp)
            {
                // An empty URIPrefixes array starts the listener with no prefixes, and GetContext
                // then raises this type, giving 1402.
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1402;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1402) + InvalidOpExp.Message;
                EMExp.EMDetailedDesc = InvalidOpExp.ToString();
                throw EMExp;
            }
            catch (Exception ExcepMsg)
            {
                // Any other exception ends up here as 1403, including those from an
                // OnClientRequest override that are not EventManagementException.
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1403;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1403) + ExcepMsg.Message;
                EMExp.EMDetailedDesc = ExcepMsg.ToString();
                throw EMExp;

            }
        }

        /// <summary>
        /// Stops listening for HTTP based communications.
        /// </summary>
        /// <returns>Indicates weather communication was successfully stopped</returns>
        public virtual bool StopListening()
        {
            EventManagementException EMExp;
            try
            {
                // The flag is cleared before Close so that a loop returning from GetContext sees
                // it and does not accept again.
                m_bContinueListen = false;
                // Close disposes the listener, so this object cannot be started again afterwards.
                EMServerListener.Close();
                return true;
            }
            catch (ObjectDisposedException HttpListenerExceptionMsg)
            {
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1404;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1404) + HttpListenerExceptionMsg.Message;
                EMExp.EMDetailedDesc = HttpListenerExceptionMsg.ToString();
                throw EMExp;
            }
            catch (Exception ExcepMsg)
            {
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1405;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1405) + ExcepMsg.Message;
                EMExp.EMDetailedDesc = ExcepMsg.ToString();
                throw EMExp;

            }
        }


        /// <summary>
        /// Called when a client request has successfully been recieved.
        /// </summary>
        /// <param name="EMClientContext">The EMClientContext recieved</param>
        public virtual void OnClientRequest(HttpListenerContext EMClientContext)
        {

        }

        /// <summary>
        /// Called when Server has struck an error, such as network error etc
        /// </summary>
        /// <param name="errCode">the error number</param>
        /// <param name="strErrorDesc">the error description</param>
        public virtual void OnError(int errCode, String strErrorDesc)
        {
            // LastError reads back the code; this base version only records the values and does
            // nothing else.
            EMErrCode = errCode;
            strEMErrorDesc = strErrorDesc;
        }


        /// <summary>
        /// Starts HTTP Server 
        /// </summary>
        /// <returns>bool</returns>
        protected bool StartEMServer()
        {
            bool bRet = true;

            String sPrefix;

            String sLocalPrefix;

            EventManagementException EMExp;


            try
            {
                // Explicit prefixes win over Port whenever the array is not null.
                if (EMURIPrefixes != null)
                {
                    foreach (String sPrefix1 in EMURIPrefixes)
                    {
                        sPrefix = sPrefix1;
                        // Each prefix must end in "/"; a null entry gives ArgumentNullException
                        // (1409), and a malformed one falls to 1410.
                        this.EMServerListener.Prefixes.Add(sPrefix);
                    }

                }
                else if (EMServerPort > 0)
                {
                    sLocalPrefix = "http://127.0.0.1:" + EMServerPort.ToString() + "/";
                    this.EMServerListener.Prefixes.Add(sLocalPrefix);
                }
                else
                {
                    // With neither prefixes nor a positive port there is nothing to listen on, so
                    // the method returns false and the listener is not started.
                    bRet = false;
                    EMExp = new EventManagementException();
                    EMExp.EMErrorCode = 1406;
                    EMExp.EMErrorDesc = EMCommMessages.GetMessage(1406);
                    EMExp.EMDetailedDesc = EMCommMessages.GetMessage(1406) + "Failed to start EM Server at http://127.0.0.1:";
                    return false;
                }

                // Start can fail with HttpListenerException, for example when another process
                // already holds a prefix, which gives 1407.
                EMServerListener.Start();
                bRet = true;

            }
            catch (EventManagementException EMExp1)
            {
                // The exception is passed through so that StartListening can pass it on with its
                // code unchanged.
                bRet = false;
                throw EMExp1;
            }
            catch (HttpListenerException HttpListenerExp)
            {
                bRet = false;
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1407;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1407) + HttpListenerExp.Message;
                EMExp.EMDetailedDesc = HttpListenerExp.ToString();
                throw EMExp;
            }
            catch (ObjectDisposedException ObjectDisposedExp)
            {
                bRet = false;
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1408;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1408) + ObjectDisposedExp.Message;
                EMExp.EMDetailedDesc = ObjectDisposedExp.ToString();
                throw EMExp;

            }
            catch (ArgumentNullException ArgNullExp)
            {
                bRet = false;
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1409;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1409) + ArgNullExp.Message;
                EMExp.EMDetailedDesc = ArgNullExp.ToString();
                throw EMExp;
            }
            catch (Exception ExcepMsg)
            {
                bRet = false;
                EMExp = new EventManagementException();
                EMExp.EMErrorCode = 1410;
                EMExp.EMErrorDesc = EMCommMessages.GetMessage(1410) + ExcepMsg.Message;
                EMExp.EMDetailedDesc = ExcepMsg.ToString();
                throw EMExp;

            }
           
            return bRet;
        }



    }
}
