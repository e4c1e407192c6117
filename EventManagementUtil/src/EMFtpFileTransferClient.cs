/*
 * Uploads selected layouts to a set of FTP destinations on a background thread and reports
 * progress and completion through events. Upload starts a thread running UploadThreadProc. For
 * each destination, that method builds an FtpClient and logs in. Then, for each layout, it uploads
 * a redirect page, uploads each block's file with its folder path through UpLoadFile, and rewrites
 * and uploads the layout's HTML. m_ftpClient is shared state: it is replaced for each destination,
 * and UpLoadFile, Login and the byte-progress handler all read its CurrentDestination. Errors are
 * reported through Transfer_Completed with the exception instead of being thrown, and the success
 * event is raised only at the end, when no upload failed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Utilities;
using EventManagementUtil;

namespace EventManagementUtil
{
    public class EMFtpFileTransferClient
    {
        //Local variables
        string m_strServerName;
        string m_strUserName;
        string m_strPassword;
        /// <summary>
        /// Client for the destination being served; UploadThreadProc replaces it for every entry in
        /// m_ftpServers, so the helper methods always act on the current server.
        /// </summary>
        FtpClient m_ftpClient;
        DestinationInfoCollection m_ftpServers;
        /// <summary>
        /// Layouts sent to every destination in the same order; the loop index over this list
        /// drives the total progress percentage.
        /// </summary>
        List<ZENMETROLayoutSettings> m_selectedLayouts;
        Thread m_UploadThread = null;
        public delegate void OnTransferProgress(object sender, EMFTPTransferEventArgs e);
        public delegate void TransferCompleted(object sender, EMFTPTransferCompletedEventArgs e);
        public delegate void OnSingleLayoutSent(object sender, ZENMETROLayoutTransferEventArgs e);
        /// <summary>
        /// These events are raised on the upload thread, not the caller's, so handlers that touch
        /// UI controls must switch threads themselves.
        /// </summary>
        public event OnTransferProgress On_Transfer_Progress;
        public event TransferCompleted Transfer_Completed;
        public event OnSingleLayoutSent On_Single_Layout_Sent;

        /// <summary>
        /// No client is created here; UploadThreadProc builds one per destination when Upload runs.
        /// </summary>
        public EMFtpFileTransferClient(DestinationInfoCollection ftpServers, List<ZENMETROLayoutSettings> selectedLayouts)
        {
            m_ftpServers = ftpServers;
            m_selectedLayouts = selectedLayouts;
            m_UploadThread = null;
        }
        /// <summary>
        /// Builds a client on port 21 at once and hooks its byte-progress handler, while
        /// m_ftpServers gets a new collection.
        /// </summary>
        public EMFtpFileTransferClient(string strServerName, string strUserName, string strPassword, string strDefautDirectory)
        {
            m_ftpServers = new DestinationInfoCollection();
            m_strServerName = strServerName;
            m_strUserName = strUserName;
            m_strPassword = strPassword;
            m_ftpClient = new FtpClient(strServerName, 21, strUserName, strPassword, strDefautDirectory);
            m_ftpClient.On_File_Transfer += new FtpClient.OnFileTransfer(m_ftpClient_On_File_Transfer);
            m_UploadThread = null;
        }

        ~EMFtpFileTransferClient()
        {
        }
        public void Upload()
        {
            // Each call starts a new thread and overwrites m_UploadThread, so Stop can only reach
            // the thread from the latest call.
            m_UploadThread = new Thread(new ThreadStart(UploadThreadProc));
            m_UploadThread.SetApartmentState(ApartmentState.MTA);
            // As a background thread it does not keep the process alive when the application
            // exits.
            m_UploadThread.IsBackground = true;
            m_UploadThread.Start();
        }

       

        public void Stop()
        {
            // Every exception from Abort is swallowed, including the NullReferenceException raised
            // when Upload was never called.
            try
            {
                m_UploadThread.Abort();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Writes, or overwrites, a page whose meta refresh has a zero delay, so a browser opening
        /// it goes straight to strRedirectTo; {0} inserts line breaks and {1} the target.
        /// </summary>
        private void CreateRedirectionHtmlPage(string strFilePath,string strRedirectTo)
        {
            string strText = "<html>{0}" +
                                        "<head>{0}" +
                                        "<meta HTTP-EQUIV=\"REFRESH\" content=\"0; url={1}\">{0}" +
                                        "</head>{0}" +
                                        "</html>{0}";
            strText = string.Format(strText,Environment.NewLine,strRedirectTo);
            File.WriteAllText(strFilePath, strText);
        }
      
        private void UploadThreadProc()
        {
            //Connect to the servers...
            //Do all file transfer
            //Send the file

            // Every failure raises Transfer_Completed with its error, so success is raised only
            // when nothing failed.
            bool bAllUploaded = true;
            foreach (DestinationInfo destInfo in m_ftpServers)
            {
                //Create the client with the destination's credentials.
                if (destInfo.RequiredAuth)
                {
                    m_ftpClient = new FtpClient(destInfo.ServerIPAddress, destInfo.ServerPort, destInfo.UserName, destInfo.Password, destInfo.DefaultDirectory);
                }
                else
                {
                    m_ftpClient = new FtpClient(destInfo.ServerIPAddress, destInfo.ServerPort, destInfo.UserName, destInfo.Password, destInfo.DefaultDirectory);
                }

                //1.Login to client
                m_ftpClient.CurrentDestination = destInfo;
                // The handler is attached to the new client for each destination and detached
                // again after that destination's work.
                m_ftpClient.On_File_Transfer += new FtpClient.OnFileTransfer(m_ftpClient_On_File_Transfer);
                if (this.Login() == true)
                {
                    try
                    {
                        m_ftpClient.SetDefaultDirectory();
                        for (int j = 0; j < m_selectedLayouts.Count; j++)
                        {
                            // layout_monitor_id.htm
                            ZENMETROLayoutSettings layout = m_selectedLayouts[j];
                            // This same local path is used twice: first for the redirect page,
                            // then, at the later write, for the real layout HTML.
                            string strFileName = ZENMETROPath.GetDefaultHtmlFilePath(layout.LayoutID.ToString(), layout.MonitorInfo.MonitorID);

                            //Create the Redirection page and upload it
                            string strRedirectTo = "Files" + strFileName.Split(new string[] { "Files" }, StringSplitOptions.None)[1];
                            // Order matters: the redirect must be written and uploaded into the
                            // default directory before the later write replaces the local file
                            // with the real HTML, which UpLoadFile then places inside its folder
                            // path.
                            CreateRedirectionHtmlPage(strFileName, strRedirectTo);
                            // The remote copy is deleted before the upload so the new file takes
                            // its name.
                            m_ftpClient.DeleteFile(Path.GetFileName(strFileName));

                            m_ftpClient.Upload(strFileName, false);

                            //2. Upload the file if it is exists
                            ZENMETROItemBlockDataCollection collBlocckData = layout.Tag as ZENMETROItemBlockDataCollection;
                            // Tag must hold a ZENMETROItemBlockDataCollection. Each block's item path is
                            // resolved locally and uploaded with its folder structure.
                            for (int k = 0; k < collBlocckData.Count; k++)
                            {
                                ZENMETROCellItemBlockData blockData = collBlocckData[k];
                                string strFileOrFolderPath = ZENMETROPath.GetActualPath(blockData.CellItemInfo.ItemPathOrURL);
                                // &= keeps the result false once any file fails, but the loop
                                // still goes on with the remaining blocks and layouts.
                                bAllUploaded &= this.UpLoadFile(strFileOrFolderPath);
                            }

                            //Update the original html with location
                            string strText = layout.GenerateHTMLContent();
                            File.WriteAllText(strFileName, strText);

                            //then do the main html upload
                            bAllUploaded &= this.UpLoadFile(strFileName);

                            if (this.On_Single_Layout_Sent != null)
                                this.On_Single_Layout_Sent(this, new ZENMETROLayoutTransferEventArgs(layout, destInfo));

                            // Total progress for this server, for example with three layouts: j=0
                            // gives 33.33, rounded to 33; j=1 gives 66.67, rounded to 67; j=2
                            // gives 100.
                            double dProgress = Convert.ToInt32(((j + 1) / Convert.ToDouble(m_selectedLayouts.Count)) * 100);
                            string strCurrProcess = string.Format("Sending layout to {0}...", m_ftpClient.CurrentDestination.ToString());
                            if (this.On_Transfer_Progress != null)
                                this.On_Transfer_Progress(this, new EMFTPTransferEventArgs((int)dProgress, strCurrProcess, EMFtpTransferType.UPLOAD, EMFtpProgressType.TOTAL_PROGRESS, true, m_ftpClient.CurrentDestination));
                        }
                    }
                    catch (Exception exp)
                    {
                        // A failure outside UpLoadFile, such as the redirect page's upload, ends
                        // this server's upload with the error.
                        bAllUploaded = false;
                        if (this.Transfer_Completed != null)
                            this.Transfer_Completed(this, new EMFTPTransferCompletedEventArgs(EMFtpTransferType.UPLOAD, exp));
                    }

                    // Removing a new delegate instance works because delegate removal matches on
                    // target and method, not on the instance.
                    m_ftpClient.On_File_Transfer -= new FtpClient.OnFileTransfer(m_ftpClient_On_File_Transfer);
                    m_ftpClient.Close();
                }
                else
                {
                    // Login has already raised Transfer_Completed with its error, so returning
                    // here skips the remaining destinations and the final success event.
                    m_ftpClient.Close();

                    //Stop the upload progress;
                    return;
                }
            }
            // Reached after every destination logged in. A file failure earlier has already raised
            // the error event, so success is reported only when bAllUploaded stayed true.
            if (this.Transfer_Completed != null && bAllUploaded)
                this.Transfer_Completed(this, new EMFTPTransferCompletedEventArgs(EMFtpTransferType.UPLOAD));
        }
        /// <summary>
        /// Creates and enters each folder from "Files" downward, relative to the current remote
        /// directory, uploads the file there, then climbs back so the next call starts from the
        /// same base. Returns true on success and false after reporting the error.
        /// </summary>
        bool UpLoadFile(string strFileName)
        {
            string strStatus = string.Empty;
            // Counts the levels actually entered so the error path can climb back exactly that
            // many, even when a failure happens halfway down.
            int iDirsEntered = 0;
            try
            {
                //Create a folder
                strStatus = "Initializing file upload...";
                if (this.On_Transfer_Progress != null)
                    this.On_Transfer_Progress(this, new EMFTPTransferEventArgs(0, strStatus, EMFtpTransferType.UPLOAD, EMFtpProgressType.PARTIAL_PROGRESS, true, m_ftpClient.CurrentDestination));

                string strPath = Path.GetDirectoryName(strFileName);
                // The path must contain "Files\Layouts" (with the platform's separator, the one
                // GetDirectoryName gives and Split uses), otherwise Substring throws and the error
                // is reported below. For example, "C:\App\Files\Layouts\L1" trims to
                // "Files\Layouts\L1" and splits into three segments, each created and entered in
                // turn.
                string strTrimmedPath = strPath.Substring(strPath.IndexOf("Files" + Path.DirectorySeparatorChar + "Layouts"));
                string[] strDirStructure = strTrimmedPath.Split(Path.DirectorySeparatorChar);
                for (int iDirIndex = 0; iDirIndex < strDirStructure.Length; iDirIndex++)
                {
                    string strPathSegment = strDirStructure[iDirIndex];
                    m_ftpClient.MakeDir(strPathSegment);
                    m_ftpClient.ChangeDir(strPathSegment);
                    iDirsEntered++;
                    // Uses the index before the increment, so with three segments the folder steps
                    // report 0, 33 and 67, and this loop never reports 100.
                    double dProgress = Convert.ToInt32(((iDirIndex) / Convert.ToDouble(strDirStructure.Length)) * 100);
                    strStatus = string.Format("creating folder on {0}...", m_ftpClient.CurrentDestination);

                    if (this.On_Transfer_Progress != null)
                        this.On_Transfer_Progress(this, new EMFTPTransferEventArgs((int)dProgress, strStatus, EMFtpTransferType.UPLOAD, EMFtpProgressType.PARTIAL_PROGRESS, true, m_ftpClient.CurrentDestination));
                }
                // The old remote file is removed first so the upload replaces it under the same
                // name.
                m_ftpClient.DeleteFile(Path.GetFileName(strFileName));    
                m_ftpClient.Upload(strFileName, false);

                //Get back to base folder
                for (int iDirIndex = 0; iDirIndex < strDirStructure.Length; iDirIndex++)
                {
                    m_ftpClient.ChangeDirectoryInBackWardDirection();
                    iDirsEntered--;
                }

                return true;
            }
            catch (Exception exp)
            {
                // Errors are raised through Transfer_Completed with the exception instead of being
                // thrown. UploadThreadProc notes the result and continues with the next file, from
                // the base folder again.
                Exception upLoadfileException = new Exception("An error occured while creating ftpfolder.Details " + exp.Message, exp);
                if (this.Transfer_Completed != null)
                    this.Transfer_Completed(this, new EMFTPTransferCompletedEventArgs(EMFtpTransferType.UPLOAD, upLoadfileException));
                try
                {
                    // Walks back only the levels entered before the failure, so the next
                    // UpLoadFile call starts from the base directory again.
                    for (; iDirsEntered > 0; iDirsEntered--)
                    {
                        m_ftpClient.ChangeDirectoryInBackWardDirection();
                    }
                }
                catch (Exception)
                {
                    // The connection itself failed; the next file reports that again.
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the client's byte counts into a percentage, for example 512 of 2048 bytes gives
        /// 25, and passes both counts on with the event.
        /// </summary>
        void m_ftpClient_On_File_Transfer(string strFileName, string strStatus, long iTotalBytes, long iBytesTransfered)
        {
            double dProgress = Convert.ToDouble(iBytesTransfered) / Convert.ToDouble(iTotalBytes) * 100.0;
            EMFTPTransferEventArgs evtTrnsfer = new EMFTPTransferEventArgs((int)dProgress, strStatus, EMFtpTransferType.UPLOAD, EMFtpProgressType.PARTIAL_PROGRESS, true, m_ftpClient.CurrentDestination);
            evtTrnsfer.TotalFileByteSize = iTotalBytes;
            evtTrnsfer.BytesTransfered = iBytesTransfered;
            if (this.On_Transfer_Progress != null)
                this.On_Transfer_Progress(this, evtTrnsfer);
        }
        /// <summary>
        /// Forwards a status text with progress 0 and the same false flag Login uses, so listeners
        /// get a message without a percentage.
        /// </summary>
        public void m_ftpClient_On_Current_ProcessChanged(string strCurrentProcess)
        {
            if (this.On_Transfer_Progress != null)
                this.On_Transfer_Progress(this, new EMFTPTransferEventArgs(0, strCurrentProcess, EMFtpTransferType.UPLOAD, EMFtpProgressType.PARTIAL_PROGRESS, false, m_ftpClient.CurrentDestination));
        }
        /// <summary>
        /// Reports the logon status and then logs in. On any exception it raises Transfer_Completed
        /// with that error and returns false, which makes UploadThreadProc close the client and end
        /// the whole run.
        /// </summary>
        bool Login()
        {
            try
            {
                string strStatus = string.Format("Loging on to {0}", m_ftpClient.CurrentDestination.ToString());
                if (this.On_Transfer_Progress != null)
                    this.On_Transfer_Progress(this, new EMFTPTransferEventArgs(0, strStatus, EMFtpTransferType.UPLOAD, EMFtpProgressType.PARTIAL_PROGRESS, false, m_ftpClient.CurrentDestination));
                m_ftpClient.Login();
                return true;
            }
            catch (Exception exp)
            {
                if (this.Transfer_Completed != null)
                    this.Transfer_Completed(this,new EMFTPTransferCompletedEventArgs(EMFtpTransferType.UPLOAD, exp));
            }
            return false;
        }
    }
}
