using System;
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
        [Fact]
        public void ALayoutUploadedToTheCmsArrivesOnTheDisplay()
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "cms" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            using (ZipArchive zip = ZipFile.Open(Path.Combine(strFolder, "layout401.zip"), ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("401/Monitors/1/Default.html").Open()))
            {
                writer.Write("<html><body>From the CMS</body></html>");
            }
            int iCmsPort = Server.FreePort();
            string strStub = Path.GetFullPath(Path.Combine("..", "..", "stubs", "ixnevio_cms.py"));
            Process cms = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1} --folder \"{2}\"", strStub, iCmsPort, strFolder)) { UseShellExecute = false, RedirectStandardError = true });
            cms.ErrorDataReceived += delegate { };
            cms.BeginErrorReadLine();
            try
            {
                EMServerSettings settings = new EMServerSettings();
                settings.SyncWithIxnevioCMS = true;
                settings.ContentUpdationWbserviceUrl = string.Format("http://127.0.0.1:{0}/IxneVioCMS/IxneVioWebService.asmx", iCmsPort);
                settings.DisplayBoardName = "Lobby";
                using (Server server = new Server(settings))
                {
                    string strPage = Path.Combine(ZENMETROPath.GetPathTillLayoutID("401"), "Monitors", "1", "Default.html");
                    // The page is read once the unzip has written and closed it.
                    string strText = null;
                    for (int i = 0; i < 100 && strText == null; i++)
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
                    Assert.Equal("<html><body>From the CMS</body></html>", strText);
                    RetrieveLayoutDetailsResp layouts = server.Post<RetrieveLayoutDetailsResp>(new RetrieveLayoutDetailsReq());
                    Assert.Contains(layouts.LayoutID, strPath => strPath.EndsWith("401"));
                }
            }
            finally
            {
                cms.Kill();
            }
        }
    }
}
