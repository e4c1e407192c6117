/*
 * Hosts the WebBrowserUtility.EMViewer control in a window and decides what it shows. In the
 * display mode, the parameterless constructor loads the server settings and OnLoad starts a
 * DNBTCPClientListener, whose requests arrive on another thread. HandleViewerRequest marshals each
 * request onto the window's thread with Invoke before changing the display. ShowContents stops
 * whatever is shown, then starts a single layout, a layout group cycled by a Windows Forms timer,
 * or a URL. Each layout shown is logged, and one with event cells gets an EMScheduler that pushes
 * playlists into the page.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using EventManagementUtil;
using EventManagementUtil.EMXMLSerializer;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace EMViewer
{
    /// <summary>
    /// The viewer window. In the display mode it shows what the display server's settings say and
    /// answers the server's requests on StartViewerPort; otherwise it shows one file or URL, or
    /// cycles the selected layout group, for a preview.
    /// </summary>
    public class FormEmHtmlViewer : Form
    {
        /// <summary>
        /// Lets the listener thread run ShowContents on the window's thread through Invoke and get
        /// its message back.
        /// </summary>
        private delegate string delegateShowContents(string strMode, bool bViewerStartUp);

        private WebBrowserUtility.EMViewer m_Viewer;
        /// <summary>
        /// Non-null only in the display mode, where it selects OnLoad's branch; a StartViewerReq
        /// that carries settings replaces it.
        /// </summary>
        private EMServerSettings m_Settings;
        /// <summary>
        /// Created only in the display mode; null in previews.
        /// </summary>
        private DNBTCPClientListener m_Listener;
        /// <summary>
        /// What a non-group preview shows; null in the display mode.
        /// </summary>
        private string m_strFile;
        private bool m_bFullScreen;
        private bool m_bShowMultipleLayoutPreview;

        /// <summary>
        /// A Windows Forms timer, so its ticks run on the window's thread, the same thread the
        /// marshalled requests run on.
        /// </summary>
        private Timer m_GroupTimer;
        private ZENMETROLayoutGroup m_Group;
        /// <summary>
        /// Index of the layout last shown in m_Group, or -1 before the first.
        /// </summary>
        private int m_iGroupIndex;
        /// <summary>
        /// Exists only while the shown layout has event or event program cells.
        /// </summary>
        private EMScheduler m_Scheduler;

        /// <summary>
        /// The display mode: full screen, driven by EmSettings.xml and the display server.
        /// </summary>
        public FormEmHtmlViewer()
            : this(null, false)
        {
            // By this point the chained constructor has built the control with no file and no
            // context menu.
            try
            {
                m_Settings = EMServerSettings.LoadServerSettings();
            }
            catch (Exception ex)
            {
                // A missing or unreadable settings file leaves the defaults, so m_Settings is
                // never null here and the window still runs in the display mode.
                ErrorManager.Log(LOG_TYPE.ERROR, "EMHtmlViewer: settings not loaded, using the defaults. " + ex.Message, 0);
                m_Settings = new EMServerSettings();
            }
            m_bFullScreen = true;
        }

        /// <summary>
        /// Shows strFile (a file path, an http URL or a trial page) through the viewer control; a
        /// client preview gets the control's Exit menu.
        /// </summary>
        public FormEmHtmlViewer(string strFile, bool bClient)
        {
            m_strFile = strFile;
            m_Viewer = new WebBrowserUtility.EMViewer();
            m_Viewer.Dock = DockStyle.Fill;
            m_Viewer.ShowContextMenu = bClient;
            this.Controls.Add(m_Viewer);
            this.Text = "EMHtmlViewer";
            this.Size = new Size(800, 600);
            // Created in both modes because StopContents stops it unconditionally.
            m_GroupTimer = new Timer();
            m_GroupTimer.Tick += new EventHandler(GroupTimer_Tick);
        }

        public bool FullScreen
        {
            get { return m_bFullScreen; }
            set { m_bFullScreen = value; }
        }

        public bool ShowMultipleLayoutPreview
        {
            get { return m_bShowMultipleLayoutPreview; }
            set { m_bShowMultipleLayoutPreview = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_bFullScreen)
            {
                // Applied in OnLoad, after construction, so setting FullScreen before the window
                // is shown still takes effect.
                this.FormBorderStyle = FormBorderStyle.None;
                this.Bounds = Screen.PrimaryScreen.Bounds;
            }

            if (m_Settings != null)
            {
                // The listener starts before the first show. The startup show passes true, so a
                // group marked DoNotProcessOnViewerStartUp is skipped.
                m_Listener = new DNBTCPClientListener(m_Settings.StartViewerPort);
                m_Listener.On_Request_Received += new DNBTCPClientListener.delegateRequestReceived(HandleViewerRequest);
                m_Listener.StartListening();
                ShowContents(m_Settings.LastRequestName, true);
            }
            else if (m_bShowMultipleLayoutPreview)
            {
                // If no group is selected, ShowGroup gets null and shows nothing.
                ShowGroup(ZENMETROLayoutGroupCollection.Load().GetSelectedLayoutGroup());
            }
            else
            {
                m_Viewer.Start(m_strFile);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Only the display mode has a listener. StopContents then stops the timer and any
            // scheduler, so nothing fires after the window is gone.
            if (m_Listener != null)
            {
                m_Listener.StopListening();
            }
            StopContents();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Answers one request of the display server; runs on the listener's thread.
        /// </summary>
        private string HandleViewerRequest(string strXml)
        {
            EventManagementXMLSerializer serializer = new EventManagementXMLSerializer();
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the request cannot make the parser fetch external resources.
                doc.XmlResolver = null;
                doc.LoadXml(strXml);
                // Dispatched on the root element name, using the same names the display server's
                // handlers send.
                switch (doc.DocumentElement.Name)
                {
                    case "StartViewerReq":
                        StartViewerReq objStartReq = (StartViewerReq)serializer.DeSerializeEMXMLString(strXml, typeof(StartViewerReq));
                        if (objStartReq.Settings != null)
                        {
                            // Settings carried by the request replace the window's; without them
                            // the mode is read from the current settings.
                            m_Settings = objStartReq.Settings;
                        }
                        // Invoke blocks this thread until ShowContents finishes on the window's
                        // thread, so the reply reports what is actually shown.
                        string strShown = (string)this.Invoke(new delegateShowContents(ShowContents), new object[] { objStartReq.Mode, false });
                        return serializer.SerializeEMXMLObject(ViewerResp(true, strShown));

                    case "RestartZENMETROViewerReq":
                        // The reply goes out first; the restart follows on the window's thread.
                        this.BeginInvoke(new MethodInvoker(RestartViewer));
                        return serializer.SerializeEMXMLObject(ViewerResp(true, "Viewer restarting"));

                    case "StopViewerReq":
                        // This also blocks, so the reply is sent only after the page has been
                        // cleared.
                        this.Invoke(new MethodInvoker(StopViewer));
                        StopViewerResp objStopResp = new StopViewerResp();
                        objStopResp.Status = true;
                        objStopResp.Message = "Viewer stopped";
                        return serializer.SerializeEMXMLObject(objStopResp);

                    case "DesktopImageViewerReq":
                        // The capture runs directly on the listener thread, without Invoke.
                        return serializer.SerializeEMXMLObject(CaptureDesktop());
                }
                // Unknown requests, like failures, are answered as a StartViewerResp with Status
                // false.
                return serializer.SerializeEMXMLObject(ViewerResp(false, "Unknown request " + doc.DocumentElement.Name));
            }
            catch (Exception ex)
            {
                ErrorManager.Log(LOG_TYPE.ERROR, "EMHtmlViewer: " + ex.Message, 0);
                return serializer.SerializeEMXMLObject(ViewerResp(false, ex.Message));
            }
        }

        private static StartViewerResp ViewerResp(bool bStatus, string strMessage)
        {
            StartViewerResp objResp = new StartViewerResp();
            objResp.Status = bStatus;
            objResp.Message = strMessage;
            return objResp;
        }

        /// <summary>
        /// Shows what the mode (the settings' LastRequestName) names, and says what that is.
        /// </summary>
        private string ShowContents(string strMode, bool bViewerStartUp)
        {
            // Always stops the timer and any scheduler first, so a new mode never runs beside the
            // old one.
            StopContents();
            switch (strMode)
            {
                case "StartStreamingReq":
                    if (m_Settings.LastSetLayout == null)
                    {
                        break;
                    }
                    return ShowLayout(m_Settings.LastSetLayout);

                case "SetMultipleLayoutReq":
                    SetMultipleLayoutReq objGroupSettings = m_Settings.MultipleLayoutShowSettings;
                    // DoNotProcessOnViewerStartUp skips the group only at start; a later request
                    // still shows it.
                    if (objGroupSettings == null || (bViewerStartUp && objGroupSettings.DoNotProcessOnViewerStartUp))
                    {
                        break;
                    }
                    return ShowGroup(objGroupSettings.LayoutGroup);

                case "SetViewerUrlReq":
                    if (m_Settings.URLViewSettings == null)
                    {
                        break;
                    }
                    m_Viewer.Start(m_Settings.URLViewSettings.ViewerUrlSettings.ViewerUrl);
                    return "Showing " + m_Settings.URLViewSettings.ViewerUrlSettings.ViewerUrl;
            }
            // Reached when the mode's content is missing or the mode is unknown or empty, as after
            // a reset with no layout; the page is cleared.
            StopViewer();
            return "Nothing to show for '" + strMode + "'";
        }

        /// <summary>
        /// Stops what is shown and clears the page.
        /// </summary>
        private void StopViewer()
        {
            StopContents();
            // StopContents alone would leave the last page showing; this also blanks it.
            m_Viewer.Html = string.Empty;
        }

        private void StopContents()
        {
            m_GroupTimer.Stop();
            m_Group = null;
            StopScheduler();
        }

        private void StopScheduler()
        {
            if (m_Scheduler != null)
            {
                m_Scheduler.Stop();
                m_Scheduler = null;
            }
        }

        private string ShowGroup(ZENMETROLayoutGroup group)
        {
            if (group == null)
            {
                return "No layout group";
            }
            m_Group = group;
            // Starts at -1 so that the first step lands on index 0.
            m_iGroupIndex = -1;
            ShowNextInGroup();
            return "Showing layout group " + group.Name;
        }

        private void GroupTimer_Tick(object sender, EventArgs e)
        {
            ShowNextInGroup();
        }

        /// <summary>
        /// Shows the group's next layout that is due at this time of day for its interval. With
        /// LoopItems the group wraps round; otherwise it stays on the last layout. When none is
        /// due, the group is checked again on the timer's next tick.
        /// </summary>
        private void ShowNextInGroup()
        {
            // Stopped first; each path below decides whether it runs again.
            m_GroupTimer.Stop();
            if (m_Group == null)
            {
                return;
            }
            ZENMETROLayoutViewSettingsCollection items = m_Group.LayoutViewSettingsCollection;
            for (int iStep = 1; iStep <= items.Count; iStep++)
            {
                // Each of the Count steps tries the next index once, ending with the current one.
                // With 3 items and index 2, step 1 gives 3, which wraps to 0 when LoopItems is
                // set.
                int iIndex = m_iGroupIndex + iStep;
                if (iIndex >= items.Count)
                {
                    if (!m_Group.LoopItems)
                    {
                        // Without LoopItems the timer stays stopped and the last layout shown
                        // remains on screen.
                        return;
                    }
                    iIndex = iIndex % items.Count;
                }
                ZENMETROLayoutViewSettings item = items[iIndex];
                if (!IsDueNow(item.ShowTime))
                {
                    // An item outside its time window is skipped, not waited for.
                    continue;
                }
                m_iGroupIndex = iIndex;
                ShowLayout(item.Layout);
                // The item's interval sets the next tick: 1 minute 30 seconds gives 90000 ms, and
                // a zero interval is raised to one second.
                m_GroupTimer.Interval = Math.Max(1, item.IntervalMinutePart * 60 + item.IntervalSecondsPart) * 1000;
                m_GroupTimer.Start();
                return;
            }
            // When no item is due, or the group is empty, the timer restarts with its last
            // interval to check again.
            m_GroupTimer.Start();
        }

        private static bool IsDueNow(ZENMETROMultipleLayoutShowTime showTime)
        {
            // Items with no show time, or with any other show type, are always due.
            if (showTime == null || showTime.ShowType != ZENMETROMultipleLayoutShowType.SHOW_ON_PREDEFINED_TIME)
            {
                return true;
            }
            TimeSpan now = DateTime.Now.TimeOfDay;
            // Only times of day are compared, not dates, and both ends are inclusive.
            return showTime.StartTime.TimeOfDay <= now && now <= showTime.EndTime.TimeOfDay;
        }

        /// <summary>
        /// Shows the layout's Default.html, records it in the layout show log, and schedules its
        /// event and program cells.
        /// </summary>
        private string ShowLayout(ZENMETROLayoutSettings layout)
        {
            // The page is the Default.html for the layout's ID and monitor.
            string strFile = ZENMETROPath.GetDefaultHtmlFilePath(layout.LayoutID.ToString(), layout.MonitorInfo.MonitorID);
            m_Viewer.Start(strFile);

            // The show log is loaded, extended and saved on every show, group steps included.
            ZENMETROLayoutShowStatsInfoCollection showLog = ZENMETROLayoutShowStatsInfoCollection.Load();
            ZENMETROLayoutShowStatsInfo showInfo = new ZENMETROLayoutShowStatsInfo();
            showInfo.LayoutID = layout.LayoutID;
            showInfo.LayoutName = layout.ZENMETROLayoutName;
            showInfo.Time = DateTime.Now;
            showLog.Add(showInfo);
            showLog.Save();

            // Any previous layout's scheduler is stopped here, because group steps reach this
            // method without StopContents.
            StopScheduler();
            bool bScheduled = false;
            foreach (ZENMETROCellBase cell in layout.ZENMETROCellArray)
            {
                if (cell.CellType == ZENMETROCellType.ZENMETROEventCell || cell.CellType == ZENMETROCellType.ZENMETROEventProgramCell)
                {
                    bScheduled = true;
                }
            }
            if (bScheduled)
            {
                // Both handlers are attached before StartScheduling is called.
                m_Scheduler = new EMScheduler(layout);
                m_Scheduler.On_Initialization += new EMScheduler.delegateOnInitialization(PlayScheduledItem);
                m_Scheduler.Scheduled_DateTime_Happened += new EMScheduler.delegateScheduled_DateTime_Happened(Scheduler_Scheduled_DateTime_Happened);
                m_Scheduler.StartScheduling();
            }
            return "Showing " + strFile;
        }

        /// <summary>
        /// A start plays the trigger's items; an end plays its cell's playlist with no items.
        /// </summary>
        private void Scheduler_Scheduled_DateTime_Happened(object Sender, EMSchedulerEventArgs e)
        {
            // Other trigger types are ignored.
            if (e.TriggerType == EM_TRIGGER_TYPE.START)
            {
                PlayScheduledItem(e.TriggerInfo);
            }
            else if (e.TriggerType == EM_TRIGGER_TYPE.END)
            {
                EMScheduleData data = e.TriggerInfo.ScheduleData;
                // An end replays the same player and playlist file with an empty item list,
                // stamped with the current time.
                PlayScheduledItem(new EMSchedulerTriggerInfo(DateTime.Now, new EMScheduleData(data.PlaylistFileName, new ZENMETROPlayListItems(), data.MediaPlayerID, data.TriggerDataType)));
            }
        }

        /// <summary>
        /// Writes the trigger's playlist and has the page's ReloadCellItem play it; a failed call
        /// is logged, not thrown, since the browser may have no page or engine.
        /// </summary>
        private void PlayScheduledItem(EMSchedulerTriggerInfo triggerInfo)
        {
            try
            {
                EMScheduleData data = triggerInfo.ScheduleData;
                ZENMETROPlayList playList = new ZENMETROPlayList();
                playList.PlayListItems = data.PlaylistFiles;
                // The playlist file is written before the page is told to reload it.
                playList.CreatePlaylistFile(data.PlaylistFileName);
                m_Viewer.InvokeScript("ReloadCellItem", new object[] { data.MediaPlayerID, data.PlaylistFileName });
            }
            catch (Exception ex)
            {
                ErrorManager.Log(LOG_TYPE.ERROR, "EMHtmlViewer: ReloadCellItem failed. " + ex.Message, 0);
            }
        }

        private DesktopImageViewerResp CaptureDesktop()
        {
            DesktopImageViewerResp objResp = new DesktopImageViewerResp();
            try
            {
                // Only the primary screen is captured, at its full bounds.
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
                using (MemoryStream stream = new MemoryStream())
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                    }
                    bitmap.Save(stream, ImageFormat.Png);
                    objResp.Base64 = Convert.ToBase64String(stream.ToArray());
                    objResp.Succeeded = true;
                }
            }
            catch (Exception ex)
            {
                // Failures are reported in the reply, not thrown; on success Message is left
                // unset.
                objResp.Succeeded = false;
                objResp.Message = ex.Message;
            }
            return objResp;
        }

        /// <summary>
        /// Starts this program again with the same arguments and working folder, then closes.
        /// </summary>
        private void RestartViewer()
        {
            string strProcessPath = Process.GetCurrentProcess().MainModule.FileName;
            string[] args = Environment.GetCommandLineArgs();
            // On Windows the process is this program, whose path is args[0]; under Mono the process
            // is the runtime and args[0] the program it runs.
            int iFirst = string.Equals(Path.GetFullPath(args[0]), strProcessPath, StringComparison.OrdinalIgnoreCase) ? 1 : 0;
            StringBuilder arguments = new StringBuilder();
            for (int iArg = iFirst; iArg < args.Length; iArg++)
            {
                // Each argument is wrapped in double quotes. On Windows, with args "EMViewer.exe"
                // (matching the process path) and "-x", iFirst is 1 and the new process gets "-x".
                arguments.Append(" \"").Append(args[iArg]).Append("\"");
            }
            ProcessStartInfo startInfo = new ProcessStartInfo(strProcessPath, arguments.ToString().TrimStart());
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            // The listener is stopped before the new process starts, so the port is free for it;
            // Close then ends this instance.
            m_Listener.StopListening();
            Process.Start(startInfo);
            this.Close();
        }
    }
}
