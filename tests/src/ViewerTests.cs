/*
 * Starts the EMHtmlViewer program as a real child process and checks it from outside. It looks at
 * which start words keep a window open, what the program writes to LayoutShowLog.config, what it
 * answers on its listening port, and how it works with the display server. The nested Viewer class
 * fills a private working folder with serialized settings and a layout group file, then starts the
 * process there. On disposal it kills every EMHtmlViewer process that appeared after the Viewer
 * was created. WaitForPort and ShowLog poll because the process comes up on its own schedule, so
 * tests call WaitForPort before sending requests or reading the log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using EventManagementUtil;
using EventManagementUtil.EMXMLSerializer;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using Xunit;

namespace Tests
{
    /// <summary>
    /// EMHtmlViewer started as its user starts it (a copy of the runtime named EMHtmlViewer, in a
    /// folder of its own), driven through DNBTCPClientListener.ViewerRequest.
    /// </summary>
    public class ViewerTests
    {
        sealed class Viewer : IDisposable
        {
            /// <summary>
            /// A unique temporary folder per Viewer, so settings, group files and show logs never
            /// carry over between viewers.
            /// </summary>
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "viewer" + Guid.NewGuid().ToString("N"));
            public readonly int Port;
            public readonly Process Process;
            /// <summary>
            /// Field initializers run before the constructor body, so this snapshot of EMHtmlViewer
            /// process IDs is taken before this Viewer starts its own; Dispose uses it.
            /// </summary>
            readonly int[] m_Before = Array.ConvertAll(Process.GetProcessesByName("EMHtmlViewer"), p => p.Id);

            public Viewer(EMServerSettings settings, params string[] args)
            {
                Directory.CreateDirectory(Folder);
                // The port is taken from the settings that are serialized below, so WaitForPort
                // and Request talk to the port the viewer was configured with.
                Port = settings.StartViewerPort;
                // The settings file is written into the folder that becomes the process's working
                // directory.
                File.WriteAllText(Path.Combine(Folder, EMServerSettings.SETTINGS_FILE), new EventManagementXMLSerializer().SerializeEMXMLObject(settings));
                // The preview modes show the selected group of the saved layout groups.
                ZENMETROLayoutGroupCollection groups = new ZENMETROLayoutGroupCollection();
                groups.Add(new ZENMETROLayoutGroup());
                groups[0].Selected = true;
                groups[0].LayoutViewSettingsCollection.Add(GroupItem(131));
                using (FileStream groupFile = File.Create(Path.Combine(Folder, "LayoutGroupSetting.config")))
                {
                    new System.Xml.Serialization.XmlSerializer(typeof(ZENMETROLayoutGroupCollection)).Serialize(groupFile, groups);
                }
                // The current process's main module is copied once, under the name EMHtmlViewer,
                // and marked executable. The started process then carries that name, so
                // GetProcessesByName in the field initializer and in Dispose finds it.
                string strRuntime = Path.GetFullPath("EMHtmlViewer");
                if (!File.Exists(strRuntime))
                {
                    File.Copy(Process.GetCurrentProcess().MainModule.FileName, strRuntime);
                    Process.Start("chmod", "+x " + strRuntime).WaitForExit();
                }
                // The first argument is the quoted full path of EMHtmlViewer.exe, followed by the
                // caller's arguments joined with spaces; with no arguments only a trailing space
                // follows.
                ProcessStartInfo startInfo = new ProcessStartInfo(strRuntime, "\"" + Path.GetFullPath("EMHtmlViewer.exe") + "\" " + string.Join(" ", args));
                startInfo.UseShellExecute = false;
                startInfo.WorkingDirectory = Folder;
                Process = Process.Start(startInfo);
            }

            public bool WaitForPort()
            {
                // Up to 200 checks 50 ms apart, about 10 s, before giving up with false.
                for (int i = 0; i < 200; i++)
                {
                    // Any active TCP listener on the port counts, whatever address it is bound to.
                    if (IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(ep => ep.Port == Port))
                    {
                        return true;
                    }
                    Thread.Sleep(50);
                }
                return false;
            }

            public T Request<T>(EMReqBase request) where T : class
            {
                // Serializes the request, sends it to the viewer's port with
                // DNBTCPClientListener.ViewerRequest, and deserializes the returned text as T.
                return Server.Deserialize<T>(DNBTCPClientListener.ViewerRequest(new EventManagementXMLSerializer().SerializeEMXMLObject(request), Port));
            }

            public ZENMETROLayoutShowStatsInfo[] ShowLog()
            {
                // The viewer listens before it shows its start content, so the log may lag the port.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        string strLog = File.ReadAllText(Path.Combine(Folder, "LayoutShowLog.config"));
                        return Server.Deserialize<ZENMETROLayoutShowStatsInfoCollection>(strLog).Cast<ZENMETROLayoutShowStatsInfo>().ToArray();
                    }
                    catch (Exception) when (i < 100)
                    {
                        Thread.Sleep(50);
                    }
                }
            }

            /// <summary>
            /// Ends every EMHtmlViewer that was not running before this started: its own and any it
            /// restarted as.
            /// </summary>
            public void Dispose()
            {
                // Kills only processes whose IDs are not in the startup snapshot, which takes in a
                // replacement process started by a restart.
                foreach (Process process in Process.GetProcessesByName("EMHtmlViewer"))
                {
                    if (!m_Before.Contains(process.Id))
                    {
                        process.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// Gives each viewer a free port, and sets the last request name that decides what the
        /// viewer shows at startup.
        /// </summary>
        static EMServerSettings Settings(string strLastRequestName)
        {
            EMServerSettings settings = new EMServerSettings();
            settings.StartViewerPort = Server.FreePort();
            settings.LastRequestName = strLastRequestName;
            return settings;
        }

        static ZENMETROLayoutViewSettings GroupItem(int iLayoutID)
        {
            ZENMETROLayoutViewSettings item = new ZENMETROLayoutViewSettings();
            item.Layout = Server.Layout(iLayoutID);
            // Each group item stays up for one second, which
            // AGroupOfTwoLayoutsCyclesIntoTheShowLog relies on.
            item.IntervalSecondsPart = 1;
            return item;
        }

        [Fact]
        public void EachModeWordOpensAWindowAndAnUnknownOneExits()
        {
            string strFile = Path.GetFullPath("page.html");
            File.WriteAllText(strFile, "<html><body>page</body></html>");
            // No mode word and four mode words, each appended after a space to the page path.
            foreach (string strArgs in new[] { "", " Client", " ClientF", " MultipleLayoutPreview", " MultipleLayoutPreviewF" })
            {
                using (Viewer viewer = new Viewer(Settings(string.Empty), strFile + strArgs))
                {
                    // Still running after 1.5 s is taken as a window having opened; WaitForExit
                    // returning true would mean the process ended.
                    Assert.False(viewer.Process.WaitForExit(1500), "no window for '" + strArgs + "'");
                }
            }
            using (Viewer viewer = new Viewer(Settings(string.Empty), strFile + " Unknown"))
            {
                // An unknown mode word must make the process end within 10 s.
                Assert.True(viewer.Process.WaitForExit(10000));
            }
        }

        [Fact]
        public void DisplayModeShowsTheStoredLayoutAndAnswersTheServersRequests()
        {
            EMServerSettings settings = Settings("StartStreamingReq");
            settings.LastSetLayout = Server.Layout(101);
            using (Viewer viewer = new Viewer(settings))
            {
                Assert.True(viewer.WaitForPort());
                // Started in StartStreamingReq mode, the viewer shows the stored layout 101 once.
                Assert.Equal(101, viewer.ShowLog().Single().LayoutID);

                StartViewerReq startReq = new StartViewerReq();
                startReq.Mode = "StartStreamingReq";
                startReq.Settings = settings;
                // startReq.Settings is the same object as settings, so this also changes the local
                // settings' layout to 102.
                startReq.Settings.LastSetLayout = Server.Layout(102);
                StartViewerResp started = viewer.Request<StartViewerResp>(startReq);
                Assert.True(started.Status, started.Message);
                // The reply message must end with the path of the Default.html it showed.
                Assert.EndsWith("Default.html", started.Message);
                // The new layout is appended to the log after the first, giving 101 then 102.
                Assert.Equal(new[] { 101, 102 }, viewer.ShowLog().Select(s => s.LayoutID));

                DesktopImageViewerResp image = viewer.Request<DesktopImageViewerResp>(new DesktopImageViewerReq());
                Assert.True(image.Succeeded, image.Message);
                // The Base64 screenshot must decode into an image with a positive width.
                using (System.Drawing.Image screen = System.Drawing.Image.FromStream(new MemoryStream(Convert.FromBase64String(image.Base64))))
                {
                    Assert.True(screen.Width > 0);
                }

                Assert.True(viewer.Request<StopViewerResp>(new StopViewerReq()).Status);

                // The ID is kept before the restart so a process with another ID can be told apart
                // from the old one, which must exit within 10 s before the port comes back.
                int iPid = viewer.Process.Id;
                Assert.True(viewer.Request<StartViewerResp>(new RestartZENMETROViewerReq()).Status);
                Assert.True(viewer.Process.WaitForExit(10000));
                Assert.True(viewer.WaitForPort());
                Assert.Contains(Process.GetProcessesByName("EMHtmlViewer"), p => p.Id != iPid);
            }
        }

        [Fact]
        public void AGroupOfTwoLayoutsCyclesIntoTheShowLog()
        {
            EMServerSettings settings = Settings("SetMultipleLayoutReq");
            settings.MultipleLayoutShowSettings = new SetMultipleLayoutReq();
            settings.MultipleLayoutShowSettings.LayoutGroup.LayoutViewSettingsCollection.Add(GroupItem(111));
            settings.MultipleLayoutShowSettings.LayoutGroup.LayoutViewSettingsCollection.Add(GroupItem(112));
            using (Viewer viewer = new Viewer(settings))
            {
                Assert.True(viewer.WaitForPort());
                // Three seconds covers both one-second items.
                Thread.Sleep(3000);
                // Without LoopItems the group stays on its last layout.
                Assert.Equal(new[] { 111, 112 }, viewer.ShowLog().Select(s => s.LayoutID));
            }
        }

        [Fact]
        public void AGroupWaitsForTheWindowOfItsLayout()
        {
            // The layout's window opens 4 s from now and lasts one minute, so nothing may be shown
            // before then.
            DateTime opens = DateTime.Now.AddSeconds(4);
            ZENMETROLayoutViewSettings item = GroupItem(141);
            item.ShowTime = new ZENMETROMultipleLayoutShowTime("Later", opens, opens.AddMinutes(1));
            EMServerSettings settings = Settings("SetMultipleLayoutReq");
            settings.MultipleLayoutShowSettings = new SetMultipleLayoutReq();
            settings.MultipleLayoutShowSettings.LayoutGroup.LayoutViewSettingsCollection.Add(item);
            using (Viewer viewer = new Viewer(settings))
            {
                Assert.True(viewer.WaitForPort());
                // Math.Max keeps the sleep at zero if startup already took longer than the 4 s.
                Thread.Sleep(Math.Max(0, (int)(opens - DateTime.Now).TotalMilliseconds));
                ZENMETROLayoutShowStatsInfo shown = viewer.ShowLog().Single();
                Assert.Equal(141, shown.LayoutID);
                // A one-second margin allows for timer granularity: the shown time must be no
                // earlier than one second before the window opens.
                Assert.True(shown.Time >= opens.AddSeconds(-1), shown.Time.ToString("HH:mm:ss.fff"));
            }
        }

        [Fact]
        public void AProgramsEndEmptiesItsCellsPlaylist()
        {
            // The program starts 5 s from now and ends 2 s after that, so its playlist should
            // first gain the item and then lose it.
            DateTime start = DateTime.Now.AddSeconds(5);
            ZENMETROEventProgramCell program = LibraryTests.Program(15, "song.wmv", start);
            program.ProgramEndTime = start.AddSeconds(2);
            EMServerSettings settings = Settings("StartStreamingReq");
            settings.LastSetLayout = Server.Layout(151);
            settings.LastSetLayout.ZENMETROCellArray.Add(program);
            // The playlist for cell 15 of layout 151 on monitor "1"; it is deleted first so a file
            // left by an earlier run cannot satisfy the first wait.
            string strPlaylist = Path.Combine(ZENMETROPath.GetPlaylistFilePath("1", 151), "ProgramPlaylist15.asx");
            File.Delete(strPlaylist);
            using (Viewer viewer = new Viewer(settings))
            {
                Assert.True(viewer.WaitForPort());
                // The waits run in order: first until the playlist names song.wmv, then until it
                // no longer does.
                Assert.True(WaitForPlaylist(strPlaylist, true), "the program's start");
                Assert.True(WaitForPlaylist(strPlaylist, false), "the program's end");
            }
        }

        static bool WaitForPlaylist(string strPlaylist, bool bWithItem)
        {
            // Up to 100 checks 100 ms apart, about 10 s; the file must exist and its text must
            // contain or lack song.wmv as bWithItem asks.
            for (int i = 0; i < 100; i++)
            {
                if (File.Exists(strPlaylist) && File.ReadAllText(strPlaylist).Contains("song.wmv") == bWithItem)
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        [Fact]
        public void TheServerStartsAndRestartsTheViewer()
        {
            using (Server server = new Server())
            using (Viewer viewer = new Viewer(server.Settings))
            {
                Assert.True(viewer.WaitForPort());
                // With a viewer already running, this request must succeed, where
                // StartViewerWithNoViewerRunningFails expects a refusal.
                StartZENMETROViewerResp started = server.Post<StartZENMETROViewerResp>(new StartZENMETROViewerReq());
                Assert.True(started.RespData.Status, started.RespData.StatusMsg);

                SendLayoutReq request = new SendLayoutReq(Server.Layout(121), new EMMonitorInfo("Default", "1"));
                request.SetThisLayoutAsDefaultLayout = true;
                // Asks the server to restart the viewer once the layout is stored; the last entry
                // in the show log must then be layout 121.
                request.RestartViewerAfterThisRequest = true;
                SendLayoutResp sent = server.Post<SendLayoutResp>(request);
                Assert.True(sent.RespData.Status, sent.RespData.StatusMsg);
                Assert.Equal(121, viewer.ShowLog().Last().LayoutID);
            }
        }
    }
}
