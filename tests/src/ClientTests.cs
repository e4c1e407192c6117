using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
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
    /// EventManagementUtil's clients, as a management console uses them, against the display
    /// server on a free 127.0.0.1 port.
    /// </summary>
    public class ClientTests
    {
        /// <summary>
        /// Keeps the last text passed to either hook, so a test reads what the Windows-app client
        /// delivered, whether a reply or an error description.
        /// </summary>
        sealed class ReplyForm : EMBaseForm
        {
            public string Reply;

            public override void OnError(string strErrorDesc, int iErrorCode)
            {
                Reply = strErrorDesc;
            }

            public override void OnReceiveData(string strData)
            {
                Reply = strData;
            }
        }

        /// <summary>
        /// A client whose reply hook fails, as a subclass's may.
        /// </summary>
        sealed class FailingHookClient : EventManagementUtil.EMCOMM.EMCommClient
        {
            /// <summary>
            /// Throws on every reply, so the test sees how ReceiveData treats a failing hook.
            /// </summary>
            protected override void OnReceiveData(string strData)
            {
                throw new InvalidOperationException("hook failed");
            }
        }

        [Fact]
        public void AFailedReplyReleasesItsConnection()
        {
            using (Server server = new Server())
            {
                string strRequest = new EventManagementXMLSerializer().SerializeEMXMLObject(new SystemInfoRequestEx());
                // More than the two connections a host gets at once: each must be released.
                for (int i = 0; i < 4; i++)
                {
                    FailingHookClient client = new FailingHookClient();
                    client.ConnectToServer("127.0.0.1", server.Manager.Port);
                    // Bounds how long each round's request may wait, so a connection that is never
                    // released ends the test instead of hanging it.
                    client.EMClientRequest.Timeout = 5000;
                    client.SendData(strRequest);
                    string strReply = string.Empty;
                    // The hook's exception comes out wrapped in EventManagementException, and its
                    // message is kept in EMErrorDesc.
                    EventManagementUtil.EMException.EventManagementException failure = Assert.Throws<EventManagementUtil.EMException.EventManagementException>(() => client.ReceiveData(ref strReply));
                    Assert.Contains("hook failed", failure.EMErrorDesc);
                }
            }
        }

        /// <summary>
        /// Wraps one destination in the collection type the clients take.
        /// </summary>
        static DestinationInfoCollection Destinations(DestinationInfo destination)
        {
            DestinationInfoCollection destinations = new DestinationInfoCollection();
            destinations.Add(destination);
            return destinations;
        }

        /// <summary>
        /// Starts the worker, fails the test if completion takes over 30 seconds, and returns a
        /// copy of every progress report received.
        /// </summary>
        static List<HttpDataTransferEventArgs> Run(BackgroundWorker client, out bool bSucceeded)
        {
            List<HttpDataTransferEventArgs> progress = new List<HttpDataTransferEventArgs>();
            ManualResetEvent done = new ManualResetEvent(false);
            bool bResult = false;
            // Reports arrive on other threads, so the list is locked; every UserState is expected
            // to be HttpDataTransferEventArgs.
            client.ProgressChanged += (sender, e) => { lock (progress) progress.Add((HttpDataTransferEventArgs)e.UserState); };
            // The worker's result is unboxed as a bool, so a worker that ended in an exception
            // throws here instead of setting the event.
            client.RunWorkerCompleted += (sender, e) => { bResult = (bool)e.Result; done.Set(); };
            client.RunWorkerAsync();
            Assert.True(done.WaitOne(30000));
            bSucceeded = bResult;
            // Progress goes through the thread pool and may land after the completion.
            Thread.Sleep(200);
            lock (progress)
            {
                // The copy is taken under the lock, so reports arriving later do not change the
                // returned list.
                return new List<HttpDataTransferEventArgs>(progress);
            }
        }

        /// <summary>
        /// Uses the Server's layout and gives it an empty media block collection in Tag, the
        /// collection the transfer client reads its blocks from.
        /// </summary>
        static ZENMETROLayoutSettings Layout(int iLayoutID)
        {
            ZENMETROLayoutSettings layout = Server.Layout(iLayoutID);
            layout.Tag = new ZENMETROItemBlockDataCollection();
            return layout;
        }

        [Fact]
        public void ALayoutIsSentAndSetAsTheDefault()
        {
            using (Server server = new Server())
            {
                HttpFileTranferZENMETROClient client = new HttpFileTranferZENMETROClient();
                client.Destinations = Destinations(server.Destination());
                client.Layouts.Add(Layout(141));
                client.SetThisLayoutAsDefaultLayout = true;
                List<string> sent = new List<string>();
                client.OnSingleLayoutSend += (sender, e) => sent.Add(e.Layout.ZENMETROLayoutName);
                bool bSucceeded;
                Run(client, out bSucceeded);
                Assert.True(bSucceeded);
                Assert.Equal(new[] { "Layout141" }, sent);
                // The transfer must write Default.html under the layout's Monitors/0 folder and
                // record layout 141 as the last one set.
                Assert.True(File.Exists(Path.Combine(ZENMETROPath.GetPathTillLayoutID("141"), "Monitors", "0", "Default.html")));
                Assert.Equal(141, EMServerSettings.LoadServerSettings().LastSetLayout.LayoutID);
            }
        }

        [Fact]
        public void ALayoutGroupIsSentAndStored()
        {
            using (Server server = new Server())
            {
                ZENMETROLayoutGroup group = new ZENMETROLayoutGroup();
                group.Name = "Hall";
                foreach (int iLayoutID in new[] { 142, 143 })
                {
                    ZENMETROLayoutViewSettings item = new ZENMETROLayoutViewSettings();
                    item.Layout = Layout(iLayoutID);
                    group.LayoutViewSettingsCollection.Add(item);
                }
                ZENMETROLayoutGroupCollection groups = new ZENMETROLayoutGroupCollection();
                groups.Add(group);
                HttpFileTranferZENMETROClient client = new HttpFileTranferZENMETROClient(ZENMETROHttpClentMode.LAYOUT_GROUP_TRANSFER_MODE, Destinations(server.Destination()), groups);
                client.SetThisLayoutAsDefaultLayout = true;
                bool bSucceeded;
                Run(client, out bSucceeded);
                Assert.True(bSucceeded);
                EMServerSettings saved = EMServerSettings.LoadServerSettings();
                // The server saves a group transfer under the request name SetMultipleLayoutReq.
                Assert.Equal("SetMultipleLayoutReq", saved.LastRequestName);
                Assert.Equal("Hall", saved.MultipleLayoutShowSettings.LayoutGroup.Name);

                // Sent on its own, the group goes with its last layout only: one viewer refresh.
                using (FakeViewer viewer = new FakeViewer(server.Settings.StartViewerPort, ServerCommandTests.Started()))
                {
                    new HttpFileTranferZENMETROClient().SendLayoutGroup(group, server.Destination(), true, true);
                    // Exactly one StartViewerReq, whatever the group's layout count.
                    Assert.Equal(new[] { "StartViewerReq" }, viewer.Requests);
                }
            }
        }

        /// <summary>
        /// A display that takes every layout, answers media blocks with the given status and keeps
        /// the blocks it got.
        /// </summary>
        static List<ZENMETROCellItemBlockData> SendToFakeDisplay(ZENMETROLayoutSettings layout, bool bAcceptBlocks, out bool bSucceeded)
        {
            // The listener takes a free port, so runs do not collide with the Server or with each
            // other.
            int iPort = Server.FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
            listener.Start();
            List<ZENMETROCellItemBlockData> blocks = new List<ZENMETROCellItemBlockData>();
            Thread display = new Thread(() =>
            {
                EventManagementXMLSerializer serializer = new EventManagementXMLSerializer();
                while (true)
                {
                    HttpListenerContext context;
                    // GetContext throws once the finally block stops the listener, which ends this
                    // loop and the thread.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    string strXml = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The request type is found by searching the XML text for the block element;
                    // everything else gets a layout reply.
                    EMRespBase resp = strXml.Contains("<SendItemBlockDataReq") ? (EMRespBase)new SendItemBlockDataResp() : new SendLayoutResp();
                    resp.RespData = new EventManagementRespData();
                    resp.RespData.Status = true;
                    if (resp is SendItemBlockDataResp)
                    {
                        blocks.Add(Server.Deserialize<SendItemBlockDataReq>(strXml).ItemBlockData);
                        // Only block replies carry the given status; layout replies always report
                        // success.
                        resp.RespData.Status = bAcceptBlocks;
                    }
                    byte[] reply = System.Text.Encoding.UTF8.GetBytes(serializer.SerializeEMXMLObject(resp));
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            });
            // A background thread, so a loop still blocked never keeps the test process alive.
            display.IsBackground = true;
            display.Start();
            try
            {
                HttpFileTranferZENMETROClient client = new HttpFileTranferZENMETROClient();
                client.Destinations = Destinations(new DestinationInfo(1, "127.0.0.1", iPort, new EMMonitorInfo()));
                client.Layouts.Add(layout);
                Run(client, out bSucceeded);
                return blocks;
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void MediaBlocksMarkTheLastAndARefusedBlockFailsTheTransfer()
        {
            ZENMETROLayoutSettings layout = Layout(146);
            ZENMETROImageCell image = new ZENMETROImageCell();
            image.ItemPathOrURL = "\\Files\\Layouts\\146\\Monitors\\0\\poster.jpg";
            // 600 KiB of zeros, which the assertions below expect to go as exactly two blocks.
            File.WriteAllBytes(ZENMETROPath.GetActualPath(image.ItemPathOrURL), new byte[600 * 1024]);
            ((ZENMETROItemBlockDataCollection)layout.Tag).Add(new ZENMETROCellItemBlockData(image));
            bool bSucceeded;

            List<ZENMETROCellItemBlockData> blocks = SendToFakeDisplay(layout, true, out bSucceeded);
            Assert.True(bSucceeded);
            // EndOfData is false on the first block and true on the last.
            Assert.Equal(new[] { false, true }, blocks.Select(b => b.EndOfData));

            blocks = SendToFakeDisplay(layout, false, out bSucceeded);
            Assert.False(bSucceeded);
            // After the first refused block, no further block is sent.
            Assert.Single(blocks);
        }

        [Fact]
        public void AnUnreachableDisplayIsReportedAsAFailedTransfer()
        {
            HttpFileTranferZENMETROClient client = new HttpFileTranferZENMETROClient();
            // Nothing listens on a fresh free port, so the connection is refused.
            client.Destinations = Destinations(new DestinationInfo(1, "127.0.0.1", Server.FreePort(), new EMMonitorInfo()));
            client.Layouts.Add(Layout(144));
            bool bSucceeded;
            List<HttpDataTransferEventArgs> progress = Run(client, out bSucceeded);
            Assert.False(bSucceeded);
            // The failure must also appear as an error report among the progress.
            Assert.Contains(progress, p => p.ErrorOccured);
        }

        [Fact]
        public void CommandsGetTheirResponses()
        {
            using (Server server = new Server())
            {
                HttpReqZENMETROClient client = new HttpReqZENMETROClient();
                getSystemInfoResp info = (getSystemInfoResp)client.Send(server.Destination(), new getSystemInfoReq());
                // sysPort is text, so it is compared with the port's string form.
                Assert.Equal(server.Settings.Port.ToString(), info.SystemInfo.sysPort);
                StartZENMETROViewerResp started = (StartZENMETROViewerResp)client.Send(server.Destination(), new StartZENMETROViewerReq());
                // With no viewer running, the start command reports failure in its status, yet
                // Send returns the response instead of throwing.
                Assert.False(started.RespData.Status);

                // Queued, the failed start (no viewer runs) fails the run, though a reply follows.
                List<HttpReqData> requests = new List<HttpReqData>();
                requests.Add(new HttpReqData(server.Destination(), new StartZENMETROViewerReq()));
                requests.Add(new HttpReqData(server.Destination(), new getSystemInfoReq()));
                bool bSucceeded;
                List<HttpDataTransferEventArgs> progress = Run(new HttpReqZENMETROClient(requests), out bSucceeded);
                Assert.False(bSucceeded);
                // Reports follow request order: the start command's report is an error, and the
                // system-info report after it is not.
                Assert.Equal(new[] { true, false }, progress.Select(p => p.ErrorOccured));
            }
        }

        [Fact]
        public void TheDesktopImageComesFromTheViewer()
        {
            using (Server server = new Server())
            {
                // The viewer's reply carries a 4×3 PNG as Base64, and a width of 4 shows the image
                // was decoded.
                DesktopImageViewerResp resp = new DesktopImageViewerResp();
                resp.Succeeded = true;
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 3))
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    resp.Base64 = Convert.ToBase64String(stream.ToArray());
                }
                using (new FakeViewer(server.Settings.StartViewerPort, resp))
                {
                    EMDNBMonitoringClient client = new EMDNBMonitoringClient(Destinations(server.Destination()), 1);
                    EMDNBMonitoringEventArgs received = null;
                    client.On_Desktop_Image_Received += (sender, e) => received = e;
                    DesktopImageResp image = client.GetDesktopImage(server.Destination());
                    Assert.True(image.Succeeded);
                    Assert.Equal(4, received.DeskTopImage.Width);

                    // Polling on the same client goes on bringing images.
                    received = null;
                    client.StartMonitoring();
                    // Polls for at most 60 × 50 ms, that is 3 seconds, for a monitoring image.
                    for (int i = 0; i < 60 && received == null; i++)
                    {
                        Thread.Sleep(50);
                    }
                    client.StopMonitoring();
                    Assert.Equal(4, received.DeskTopImage.Width);
                }
            }
        }

        /// <summary>
        /// Returns the completion flag, or null if no completion arrives within 100 × 50 ms, that
        /// is 5 seconds.
        /// </summary>
        static bool? RetrieveLayouts(DestinationInfo destination)
        {
            bool? bCompleted = null;
            EMLayoutRetrievingClient client = new EMLayoutRetrievingClient(destination, new RetrieveLayoutDetailsReq());
            client.On_Error_Occured += (sender, e) => { };
            client.On_Retrieval_Progress += (sender, e) => { };
            client.On_Retrieval_Complettion += (sender, b) => bCompleted = b;
            client.RetrieveLayoutAsynchronously();
            for (int i = 0; i < 100 && bCompleted == null; i++)
            {
                Thread.Sleep(50);
            }
            return bCompleted;
        }

        [Fact]
        public void TheLayoutListIsReadAndCompletes()
        {
            using (Server server = new Server())
            {
                // A null result, meaning no completion, fails this assertion as well as false
                // does.
                Assert.True(RetrieveLayouts(server.Destination()));
            }
            // The second server requires admin and secret, and the client sends a wrong password.
            EMServerSettings settings = new EMServerSettings();
            settings.SecurityUserName = "admin";
            settings.SecurityPassword = "secret";
            using (Server server = new Server(settings))
            {
                // The server's refusal is a failed completion.
                Assert.False(RetrieveLayouts(server.Destination("admin", "wrong")));
            }
        }

        [Fact]
        public void WebAndWindowsAppClientsReceiveTheReply()
        {
            using (Server server = new Server())
            {
                // One serialized request serves both clients.
                string strRequest = new EventManagementXMLSerializer().SerializeEMXMLObject(new SystemInfoRequestEx());

                EMWebAppCommClient webClient = new EMWebAppCommClient();
                webClient.ConnectToServer("127.0.0.1", server.Manager.Port);
                // The web client hands the reply back through ReceiveData's ref parameter.
                Assert.True(webClient.SendData(strRequest));
                string strReply = string.Empty;
                webClient.ReceiveData(ref strReply);
                Assert.Contains("<SystemInfoResponseEx", strReply);

                ReplyForm form = new ReplyForm();
                EMWindowsAppCommClient windowsClient = new EMWindowsAppCommClient(form);
                windowsClient.ConnectToServer("127.0.0.1", server.Manager.Port);
                Assert.True(windowsClient.SendData(strRequest));
                // The Windows-app client passes the reply to the form's OnReceiveData, so Reply is
                // already set once SendData returns.
                Assert.Contains("<SystemInfoResponseEx", form.Reply);
            }
        }
    }
}
