/*
 * Posts each request type that has a handler class of its own through the Server wrapper, then
 * checks both the reply and what the request left on disk. The checks cover layout HTML and
 * folders under ZENMETROPath, settings reloaded from storage, the layout show log, a shutdown log
 * named by the SHUTDOWN_LOG variable, and ErrorLog.txt beside the executable. Most tests start a
 * fresh Server in a using block. The show-log and log-level tests first prepare state that the
 * server or CMEMManager then reads. Several tests post a valid request and then a refused one, so
 * both paths are covered on the same server.
 */
using System;
using System.IO;
using System.Linq;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The ten request types the display server has handler classes for, through CMEMManager's
    /// own dispatch.
    /// </summary>
    public class ServerTests
    {
        [Fact]
        public void SendLayoutWritesTheHtmlRecordsTheDefaultAndRefusesABadMonitor()
        {
            using (Server server = new Server())
            {
                // Monitor "1" of the Default monitor, with the layout marked as default, so the
                // HTML goes to the default-file path checked below.
                SendLayoutReq request = new SendLayoutReq(Server.Layout(31), new EMMonitorInfo("Default", "1"));
                request.SetThisLayoutAsDefaultLayout = true;
                SendLayoutResp resp = server.Post<SendLayoutResp>(request);
                Assert.True(resp.LayoutStatus, resp.Message);
                Assert.Contains("Welcome 31", File.ReadAllText(ZENMETROPath.GetDefaultHtmlFilePath("31", "1")));
                EMServerSettings saved = EMServerSettings.LoadServerSettings();
                // Marking a layout as default records it the same way a StartStreamingReq does,
                // with LastSetLayout set to 31.
                Assert.Equal("StartStreamingReq", saved.LastRequestName);
                Assert.Equal(31, saved.LastSetLayout.LayoutID);

                // A monitor ID of ".." must be refused with the fixed message rather than used as
                // a folder name.
                request = new SendLayoutReq(Server.Layout(32), new EMMonitorInfo("Default", ".."));
                resp = server.Post<SendLayoutResp>(request);
                Assert.False(resp.LayoutStatus);
                Assert.Equal("Invalid monitor or layout ID", resp.Message);
            }
        }

        [Fact]
        public void DeleteLayoutRemovesItsFolderAndFailsForAMissingOne()
        {
            using (Server server = new Server())
            {
                // The layout has to exist before it can be deleted, so it is sent first with a
                // default EMMonitorInfo.
                Assert.True(server.Post<SendLayoutResp>(new SendLayoutReq(Server.Layout(41), new EMMonitorInfo())).LayoutStatus);
                DeleteLayoutResp resp = server.Post<DeleteLayoutResp>(new DeleteLayoutReq(Server.Layout(41)));
                Assert.True(resp.RespData.Status, resp.RespData.StatusMsg);
                // Deleting removes the whole folder up to the layout ID, not only its files.
                Assert.False(Directory.Exists(ZENMETROPath.GetPathTillLayoutID("41")));

                // A second delete of the same layout fails because its folder is already gone.
                resp = server.Post<DeleteLayoutResp>(new DeleteLayoutReq(Server.Layout(41)));
                Assert.False(resp.RespData.Status);
            }
        }

        [Fact]
        public void RetrieveLayoutDetailsListsTheStoredLayouts()
        {
            using (Server server = new Server())
            {
                server.Post<SendLayoutResp>(new SendLayoutReq(Server.Layout(51), new EMMonitorInfo()));
                RetrieveLayoutDetailsResp resp = server.Post<RetrieveLayoutDetailsResp>(new RetrieveLayoutDetailsReq());
                Assert.True(resp.Status, resp.RespMessage);
                // LayoutID holds folder paths. Backslashes are turned into '/' so Path.GetFileName
                // yields the last segment, "51", on systems that only split on '/'.
                Assert.Contains(resp.LayoutID, strPath => Path.GetFileName(strPath.Replace('\\', '/')) == "51");
            }
        }

        [Fact]
        public void SystemInfoRequestsAnswerWithThisMachinesFigures()
        {
            using (Server server = new Server())
            {
                getSystemInfoResp info = server.Post<getSystemInfoResp>(new getSystemInfoReq());
                Assert.True(info.RespData.Status, info.RespData.StatusMsg);
                // The address list must include the loopback address, and the port must be the
                // server's own port written as a string.
                Assert.Contains("127.0.0.1", info.SystemInfo.sysAddress);
                Assert.Equal(server.Settings.Port.ToString(), info.SystemInfo.sysPort);

                SystemInfoResponseEx infoEx = server.Post<SystemInfoResponseEx>(new SystemInfoRequestEx());
                Assert.True(infoEx.RespData.Status, infoEx.RespData.StatusMsg);
                // Exactly three resources, in the order Processor, RAM, HDD.
                Assert.Equal(new[] { "Processor", "RAM", "HDD" }, infoEx.ResourceDetails.Select(r => r.Name));
                // The first attribute of the RAM entry must parse as a whole number between 1 and
                // 100 inclusive.
                int iRam = int.Parse(infoEx.ResourceDetails[1].Attributes[0].Value);
                Assert.InRange(iRam, 1, 100);
            }
        }

        [Fact]
        public void LicenseKeyStoredIsReturnedAndAnEmptyNameIsRefused()
        {
            using (Server server = new Server())
            {
                SetLicenseInfoReq setReq = new SetLicenseInfoReq();
                setReq.RegistrationName = "Lobby display";
                setReq.Password = "KEY-1234";
                Assert.True(server.Post<SetLicenseInfoResp>(setReq).RespData.Status);

                RetrieveLicenseInfoResp resp = server.Post<RetrieveLicenseInfoResp>(new RetrieveLicenseInfoReq());
                Assert.Equal("Lobby display", resp.RegistrationName);
                Assert.Equal("KEY-1234", resp.RegistrationKey);

                // The same request is posted again with an empty RegistrationName, and it must be
                // refused.
                setReq.RegistrationName = string.Empty;
                SetLicenseInfoResp refused = server.Post<SetLicenseInfoResp>(setReq);
                Assert.False(refused.RespData.Status);
            }
        }

        [Fact]
        public void LayoutShowLogIsAnsweredFromTheLogFile()
        {
            // The log file is written before the server starts, so the server answers from what is
            // on disk, not from memory.
            ZENMETROLayoutShowStatsInfoCollection log = new ZENMETROLayoutShowStatsInfoCollection();
            log.Add(new ZENMETROLayoutShowStatsInfo { LayoutID = 61, LayoutName = "Layout61", Time = DateTime.Now });
            log.Add(new ZENMETROLayoutShowStatsInfo { LayoutID = 62, LayoutName = "Layout62", Time = DateTime.Now });
            log.MaxLogFileSizeInMB = 5;
            log.Save();
            // MaxLogFileSizeInMB must survive the save and load as 5.
            Assert.Equal(5, ZENMETROLayoutShowStatsInfoCollection.Load().MaxLogFileSizeInMB);
            using (Server server = new Server())
            {
                RetrieveLayoutShowLogReq request = new RetrieveLayoutShowLogReq();
                // A window from one day back to one day ahead holds both entries; filtering on
                // LayoutID 62 must then leave exactly one, named Layout62.
                request.From = DateTime.Now.AddDays(-1);
                request.To = DateTime.Now.AddDays(1);
                request.LayoutID = 62;
                RetrieveLayoutShowLogResp resp = server.Post<RetrieveLayoutShowLogResp>(request);
                Assert.True(resp.RespData.Status, resp.RespData.StatusMsg);
                Assert.Equal("Layout62", Assert.Single(resp.LayoutShowStats.Cast<ZENMETROLayoutShowStatsInfo>()).LayoutName);
            }
        }

        [Fact]
        public void SystemOperationRunsShutdownWithItsOption()
        {
            // A full path is used so that whatever reads SHUTDOWN_LOG writes to the file checked
            // below; the old file is deleted first so earlier lines cannot count.
            string strLog = Path.GetFullPath("shutdown.log");
            File.Delete(strLog);
            // The variable is set in this process before the Server is created, and child
            // processes inherit the environment.
            Environment.SetEnvironmentVariable("SHUTDOWN_LOG", strLog);
            using (Server server = new Server())
            {
                SystemOperationReq request = new SystemOperationReq();
                request.OperationData = new SystemOperationData();
                request.OperationData.Operation = EMOperation.EM_OP_RE_START;
                Assert.True(server.Post<SystemOperationResp>(request).RespData.Status);
                request.OperationData.Operation = EMOperation.EM_OP_SHUT_DOWN;
                Assert.True(server.Post<SystemOperationResp>(request).RespData.Status);
            }
            // Polls for up to 50 × 100 ms = 5 s until the log has two lines, because the command
            // may finish after the reply has arrived.
            for (int i = 0; i < 50 && (!File.Exists(strLog) || File.ReadAllLines(strLog).Length < 2); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            // Restart must produce "/r" and shutdown "/s", in the order they were posted.
            Assert.Equal(new[] { "/r", "/s" }, File.ReadAllLines(strLog));
        }

        [Fact]
        public void InfoIsLoggedOnlyBelowTheErrorLevelAndErrorsAlways()
        {
            // ErrorLog.txt sits in the executable's folder and is shared by every run, so
            // assertions look for a per-run marker rather than the file's whole contents.
            string strLog = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "ErrorLog.txt");
            // ERROR level must write only the Error entry, and DEBUG must also write INFO; the
            // None entry must never be written.
            foreach (EMLogLevel logLevel in new[] { EMLogLevel.LOG_LEVEL_ERROR, EMLogLevel.LOG_LEVEL_DEBUG })
            {
                EMServerSettings settings = new EMServerSettings();
                settings.LogLevel = logLevel;
                CMEMServerLib.CMEMManager manager = new CMEMServerLib.CMEMManager(settings);
                // A fresh GUID per pass keeps lines from the earlier pass or earlier runs from
                // matching.
                string strMarker = Guid.NewGuid().ToString("N");
                manager.LogWarning("info", strMarker, -1, CMEMServerLib.EMLogLevel.INFO);
                manager.LogWarning("none", strMarker, -1, CMEMServerLib.EMLogLevel.None);
                manager.LogWarning("error", strMarker, -1, CMEMServerLib.EMLogLevel.Error);
                string strText = File.ReadAllText(strLog);
                Assert.Contains("error " + strMarker, strText);
                // The INFO line appears exactly when the level is DEBUG: with ERROR the expected
                // value is false, and with DEBUG it is true.
                Assert.Equal(logLevel == EMLogLevel.LOG_LEVEL_DEBUG, strText.Contains("info " + strMarker));
                Assert.DoesNotContain("none " + strMarker, strText);
            }
        }

        [Fact]
        // Needs no EMHtmlViewer process running on the machine: the server checks for one by name.
        public void StartViewerWithNoViewerRunningFails()
        {
            using (Server server = new Server())
            {
                StartZENMETROViewerResp resp = server.Post<StartZENMETROViewerResp>(new StartZENMETROViewerReq());
                Assert.False(resp.RespData.Status);
                Assert.StartsWith("EMHTMLViewer is not running", resp.RespData.StatusMsg);
            }
        }

        [Fact]
        public void WrongCredentialsAreRefused()
        {
            EMServerSettings settings = new EMServerSettings();
            settings.SecurityUserName = "admin";
            settings.SecurityPassword = "secret";
            using (Server server = new Server(settings))
            {
                // The wrong password gets the fixed "Authentication Failed" message; the right
                // pair then succeeds on the same server, so a failed attempt does not block later
                // ones.
                SendLayoutResp resp = server.Post<SendLayoutResp>(new SendLayoutReq(Server.Layout(71), new EMMonitorInfo()), "admin", "wrong");
                Assert.Equal("Authentication Failed", resp.Message);
                Assert.True(server.Post<SendLayoutResp>(new SendLayoutReq(Server.Layout(71), new EMMonitorInfo()), "admin", "secret").LayoutStatus);
            }
        }
    }
}
