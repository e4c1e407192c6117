/*
 * Polls a web service about once per second on a background thread for the latest layout uploaded
 * to the configured display board. Each poll parses the upload time and raises On_UpdateFound when
 * that time differs from the last one seen. Progress and errors are reported through
 * On_StatusChanged. The configuration fields are read again on every poll, so changes take effect
 * on the next iteration. Start and Stop control the loop through a stop flag that is static, like
 * the last timestamp, and so shared by all instances.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace CMEMServerLib
{
    public class LayoutUpdateCheckService
    {
        private string m_strDestination;

        public string Destination
        {
            get { return m_strDestination; }
            set { m_strDestination = value; }
        }

        private string m_strWebserviceURL;

        public string WebserviceURL
        {
            get { return m_strWebserviceURL; }
            set { m_strWebserviceURL = value; }
        }

        private string m_strWebserviceUserName;

        public string WebserviceUserName
        {
            get { return m_strWebserviceUserName; }
            set { m_strWebserviceUserName = value; }
        }

        private string m_strWebservicePassword;

        public string WebservicePassword
        {
            get { return m_strWebservicePassword; }
            set { m_strWebservicePassword = value; }
        }

        /// <summary>
        /// Static, so Stop on any instance ends every running loop, and constructing another
        /// instance clears it.
        /// </summary>
        private static bool m_bStop;
        /// <summary>
        /// Seeded with construction time, so the first successfully parsed upload time normally
        /// differs and raises On_UpdateFound.
        /// </summary>
        private static DateTime m_LastUpdatedTimeStamp;
        private Thread m_UpdateCheckingThread;

        public LayoutUpdateCheckService()
        {
            m_bStop = false;
            m_LastUpdatedTimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Runs on the worker thread, so both events are raised on that thread, not the caller's.
        /// </summary>
        void UpdateCheckingThreadProc()
        {
            while (!m_bStop)
            {
                try
                {
                    // A new service client is created and pointed at the current URL on each poll.
                    IxneVioWebService webservice = new IxneVioWebService();
                    webservice.Url = m_strWebserviceURL;

                    On_StatusChanged?.Invoke(this,"Queried for latest layout info");

                    IxneVioGetLatestLayoutInfoResp resp = webservice.GetLatestLayoutInfo(m_strDisplayBoardName, m_strWebserviceUserName, m_strWebservicePassword);
                    On_StatusChanged?.Invoke(this,"Response received  latest layout info query");

                    //29_07_10_23_48_13
                    string[] strArrTime = resp.UploadTime.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                    
                    // An empty or underscore-only UploadTime yields no fields. The `continue`
                    // skips the sleep at the bottom, so this sleep keeps the one-second interval.
                    if (strArrTime.Length == 0)
                    {
                        On_StatusChanged?.Invoke(this, "There is no layout uploaded for " + m_strDisplayBoardName);
                        Thread.Sleep(1000);
                        continue;
                    }
                    // Fields are read as day_month_year_hour_minute_second. The year is two digits
                    // and is offset by 2000 below.
                    int year = Convert.ToInt32(strArrTime[2]);
                    int month = Convert.ToInt32(strArrTime[1]);
                    int day = Convert.ToInt32(strArrTime[0]);
                    int hour = Convert.ToInt32(strArrTime[3]);
                    int minute = Convert.ToInt32(strArrTime[4]);
                    int sec = Convert.ToInt32(strArrTime[5]);

                    // Fewer than six fields, non-numeric parts or an out-of-range value throw, and
                    // the catch block reports the message as a status.
                    DateTime LastUpdatedTimeStamp = new DateTime(year + 2000, month, day, hour, minute, sec);

                    // Only inequality counts, so an older upload time than the last one seen also
                    // raises an update.
                    if (LastUpdatedTimeStamp != m_LastUpdatedTimeStamp)
                    {
                        m_LastUpdatedTimeStamp = LastUpdatedTimeStamp;

                        UpdateFoundEventArgs e = new UpdateFoundEventArgs();
                        e.LayoutPath = resp.LayoutPath;
                        e.Destination = m_strDestination;
                        e.Time = LastUpdatedTimeStamp;
                        e.WebserviceUrl = m_strWebserviceURL;

                        On_UpdateFound?.Invoke(this, e);
                    }
                    // Raised after every successful poll, including one that has just raised
                    // On_UpdateFound.
                    On_StatusChanged?.Invoke(this, "There is no update " + m_strDisplayBoardName);

                }
                catch (Exception e)
                {
                    // Errors are reported as status only, and polling continues after the sleep.
                    On_StatusChanged?.Invoke(this, e.Message);
                }                

                Thread.Sleep(1000);
            }
        }

        public delegate void OnUpdateFound(object sender, UpdateFoundEventArgs e);
        public event OnUpdateFound On_UpdateFound;

        public delegate void OnStatusChanged(object sender, string strStatus);
        public event OnStatusChanged On_StatusChanged;

        /// <summary>
        /// To start checking for update when IxneVio content is changed.
        /// </summary>
        public void Start()
        {
            m_bStop = false;
            // Each Start creates a new background thread. The process can exit while it is still
            // running.
            m_UpdateCheckingThread = new Thread(new ThreadStart(UpdateCheckingThreadProc));
            m_UpdateCheckingThread.IsBackground = true;
            m_UpdateCheckingThread.Start();
        }

        public void Stop()
        {
            m_bStop = true;
            // Blocks until the loop sees the flag, which can include a pending service call and up
            // to one second of sleep.
            m_UpdateCheckingThread.Join();
        }

        private string m_strDisplayBoardName;

        public string DisplayBoardName
        {
            get { return m_strDisplayBoardName; }
            set { m_strDisplayBoardName = value; }
        }
    }


    /// <summary>
    /// Carries one poll's layout path, upload time, destination and service URL to On_UpdateFound
    /// handlers.
    /// </summary>
    public class UpdateFoundEventArgs
    {
        private string m_strWebserviceUrl;

        public string WebserviceUrl
        {
            get { return m_strWebserviceUrl; }
            set { m_strWebserviceUrl = value; }
        }
        
        private DateTime m_Time;

        public DateTime Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }
        private string m_strDestination;

        public string Destination
        {
            get { return m_strDestination; }
            set { m_strDestination = value; }
        }

        private string m_strLayoutPath;

        public string LayoutPath
        {
            get { return m_strLayoutPath; }
            set { m_strLayoutPath = value; }
        }
    }
}
