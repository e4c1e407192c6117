using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace EventManagementUtil.XMLLib.Utilities
{
    /// <summary>
    /// A small FTP client over one control connection (RFC 959), with passive-mode binary
    /// uploads: the session EMFtpFileTransferClient uses to upload layouts to a destination.
    /// Failures throw, except deleting a file that is not there and making a folder that is.
    /// </summary>
    public class FtpClient
    {
        /// <summary>
        /// Raised after each block of a file is sent.
        /// </summary>
        public delegate void OnFileTransfer(string strFileName, string strStatus, long iTotalBytes, long iBytesTransfered);
        public event OnFileTransfer On_File_Transfer;

        private const int BLOCK_SIZE = 64 * 1024;

        private string m_strServer;
        private int m_iPort;
        private string m_strUserName;
        private string m_strPassword;
        private string m_strDefaultDirectory;
        private DestinationInfo m_CurrentDestination;

        private TcpClient m_ControlConnection;
        private StreamReader m_ControlReader;

        public FtpClient(string strServer, int iPort, string strUserName, string strPassword, string strDefaultDirectory)
        {
            m_strServer = strServer;
            m_iPort = iPort;
            m_strUserName = string.IsNullOrEmpty(strUserName) ? "anonymous" : strUserName;
            m_strPassword = strPassword ?? string.Empty;
            m_strDefaultDirectory = strDefaultDirectory;
        }

        public DestinationInfo CurrentDestination
        {
            get { return m_CurrentDestination; }
            set { m_CurrentDestination = value; }
        }

        /// <summary>
        /// Connects and logs in, then switches to binary transfers.
        /// </summary>
        public void Login()
        {
            m_ControlConnection = new TcpClient(m_strServer, m_iPort);
            m_ControlReader = new StreamReader(m_ControlConnection.GetStream(), Encoding.ASCII);
            Expect(ReadReply(), 220);
            string strReply = Command("USER " + m_strUserName);
            if (strReply.StartsWith("331"))
            {
                strReply = Command("PASS " + m_strPassword);
            }
            Expect(strReply, 230);
            Expect(Command("TYPE I"), 200);
        }

        public void Close()
        {
            if (m_ControlConnection == null)
            {
                return;
            }
            try
            {
                Command("QUIT");
            }
            catch (Exception)
            {
                // The server may already have closed the connection.
            }
            m_ControlConnection.Close();
            m_ControlConnection = null;
        }

        /// <summary>
        /// Enters the destination's default folder, when it has one.
        /// </summary>
        public void SetDefaultDirectory()
        {
            if (!string.IsNullOrEmpty(m_strDefaultDirectory))
            {
                ChangeDir(m_strDefaultDirectory);
            }
        }

        /// <summary>
        /// Creates the folder in the current one; a folder already there is left as it is.
        /// </summary>
        public void MakeDir(string strDirectory)
        {
            string strReply = Command("MKD " + strDirectory);
            if (!strReply.StartsWith("550"))
            {
                Expect(strReply, 257);
            }
        }

        public void ChangeDir(string strDirectory)
        {
            Expect(Command("CWD " + strDirectory), 250);
        }

        /// <summary>
        /// Goes up one folder.
        /// </summary>
        public void ChangeDirectoryInBackWardDirection()
        {
            string strReply = Command("CDUP");
            if (!strReply.StartsWith("250"))
            {
                Expect(strReply, 200);
            }
        }

        /// <summary>
        /// Deletes the file from the current folder; a file that is not there is no error.
        /// </summary>
        public void DeleteFile(string strFileName)
        {
            string strReply = Command("DELE " + strFileName);
            if (!strReply.StartsWith("550"))
            {
                Expect(strReply, 250);
            }
        }

        /// <summary>
        /// Uploads the local file into the current folder under its own name. With bResume the
        /// upload continues after the bytes the server already holds.
        /// </summary>
        public void Upload(string strFile, bool bResume)
        {
            string strFileName = Path.GetFileName(strFile);
            using (FileStream fileStream = new FileStream(strFile, FileMode.Open, FileAccess.Read))
            {
                long iTotalBytes = fileStream.Length;
                long iOffset = 0;
                if (bResume)
                {
                    string strSizeReply = Command("SIZE " + strFileName);
                    if (strSizeReply.StartsWith("213"))
                    {
                        iOffset = long.Parse(strSizeReply.Substring(4).Trim());
                        Expect(Command("REST " + iOffset), 350);
                        fileStream.Seek(iOffset, SeekOrigin.Begin);
                    }
                }

                using (TcpClient dataConnection = OpenPassiveDataConnection())
                {
                    string strReply = Command("STOR " + strFileName);
                    if (!strReply.StartsWith("125"))
                    {
                        Expect(strReply, 150);
                    }
                    NetworkStream dataStream = dataConnection.GetStream();
                    byte[] buffer = new byte[BLOCK_SIZE];
                    long iBytesTransfered = iOffset;
                    int iRead;
                    while ((iRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        dataStream.Write(buffer, 0, iRead);
                        iBytesTransfered += iRead;
                        if (On_File_Transfer != null)
                        {
                            On_File_Transfer(strFileName, string.Format("Uploading {0} ({1}/{2})", strFileName, iBytesTransfered, iTotalBytes), iTotalBytes, iBytesTransfered);
                        }
                    }
                    dataStream.Close();
                }
                Expect(ReadReply(), 226);
            }
        }

        /// <summary>
        /// PASV: the server names the address and port of the data connection as six numbers,
        /// "h1,h2,h3,h4,p1,p2".
        /// </summary>
        private TcpClient OpenPassiveDataConnection()
        {
            string strReply = Command("PASV");
            Expect(strReply, 227);
            int iStart = strReply.IndexOf('(') + 1;
            string[] parts = strReply.Substring(iStart, strReply.IndexOf(')') - iStart).Split(',');
            string strHost = string.Join(".", parts, 0, 4);
            int iDataPort = int.Parse(parts[4]) * 256 + int.Parse(parts[5]);
            return new TcpClient(strHost, iDataPort);
        }

        private string Command(string strCommand)
        {
            byte[] buffer = Encoding.ASCII.GetBytes(strCommand + "\r\n");
            m_ControlConnection.GetStream().Write(buffer, 0, buffer.Length);
            return ReadReply();
        }

        /// <summary>
        /// Reads one reply; a multi-line reply ("123-...") ends with the line "123 ...".
        /// </summary>
        private string ReadReply()
        {
            string strLine = m_ControlReader.ReadLine();
            if (strLine == null)
            {
                throw new IOException("The FTP server closed the connection.");
            }
            if (strLine.Length > 3 && strLine[3] == '-')
            {
                string strEnd = strLine.Substring(0, 3) + " ";
                string strNext;
                do
                {
                    strNext = m_ControlReader.ReadLine();
                }
                while (strNext != null && !strNext.StartsWith(strEnd));
            }
            return strLine;
        }

        private static void Expect(string strReply, int iCode)
        {
            if (!strReply.StartsWith(iCode.ToString()))
            {
                throw new Exception("FTP server answered: " + strReply);
            }
        }
    }
}
