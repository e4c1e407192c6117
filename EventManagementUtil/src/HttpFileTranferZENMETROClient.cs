/*
 * Uploads display layouts and the media files they use to one or more destinations as XML requests
 * over EMHttpComClient, on a BackgroundWorker thread or through direct calls. OnDoWork picks
 * single-layout mode, which walks Layouts, or group mode, which walks the layout groups. For each
 * layout, every item file is first streamed in blocks of at most 512 KB, one SendItemBlockDataReq
 * per block. Then the layout itself goes out as a SendLayoutReq, and the server's SendLayoutResp
 * must report success. In the worker path a failure is logged, reported as an error progress item
 * and clears a shared success flag that becomes the worker's Result; the public SendLayout and
 * SendLayoutGroup throw instead.
 */
using System;
using System.Net.Sockets;
using System.IO;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using System.ComponentModel;
using System.Collections.Generic;
using EventManagementUtil.EMXMLSerializer;
namespace EventManagementUtil
{
    /// <summary>
    /// Set the mode, Destinations and either Layouts or the layout groups before calling
    /// RunWorkerAsync; progress items carry HttpDataTransferEventArgs in UserState.
    /// </summary>
    public class HttpFileTranferZENMETROClient : BackgroundWorker
    {
         /// <summary>
         /// Passed to ErrorManager.Log with every transfer failure the worker path logs.
         /// </summary>
         private const int ERROR_CODE = 120;
        #region Member Variables

        /// <summary>
        /// List of Destinations
        /// </summary>
        private DestinationInfoCollection m_Destinations;

        /// <summary>
        /// Lists
        /// </summary>
        private List<ZENMETROLayoutSettings> m_Layouts;


        /// <summary>
        /// Starts true in both constructors and is set false by any failed destination or group;
        /// only the constructors set it back to true, and OnDoWork hands it out as the worker's
        /// Result.
        /// </summary>
        private bool m_bIsDatatransferFinishedSuccessfully;

        /// <summary>
        /// Retry count
        /// </summary>
        private int m_iRetryCount;

        /// <summary>
        /// Clent Mode
        /// </summary>
        private ZENMETROHttpClentMode m_HttpClentMode;

        /// <summary>
        /// Only the three-argument constructor sets this; group mode enumerates it.
        /// </summary>
        private ZENMETROLayoutGroupCollection m_LayoutGroups;

        /// <summary>
        /// In single mode it is sent with every layout; in group mode it also decides whether the
        /// group's last layout goes out as a multiple-layout request.
        /// </summary>
        private bool m_bSetThisLayoutAsDefaultLayout;

        /// <summary>
        /// Forwarded to every single-mode layout request and, in group mode, only to the final
        /// multiple-layout request.
        /// </summary>
        private bool m_RestartViewerAfterThisRequest;
        #endregion
        #region Events

        /// <summary>
        /// Signature for the notification raised after one layout request has succeeded for one
        /// destination.
        /// </summary>
        public delegate void delegateOnSingleLayoutSend(Object Sender, ZENMETROLayoutTransferEventArgs e);
        
        /// <summary>
        /// Signature for the notification raised after a whole group has gone to one destination
        /// without an exception.
        /// </summary>
        public delegate void OnLayoutGroupSent(Object sender, ZENMETROMultipleLayoutTransferEventArgs e);

        /// <summary>
        /// Backing fields for the two events; the senders copy them to a local before invoking.
        /// </summary>
        private delegateOnSingleLayoutSend m_OnSingleLayoutSend;
        private OnLayoutGroupSent m_OnLayoutGroupSent;

        public event delegateOnSingleLayoutSend OnSingleLayoutSend
        {
            // Add and remove combine under lock(this); delegates are immutable, so a snapshot the
            // worker has already taken stays valid while a handler is added or removed.
            add { lock (this) { m_OnSingleLayoutSend = m_OnSingleLayoutSend + value; } }
            remove { lock (this) { m_OnSingleLayoutSend = m_OnSingleLayoutSend - value; } }
        }
        public event OnLayoutGroupSent On_Layout_Group_Sent
        {
            add { lock (this) { m_OnLayoutGroupSent = m_OnLayoutGroupSent + value; } }
            remove { lock (this) { m_OnLayoutGroupSent = m_OnLayoutGroupSent - value; } }
        }

        #endregion
        #region Properties
        /// <summary>
        /// Destination Collection
        /// </summary>
        public DestinationInfoCollection Destinations
        {
            get { return m_Destinations; }
            set { m_Destinations = value; }
        }
        /// <summary>
        /// Layouts
        /// </summary>
        public List<ZENMETROLayoutSettings> Layouts
        {
            get { return m_Layouts; }
            set { m_Layouts = value; }
        }

        /// <summary>
        /// Http Client Mode
        /// </summary>
        public ZENMETROHttpClentMode HttpClentMode
        {
            get { return m_HttpClentMode; }
            set { m_HttpClentMode = value; }
        }

        public bool SetThisLayoutAsDefaultLayout
        {
            get { return m_bSetThisLayoutAsDefaultLayout; }
            set { m_bSetThisLayoutAsDefaultLayout = value; }
        }

        public bool RestartViewerAfterThisRequest
        {
            get { return m_RestartViewerAfterThisRequest; }
            set { m_RestartViewerAfterThisRequest = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public HttpFileTranferZENMETROClient()
        {
            m_Destinations = new DestinationInfoCollection();
            m_Layouts = new List<ZENMETROLayoutSettings>();
            // BackgroundWorker.ReportProgress throws InvalidOperationException unless this is
            // true, and every transfer path calls it.
            WorkerReportsProgress = true;
            // Passed on to SendBufferData as its retry count argument for each block.
            m_iRetryCount = 2;
            // Starting true means a run with no destinations or no layouts completes with Result
            // true.
            m_bIsDatatransferFinishedSuccessfully = true;
            m_HttpClentMode = ZENMETROHttpClentMode.SINGLE_LAYOUT_TRASFER_MODE;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode">ZENMETROHttpClientmode</param>
        /// <param name="destinations">Collection of destinations</param>
        /// <param name="layoutGroups">Collection of Layout Groups</param>
        public HttpFileTranferZENMETROClient(ZENMETROHttpClentMode mode, DestinationInfoCollection destinations, ZENMETROLayoutGroupCollection layoutGroups)
        {
            // Layouts is left empty here; this form supplies the layout groups for group mode.
            m_HttpClentMode = mode;
            m_Destinations = destinations;
            m_LayoutGroups = layoutGroups;
            m_Layouts = new List<ZENMETROLayoutSettings>();
            m_bIsDatatransferFinishedSuccessfully = true;
            WorkerReportsProgress = true;
            m_iRetryCount = 2;
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Overriden On Do Work routines
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoWork(DoWorkEventArgs e)
        {

            // Any other mode sends nothing, and Result stays true.
            switch (m_HttpClentMode)
            {
                case ZENMETROHttpClentMode.SINGLE_LAYOUT_TRASFER_MODE:
                    TransferLayout();
                    break;
                case ZENMETROHttpClentMode.LAYOUT_GROUP_TRANSFER_MODE:
                    TransferLayoutGroup();
                    break;
                default:
                    break;
            }
            // Per-destination and per-group failures are caught inside the transfer methods, so a
            // caller must check this boolean Result rather than rely on
            // RunWorkerCompletedEventArgs.Error.
            e.Result = m_bIsDatatransferFinishedSuccessfully;
            // Runs any DoWork subscribers only after the transfer has finished.
            base.OnDoWork(e);
        }


        /// <summary>
        /// overriden progress methods
        /// </summary>
        /// <param name="e"></param>
        protected override void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // Passes straight through; the transfer methods use progressPercentage loosely, so
            // read the percentage from the HttpDataTransferEventArgs in UserState.
            base.OnProgressChanged(e);
        }


        /// <summary>
        /// Overriden On worker complete routines
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            base.OnRunWorkerCompleted(e);
        }

        /// <summary>
        /// Overriden Dispose Routines
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

        }

        #endregion

        #region Custom Methods

        #region Transfer Layout
        /// <summary>
        /// Transfer Layout 
        /// </summary>
        private void TransferLayout()
        {

            string strLayoutName = string.Empty;
            double dProgress = 0;

            //loop through all the destinations
            foreach (DestinationInfo dest in m_Destinations)
            {
                // One try covers all layouts of a destination, so the first failure skips that
                // destination's remaining layouts while the next destination is still tried.
                try
                {
                    dProgress = 0;

                    // loop through all the layout file paths
                    for (int index = 0; index < m_Layouts.Count; index++)
                    {

                        ZENMETROLayoutSettings Layout = m_Layouts[index];
                        strLayoutName = string.Format("Sending layout {0}...", Layout.ZENMETROLayoutName);
                        // Reported before the layout is sent: with 4 layouts, index 1 gives
                        // (1/4)*100 = 25, and the report after it succeeds gives (2/4)*100 = 50.
                        dProgress = ((Convert.ToDouble(index) / Convert.ToDouble(m_Layouts.Count)) * 100);
                        ReportProgress(0, new HttpDataTransferEventArgs(dest, strLayoutName, (int)dProgress));

                        //loop through all the block data
                        foreach (ZENMETROCellItemBlockData blockData in Layout.Tag as ZENMETROItemBlockDataCollection)
                        {
                            // Layout.Tag is cast with as, so a Tag that is not a
                            // ZENMETROItemBlockDataCollection yields null and the foreach throws,
                            // failing this destination.
                            TransferBlockData(blockData, dest);
                        }

                        // The background music file, found from the layout ID and monitor ID, is
                        // wrapped in an image cell so it can go through the same block upload as
                        // the other items.
                        if (Layout.GeneralLayoutProperties.EnableBkgMusic)
                        {
                            ZENMETROImageCell item = new ZENMETROImageCell();
                            string fileName = ZENMETROPath.GetBackroundMusicRelativePath(Layout.LayoutID.ToString(), Layout.MonitorInfo.MonitorID);
                            item.ItemPathOrURL = fileName;
                            ZENMETROCellItemBlockData blockData = new ZENMETROCellItemBlockData(item);
                            TransferBlockData(blockData, dest);
                        }

                            // Sent after all of the layout's files, so those files are already on
                            // the server when the layout request arrives.
                            TransferLayout(Layout, dest, m_bSetThisLayoutAsDefaultLayout,m_RestartViewerAfterThisRequest);
                            // Read once, so a handler removed meanwhile is not called as null.
                            delegateOnSingleLayoutSend onSingleLayoutSend = m_OnSingleLayoutSend;
                            if (onSingleLayoutSend != null)
                            {
                                onSingleLayoutSend(this, new ZENMETROLayoutTransferEventArgs(Layout, dest));
                            }
                            // Completion figure for this layout; the last layout reaches 100.
                            dProgress = (((Convert.ToDouble(index + 1) / Convert.ToDouble(m_Layouts.Count)) * 100));
                            ReportProgress(0, new HttpDataTransferEventArgs(dest, strLayoutName, (int)dProgress));
                    }
                }
                catch (System.Exception ex)
                {
                    // The destination is marked failed, logged and reported with the error form of
                    // the event args, then the loop moves on to the next destination.
                    m_bIsDatatransferFinishedSuccessfully = false;
                     string strMsg = string.Format("An error occured while processing the request with {0}.Details {1}.", dest.ToString(), ex.Message);
                    ErrorManager.Log(LOG_TYPE.ERROR, strMsg, ERROR_CODE);
                    ReportProgress(0, new HttpDataTransferEventArgs(dest, true,strMsg));
                }

            }
        }


        #endregion
        /// <summary>
        /// Transfer Multiple layout
        /// </summary>
        private void TransferLayoutGroup()
        {

            string strLayoutName = string.Empty;
            double dProgress = 0;

            //loop through all the destinations
            foreach (DestinationInfo dest in m_Destinations)
            {

                // Each group has its own try; a failure reports once and the break at the end of
                // the catch also skips the remaining groups for this destination.
                foreach (ZENMETROLayoutGroup LayoutGroup in m_LayoutGroups)
                {
                    try
                    {
                        dProgress = 0;

                        // loop through all the layout file paths
                        for (int index = 0; index < LayoutGroup.LayoutViewSettingsCollection.Count; index++)
                        {

                            ZENMETROLayoutSettings Layout = LayoutGroup.LayoutViewSettingsCollection[index].Layout;
                            strLayoutName = string.Format("Sending layout {0}...", Layout.ZENMETROLayoutName);
                            // Same formula as single mode, over the group's layout count: 3
                            // layouts, index 2 gives 66.
                            dProgress = ((Convert.ToDouble(index) / Convert.ToDouble(LayoutGroup.LayoutViewSettingsCollection.Count)) * 100);
                            ReportProgress(0, new HttpDataTransferEventArgs(dest, strLayoutName, (int)dProgress));

                            // Here the music file goes before the cell items, the reverse of
                            // single mode.
                            if (Layout.GeneralLayoutProperties.EnableBkgMusic)
                            {
                                ZENMETROImageCell item = new ZENMETROImageCell();
                                string fileName = ZENMETROPath.GetBackroundMusicRelativePath(Layout.LayoutID.ToString(), Layout.MonitorInfo.MonitorID);
                                item.ItemPathOrURL = fileName;
                                ZENMETROCellItemBlockData blockData = new ZENMETROCellItemBlockData(item);
                                TransferBlockData(blockData, dest);
                            }
                            //loop through all the block data
                            foreach (ZENMETROCellItemBlockData blockData in Layout.Tag as ZENMETROItemBlockDataCollection)
                            {
                                TransferBlockData(blockData, dest);
                            }

                            // Read once, so a handler removed meanwhile is not called as null.
                            delegateOnSingleLayoutSend onSingleLayoutSend = m_OnSingleLayoutSend;
                            if (onSingleLayoutSend != null)
                            {
                                onSingleLayoutSend(this, new ZENMETROLayoutTransferEventArgs(Layout, dest));
                            }
                            // Only the last layout, and only when the default flag is set, goes as
                            // a multiple-layout request carrying the group. With 3 layouts and the
                            // flag set, indices 0 and 1 go through TransferLayout and index 2
                            // through TransferMultipleLayout; without the flag all three go as
                            // plain layouts.
                            if (SetThisLayoutAsDefaultLayout && index == LayoutGroup.LayoutViewSettingsCollection.Count - 1)
                            {
                                // Authentication comes from the destination; without it the
                                // parameterless AuthenticationReq is used, not the empty-string
                                // form used in the other requests.
                                SetMultipleLayoutReq req = new SetMultipleLayoutReq(LayoutGroup);
                                DestinationInfo tempDest = dest;
                                if (tempDest.RequiredAuth)
                                {
                                    req.AuthenticationInfo = new AuthenticationReq(tempDest.UserName, tempDest.Password);
                                }
                                else
                                {
                                    req.AuthenticationInfo = new AuthenticationReq();
                                }
                                req.Destination = tempDest;
                                req.MonitorInfo = tempDest.MonitorInfo;
                                TransferMultipleLayout(Layout, dest, SetThisLayoutAsDefaultLayout, RestartViewerAfterThisRequest, req);


                            }
                            else
                            {
                                // Layouts other than the chosen last one never set the default
                                // layout or restart the viewer.
                                TransferLayout(Layout, dest, false, false);
                            }
                            dProgress = (((Convert.ToDouble(index + 1) / Convert.ToDouble(LayoutGroup.LayoutViewSettingsCollection.Count)) * 100));

                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_bIsDatatransferFinishedSuccessfully = false;

                        string strMsg = string.Format("An error occured while processing the request with {0}.Details {1}.", dest.ToString(), ex.Message);
                        ErrorManager.Log(LOG_TYPE.ERROR, strMsg, ERROR_CODE);
                        ReportProgress(0, new HttpDataTransferEventArgs(dest, true,strMsg));
                        // A failed group also skips the group event below and any later groups for
                        // this destination.
                        break;
                    }
                    // Raised for each group that finished without an exception, after its last
                    // layout request succeeded.
                    OnLayoutGroupSent onLayoutGroupSent = m_OnLayoutGroupSent;
                    if (onLayoutGroupSent != null)
                    {
                        onLayoutGroupSent(this, new ZENMETROMultipleLayoutTransferEventArgs(LayoutGroup, dest));
                    }
                }

            }
        }
        #region Transfer Layout
        /// <summary>
        /// Transfer Single Layout association to the Event Management Server
        /// </summary>
        /// <param name="Layout">ZENMETROLayout Settings</param>
        /// <param name="Destination"></param>
        /// <returns>Succss / Failure</returns>
        private bool TransferLayout(ZENMETROLayoutSettings Layout, DestinationInfo Destination, bool bSetThisLayoutAsDefaultLayout,bool bRestartViewerAfterThis)
        {
            // Each call opens its own EMHttpComClient, connects synchronously, sends one
            // serialized SendLayoutReq and reads one reply. Every failure is rethrown as a plain
            // Exception carrying only the message text, which the worker path then logs and
            // reports.
            try
            {
                EMHttpComClient objHttpComClient = new EMHttpComClient();

                // serializer 
                EventManagementXMLSerializer Serializer = new EventManagementXMLSerializer();

                
                    try
                    {
                        objHttpComClient.IsAsynchronous = false;
                        // when we start sending a fresh layout set
                        ReportProgress(1, new HttpDataTransferEventArgs(Destination, 0, 0, "Layout(" + Layout.ZENMETROLayoutName + ")", false, HttpDataTransferProgressType.PARTIAL_PROGRESS));
                        objHttpComClient.ConnectToServer(Destination.ServerIPAddress, Destination.ServerPort);

                        // The blank monitor passed in here is replaced by the destination's
                        // monitor a few lines below.
                        SendLayoutReq req = new SendLayoutReq(Layout, new EMMonitorInfo());

                        req.SetThisLayoutAsDefaultLayout = bSetThisLayoutAsDefaultLayout;
                        req.RestartViewerAfterThisRequest = bRestartViewerAfterThis;
                        req.MonitorInfo = Destination.MonitorInfo;
                        if (Destination.RequiredAuth)
                        {
                            req.AuthenticationInfo = new AuthenticationReq(Destination.UserName, Destination.Password);
                        }
                        else
                        {
                            // Without authentication the request still carries an
                            // AuthenticationReq, with empty user name and password.
                            req.AuthenticationInfo = new AuthenticationReq(string.Empty, string.Empty);
                        }

                        //retrieve serialized xml string 
                        string strXmlRequestString = Serializer.SerializeEMXMLObject(req);

                        //Send the XmlString to the Server.
                        objHttpComClient.SendData(strXmlRequestString);

                    }
                    catch (System.Exception ex)
                    {
                        string strUserInformation = ex.Message;
                        throw new Exception(strUserInformation);
                    }
                    string strResponse = string.Empty;

                    //Receive the response from the server.
                    try
                    {
                        // get response returned from the EM 
                        objHttpComClient.ReceiveData(ref strResponse);

                        //update progress
                        ReportProgress(100, new HttpDataTransferEventArgs(Destination, 0, 0, Layout.ZENMETROLayoutName, true, HttpDataTransferProgressType.PARTIAL_PROGRESS));
                    }
                    catch (System.Exception ex)
                    {

                        string strUserInformation = ex.Message;
                        throw new Exception(strUserInformation);
                    }
                
                // IsLayoutTransferSuccessfull either returns true or throws with the server's
                // status message, so a rejected layout reaches the caller as that message.
                if (IsLayoutTransferSuccessfull(strResponse))
                {
                    return true;
                }
                else
                {
                    throw new Exception("an error occured while sending Layout");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }



        /// <summary>
        /// Transfer Layout association to the Event Management Server
        /// </summary>
        /// <param name="Layout"></param>
        /// <param name="Destination"></param>
        /// <returns></returns>
        private bool TransferMultipleLayout(ZENMETROLayoutSettings Layout, DestinationInfo Destination, bool bSetThisLayoutAsDefaultLayout,bool bRestartViewerAfterThisReq, SetMultipleLayoutReq multipleLayoutSettings)
        {
            // Works like the four-argument TransferLayout, but marks the request as a
            // multiple-layout send and attaches the SetMultipleLayoutReq describing the group.
            try
            {
                EMHttpComClient objHttpComClient = new EMHttpComClient();

                // serializer 
                EventManagementXMLSerializer Serializer = new EventManagementXMLSerializer();

               
                    try
                    {
                        objHttpComClient.IsAsynchronous = false;
                        // when we start sending a fresh layout set
                        ReportProgress(1, new HttpDataTransferEventArgs(Destination, 0, 0, "Layout(" + Layout.ZENMETROLayoutName + ")", false, HttpDataTransferProgressType.PARTIAL_PROGRESS));
                        objHttpComClient.ConnectToServer(Destination.ServerIPAddress, Destination.ServerPort);

                        SendLayoutReq req = new SendLayoutReq(Layout, new EMMonitorInfo());

                        req.SetThisLayoutAsDefaultLayout = bSetThisLayoutAsDefaultLayout;
                        req.RestartViewerAfterThisRequest = bRestartViewerAfterThisReq;
                        // Together with MultipleLayoutSettings below, this makes the request carry
                        // the whole group and not just this one layout.
                        req.IsMultipleLayoutSendReq = true;
                        req.MonitorInfo = Destination.MonitorInfo;

                        req.MultipleLayoutSettings = multipleLayoutSettings;
                        if (Destination.RequiredAuth)
                        {
                            req.AuthenticationInfo = new AuthenticationReq(Destination.UserName, Destination.Password);
                        }
                        else
                        {
                            req.AuthenticationInfo = new AuthenticationReq(string.Empty, string.Empty);
                        }

                        //retrieve serialized xml string 
                        string strXmlRequestString = Serializer.SerializeEMXMLObject(req);

                        //Send the XmlString to the Server.
                        objHttpComClient.SendData(strXmlRequestString);

                    }
                    catch (System.Exception ex)
                    {
                        string strUserInformation = ex.Message;
                        throw new Exception(strUserInformation);
                    }
                    string strResponse = string.Empty;

                    //Receive the response from the server.
                    try
                    {
                        // get response returned from the EM 
                        objHttpComClient.ReceiveData(ref strResponse);

                        //update progress
                        ReportProgress(100, new HttpDataTransferEventArgs(Destination, 0, 0, Layout.ZENMETROLayoutName, true, HttpDataTransferProgressType.PARTIAL_PROGRESS));
                    }
                    catch (System.Exception ex)
                    {

                        string strUserInformation = ex.Message;
                        throw new Exception(strUserInformation);
                    }

                
                if (IsLayoutTransferSuccessfull(strResponse))
                {
                    return true;
                }
                else
                {
                    throw new Exception("an error occured while sending Layout");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Is Layout Transfer Successfull
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        private bool IsLayoutTransferSuccessfull(string strData)
        {
            // Deserializes the reply as a SendLayoutResp; it returns true only when
            // RespData.Status is true and throws in every other case.
            try
            {
                EventManagementXMLSerializer xmlSerializer = new EventManagementXMLSerializer();
                SendLayoutResp response = (SendLayoutResp)xmlSerializer.DeSerializeEMXMLString(strData, typeof(SendLayoutResp));
                if (response == null)
                {
                    // A reply that does not deserialize gives a message holding the raw reply
                    // text, or a fixed message when the reply is empty or null.
                    string format = string.IsNullOrEmpty(strData) ? "error occured while receiving respose" : strData;
                    
                    throw new Exception(format);
                }

                if (!response.RespData.Status)
                {
                    throw new Exception(response.RespData.StatusMsg);
                }
                string strMessage = response.Message;
                return true;

            }
            catch (Exception ex)
            {
                // Every failure, including the status message above, is rethrown with the original
                // as the inner exception.
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion


      

        #region Transfer Block


        /// <summary>
        /// Transfer Block Transfer to the Event Management Server
        /// </summary>
        /// <param name="blockData"></param>
        /// <param name="Destination"></param>
        private void TransferBlockData(ZENMETROCellItemBlockData blockData, DestinationInfo Destination)
        {
            // Streams one item file to a destination in blocks of up to 512 KB, each block as its
            // own request that the server must accept. For 1,200,000 bytes: block 0 reads 524,288
            // (44%), block 1 reaches 1,048,576 (87%), and the remainder shrinks block 2 to 151,424
            // bytes with end of data set (100%). A file under 512 KB goes as one block 0 with
            // HasBlocks false; a zero-length file sends nothing.
            System.IO.Stream fileStream = null;

            try
            {
                EventManagementXMLSerializer Serializer = new EventManagementXMLSerializer();
                // One client per file, reused for every block; SendBufferData reconnects it for
                // each block.
                EMHttpComClient objHttpClient = new EMHttpComClient();
                int blockSize = 512 * 1024;
                bool endOfFile = false, hasBlocks = true;

                // Obtained from the block data itself, unlike SendCellData, which opens a file
                // path.
                fileStream = blockData.GetZENMETROItemStream();


                if (fileStream == null)
                {
                    string strFileName = System.IO.Path.GetFileName(blockData.CellItemInfo.ItemPathOrURL);
                    string format = "failed to get the item stream.Stream is null";
                    throw new Exception(format);
                }

                long filesize = fileStream.Length;
                if (filesize < blockSize)
                {
                    hasBlocks = false;
                    // A small file becomes a single block of exactly its size.
                    blockSize = (int)filesize;
                }

                long totalBytes = 0;
                // Starts at -1 so the first block sent is numbered 0.
                int blockCount = -1;
                while (totalBytes < filesize)
                {

                    byte[] rawData = new byte[blockSize];
                    // totalBytes counts the bytes Read actually returned, and it drives both the
                    // loop end and the progress figure.
                    totalBytes += fileStream.Read(rawData, 0, blockSize);
                    blockCount += 1;
                    double progressPercent = ((double)totalBytes / filesize);
                    int progressValue = Convert.ToInt32(progressPercent * 100);

                    string strFileName = System.IO.Path.GetFileName(blockData.CellItemInfo.ItemPathOrURL);


                    // True only for the block that reaches the file length, so the server sees end
                    // of data once.
                    endOfFile = totalBytes >= filesize;
                    // The same blockData object is reused for every block;
                    // CreateSendItemBlockRequest overwrites its number, flags and buffer each
                    // time.
                    SendItemBlockDataReq blockReq = CreateSendItemBlockRequest(blockCount, rawData, endOfFile, hasBlocks, Destination, blockData);
                    string strXmlBufferData = Serializer.SerializeEMXMLObject(blockReq);

                    // A block the server rejects, or answers unreadably, stops the upload like a
                    // connection or receive exception.
                    bool bSendingStatus = SendBufferData(objHttpClient, strXmlBufferData, m_iRetryCount, Destination.ServerIPAddress, Destination.ServerPort);
                    if (!bSendingStatus)
                        throw new Exception("the server did not accept block " + blockCount);
                    // Unlike the layout reports, progressPercentage here is the real percentage of
                    // bytes sent for this file.
                    ReportProgress(progressValue, new HttpDataTransferEventArgs(Destination, filesize, totalBytes, "file " + strFileName + "(" + totalBytes + "/" + filesize + ")", true, HttpDataTransferProgressType.PARTIAL_PROGRESS));

                    // Shrinks the final block to the bytes left in the stream, so the last buffer
                    // and read fit the tail of the file.
                    long remaining = filesize - fileStream.Position;
                    if (remaining < blockSize)
                    {
                        blockSize = (int)remaining;
                    }
                }
            }
            catch (Exception ex)
            {
                string strFileName = System.IO.Path.GetFileName(blockData.CellItemInfo.ItemPathOrURL);
                string format = "error occured while transafering block data of file " + strFileName + ".Details " + ex.Message;
                // Adds the file name to the message and keeps the original as the inner exception;
                // the finally below still closes the stream.
                throw new Exception(format, ex);
            }
            finally
            {
                // Closes the stream after the last block and after a failure alike.
                if (fileStream != null)
                    fileStream.Close();
            }
        }


        /// <summary>
        /// send ebuffer
        /// </summary>
        /// <param name="strXmlBufferData"></param>
        private bool SendBufferData(EMHttpComClient httpComClient, String strXmlBufferData, int iRetrtryCount, string strServerIP, int iServerPort)
        {
            // Connects, sends one block request and reads one reply on the given client;
            // connection, send and receive errors throw, while a reply that is not a successful
            // block response returns false.
            try
            {



                httpComClient.IsAsynchronous = false;
                httpComClient.ConnectToServer(strServerIP, iServerPort);
                httpComClient.SendData(strXmlBufferData);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            string strResponse = string.Empty;

            try
            {
                // get response returned from the EM 
                httpComClient.ReceiveData(ref strResponse);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            if (IsSuccessFullResponse(strResponse))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Is SucessFull Response.
        /// </summary>
        /// <param name="strResponse"></param>
        /// <returns></returns>
        private bool IsSuccessFullResponse(string strResponse)
        {
            // Any reply that fails to deserialize as SendItemBlockDataResp, or comes back null
            // (the RespData access then throws), is caught and treated as not accepted.
            try
            {

                EventManagementXMLSerializer xmlSerializer = new EventManagementXMLSerializer();
                // The display server answers a block with SendItemBlockDataResp.
                SendItemBlockDataResp eriResponse = new SendItemBlockDataResp();
                // The instance created above only supplies the target type; it is replaced by the
                // deserialized object.
                eriResponse = (SendItemBlockDataResp)xmlSerializer.DeSerializeEMXMLString(strResponse, eriResponse.GetType());


                return eriResponse.RespData.Status;
            }
            catch (Exception)
            {
                return false;
            }

        }


        /// <summary>
        /// Create send item block data request
        /// </summary>
        /// <param name="iFileBlockNo"></param>
        /// <param name="filebuff"></param>
        /// <param name="bEndOfFile"></param>
        /// <param name="bHasBlocks"></param>
        /// <returns></returns>
        private SendItemBlockDataReq CreateSendItemBlockRequest(int iFileBlockNo, byte[] filebuff, bool bEndOfFile, bool bHasBlocks, DestinationInfo Destination, ZENMETROCellItemBlockData blockData)
        {
            // The request holds the caller's blockData object, not a copy, with this block's
            // number, end-of-data flag, HasBlocks flag and buffer written into it.
            try
            {
                SendItemBlockDataReq req = new SendItemBlockDataReq();
                req.ItemBlockData = blockData;
                if (Destination.RequiredAuth)
                {
                    req.AuthenticationInfo = new AuthenticationReq(Destination.UserName, Destination.Password);
                }
                else
                {
                    req.AuthenticationInfo = new AuthenticationReq(string.Empty, string.Empty);
                }


                req.ItemBlockData.HasBlocks = bHasBlocks;
                req.ItemBlockData.EndOfData = bEndOfFile;
                req.ItemBlockData.FileBlockNo = iFileBlockNo;
                req.ItemBlockData.ItemFileBuff = filebuff;


                return req;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }


        /// <summary>
        /// Send a single layout with its cell data to the destination
        /// </summary>
        /// <param name="Layout"></param>
        /// <param name="Destination"></param>
        /// <param name="bSetThisLayoutAsDefaultLayout"></param>
        /// <param name="bRestartViewerAfterThisReq"></param>
        public void SendLayout(ZENMETROLayoutSettings Layout, DestinationInfo Destination, bool bSetThisLayoutAsDefaultLayout, bool bRestartViewerAfterThisReq)
        {
            // Synchronous form of the single-layout path for callers off the worker: cell files
            // through SendCellData, the music file through TransferBlockData, then the layout
            // request. It raises no events and throws on the first failure, with the destination
            // added to the message.
            EventManagementXMLSerializer Serializer = new EventManagementXMLSerializer();

            try
            {
                //loop through all the block data
                foreach (ZENMETROCellItemBlockData blockData in Layout.Tag as ZENMETROItemBlockDataCollection)
                {
                    // Cell files go through SendCellData, which reads them from the path in each
                    // cell item's tag.
                    SendCellData(blockData, Destination);
                }

                if (Layout.GeneralLayoutProperties.EnableBkgMusic)
                {
                    ZENMETROImageCell item = new ZENMETROImageCell();
                    string fileName = ZENMETROPath.GetBackroundMusicRelativePath(Layout.LayoutID.ToString(), Layout.MonitorInfo.MonitorID);
                    item.ItemPathOrURL = fileName;
                    ZENMETROCellItemBlockData blockData = new ZENMETROCellItemBlockData(item);
                    TransferBlockData(blockData, Destination);
                }

                // Runs only after every file upload above succeeded, since any failure throws
                // first.
                TransferLayout(Layout, Destination, bSetThisLayoutAsDefaultLayout, bRestartViewerAfterThisReq);
            }
            catch (Exception ex)
            {
                string strMsg = string.Format("An error occured while processing the request with {0}.Details {1}.", Destination.ToString(), ex.Message);
                throw new Exception(strMsg, ex);
            }
        }


        /// <summary>
        /// send cell data
        /// </summary>
        /// <param name="blockData"></param>
        /// <param name="Destination"></param>
        private void SendCellData(ZENMETROCellItemBlockData blockData, DestinationInfo Destination)
        {
            // Same block upload as TransferBlockData, but it opens the file from the path in the
            // cell item's tag and reports no progress. For example, a 700,000-byte file goes as
            // block 0 of 524,288 bytes and block 1 of 175,712 bytes with end of data set.
            Stream fileStream = null;
            try
            {
                EventManagementXMLSerializer Serializer = new EventManagementXMLSerializer();
                EMHttpComClient objHttpClient = new EMHttpComClient();
                int blockSize = 512 * 1024;
                bool endOfFile = false, hasBlocks = true;

                // FileStream throws if the path cannot be opened; the catch below wraps that with
                // the item's path.
                fileStream = new FileStream(blockData.CellItemInfo.GetTag().ToString(), FileMode.Open, FileAccess.Read);

                if (fileStream == null)
                {
                    string filePathName = blockData.CellItemInfo.ItemPathOrURL;
                    string format = "failed to get the item stream.Stream is null";
                    throw new Exception(format);
                }

                long filesize = fileStream.Length;
                if (filesize < blockSize)
                {
                    hasBlocks = false;
                    blockSize = (int)filesize;
                }

                long totalBytes = 0;
                int blockCount = -1;
                while (totalBytes < filesize)
                {

                    byte[] rawData = new byte[blockSize];
                    totalBytes += fileStream.Read(rawData, 0, blockSize);
                    blockCount += 1;
                    double progressPercent = ((double)totalBytes / filesize);
                    int progressValue = Convert.ToInt32(progressPercent * 100);

                    string filePathName = blockData.CellItemInfo.ItemPathOrURL;

                    endOfFile = totalBytes >= filesize;
                    SendItemBlockDataReq blockReq = CreateSendItemBlockRequest(blockCount, rawData, endOfFile, hasBlocks, Destination, blockData);
                    string strXmlBufferData = Serializer.SerializeEMXMLObject(blockReq);

                    bool bSendingStatus = SendBufferData(objHttpClient, strXmlBufferData, m_iRetryCount, Destination.ServerIPAddress, Destination.ServerPort);
                    // A rejected block stops the upload, as in TransferBlockData.
                    if (!bSendingStatus)
                        throw new Exception("the server did not accept block " + blockCount);

                    long remaining = filesize - fileStream.Position;
                    if (remaining < blockSize)
                    {
                        blockSize = (int)remaining;
                    }
                }
            }
            catch (Exception ex)
            {
                string filePathName = blockData.CellItemInfo.ItemPathOrURL;
                string format = "error occured while transafering block data of file " + filePathName + ".Details " + ex.Message;
                throw new Exception(format, ex);
            }
            finally
            {
                // Closes the stream after the last block and after a failure alike.
                if (fileStream != null)
                    fileStream.Close();
            }
        }


        /// <summary>
        /// Send a layout group with its cell data to the destination
        /// </summary>
        /// <param name="layoutGroup"></param>
        /// <param name="dest"></param>
        /// <param name="bSetThisLayoutAsDefaultLayout"></param>
        /// <param name="bRestartViewerAfterThisReq"></param>
        public void SendLayoutGroup(ZENMETROLayoutGroup layoutGroup, DestinationInfo dest, bool bSetThisLayoutAsDefaultLayout, bool bRestartViewerAfterThisReq)
        {
            // Synchronous form of one group's transfer to one destination: for each layout the
            // music and cell files go first, then the layout request. Unlike the worker path it
            // raises no events or progress, and the first failure throws with the destination in
            // the message.
            EventManagementXMLSerializer Serializer = new EventManagementXMLSerializer();

            try
            {
                for (int index = 0; index < layoutGroup.LayoutViewSettingsCollection.Count; index++)
                {
                    ZENMETROLayoutSettings Layout = layoutGroup.LayoutViewSettingsCollection[index].Layout;

                    if (Layout.GeneralLayoutProperties.EnableBkgMusic)
                    {
                        ZENMETROImageCell item = new ZENMETROImageCell();
                        string fileName = ZENMETROPath.GetBackroundMusicRelativePath(Layout.LayoutID.ToString(), Layout.MonitorInfo.MonitorID);
                        item.ItemPathOrURL = fileName;
                        ZENMETROCellItemBlockData blockData = new ZENMETROCellItemBlockData(item);
                        // The music file here goes through SendCellData, which opens a file path,
                        // while SendLayout sends it with TransferBlockData.
                        SendCellData(blockData, dest);
                    }
                    //loop through all the block data
                    foreach (ZENMETROCellItemBlockData blockData in Layout.Tag as ZENMETROItemBlockDataCollection)
                    {
                        SendCellData(blockData, dest);
                    }

                    // As in TransferLayoutGroup, only the last layout carries the group, once all
                    // its layouts are on the server.
                    if (index == layoutGroup.LayoutViewSettingsCollection.Count - 1)
                    {
                        // Unlike TransferLayoutGroup, the last layout always goes as a
                        // multiple-layout request here; bSetThisLayoutAsDefaultLayout is only
                        // forwarded as the request's flag.
                        SetMultipleLayoutReq req = new SetMultipleLayoutReq(layoutGroup);
                        DestinationInfo tempDest = dest;
                        if (tempDest.RequiredAuth)
                        {
                            req.AuthenticationInfo = new AuthenticationReq(tempDest.UserName, tempDest.Password);
                        }
                        else
                        {
                            req.AuthenticationInfo = new AuthenticationReq();
                        }
                        req.Destination = tempDest;
                        req.MonitorInfo = tempDest.MonitorInfo;
                        TransferMultipleLayout(Layout, dest, bSetThisLayoutAsDefaultLayout, bRestartViewerAfterThisReq, req);
                    }
                    else
                    {
                        // Earlier layouts are sent with the default and restart flags cleared.
                        TransferLayout(Layout, dest, false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = string.Format("An error occured while processing the request with {0}.Details {1}.", dest.ToString(), ex.Message);
                throw new Exception(strMsg, ex);
            }
        }
        #endregion
        #endregion

    }
}
