/*
 * Sends a layout-details retrieval request to one destination on a background thread and reports
 * back through three events. The worker fills the request's authentication from the destination,
 * serializes it, connects, sends, and then waits in ReceiveData. The reply reaches OnReceiveData,
 * which deserializes it and raises the error, completion and progress events in that order.
 * Handlers run on the worker thread, and the request given to the constructor has its
 * AuthenticationInfo overwritten.
 */
using EventManagementUtil.EMCOMM;
using EventManagementUtil.EMException;
using EventManagementUtil.EMXMLSerializer;
using System;
using EventManagementUtil.XMLLib;
using System.Threading;

namespace EventManagementUtil
{
    public class EMLayoutRetrievingClient:EMCommClient
    {
        public delegate void OnErrorOccured(object sender, Exception e);
        public delegate void OnRetrievalProgress(object sender, LayoutRetrievalEventArgs e);
        /// <summary>
        /// The flag is true only when the reply deserialized as a layout-details response whose
        /// Status is true.
        /// </summary>
        public delegate void OnRetrievalComplettion(object sender, bool bIsSuccessfullyCompleted);

        public event OnErrorOccured On_Error_Occured;
        public event OnRetrievalProgress On_Retrieval_Progress;
        public event OnRetrievalComplettion On_Retrieval_Complettion;

        DestinationInfo m_Destination = null;
        XMLLib.Request.RetrieveLayoutDetailsReq m_retrieveLayoutDetailsReq = null;

        public EMLayoutRetrievingClient(DestinationInfo destinationInfo, XMLLib.Request.RetrieveLayoutDetailsReq retrieveLayoutDetailsReq)
        {
            m_retrieveLayoutDetailsReq = retrieveLayoutDetailsReq;
            m_Destination = destinationInfo;
        }

        /// <summary>
        /// Sends the retrieve layout request to destination asynchronously
        /// </summary>
        public void RetrieveLayoutAsynchronously()
        {
            // Returns at once and delivers results only through the events; as a background
            // thread, the worker does not keep the process alive until they are raised.
            Thread thd = new Thread(this.RetreiveLayout);
            thd.SetApartmentState(ApartmentState.MTA);
            thd.IsBackground = true;
            thd.Start();
        }

        /// <summary>
        /// Sends retrieve request to server
        /// </summary>
        private void RetreiveLayout()
        {
            try
            {
                EventManagementXMLSerializer objXMLSerializer = new EventManagementXMLSerializer();

                // Credentials are copied from the destination only when it requires
                // authentication. Otherwise empty strings are sent, whatever the destination's
                // UserName and Password hold.
                if (m_Destination.RequiredAuth)
                {
                    m_retrieveLayoutDetailsReq.AuthenticationInfo = new XMLLib.Request.AuthenticationReq(m_Destination.UserName, m_Destination.Password);
                }
                else
                {
                    m_retrieveLayoutDetailsReq.AuthenticationInfo = new XMLLib.Request.AuthenticationReq(string.Empty, string.Empty);
                }

                //Serializing the Request
                string strRequestObject = objXMLSerializer.SerializeEMXMLObject(m_retrieveLayoutDetailsReq);

                // Connect, send and receive run in that order. An exception from any of them, or
                // from serialization, lands in the catch below.
                ConnectToServer(m_Destination.ServerIPAddress, m_Destination.ServerPort);

                SendData(strRequestObject);

                // ReceiveData hands the reply to OnReceiveData, which raises the completion.
                string strResponse = string.Empty;
                ReceiveData(ref strResponse);
            }
            catch (Exception objException)
            {
                // This failure path raises the error event and then a false completion, so
                // subscribers still see a completion.
                string strMsg = "An error occured while sending retrieve layout request." +
                                "Details " + objException.Message;
                On_Error_Occured(this, new Exception(strMsg));
                On_Retrieval_Complettion(this, false);
            }
        }


        #region EMCommClient overrides 

        public override void OnError(int iErrorCode, string strErrorDesc, string strErrorDetailedDesc)
        {
            // Joins both descriptions before the base handler runs; for example, "Connection
            // refused" and "timeout" become "Connection refused Details timeout".
            string strMsg = string.Format("{0} Details {1}", strErrorDesc, strErrorDetailedDesc);
            On_Error_Occured(this, new Exception(strMsg));
            base.OnError(iErrorCode, strErrorDesc, strErrorDetailedDesc);
        }

        public override void OnError(string strErrorDesc, int iErrorCode)
        {
            On_Error_Occured(this, new Exception(strErrorDesc));
            base.OnError(strErrorDesc, iErrorCode);
        }

        /// <summary>
        /// Function to handle the Incoming response
        /// </summary>
        protected override void OnReceiveData(string strData)
        {
            try
            {
                //Converting the incoming string to required Response Object
                EventManagementXMLSerializer objEMXMLSerializer = new EventManagementXMLSerializer();

                XMLLib.Response.RetrieveLayoutDetailsResp ObjResponseData = new XMLLib.Response.RetrieveLayoutDetailsResp();
                ObjResponseData = objEMXMLSerializer.DeSerializeEMXMLString(strData, ObjResponseData.GetType())as XMLLib.Response.RetrieveLayoutDetailsResp;


                // Completion reports the reply's status before progress, and the progress event
                // carries no data block. A failed reply, or one that is not a layout list, raises
                // the error first, as a failed send does.
                bool bSucceeded = ObjResponseData != null && ObjResponseData.Status;
                if (!bSucceeded)
                    On_Error_Occured(this, new Exception(ObjResponseData == null ? strData : ObjResponseData.RespMessage));
                On_Retrieval_Complettion(this, bSucceeded);
                // Progress fires after completion and always carries a null DataBlock.
                On_Retrieval_Progress(this, new LayoutRetrievalEventArgs(null));
                // The base handler runs last, after all three events.
                base.OnReceiveData(strData);
            }
            catch (Exception objException)
            {
                // An exception here raises only the error event; no completion is raised for this
                // reply.
                On_Error_Occured(this,
                    new Exception("An error occured while receiving response." +
                    "Details " + objException.Message, objException));
            }
        }

        #endregion
    }

    /// <summary>
    /// Payload of the progress event. It does not derive from EventArgs and wraps a single
    /// cell-item block, which this client always passes as null.
    /// </summary>
    public class LayoutRetrievalEventArgs
    {
        XMLLib.Objects.ZENMETROCellItemBlockData m_DataBlock;
        public XMLLib.Objects.ZENMETROCellItemBlockData DataBlock
        {
            get
            {
                return m_DataBlock;
            }

            set
            {
                m_DataBlock = value;
            }
        }

        public LayoutRetrievalEventArgs(XMLLib.Objects.ZENMETROCellItemBlockData cellItemBlockData)
        {
            m_DataBlock = cellItemBlockData;
        }
    }
}
