using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The display server taking layouts from the IxneVio CMS stand-in (stubs/ixnevio_cms.py).
    /// </summary>
    public class CmsSyncTests
    {
        static void WriteZip(string strZip, int iLayoutID)
        {
            using (ZipArchive zip = ZipFile.Open(strZip, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(iLayoutID + "/Monitors/1/Default.html").Open()))
            {
                writer.Write("<html><body>From the CMS</body></html>");
            }
        }

        /// <summary>
        /// Runs the CMS stand-in on the folder and a server syncing with it, and returns the
        /// layout's page once the unzip has written and closed it (null if it never does).
        /// </summary>
        static string Sync(string strFolder, int iLayoutID, int iSeconds, Action<List<string>> whileSyncing)
        {
            string strPage = Path.Combine(ZENMETROPath.GetPathTillLayoutID(iLayoutID.ToString()), "Monitors", "1", "Default.html");
            if (File.Exists(strPage))
            {
                File.Delete(strPage);
            }
            int iCmsPort = Server.FreePort();
            string strStub = Path.GetFullPath(Path.Combine("..", "..", "stubs", "ixnevio_cms.py"));
            List<string> errors = new List<string>();
            Process cms = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1} --folder \"{2}\"", strStub, iCmsPort, strFolder)) { UseShellExecute = false, RedirectStandardError = true });
            cms.ErrorDataReceived += (sender, e) => { lock (errors) errors.Add(e.Data); };
            cms.BeginErrorReadLine();
            try
            {
                EMServerSettings settings = new EMServerSettings();
                settings.SyncWithIxnevioCMS = true;
                settings.ContentUpdationWbserviceUrl = string.Format("http://127.0.0.1:{0}/IxneVioCMS/IxneVioWebService.asmx", iCmsPort);
                settings.DisplayBoardName = "Lobby";
                using (Server server = new Server(settings))
                {
                    whileSyncing(errors);
                    string strText = null;
                    for (int i = 0; i < iSeconds * 10 && strText == null; i++)
                    {
                        try
                        {
                            strText = File.ReadAllText(strPage);
                        }
                        catch (IOException)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    if (strText != null)
                    {
                        RetrieveLayoutDetailsResp layouts = server.Post<RetrieveLayoutDetailsResp>(new RetrieveLayoutDetailsReq());
                        Assert.Contains(layouts.LayoutID, strPath => strPath.EndsWith(iLayoutID.ToString()));
                    }
                    return strText;
                }
            }
            finally
            {
                cms.Kill();
            }
        }

        [Fact]
        public void ALayoutUploadedToTheCmsArrivesOnTheDisplay()
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "cms" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            WriteZip(Path.Combine(strFolder, "layout401.zip"), 401);
            Assert.Equal("<html><body>From the CMS</body></html>", Sync(strFolder, 401, 10, errors => { }));
        }

        [Fact]
        public void ADownloadThatFailsOnceIsUnzippedAfterItsRetry()
        {
            // A folder named like the zip: the stand-in fails to read it, so the first download
            // fails. The zip then takes its place with the same time, so no new update is seen
            // and only the downloader's own retry, a minute later, can bring the layout.
            string strFolder = Path.Combine(Path.GetTempPath(), "cms" + Guid.NewGuid().ToString("N"));
            string strZip = Path.Combine(strFolder, "layout402.zip");
            Directory.CreateDirectory(strZip);
            DateTime uploaded = Directory.GetLastWriteTime(strZip);
            string strText = Sync(strFolder, 402, 80, errors =>
            {
                for (int i = 0; i < 100 && !errors.Exists(strLine => strLine != null && strLine.Contains("IsADirectoryError")); i++)
                {
                    Thread.Sleep(100);
                }
                Directory.Delete(strZip);
                WriteZip(strZip, 402);
                File.SetLastWriteTime(strZip, uploaded);
            });
            Assert.Equal("<html><body>From the CMS</body></html>", strText);
        }
    }
}
