/*
 * Drives one loopback display through its stages in order. It sends a single layout, then a
 * two-layout group, each through a background-worker transfer client, and waits up to 60 seconds
 * for each. It then sends two commands synchronously and prints their status, fetches the viewer's
 * desktop image, and lists the stored layouts asynchronously, waiting up to 10 seconds. Layout
 * builds each layout, writing a PNG to disk and attaching its media block list through Tag. Run
 * attaches the client's handlers, starts it and blocks until completion.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace Example
{
    /// <summary>
    /// The part a management console plays: drives one display (its server, and its viewer)
    /// through EventManagementUtil's clients and prints what each returns.
    ///     mono Example.exe [port] [user] [password]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // The port comes from the first argument and falls back to 5000; int.Parse throws on
            // non-numeric text. The host is always loopback.
            DestinationInfo display = new DestinationInfo(1, "127.0.0.1", args.Length > 0 ? int.Parse(args[0]) : 5000, new EMMonitorInfo("Default", "1"));
            // Credentials are used only with three or more arguments, so "Example.exe 5000 admin"
            // sends none and the user name is ignored.
            display.RequiredAuth = args.Length > 2;
            display.UserName = args.Length > 2 ? args[1] : string.Empty;
            display.Password = args.Length > 2 ? args[2] : string.Empty;
            DestinationInfoCollection destinations = new DestinationInfoCollection();
            destinations.Add(display);

            // One layout with an image cell and a text cell, media blocks and all.
            HttpFileTranferZENMETROClient layoutClient = new HttpFileTranferZENMETROClient();
            layoutClient.Destinations = destinations;
            layoutClient.Layouts.Add(Layout(1, "Welcome to the lobby"));
            layoutClient.SetThisLayoutAsDefaultLayout = true;
            Run(layoutClient, "Single layout");

            // A group of two layouts.
            ZENMETROLayoutGroup group = new ZENMETROLayoutGroup();
            group.Name = "Lobby loop";
            group.LoopItems = true;
            // Layout IDs 2 and 3; each one's image is written under its own layout folder.
            foreach (int iLayoutID in new[] { 2, 3 })
            {
                ZENMETROLayoutViewSettings item = new ZENMETROLayoutViewSettings();
                item.Layout = Layout(iLayoutID, "Layout " + iLayoutID + " of the group");
                item.IntervalSecondsPart = 10;
                group.LayoutViewSettingsCollection.Add(item);
            }
            ZENMETROLayoutGroupCollection groups = new ZENMETROLayoutGroupCollection();
            groups.Add(group);
            // In group mode the destinations and groups are passed to the constructor, and the
            // Layouts list is not filled.
            HttpFileTranferZENMETROClient groupClient = new HttpFileTranferZENMETROClient(ZENMETROHttpClentMode.LAYOUT_GROUP_TRANSFER_MODE, destinations, groups);
            groupClient.SetThisLayoutAsDefaultLayout = true;
            Run(groupClient, "Layout group");

            // Commands.
            HttpReqZENMETROClient commandClient = new HttpReqZENMETROClient();
            // Each command is sent synchronously, and a failure is caught inside the loop, so the
            // second command still runs after the first one fails.
            foreach (EMReqBase request in new EMReqBase[] { new StartZENMETROViewerReq(), new getSystemInfoReq() })
            {
                try
                {
                    EMRespBase resp = commandClient.Send(display, request);
                    // A response without RespData throws here, and the catch below reports it as a
                    // failure.
                    Console.WriteLine("{0}: {1} {2}", request.GetType().Name, resp.RespData.Status, resp.RespData.StatusMsg);
                    // Only the system-info request returns this type; for the viewer command the
                    // cast gives null and the details are skipped.
                    getSystemInfoResp info = resp as getSystemInfoResp;
                    if (info != null && info.SystemInfo != null)
                    {
                        Console.WriteLine("  address {0}, port {1}, up {2}", info.SystemInfo.sysAddress, info.SystemInfo.sysPort, info.SystemInfo.sysUpTime);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0}: failed: {1}", request.GetType().Name, ex.Message);
                }
            }

            // The viewer's screen.
            EMDNBMonitoringClient monitoringClient = new EMDNBMonitoringClient(destinations, 1);
            // Errors raised through this event are printed here, and exceptions thrown by
            // GetDesktopImage are caught below.
            monitoringClient.On_Error_Occured += (sender, e) => Console.WriteLine("Desktop image error: " + e.Message);
            try
            {
                DesktopImageResp image = monitoringClient.GetDesktopImage(display);
                // A null Base64 prints as length 0, and a missing RespData prints as an empty
                // message.
                Console.WriteLine("Desktop image: {0}, {1} Base64 characters {2}", image.Succeeded, (image.Base64 ?? string.Empty).Length,
                    image.RespData != null ? image.RespData.StatusMsg : string.Empty);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Desktop image: failed: " + ex.Message);
            }

            // The layouts the display holds.
            ManualResetEvent listed = new ManualResetEvent(false);
            EMLayoutRetrievingClient retrievingClient = new EMLayoutRetrievingClient(display, new RetrieveLayoutDetailsReq());
            retrievingClient.On_Error_Occured += (sender, e) => Console.WriteLine("Layout list error: " + e.Message);
            retrievingClient.On_Retrieval_Progress += (sender, e) => { };
            retrievingClient.On_Retrieval_Complettion += (sender, bDone) => { Console.WriteLine("Layout list completed: " + bDone); listed.Set(); };
            retrievingClient.RetrieveLayoutAsynchronously();
            // Waits at most 10 seconds; Main then returns whether or not completion arrived, and
            // the wait's result is ignored.
            listed.WaitOne(10000);
        }

        /// <summary>
        /// A layout with a text cell and an image cell; the image file is made beside this program,
        /// and Tag carries its block for the transfer.
        /// </summary>
        static ZENMETROLayoutSettings Layout(int iLayoutID, string strText)
        {
            ZENMETROLayoutSettings layout = new ZENMETROLayoutSettings();
            layout.LayoutID = iLayoutID;
            layout.ZENMETROLayoutName = "Lobby " + iLayoutID;
            layout.MonitorInfo = new EMMonitorInfo("Default", "1");

            ZENMETROCellBase text = new ZENMETROCellBase();
            text.CellType = ZENMETROCellType.ZENMETROTextCell;
            text.RowNo = 1;
            text.ColNo = 1;
            text.Width = 50;
            text.Height = 100;
            text.CellText = strText;
            text.FontInfo = "Arial, 24pt";
            text.ZENMETROFontInfo = new ZENMETROFontInfo();
            layout.ZENMETROCellArray.Add(text);

            ZENMETROImageCell image = new ZENMETROImageCell();
            image.RowNo = 1;
            image.ColNo = 2;
            image.Width = 50;
            image.Height = 100;
            // The display-side path uses backslashes. For layout 2 it reads
            // \Files\Layouts\2\Monitors\1\logo.png.
            image.ItemPathOrURL = string.Format("\\Files\\Layouts\\{0}\\Monitors\\1\\logo.png", iLayoutID);
            // Creates the layout's monitor folder, which GetActualPath leaves to the platform's separator.
            ZENMETROPath.GetDefaultHtmlFilePath(iLayoutID.ToString(), "1");
            // A 64×64 bitmap filled with one colour. The using blocks dispose the Graphics before
            // saving and close the file before the transfer reads it.
            using (Bitmap bitmap = new Bitmap(64, 64))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.SteelBlue);
                }
                // GetActualPath maps the display-side path to a local file, and File.Create
                // overwrites any earlier file there.
                using (System.IO.FileStream file = System.IO.File.Create(ZENMETROPath.GetActualPath(image.ItemPathOrURL)))
                {
                    bitmap.Save(file, ImageFormat.Png);
                }
            }
            layout.ZENMETROCellArray.Add(image);

            // The block collection wraps the image cell, so the transfer finds the file through
            // the cell's ItemPathOrURL.
            ZENMETROItemBlockDataCollection media = new ZENMETROItemBlockDataCollection();
            media.Add(new ZENMETROCellItemBlockData(image));
            layout.Tag = media;
            return layout;
        }

        /// <summary>
        /// Attaches the handlers to a client that is used once, starts it, and blocks the caller
        /// until completion or 60 seconds.
        /// </summary>
        static void Run(HttpFileTranferZENMETROClient client, string strName)
        {
            // Each call gets its own event, which the completion handler signals.
            ManualResetEvent done = new ManualResetEvent(false);
            client.ProgressChanged += (sender, e) =>
            {
                HttpDataTransferEventArgs args = e.UserState as HttpDataTransferEventArgs;
                // Only error reports are printed; ordinary progress is ignored, and reports of any
                // other type are skipped by the as-cast.
                if (args != null && args.ErrorOccured)
                {
                    Console.WriteLine("  error: " + args.Status);
                }
            };
            client.OnSingleLayoutSend += (sender, e) => Console.WriteLine("  sent layout {0}", e.Layout.ZENMETROLayoutName);
            client.RunWorkerCompleted += (sender, e) => { Console.WriteLine("{0}: finished, succeeded {1}", strName, e.Result); done.Set(); };
            client.RunWorkerAsync();
            // After 60 seconds the caller goes on whether or not the transfer finished.
            done.WaitOne(60000);
        }
    }
}
