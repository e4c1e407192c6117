using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EventManagementUtil
{
    /// <summary>
    /// The link between the display server and the viewer on the same machine, both ends in one
    /// class. A request is UTF-8 XML sent over TCP to 127.0.0.1; the sender then shuts down its
    /// sending side, and the listener answers with UTF-8 XML and closes the connection.
    /// </summary>
    public class DNBTCPClientListener
    {
        /// <summary>
        /// Handles one request and returns the reply XML; raised on the listening thread.
        /// </summary>
        public delegate string delegateRequestReceived(string strXml);
        public event delegateRequestReceived On_Request_Received;

        private TcpListener m_Listener;
        private Thread m_ListenThread;

        public DNBTCPClientListener(int iPort)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, iPort);
        }

        /// <summary>
        /// Starts accepting requests on a background thread, one at a time.
        /// </summary>
        public void StartListening()
        {
            m_Listener.Start();
            m_ListenThread = new Thread(new ThreadStart(Listen));
            m_ListenThread.IsBackground = true;
            m_ListenThread.Start();
        }

        public void StopListening()
        {
            m_Listener.Stop();
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    return;
                }
                try
                {
                    using (client)
                    {
                        NetworkStream stream = client.GetStream();
                        string strRequest = ReadToEnd(stream);
                        string strReply = string.Empty;
                        if (On_Request_Received != null)
                        {
                            strReply = On_Request_Received(strRequest);
                        }
                        byte[] buffer = Encoding.UTF8.GetBytes(strReply ?? string.Empty);
                        stream.Write(buffer, 0, buffer.Length);
                    }
                }
                catch (Exception ex)
                {
                    ErrorManager.Log(LOG_TYPE.ERROR, "DNBTCPClientListener: " + ex.Message, 0);
                }
            }
        }

        /// <summary>
        /// Sends strXml to the listener on 127.0.0.1:iPort and returns its reply. Throws a
        /// SocketException when nothing listens there.
        /// </summary>
        public static string ViewerRequest(string strXml, int iPort)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, iPort);
                NetworkStream stream = client.GetStream();
                byte[] buffer = Encoding.UTF8.GetBytes(strXml);
                stream.Write(buffer, 0, buffer.Length);
                client.Client.Shutdown(SocketShutdown.Send);
                return ReadToEnd(stream);
            }
        }

        private static string ReadToEnd(Stream stream)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                stream.CopyTo(memStream);
                return Encoding.UTF8.GetString(memStream.ToArray());
            }
        }
    }
}
