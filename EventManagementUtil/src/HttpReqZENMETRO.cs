/*
 * Runs a batch of requests to ZENMETRO servers on a BackgroundWorker thread, one destination after
 * another, and gives back whether every request succeeded. OnDoWork walks the list of destination
 * and request pairs and calls Send for each; Send connects synchronously, attaches credentials,
 * serializes the request to XML, sends it, reads the reply and deserializes it into the response
 * type that getResponseType pairs with the request. Each outcome, success or failure, is pushed to
 * the UI side through ReportProgress. A single success flag is shared by OnDoWork and Send; it
 * starts true and is only ever lowered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;



using EventManagementUtil.EMXMLSerializer;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;



namespace EventManagementUtil
{
    /// <summary>
    /// Because it derives from BackgroundWorker, callers start it with RunWorkerAsync, receive one
    /// ProgressChanged per destination and read the overall bool from RunWorkerCompleted.
    /// </summary>
    public class HttpReqZENMETROClient : BackgroundWorker
    {
        /// <summary>
        /// Error code passed to ErrorManager.Log for every failure this class logs.
        /// </summary>
        private const int ERROR_CODE = 120;
        /// <summary>
        /// Overall success of the run; nothing in the class sets it back to true once any request
        /// has failed.
        /// </summary>
        private bool m_bIsDatatransferFinishedSuccessfully = true;
        private List<HttpReqData> m_StartViewerReqDataList;
        /// <summary>
        /// The list is stored by reference, so entries added to it by the caller before the run
        /// starts are also sent.
        /// </summary>
        public HttpReqZENMETROClient(List<HttpReqData> StartViewerReqDataList)
        {
            // ReportProgress throws InvalidOperationException unless this is true, and OnDoWork
            // calls it for every entry.
            WorkerReportsProgress = true;
            m_StartViewerReqDataList = StartViewerReqDataList;
        }

        /// <summary>
        /// With the empty list, a run sends nothing, reports no progress and completes with a
        /// result of true.
        /// </summary>
        public HttpReqZENMETROClient()
        {
            WorkerReportsProgress = true;
            m_StartViewerReqDataList = new List<HttpReqData>();
        }
       
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            EventManagementXMLSerializer objReqFileUtil = new EventManagementXMLSerializer();
            EMRespBase objResp = null;
           
            foreach (HttpReqData objEventData in m_StartViewerReqDataList)
            {
                
                try
                {
                   
                    // Send either returns a non-null response or throws, so objResp can be
                    // dereferenced below without a null check.
                    objResp = Send(objEventData.Destination, objEventData.RequestType);
                    HttpDataTransferEventArgs args = new HttpDataTransferEventArgs(objEventData.Destination, objResp.RespData.StatusMsg);
                    args.Resp = objResp;
                    //if the response contains failure, set the error occured property to true
                    m_bIsDatatransferFinishedSuccessfully &= objResp.RespData.Status;
                    args.ErrorOccured = !objResp.RespData.Status;
                    // The percentage is always 0; the event args travel as UserState to the
                    // ProgressChanged handler on the UI thread.
                    ReportProgress(0, args);
                 


                }
                catch (Exception ex)
                {
                    
                    // A thrown send or receive error marks this server, and so the run, as failed.
                    m_bIsDatatransferFinishedSuccessfully = false;
                    ErrorManager.Log(LOG_TYPE.ERROR, ex.Message, ERROR_CODE);

                    // A failed destination still produces a progress report, and the loop goes on
                    // to the next entry, so one unreachable server does not stop the batch.
                    ReportProgress(0, new HttpDataTransferEventArgs(objEventData.Destination, true,ex.Message));

                }

            }
            // The boxed bool becomes RunWorkerCompletedEventArgs.Result.
            e.Result = m_bIsDatatransferFinishedSuccessfully;
            // Raises the DoWork event, so any DoWork subscribers run only after all requests have
            // been sent.
            base.OnDoWork(e);
        }

        /// <summary>
        /// This method sends the request to the destination and returns its response
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="Request"></param>
        /// <returns></returns>
        public EMRespBase Send(DestinationInfo destination, EMReqBase Request)
        {

            // Every failure inside is rethrown as a plain Exception carrying only the original
            // message, and this outer catch wraps it once more, so callers see the message text
            // but not the original exception type.
            try
            {
               
                //first create the http communication client
                EMHttpComClient comClient = new EMHttpComClient();

                EventManagementXMLSerializer objReqFileUtil = new EventManagementXMLSerializer();

                

                //Send the request sync mode to ZENMETRO server
                try
                {
                    // Synchronous mode makes SendData and ReceiveData block, which is what lets
                    // the receive step below follow directly after the send.
                    comClient.IsAsynchronous = false;
                comClient.ConnectToServer(destination.ServerIPAddress, destination.ServerPort);
               
                    // AuthenticationInfo is set on every path, either with the destination's
                    // credentials or with empty strings, so the serialized request always carries
                    // an authentication element.
                    if (destination.RequiredAuth)
                    {
                        Request.AuthenticationInfo = new XMLLib.Request.AuthenticationReq(destination.UserName, destination.Password);
                    }
                    else
                {
                    Request.AuthenticationInfo = new XMLLib.Request.AuthenticationReq(string.Empty,string.Empty);
                }
                    string Data = objReqFileUtil.SerializeEMXMLObject(Request);
                    comClient.SendData(Data);

                    
                }
                catch (Exception ex)
                {
                    // Send also lowers the shared flag on each failure path, so it is marked even
                    // when Send is called directly outside a worker run.
                    m_bIsDatatransferFinishedSuccessfully = false;
                    string strMessage = ex.Message;
                    throw new Exception(strMessage);
                }

                //Receive response

                string strData = string.Empty;
                try
                {
                    // strData stays empty if nothing is received, which the null-response branch
                    // below turns into a generic message.
                    comClient.ReceiveData(ref strData);
                }
                catch (Exception ex)
                {
                    m_bIsDatatransferFinishedSuccessfully = false;
                    string strMessage = ex.Message;
                    throw new Exception(strMessage);
                } 

                // The expected response type comes from the request's runtime type, e.g. a
                // StopStreamingReq is parsed as StopStreamingResp.
                EMRespBase Response = DeserializeResponse(strData, getResponseType(Request));
                if (Response != null)
                {
                    return Response;

                }
                else
                {
                    m_bIsDatatransferFinishedSuccessfully = false;
                    // When the reply could not be parsed, the raw reply text becomes the error
                    // message; an empty reply gives the fixed text instead.
                    string strMessage = string.IsNullOrEmpty(strData) ? "error occured while receiving respose" : strData;
                    throw new Exception(strMessage);
                }
            }
            catch (Exception ex)
            {
                m_bIsDatatransferFinishedSuccessfully = false;
                string strMessage = ex.Message;
                throw new Exception(strMessage);
            }

        }
        /// <summary>
        /// Checks are made in order and the first matching request type wins; request types not
        /// listed fall through to the base request type.
        /// </summary>
        private Type getResponseType(EMReqBase Request)
        {
            if (Request is SendLayoutReq)
            {
                return typeof(SendLayoutResp);
            }
            else if (Request is AddEventItemReq)
            {
                return typeof(AddEventItemResp);
            }
            else if (Request is AddEventReq)
            {
                return typeof(AddEventResp);
            }
            else if (Request is StartStreamingReq)
            {
                return typeof(StartStreamingResp);
            }
            else if (Request is StopStreamingReq)
            {
                return typeof(StopStreamingResp);
            }
            else if (Request is SystemOperationReq)
            {
                return typeof(SystemOperationResp);
            }
            else if (Request is getSystemInfoReq)
            {
                return typeof(getSystemInfoResp);
            }
            else if (Request is SetLicenseInfoReq)
            {
                return typeof(SetLicenseInfoResp);
            }
            else if (Request is SetViewerUrlDetailsReq)
            {
                return typeof(SetViewerUrlDetailsResp);
            }
            else if (Request is ResetViewerUrlReq)
            {
                return typeof(ResetViewerUrlResp);
            }
            else if (Request is RetrieveLicenseInfoReq)
            {
                return typeof(RetrieveLicenseInfoResp);
            }
            else if (Request is DeleteLayoutReq)
            {
                return typeof(DeleteLayoutResp);
            }
            else if (Request is SetMultipleLayoutReq)
            {
                return typeof(SetMultipleLayoutResp);
            }
            else if (Request is ResetMultipleLayoutReq)
            {
                return typeof(ResetMultipleLayoutResp);
            }
                
            else if (Request is StartZENMETROViewerReq)
            {
                return typeof(StartZENMETROViewerResp);
            }
            else if (Request is RestartZENMETROViewerReq)
            {
                return typeof(RestartZENMETROViewerResp);
            }
            else if (Request is RetrieveLayoutShowLogReq)
            {
                return typeof(RetrieveLayoutShowLogResp);
            }
            else if (Request is SystemInfoRequestEx)
            {
                return typeof(SystemInfoResponseEx);
            }
            return typeof(EMReqBase);
            
        }
        /// <summary>
        /// Any deserialization exception is logged and turned into null, which Send treats as a
        /// failed exchange.
        /// </summary>
        private EMRespBase DeserializeResponse(string strData, Type type)
        {
            try
            {
                EventManagementXMLSerializer objReqFileUtil = new EventManagementXMLSerializer();
                return (EMRespBase)objReqFileUtil.DeSerializeEMXMLString(strData, type);
            }
            catch (Exception ex)
            {
                ErrorManager.Log(LOG_TYPE.ERROR, "An error occured while processing respose for authentication request", ex, ERROR_CODE);
                return null;

            }

        }

        /// <summary>
        /// Maps the listed request types to a user-facing error text; any other type gets an empty
        /// string.
        /// </summary>
        private string GetErrorMessageCorresspondingToRequestType(EMReqBase RequestType)
        {
            if (RequestType is SendLayoutReq)
            {
                return "An error occured while sending layout";
            }
            else if (RequestType is AddEventItemReq)
            {
                return "An error occured while sending add event item request";
            }
            else if (RequestType is AddEventReq)
            {
                return "An error occured while sending add event item request";
            }
            else if (RequestType is StartStreamingReq)
            {
                return "An error occured while sending start streaming request";
            }
            else if (RequestType is StopStreamingReq)
            {
                return "An error occured while sending stop streaming request";
            }
            else if (RequestType is SystemOperationReq)
            {
                return "An error occured while sending system operation request";
            }
            else if (RequestType is getSystemInfoReq)
            {
                return "An error occured while sending get sytstem info request";
            }
            else if (RequestType is SetLicenseInfoReq)
            {
                return "An error occured while sending set License info request";
            }

            else if (RequestType is SetViewerUrlDetailsReq)
            {
                return "An error occured while sending  add viwer url request";
            }
            return string.Empty;
            
        }

        /// <summary>
        /// Produces a display name for a request; for a start streaming request it adds the layout
        /// name, e.g. layout Hall gives "Start viewer  request (Layout:Hall)". Unlisted types get
        /// an empty string.
        /// </summary>
        private string GetRequestName(EMReqBase RequestType)
        {
            if (RequestType is SendLayoutReq)
            {
                return "Send layout request";
            }
            else if (RequestType is AddEventItemReq)
            {
                return "Add event item request";
            }
            else if (RequestType is AddEventReq)
            {
                return "Add event item request";
            }
            else if (RequestType is StartStreamingReq)
            {
                StartStreamingReq objstartStreamingReq = RequestType as StartStreamingReq;

                return "Start viewer  request (Layout:" + objstartStreamingReq.Layout.ZENMETROLayoutName + ")";
            }
            else if (RequestType is StopStreamingReq)
            {
                return "Stop streaming request";
            }
            else if (RequestType is SystemOperationReq)
            {
                return "System operation request";
            }
            else if (RequestType is getSystemInfoReq)
            {
                return "Get system info request";
            }
            else if (RequestType is SetLicenseInfoReq)
            {
                return "Set license info request";
            }
            else if (RequestType is SetViewerUrlDetailsReq)
            {
                return "Add viewer request";
            }
            return string.Empty;

        }
       
    }

    /// <summary>
    /// One unit of work for the worker: the server to contact and the request to send there,
    /// consumed in list order by OnDoWork.
    /// </summary>
    public class HttpReqData
    {
        private DestinationInfo m_Destination = null;
        /// <summary>
        /// Property representing the http destination
        /// </summary>
        public DestinationInfo Destination
        {
            get
            {
                return m_Destination;
            }
            set
            {
                m_Destination = value;
            }
        }
        private EventManagementUtil.XMLLib.Request.EMReqBase m_RequestType = null;
        /// <summary>
        /// Property representing the request to be sent to the destination.
        /// </summary>
        public EventManagementUtil.XMLLib.Request.EMReqBase RequestType
        {
            get
            {
                return m_RequestType;
            }
            set
            {
                m_RequestType = value;
            }
        }

        public HttpReqData(DestinationInfo destination, EventManagementUtil.XMLLib.Request.EMReqBase RequestType)
        {
            m_Destination = destination;
            m_RequestType = RequestType;
           

            
        }
        
    }
}
