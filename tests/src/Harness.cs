/*
 * Support shared by all the test classes. Server runs a CMEMManager that listens on a loopback
 * port on a background thread and talks to it through EMHttpComClient. Its static helpers supply
 * free ports, XML deserialization and a one-text-cell layout, and FakeViewer stands in for the
 * viewer on a given port. Test parallelization is turned off for the whole assembly, so servers,
 * saved settings and files in the working directory are never used by two tests at once. A typical
 * test opens a using block around Server, calls Post or PostXml, and Dispose stops listening.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Xml;
using System.Threading;
using CMEMServerLib;
using EventManagementUtil;
using EventManagementUtil.EMXMLSerializer;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the display server (CMEMManager) on a free 127.0.0.1 port, and posts requests to it
    /// through the library's own HTTP client.
    /// </summary>
    public sealed class Server : IDisposable
    {
        public readonly CMEMManager Manager;
        public readonly EMServerSettings Settings;

        /// <summary>
        /// A null argument gets default settings. Either way the settings object is changed, since
        /// its viewer port is overwritten.
        /// </summary>
        public Server(EMServerSettings settings = null)
        {
            Settings = settings ?? new EMServerSettings();
            // The viewer port is chosen and saved before the manager is built, so the saved
            // settings hold the same port as the object given to CMEMManager.
            Settings.StartViewerPort = FreePort();
            EMServerSettings.SaveServerSettings(Settings);
            Manager = new CMEMManager(Settings);
            Manager.Port = FreePort();
            // After StopListening the loop may still throw from its last BeginGetContext.
            Thread listenThread = new Thread(() => { try { Manager.StartListening(); } catch (Exception) { } });
            // A background thread, so a listening loop that never returns cannot keep the test
            // process alive.
            listenThread.IsBackground = true;
            listenThread.Start();
            // Waits for the port without connecting to it: Mono's HttpListener can crash the
            // process on a connection accepted while it is still starting.
            for (int i = 0; i < 100 && !IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(ep => ep.Port == Manager.Port); i++)
            {
                Thread.Sleep(50);
            }
            // A further 100 ms after the port appears. The wait loop above gives up after about 5
            // seconds without failing.
            Thread.Sleep(100);
        }

        /// <summary>
        /// With no user name RequiredAuth stays false; any non-empty user turns it on, with the
        /// given password.
        /// </summary>
        public DestinationInfo Destination(string strUser = "", string strPassword = "")
        {
            DestinationInfo destination = new DestinationInfo(1, "127.0.0.1", Manager.Port, new EMMonitorInfo());
            destination.RequiredAuth = strUser != string.Empty;
            destination.UserName = strUser;
            destination.Password = strPassword;
            return destination;
        }

        /// <summary>
        /// Puts the credentials on the caller's own request object, serializes it, posts it and
        /// deserializes the reply. The as cast yields null when the reply is not a T.
        /// </summary>
        public T Post<T>(EMReqBase request, string strUser = "", string strPassword = "") where T : class
        {
            request.AuthenticationInfo = new AuthenticationReq(strUser, strPassword);
            return Deserialize<T>(PostXml(new EventManagementXMLSerializer().SerializeEMXMLObject(request)));
        }

        /// <summary>
        /// Each call makes a new synchronous client and connection. The reply string starts empty
        /// and is filled through the ref argument.
        /// </summary>
        public string PostXml(string strXml)
        {
            EMHttpComClient client = new EMHttpComClient();
            client.IsAsynchronous = false;
            client.ConnectToServer("127.0.0.1", Manager.Port);
            client.SendData(strXml);
            string strResponse = string.Empty;
            client.ReceiveData(ref strResponse);
            return strResponse;
        }

        public static T Deserialize<T>(string strXml) where T : class
        {
            return new EventManagementXMLSerializer().DeSerializeEMXMLString(strXml, typeof(T)) as T;
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused loopback port, which is read back and
        /// released at once so the caller can bind it.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return iPort;
        }

        /// <summary>
        /// Builds layout iLayoutID, named Layout plus the ID, on monitor Default with the given
        /// monitor ID. It holds one text cell at row 1, column 1, 50 wide and 100 high, reading
        /// Welcome and the ID, for example Welcome 201. Tests search generated pages and uploads
        /// for that text.
        /// </summary>
        public static ZENMETROLayoutSettings Layout(int iLayoutID, string strMonitorID = "1")
        {
            ZENMETROLayoutSettings layout = new ZENMETROLayoutSettings();
            layout.LayoutID = iLayoutID;
            layout.ZENMETROLayoutName = "Layout" + iLayoutID;
            layout.MonitorInfo = new EMMonitorInfo("Default", strMonitorID);
            ZENMETROCellBase textCell = new ZENMETROCellBase();
            textCell.CellType = ZENMETROCellType.ZENMETROTextCell;
            textCell.RowNo = 1;
            textCell.ColNo = 1;
            textCell.Width = 50;
            textCell.Height = 100;
            textCell.CellText = "Welcome " + iLayoutID;
            textCell.FontInfo = "Arial, 12pt";
            textCell.ZENMETROFontInfo = new ZENMETROFontInfo();
            layout.ZENMETROCellArray.Add(textCell);
            return layout;
        }

        public void Dispose()
        {
            // Only listening stops; the saved settings stay as written.
            Manager.StopListening();
        }
    }

    /// <summary>
    /// Answers every viewer request with the given object and keeps the root names it got. A
    /// process named EMHtmlViewer (a copy of sleep) runs meanwhile, as the server looks for one.
    /// </summary>
    internal sealed class FakeViewer : IDisposable
    {
        /// <summary>
        /// Filled from the listener's callback with one root element name per request, in arrival
        /// order.
        /// </summary>
        public readonly List<string> Requests = new List<string>();
        readonly DNBTCPClientListener m_Listener;
        readonly System.Diagnostics.Process m_Process;

        public FakeViewer(int iPort, object reply)
        {
            // The copy of sleep lives under fakeviewer in the working directory and is made only
            // once; later runs reuse it.
            string strProcess = Path.GetFullPath(Path.Combine("fakeviewer", "EMHtmlViewer"));
            if (!File.Exists(strProcess))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strProcess));
                File.Copy("/bin/sleep", strProcess);
            }
            // The argument 600 keeps the process alive for ten minutes, longer than any test;
            // Dispose ends it.
            m_Process = System.Diagnostics.Process.Start(strProcess, "600");
            m_Listener = new DNBTCPClientListener(iPort);
            // Every request gets the same serialized reply, whatever it asked for. The request
            // must be well-formed XML, or LoadXml throws inside the callback.
            m_Listener.On_Request_Received += strXml =>
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strXml);
                Requests.Add(doc.DocumentElement.Name);
                return new EventManagementXMLSerializer().SerializeEMXMLObject(reply);
            };
            m_Listener.StartListening();
        }

        /// <summary>
        /// Waiting for exit makes sure the fake EMHtmlViewer process is gone before the next test
        /// starts.
        /// </summary>
        public void Dispose()
        {
            m_Listener.StopListening();
            m_Process.Kill();
            m_Process.WaitForExit();
        }
    }
}
