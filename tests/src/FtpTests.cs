/*
 * Runs EMFtpFileTransferClient against a real FTP server, pyftpdlib started as a python3 child
 * process, then reads the server's folder on disk to see what arrived. Each test builds layouts
 * with LayoutWithImage and passes them to Upload with a Destination from its FtpServer. It then
 * checks the single Transfer_Completed result and the progress and per-layout sent events that
 * Upload recorded. FtpServer owns the process and its root folder for one using block, and its
 * Dispose stops the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// EMFtpFileTransferClient uploading layouts to a real FTP server (Debian's pyftpdlib) on a
    /// free 127.0.0.1 port.
    /// </summary>
    public class FtpTests
    {
        /// <summary>
        /// Serves a new, uniquely named temporary folder as the FTP root, with one account whose
        /// user is board and password is secret.
        /// </summary>
        sealed class FtpServer : IDisposable
        {
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
            public readonly int Port = Server.FreePort();
            readonly Process m_Process;

            /// <summary>
            /// With bWritable false the -w switch is left out, so the account can log in but may
            /// not store files; the refusal half of the second test relies on this.
            /// </summary>
            public FtpServer(bool bWritable = true)
            {
                Directory.CreateDirectory(Folder);
                // Format slots: {0} is the port, {1} the root folder and {2} either -w or nothing,
                // so the same command line serves both the writable and the read-only server.
                ProcessStartInfo startInfo = new ProcessStartInfo("/usr/bin/python3",
                    string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} {2} -d {1} -u board -P secret", Port, Folder, bWritable ? "-w" : string.Empty));
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardError = true;
                m_Process = Process.Start(startInfo);
                // Standard error is redirected and read asynchronously into an empty handler, so
                // the pipe keeps draining and the server's log output cannot fill it and stall the
                // process.
                m_Process.ErrorDataReceived += delegate { };
                m_Process.BeginErrorReadLine();
                // Polls for a TCP listener on the port up to 100 times at 50 ms, about 5 seconds.
                // If none appears the constructor still returns, and the first upload then fails
                // instead.
                for (int i = 0; i < 100 && !IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(ep => ep.Port == Port); i++)
                {
                    Thread.Sleep(50);
                }
            }

            /// <summary>
            /// The user name is fixed to the account the process was started with. Only the
            /// password varies, so anything but secret makes the login fail.
            /// </summary>
            public DestinationInfo Destination(string strPassword)
            {
                DestinationInfo destination = new DestinationInfo(1, "127.0.0.1", Port, new EMMonitorInfo());
                destination.RequiredAuth = true;
                destination.UserName = "board";
                destination.Password = strPassword;
                destination.IsProtocolFtp = true;
                return destination;
            }

            public void Dispose()
            {
                // Only the process is stopped; the temporary folder and the uploaded files stay on
                // disk.
                m_Process.Kill();
            }
        }

        /// <summary>
        /// Returns Server.Layout's text cell at index 0 plus an image cell at row 1, column 2,
        /// index 1, whose file is first written locally. The last of its three bytes is the layout
        /// ID, so layout 201 gets bytes 1, 2, 201 and each uploaded photo can be told apart.
        /// </summary>
        static ZENMETROLayoutSettings LayoutWithImage(int iLayoutID)
        {
            ZENMETROLayoutSettings layout = Server.Layout(iLayoutID);
            ZENMETROImageCell image = new ZENMETROImageCell();
            image.RowNo = 1;
            image.ColNo = 2;
            image.ItemPathOrURL = string.Format("\\Files\\Layouts\\{0}\\Monitors\\1\\photo{0}.jpg", iLayoutID);
            File.WriteAllBytes(ZENMETROPath.GetActualPath(image.ItemPathOrURL), new byte[] { 1, 2, (byte)iLayoutID });
            layout.ZENMETROCellArray.Add(image);
            // The media collection naming the image cell is kept in Tag beside the layout; the
            // upload tests expect that photo to reach the server.
            ZENMETROItemBlockDataCollection media = new ZENMETROItemBlockDataCollection();
            media.Add(new ZENMETROCellItemBlockData(image));
            layout.Tag = media;
            return layout;
        }

        /// <summary>
        /// Builds a client for a single destination. Progress and sent events go into the caller's
        /// list and completion arguments into the returned list, then Upload is started.
        /// </summary>
        static List<EMFTPTransferCompletedEventArgs> Upload(DestinationInfo destination, List<ZENMETROLayoutSettings> layouts, List<string> events)
        {
            DestinationInfoCollection destinations = new DestinationInfoCollection();
            destinations.Add(destination);
            EMFtpFileTransferClient client = new EMFtpFileTransferClient(destinations, layouts);
            List<EMFTPTransferCompletedEventArgs> completed = new List<EMFTPTransferCompletedEventArgs>();
            client.On_Transfer_Progress += (sender, e) => events.Add("progress");
            client.On_Single_Layout_Sent += (sender, e) => events.Add("sent " + e.Layout.LayoutID);
            client.Transfer_Completed += (sender, e) => completed.Add(e);
            client.Upload();
            // Waits up to 200 times 50 ms, about 10 seconds, for the first completion. On timeout
            // an empty list comes back, which Assert.Single then rejects.
            for (int i = 0; i < 200 && completed.Count == 0; i++)
            {
                Thread.Sleep(50);
            }
            return completed;
        }

        [Fact]
        public void TwoLayoutsWithMediaAreUploaded()
        {
            using (FtpServer server = new FtpServer())
            {
                List<string> events = new List<string>();
                List<EMFTPTransferCompletedEventArgs> completed = Upload(server.Destination("secret"), new List<ZENMETROLayoutSettings> { LayoutWithImage(201), LayoutWithImage(202) }, events);

                Assert.Null(Assert.Single(completed).ErrorDetails);
                // Besides each layout's own page, a root Default.html containing REFRESH must
                // exist in the server folder.
                Assert.Contains("REFRESH", File.ReadAllText(Path.Combine(server.Folder, "Default.html")));
                foreach (int iLayoutID in new[] { 201, 202 })
                {
                    // The backslash-separated local path becomes nested folders on the server.
                    // Layout 201, for example, gives Files/Layouts/201/Monitors/1, holding
                    // photo201.jpg and a page with Welcome 201.
                    string strMonitor = Path.Combine(server.Folder, "Files", "Layouts", iLayoutID.ToString(), "Monitors", "1");
                    Assert.Equal(new byte[] { 1, 2, (byte)iLayoutID }, File.ReadAllBytes(Path.Combine(strMonitor, "photo" + iLayoutID + ".jpg")));
                    Assert.Contains("Welcome " + iLayoutID, File.ReadAllText(Path.Combine(strMonitor, "Default.html")));
                    Assert.Contains("sent " + iLayoutID, events);
                }
                Assert.Contains("progress", events);
            }
        }

        [Fact]
        public void AWrongPasswordOrARefusedUploadIsReported()
        {
            using (FtpServer server = new FtpServer())
            {
                List<EMFTPTransferCompletedEventArgs> completed = Upload(server.Destination("wrong"), new List<ZENMETROLayoutSettings> { LayoutWithImage(203) }, new List<string>());
                // A rejected login must still end in exactly one completion, and that completion
                // must carry ErrorDetails.
                Assert.NotNull(Assert.Single(completed).ErrorDetails);
            }
            // A server that refuses to store the redirect page.
            using (FtpServer server = new FtpServer(false))
            {
                List<EMFTPTransferCompletedEventArgs> completed = Upload(server.Destination("secret"), new List<ZENMETROLayoutSettings> { LayoutWithImage(205) }, new List<string>());
                Assert.NotNull(completed[0].ErrorDetails);
            }
        }

        [Fact]
        public void AMissingMediaFileIsReportedAndThePageStillLandsInItsFolder()
        {
            using (FtpServer server = new FtpServer())
            {
                ZENMETROLayoutSettings layout = LayoutWithImage(204);
                // Index 1 is the image cell that LayoutWithImage appended after the text cell.
                // Deleting its local file leaves the media list naming a file that no longer
                // exists.
                File.Delete(ZENMETROPath.GetActualPath(((ZENMETROImageCell)layout.ZENMETROCellArray[1]).ItemPathOrURL));
                List<string> events = new List<string>();
                List<EMFTPTransferCompletedEventArgs> completed = Upload(server.Destination("secret"), new List<ZENMETROLayoutSettings> { layout }, events);
                // Upload returns once a completion is seen. This loop also waits up to about 5
                // seconds for the sent event of layout 204 before the page is looked for on the
                // server.
                for (int i = 0; i < 100 && !events.Contains("sent 204"); i++)
                {
                    Thread.Sleep(50);
                }

                // The missing photo must be reported, while the layout's Default.html is still
                // stored in its own monitor folder.
                Assert.NotNull(completed[0].ErrorDetails);
                Assert.Contains("Welcome 204", File.ReadAllText(Path.Combine(server.Folder, "Files", "Layouts", "204", "Monitors", "1", "Default.html")));
            }
        }
    }
}
