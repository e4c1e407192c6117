/*
 * Sends display-server requests that have no handler class of their own through the Server
 * wrapper, then checks what they leave behind. It looks at files written under the media path, at
 * settings read back with EMServerSettings.LoadServerSettings, and at the request names a
 * FakeViewer on the settings' StartViewerPort receives. Each test runs its own Server in a using
 * block. Where the server must reach the viewer, the FakeViewer is opened with a canned reply
 * before the request is posted, so that call finds a listener. Started supplies the successful
 * StartViewerResp several tests use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using EventManagementUtil;
using EventManagementUtil.EMXMLSerializer;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The requests the display server answers without a handler class of the first commit, with
    /// DNBTCPClientListener's listening end standing where the viewer would answer.
    /// </summary>
    public class ServerCommandTests
    {
        /// <summary>
        /// Builds a new reply object on every call, so no two FakeViewers share one instance;
        /// Status true is what lets the server's viewer step count as success.
        /// </summary>
        internal static StartViewerResp Started()
        {
            StartViewerResp resp = new StartViewerResp();
            resp.Status = true;
            resp.Message = "shown";
            return resp;
        }

        [Fact]
        public void ItemBlocksCreateThenAppendToTheMediaFile()
        {
            using (Server server = new Server())
            {
                ZENMETROImageCell image = new ZENMETROImageCell();
                image.ItemPathOrURL = "\\Files\\Layouts\\81\\Monitors\\1\\photo.jpg";
                // Two blocks are posted in order with the same image cell: block 0 carries {10,
                // 20} and block 1 carries {11, 21}, from 10 + iBlock and 20 + iBlock.
                foreach (int iBlock in new[] { 0, 1 })
                {
                    SendItemBlockDataReq request = new SendItemBlockDataReq();
                    request.ItemBlockData = new ZENMETROCellItemBlockData(image);
                    request.ItemBlockData.FileBlockNo = iBlock;
                    request.ItemBlockData.ItemFileBuff = new byte[] { (byte)(10 + iBlock), (byte)(20 + iBlock) };
                    Assert.True(server.Post<SendItemBlockDataResp>(request).RespData.Status);
                }
                // The file must hold block 0 followed by block 1, {10, 20, 11, 21}. If the second
                // block replaced the file rather than appending, only {11, 21} would be left.
                Assert.Equal(new byte[] { 10, 20, 11, 21 }, File.ReadAllBytes(ZENMETROPath.GetActualPath(image.ItemPathOrURL)));
            }
        }

        [Fact]
        public void StartStreamingStoresTheLayoutAndRefreshesTheViewer()
        {
            using (Server server = new Server())
            using (FakeViewer viewer = new FakeViewer(server.Settings.StartViewerPort, Started()))
            {
                StartStreamingReq request = new StartStreamingReq();
                request.Layout = Server.Layout(91);
                StartStreamingResp resp = server.Post<StartStreamingResp>(request);
                Assert.True(resp.RespData.Status, resp.RespData.StatusMsg);
                // Requests lists the type names the fake viewer received; exactly one
                // StartViewerReq must arrive for one StartStreamingReq.
                Assert.Equal(new[] { "StartViewerReq" }, viewer.Requests);
                // Settings are reloaded from storage rather than read from server.Settings, so
                // this checks what was persisted: the last request name and layout 91.
                EMServerSettings saved = EMServerSettings.LoadServerSettings();
                Assert.Equal("StartStreamingReq", saved.LastRequestName);
                Assert.Equal(91, saved.LastSetLayout.LayoutID);
            }
        }

        [Fact]
        public void ViewerUrlAndLayoutGroupAreStoredAndResetBackToTheStoredLayout()
        {
            // Layout 92 is stored before the server starts, so both reset requests below have a
            // layout to fall back to.
            EMServerSettings settings = new EMServerSettings();
            settings.LastSetLayout = Server.Layout(92);
            using (Server server = new Server(settings))
            using (FakeViewer viewer = new FakeViewer(server.Settings.StartViewerPort, Started()))
            {
                SetViewerUrlDetailsReq urlReq = new SetViewerUrlDetailsReq();
                urlReq.ViewerUrlSettings.ViewerUrl = "http://127.0.0.1/board";
                Assert.True(server.Post<SetViewerUrlDetailsResp>(urlReq).RespData.Status);
                EMServerSettings saved = EMServerSettings.LoadServerSettings();
                Assert.Equal("SetViewerUrlReq", saved.LastRequestName);
                Assert.Equal("http://127.0.0.1/board", saved.URLViewSettings.ViewerUrlSettings.ViewerUrl);

                // Resetting the URL must clear URLViewSettings and put LastRequestName back to
                // StartStreamingReq, the mode that shows the stored layout.
                Assert.True(server.Post<ResetViewerUrlResp>(new ResetViewerUrlReq()).RespData.Status);
                saved = EMServerSettings.LoadServerSettings();
                Assert.Null(saved.URLViewSettings);
                Assert.Equal("StartStreamingReq", saved.LastRequestName);

                SetMultipleLayoutReq groupReq = new SetMultipleLayoutReq();
                groupReq.LayoutGroup.Name = "Lobby";
                Assert.True(server.Post<SetMultipleLayoutResp>(groupReq).RespData.Status);
                saved = EMServerSettings.LoadServerSettings();
                Assert.Equal("SetMultipleLayoutReq", saved.LastRequestName);
                Assert.Equal("Lobby", saved.MultipleLayoutShowSettings.LayoutGroup.Name);

                // The group reset follows the same rule as the URL reset:
                // MultipleLayoutShowSettings becomes null and the mode returns to
                // StartStreamingReq.
                Assert.True(server.Post<ResetMultipleLayoutResp>(new ResetMultipleLayoutReq()).RespData.Status);
                saved = EMServerSettings.LoadServerSettings();
                Assert.Null(saved.MultipleLayoutShowSettings);
                Assert.Equal("StartStreamingReq", saved.LastRequestName);
                // Four posts were made (set URL, reset URL, set group, reset group), and the
                // viewer must have received four requests.
                Assert.Equal(4, viewer.Requests.Count);
            }
        }

        [Fact]
        public void StopRestartAndDesktopImageArePassedToTheViewer()
        {
            using (Server server = new Server())
            {
                // A stop is answered with a StopViewerResp whose Status is true, not with the
                // shared Started reply.
                StopViewerResp stopped = new StopViewerResp();
                stopped.Status = true;
                // Each FakeViewer is opened in its own using block on the same port, so one is
                // disposed before the next is created.
                using (FakeViewer viewer = new FakeViewer(server.Settings.StartViewerPort, stopped))
                {
                    Assert.True(server.Post<StopStreamingResp>(new StopStreamingReq()).RespData.Status);
                    Assert.Equal(new[] { "StopViewerReq" }, viewer.Requests);
                }
                using (FakeViewer viewer = new FakeViewer(server.Settings.StartViewerPort, Started()))
                {
                    // Sent as a console sends it, so the reply is read as RestartZENMETROViewerResp.
                    RestartZENMETROViewerResp restarted = (RestartZENMETROViewerResp)new HttpReqZENMETROClient().Send(server.Destination(), new RestartZENMETROViewerReq());
                    Assert.True(restarted.RespData.Status);
                    Assert.Equal(new[] { "RestartZENMETROViewerReq" }, viewer.Requests);
                }
                DesktopImageViewerResp image = new DesktopImageViewerResp();
                image.Succeeded = true;
                image.Base64 = Convert.ToBase64String(new byte[] { 1, 2, 3 });
                using (FakeViewer viewer = new FakeViewer(server.Settings.StartViewerPort, image))
                {
                    // The request carries the server's destination; the reply must echo the
                    // viewer's Base64 image unchanged and report the manager's port as ServerPort.
                    DesktopImageReq request = new DesktopImageReq(server.Destination());
                    DesktopImageResp resp = server.Post<DesktopImageResp>(request);
                    Assert.True(resp.Succeeded);
                    Assert.Equal(image.Base64, resp.Base64);
                    Assert.Equal(server.Manager.Port, resp.Destination.ServerPort);
                }
                // With no viewer listening the failure is answered, not thrown.
                Assert.False(server.Post<DesktopImageResp>(new DesktopImageReq(server.Destination())).Succeeded);
            }
        }

        [Fact]
        public void AuthenticationRequestAnswersWhetherTheCredentialsHold()
        {
            EMServerSettings settings = new EMServerSettings();
            settings.SecurityUserName = "admin";
            settings.SecurityPassword = "secret";
            using (Server server = new Server(settings))
            {
                // The requests are serialized and posted as raw XML. The replies are deserialized
                // here, so only the credential check decides AuthenticationSucceeded: the matching
                // pair gives true and a wrong password gives false.
                EventManagementXMLSerializer serializer = new EventManagementXMLSerializer();
                string strGood = server.PostXml(serializer.SerializeEMXMLObject(new AuthenticationReq("admin", "secret")));
                Assert.True(Server.Deserialize<AuthenticationResp>(strGood).AuthenticationSucceeded);
                string strBad = server.PostXml(serializer.SerializeEMXMLObject(new AuthenticationReq("admin", "nope")));
                Assert.False(Server.Deserialize<AuthenticationResp>(strBad).AuthenticationSucceeded);
            }
        }
    }
}
