/*
 * Polls a set of remote destinations for desktop screenshots on a timer and reports each result as
 * an event. On each tick it walks the destination collection. For each destination it serializes
 * an image request, connects, sends it and disconnects. Replies come in through the OnReceiveData
 * override, which deserializes them and raises On_Desktop_Image_Received with either a bitmap or a
 * failure reason. When sending to a destination throws, a background thread pings the host to tell
 * an unreachable machine from one that answers pings. GetDesktopImage does a one-off synchronous
 * fetch over the same connection, briefly switching it out of asynchronous mode.
 */
using System;
using System.Drawing;
using EventManagementUtil.XMLLib.Response;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.EMCOMM;
using EventManagementUtil.EMXMLSerializer;

namespace EventManagementUtil
{
    public class EMDNBMonitoringClient:EMCommClientEx
    {

        #region delegate decleration
        /// <summary>
        /// Raised for request and transport failures, with the message wrapped in a new Exception.
        /// Subscribers can be called from the timer's thread-pool thread as well as from the
        /// caller's thread.
        /// </summary>
        public delegate void OnErrorOccured(object sender, Exception e);
        OnErrorOccured m_OnErrorOccured;
        public event OnErrorOccured On_Error_Occured
        {
            // The Synchronized attribute locks the instance around each add and remove, so
            // subscriptions made from several threads do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnErrorOccured += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnErrorOccured -= value;
            }
        }

        /// <summary>
        /// Carries one result per destination: a bitmap on success, otherwise a failure reason from
        /// OnReceiveData or from the ping thread.
        /// </summary>
        public delegate void OnDesktopImageReceived(object sender, EMDNBMonitoringEventArgs e);
        OnDesktopImageReceived m_OnDesktopImageReceived;
        public event OnDesktopImageReceived On_Desktop_Image_Received
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnDesktopImageReceived += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnDesktopImageReceived -= value;
            }
        } 
        #endregion        

        /// <summary>
        /// Read at the start of every tick, so a collection replaced through Destinations is used
        /// from the next tick on.
        /// </summary>
        DestinationInfoCollection m_Destinations;

        System.Timers.Timer m_RefresherTimer;
        /// <summary>
        /// iRefreshInterval is in seconds, and zero is treated as one. For example, 5 gives an
        /// Interval of 5000 ms, while a negative value would make the Interval setter throw. The
        /// timer is not started here; StartMonitoring does that.
        /// </summary>
        public EMDNBMonitoringClient(DestinationInfoCollection destinations, int iRefreshInterval)
        {
            m_Destinations = destinations;
            m_RefresherTimer = new System.Timers.Timer();
            iRefreshInterval = iRefreshInterval == 0?1:iRefreshInterval;
            m_RefresherTimer.Interval = iRefreshInterval * 1000;
            m_RefresherTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_RefresherTimer_Elapsed);
        }

        /// <summary>
        /// Runs on a thread-pool thread each interval. The timer keeps its default auto-reset, so
        /// ticks repeat until StopMonitoring.
        /// </summary>
        void m_RefresherTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            startRequestForImages();
        }

        public void StartMonitoring()
        {
            m_RefresherTimer.Start();
        }

        public void StopMonitoring()
        {
            m_RefresherTimer.Stop();
        }

        public DestinationInfoCollection Destinations
        {
            get
            {
                return m_Destinations;
            }
            set
            {
                m_Destinations = value;
            }
        }

        /// <summary>
        /// Destinations are handled one after another. The try sits inside the loop, so a failure
        /// on one destination is reported and the loop goes on to the next.
        /// </summary>
        private void startRequestForImages()
        {

            foreach (DestinationInfo destination in m_Destinations)
            {

                try
                {
                    EventManagementXMLSerializer objEMXmlSerializer = new EventManagementXMLSerializer();

                    //create desktop image request packet
                    EventManagementUtil.XMLLib.Request.DesktopImageReq objDesktopImageReq = new DesktopImageReq(destination);

                    //create authentication request packet if authentication is required.
                    if (destination.RequiredAuth)
                    {
                        objDesktopImageReq.AuthenticationInfo = new AuthenticationReq(destination.UserName, destination.Password);
                    }
                    else
                    {
                        // Empty credentials still fill AuthenticationInfo, so the request never
                        // carries a null authentication object.
                        objDesktopImageReq.AuthenticationInfo = new AuthenticationReq(string.Empty, string.Empty);
                    }

                    
                    string strData = objEMXmlSerializer.SerializeEMXMLObject(objDesktopImageReq);

                    

                    // No reply is read here. Replies are handled by the OnReceiveData override,
                    // which takes the destination from the response itself rather than from this
                    // loop.
                    if (ConnectToServer(destination.ServerIPAddress, destination.ServerPort))
                    {
                        if (!SendData(strData))
                        {
                            strData = "";//SendData is there on parent class (EMCommClientEx)
                        }

                    }

                    // Runs whether or not the connect or the send succeeded, so the next
                    // destination starts from a fresh connection.
                    Disconnect();
                    
                }
                catch (Exception ex)
                {
                    // The ping runs on a background thread, so this loop is not held up by the 100
                    // ms ping timeout, and the thread does not keep the process alive on exit. Its
                    // result arrives later as a separate On_Desktop_Image_Received event for this
                    // destination.
                    new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(TryPingingInAThread)) { IsBackground = true }.Start(destination);                    

                    string strErrorMsg = "An error occured while sending retrieve layout request.Details " + ex.Message;

                    if (m_OnErrorOccured != null)
                    {
                        m_OnErrorOccured.Invoke(this, new Exception(strErrorMsg));
                    }
                }
            }
        }

        /// <summary>
        /// Passes the error callback to subscribers as an Exception, then lets the base
        /// implementation handle it as well.
        /// </summary>
        public override void OnError(int iErrorCode, string strErrorDesc, string strErrorDetailedDesc)
        {            
            string strDetailErrorDesc = "An error occured while requesting desktop image." + strErrorDesc + " Details " + strErrorDetailedDesc;

            if (m_OnErrorOccured != null)
            {
                m_OnErrorOccured.Invoke(this, new Exception(strDetailErrorDesc));
            }

            base.OnError(iErrorCode, strErrorDesc, strErrorDetailedDesc);
        }

        /// <summary>
        /// Works like the overload above but forwards the description unchanged.
        /// </summary>
        public override void OnError(string strErrorDesc, int iErrorCode)
        {
            if (m_OnErrorOccured != null)
            {
                m_OnErrorOccured.Invoke(this, new Exception(strErrorDesc));
            }

            base.OnError(strErrorDesc, iErrorCode);
        }

        /// <summary>
        /// Null or empty data raises no image event but is still passed to the base. A reply with
        /// Succeeded false becomes ZENMETRO_VIEWER_NOT_RUNNING. Otherwise the Base64 payload is
        /// decoded into a bitmap and sent with the destination; its MemoryStream is left open,
        /// which a Bitmap loaded from a stream needs for its lifetime. Any exception, whether from
        /// parsing, decoding or a subscriber, goes to On_Error_Occured and skips the base call.
        /// </summary>
        protected override void OnReceiveData(string strData)
        {                       

            try
            {
                #region if no error occured
                if (!string.IsNullOrEmpty(strData))
                {
                    DesktopImageResp objDesktopImageResp = this.ProcessReponse(strData);
                    DestinationInfo destination = objDesktopImageResp.Destination;

                    if (!objDesktopImageResp.Succeeded)
                    {
                        if (m_OnDesktopImageReceived != null)
                        {
                            m_OnDesktopImageReceived.Invoke(this, new EMDNBMonitoringEventArgs(destination,EM_FAILURE_REASON.ZENMETRO_VIEWER_NOT_RUNNING));
                        }
                    }
                    else
                    {
                        //here we convert string to binary then bitmap
                        Bitmap bmpCapturedImage = (Bitmap)(System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.Convert.FromBase64String(objDesktopImageResp.Base64))));
                        if (bmpCapturedImage != null)
                        {
                            if (m_OnDesktopImageReceived != null)
                            {
                                m_OnDesktopImageReceived.Invoke(this, new EMDNBMonitoringEventArgs(destination, bmpCapturedImage));
                            }
                        }
                        else
                        {   
                            if (m_OnDesktopImageReceived != null)
                            {
                                m_OnDesktopImageReceived.Invoke(this, new EMDNBMonitoringEventArgs(destination, EM_FAILURE_REASON.UNKNOWN));
                            }
                        }
                    }
                    
                }
#endregion

                base.OnReceiveData(strData);
            }
            catch (Exception e)
            {                
                if (m_OnErrorOccured != null)
                {
                    m_OnErrorOccured.Invoke(this, e);
                }
            }
        }

        /// <summary>
        /// Deserializes the XML into a DesktopImageResp. A result of another type comes back as
        /// null, which makes the Destination read in OnReceiveData throw and be reported as an
        /// error.
        /// </summary>
        private DesktopImageResp ProcessReponse(string strXmlResponse)
        {
            try
            {
                
                //deserialization              
                EventManagementXMLSerializer serializer = new EventManagementXMLSerializer();
                return serializer.DeSerializeEMXMLString(strXmlResponse, typeof(DesktopImageResp))as DesktopImageResp;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Tells apart the two failure kinds: no ping reply gives PINGING_FAILED, and a reply when
        /// the request failed gives ZENMETRO_SERVER_NOT_RUNNING.
        /// </summary>
        void TryPingingInAThread(object param)
        {
            // A param that is not a DestinationInfo gives null here, and the exception that
            // follows is reported as PINGING_FAILED.
            DestinationInfo destination = param as DestinationInfo;
            try
            {
                using (System.Net.NetworkInformation.Ping objPinger = new System.Net.NetworkInformation.Ping())
                {
                    // Waits at most 100 ms for a reply. Any status other than Success, such as a
                    // timeout, counts as a failed ping.
                    System.Net.NetworkInformation.PingReply objReply = objPinger.Send(destination.ServerIPAddress, 100);
                    if (objReply.Status != System.Net.NetworkInformation.IPStatus.Success)
                    {                        
                        if (m_OnDesktopImageReceived != null)
                        {
                            m_OnDesktopImageReceived.Invoke(this, new EMDNBMonitoringEventArgs(destination, EM_FAILURE_REASON.PINGING_FAILED));
                        }
                    }
                    else
                    {
                        if (m_OnDesktopImageReceived != null)
                        {
                            m_OnDesktopImageReceived.Invoke(this, new EMDNBMonitoringEventArgs(destination, EM_FAILURE_REASON.ZENMETRO_SERVER_NOT_RUNNING));                            
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from Send, such as a host that cannot be resolved, are treated the
                // same as no reply.
                if (m_OnDesktopImageReceived != null)
                {
                    m_OnDesktopImageReceived.Invoke(this, new EMDNBMonitoringEventArgs(destination, EM_FAILURE_REASON.PINGING_FAILED));
                }
            }
        }

        /// <summary>
        /// Fetches one image synchronously and returns the parsed reply instead of raising events.
        /// If the connect or the send fails, the empty DesktopImageResp built first is returned. If
        /// the reply is of another type, the result is null. Exceptions are rethrown after the
        /// finally block restores the asynchronous mode.
        /// </summary>
        public DesktopImageResp GetDesktopImage(DestinationInfo destination)
        {
            // Saved before the try, so the finally block can put the original mode back even when
            // serialization or the network call throws.
            bool bWasAsynchronous = this.IsAsynchronous;
            try
            {
                DesktopImageResp objDesktopImageResp = new DesktopImageResp();

                EventManagementXMLSerializer objEMXmlSerializer = new EventManagementXMLSerializer();
                DesktopImageReq objDesktopImageReq = new DesktopImageReq(destination);

                if (destination.RequiredAuth)
                {
                    objDesktopImageReq.AuthenticationInfo = new AuthenticationReq(destination.UserName, destination.Password);
                }
                else
                {
                    objDesktopImageReq.AuthenticationInfo = new AuthenticationReq(string.Empty, string.Empty);
                }

                string strData = objEMXmlSerializer.SerializeEMXMLObject(objDesktopImageReq);



                // This switches the shared connection to synchronous mode for this fetch only;
                // the mode it had is restored below, so timer-driven polling goes on as before.
                this.IsAsynchronous = false;

                if (ConnectToServer(destination.ServerIPAddress, destination.ServerPort))
                {
                    if (base.SendData(strData))
                    {
                        string strResponse = string.Empty;
                        base.ReceiveData(ref strResponse);
                        objDesktopImageResp = objEMXmlSerializer.DeSerializeEMXMLString(strResponse, typeof(DesktopImageResp)) as DesktopImageResp;
                    }
                }

                this.Disconnect();

                return objDesktopImageResp;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                this.IsAsynchronous = bWasAsynchronous;
            }
        }
        
    }
}
