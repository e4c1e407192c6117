/*
 * Holds the server's configuration and runtime state in one XML-serializable object, and saves it
 * to or loads it from the file named by SETTINGS_FILE. XmlSerializer maps each public read-write
 * property to an element named after the property. The constructor's values are therefore the
 * defaults for any element a loaded file lacks. SaveServerSettings and LoadServerSettings wait on
 * the same static mutex, so within this process a save and a load never touch the file at the same
 * time. OSType is worked out from the running system on each read and is never written to the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading;

using EventManagementUtil.XMLLib.Request;

namespace EventManagementUtil.XMLLib.Objects
{
    [Serializable()]
    [XmlType(TypeName = "EMServerSettings")]
    public class EMServerSettings
    {
        /// <summary>
        /// Unnamed, so it orders only callers inside this process; another process opening the same
        /// file is not coordinated with it. Being static, it is one lock shared by all instances
        /// and by both file methods.
        /// </summary>
        private static Mutex m_mutex = new Mutex();
        /// <summary>
        /// A relative name, resolved against the process's current directory when the file is
        /// opened. Because it is a mutable static, assigning it redirects every later save and
        /// load.
        /// </summary>
        public static string SETTINGS_FILE = "EmSettings.xml";

        private int m_iPort;
        private int m_iStartViewerPort;
        private string m_strErrFileName;
        private int m_iErrorFileSize;
        private bool m_bStartStreamingOnStartup;
        private EMLogLevel m_eLogLevel;
        private string m_strViewer;
        private EMBPS m_lBitRate;
        private string m_strRegistrationKey;
        private string m_strRegistrationName;
        private EMFPS m_iFrameRate;
        private string m_strDisplayName;
        private string m_viewerUrl;
        private bool m_bPreview;
        private string m_strSecurityUserName;
        private string m_strSecurityPassword;        
        private bool m_bAuthenticateEveryRequest;
        private ZENMETRORequestAuthenticationModes m_RequestAuthenticationMode;        
        private bool m_PopUp;
        private string m_strWindowsUserName;
        private string m_strWindowsPassword;
        private string m_strDomainName;

        private string m_strLastViewedMonitorID;
        private string m_strLastViewedLayoutID;
        private string m_strShowViewerForThisUser;
        private bool m_bDisableUserForViewer;
        private string m_strDefaultMonitor;
        private string m_strLayoutPath;

        private bool m_bStartMonitoringViewer;
        private string m_strSystemLocation;
        private string m_strContactNumber;

        /// <summary>
        /// The constructor gives it an empty list, but the setter accepts any replacement,
        /// including null.
        /// </summary>
        private List<string> m_strAllowedIPAddresses;

        private string m_strDefaultLayoutID;
        /// <summary>
        /// Null unless it is assigned or present in the loaded XML.
        /// </summary>
        private SetMultipleLayoutReq m_MultipleLayoutShowSettings;

        private string m_strFirewallExceptionRuleID;

        private bool m_bUseDirectXVideoSource;
        private string m_strDirectXVideoSource;

        private bool m_bRestartViewerAtSpecifiedTimeInterval;
        private DateTime m_RestartViewerTimeIntervalFrom;
        private DateTime m_RestartViewerTimeIntervalTo;

        /// <summary>
        /// The constructor does not set it, so it is DateTime.MinValue until assigned or loaded.
        /// </summary>
        private DateTime m_ViewerStartedDateTime;
        private bool m_bLastRequestNeedViewerRestart;
        private string m_strLastRequestName;
        private ZENMETROLayoutSettings m_Layout;
        private SetViewerUrlDetailsReq m_URLViewSettings;

        private int m_iMaxLogFileSizeInMB;

        private bool m_bIsServerShutDownScheduled;
        private DateTime m_ServerShutDownScheduleTime;

        private string m_strServerIPAddress;
        private string m_strServerSubNetMask;

        private bool m_bIntegrateIxnevioServerLocalserver;
        private bool m_bAutomaticallyDeleteUnUsedLayoutWhileUpdation;

        private bool m_bManageLicenseFromLicenseServer;

        private bool m_bSyncWithIxnevioCMS;

        private string m_strContentUpdationWbserviceUrl;
        private string m_strWebServiceUsername;
        private string m_strWebservicePassword;

        private string m_strLicenseServerWebserviceUrl;
        private string m_strLicenseServerWebserviceKey;

        private string m_strDisplayBoardName;

        
        /// <summary>
        /// XmlSerializer calls this parameterless constructor before applying the loaded elements,
        /// so these values become the defaults for settings missing from the file. Fields not
        /// assigned here keep the language defaults: null strings and objects, false flags, zero
        /// numbers (ErrorFileSize starts at 0), and the zero value of each enum, such as BitRate,
        /// FrameRate and RequestAuthenticationMode.
        /// </summary>
        public EMServerSettings()
        {
            m_iPort = 5000;
            m_iStartViewerPort = 2001;
            m_strErrFileName = "ErrorLog.txt";
            m_bStartStreamingOnStartup = true;
            m_eLogLevel = EMLogLevel.LOG_LEVEL_ERROR;
            m_strViewer = "EMHtmlViewer.exe";
            m_bPreview = false;
            m_strRegistrationKey = string.Empty;
            m_strDefaultMonitor = "Default";
            m_strAllowedIPAddresses = new List<string>();
            m_bUseDirectXVideoSource = false;
            m_strDirectXVideoSource = string.Empty;
          
            // The default restart window is one hour, 12:00 to 13:00, and both ends are full
            // DateTime values with the same date part.
            m_RestartViewerTimeIntervalFrom = new DateTime(2012, 1, 1, 12, 0, 0);
            m_RestartViewerTimeIntervalTo = new DateTime(2012, 1, 1, 13, 0, 0);

            m_bLastRequestNeedViewerRestart = false;
            m_strLastRequestName = string.Empty;

            m_iMaxLogFileSizeInMB = 2;
            m_bAuthenticateEveryRequest = false;

            // Only the date parts are given, so the time of day is midnight.
            m_ServerShutDownScheduleTime = new DateTime(2012, 1, 1);
        }

        /// <summary>
        /// Defaults to 5000, and the setter stores any value without a range check.
        /// </summary>
        public int Port
        {
            get { return m_iPort; }
            set { m_iPort = value; }
        }
        public int StartViewerPort
        {
            get { return m_iStartViewerPort; }
            set { m_iStartViewerPort = value; }
        }

        public string ErrorFileName
        {
            get { return m_strErrFileName; }
            set { m_strErrFileName = value; }
        }

        public int ErrorFileSize
        {
            get { return m_iErrorFileSize; }
            set { m_iErrorFileSize = value; }
        }

        public bool StartStreamingOnStartup
        {
            get { return m_bStartStreamingOnStartup; }
            set { m_bStartStreamingOnStartup = value; }
        }
        
        public EMLogLevel LogLevel
        {
            get { return m_eLogLevel; }
            set { m_eLogLevel = value; }
        }

        /// <summary>
        /// Defaults to the plain file name EMHtmlViewer.exe, with no directory part.
        /// </summary>
        public string Viewer
        {
            get { return m_strViewer; }
            set { m_strViewer = value; }
        }

        public EMBPS BitRate
        {
            get { return m_lBitRate; }
            set { m_lBitRate = value; }
        }

        public string RegistrationKey
        {
            get { return m_strRegistrationKey; }
            set { m_strRegistrationKey = value; }
        }

        public string RegistrationName
        {
            get { return m_strRegistrationName; }
            set { m_strRegistrationName = value; }
        }
        public  EMFPS FrameRate
        {
            get { return m_iFrameRate; }
            set { m_iFrameRate = value; }
        }
        public string DisplayName
        {
            get { return m_strDisplayName; }
            set { m_strDisplayName = value; }
        }

        public string ViewerUrl
        {
            set { m_viewerUrl = value; }
            get { return m_viewerUrl; }
        }

        public bool Preview
        {
            get { return m_bPreview; }
            set { m_bPreview = value; }
        }

        public string SecurityUserName
        {
            get { return m_strSecurityUserName; }
            set { m_strSecurityUserName = value; }
        }

        public string SecurityPassword
        {
            get { return m_strSecurityPassword; }
            set { m_strSecurityPassword = value; }
        }

        /// <summary>
        /// Defaults to false from the constructor.
        /// </summary>
        public bool AuthenticateEveryRequest
        {
            get { return m_bAuthenticateEveryRequest; }
            set { m_bAuthenticateEveryRequest = value; }
        }

        /// <summary>
        /// Not set in the constructor, so it starts at the enum's zero value until assigned or
        /// loaded.
        /// </summary>
        public ZENMETRORequestAuthenticationModes RequestAuthenticationMode
        {
            get { return m_RequestAuthenticationMode; }
            set { m_RequestAuthenticationMode = value; }
        }

        public bool PopUp
        {
            get { return m_PopUp; }
            set { m_PopUp = value; }
        }

        public string WindowsUserName
        {
            get { return m_strWindowsUserName; }
            set { m_strWindowsUserName = value; }
        }

        public string WindowsPassword
        {
            get { return m_strWindowsPassword; }
            set { m_strWindowsPassword = value; }
        }

        public string DomainName
        {
            get { return m_strDomainName; }
            set { m_strDomainName = value; }
        }

        public string LastViewedMonitorID
        {
            get { return m_strLastViewedMonitorID; }
            set { m_strLastViewedMonitorID = value; }
        }

        public string LastViewedLayoutID
        {
            get { return m_strLastViewedLayoutID;  }
            set { m_strLastViewedLayoutID = value;}
        }

        public string ShowViewerForThisUser
        {
            get { return m_strShowViewerForThisUser; }
            set { m_strShowViewerForThisUser = value; }
        }

        public bool DisableUserForViewer
        {
            get { return m_bDisableUserForViewer; }
            set { m_bDisableUserForViewer = value; }
        }

        public string DefaultMonitor
        {
            get { return m_strDefaultMonitor; }
            set { m_strDefaultMonitor = value; }
        }

        public string LayoutPath
        {
            get { return m_strLayoutPath; }
            set { m_strLayoutPath = value; }
        }

        public bool StartMonitoringViewer
        {
            get { return m_bStartMonitoringViewer; }
            set { m_bStartMonitoringViewer = value; }
        }

        public string SystemLocation
        {
            get { return m_strSystemLocation; }
            set { m_strSystemLocation = value; }
        }

        public string ContactNumber
        {
            get { return m_strContactNumber; }
            set { m_strContactNumber = value; }
        }

        /// <summary>
        /// XmlElement writes each address as its own AllowedIPAddresses element directly under the
        /// root, not as items inside one wrapper element. The file layout therefore depends on this
        /// attribute.
        /// </summary>
        [XmlElement()]
        public List<string> AllowedIPAddresses
        {
            get { return m_strAllowedIPAddresses; }
            set { m_strAllowedIPAddresses = value; }
        }

        public string DefaultLayoutID
        {
            get { return m_strDefaultLayoutID; }
            set { m_strDefaultLayoutID = value; }
        }

        public SetMultipleLayoutReq MultipleLayoutShowSettings
        {
            get { return m_MultipleLayoutShowSettings; }
            set { m_MultipleLayoutShowSettings = value; }
        }

        public string FirewallExceptionRuleID
        {
            get { return m_strFirewallExceptionRuleID; }
            set { m_strFirewallExceptionRuleID = value; }
        }

        public bool UseDirectXVideoSource
        {
            get { return m_bUseDirectXVideoSource; }
            set { m_bUseDirectXVideoSource = value; }
        }

        public string DirectXVideoSource
        {
            get { return m_strDirectXVideoSource; }
            set { m_strDirectXVideoSource = value; }
        }

        public bool RestartViewerAtSpecifiedTimeInterval
        {
            get { return m_bRestartViewerAtSpecifiedTimeInterval; }
            set { m_bRestartViewerAtSpecifiedTimeInterval = value; }
        }

        /// <summary>
        /// The setters accept any pair of values, and nothing here checks that From comes before
        /// To.
        /// </summary>
        public DateTime RestartViewerTimeIntervalFrom
        {
            get { return m_RestartViewerTimeIntervalFrom; }
            set { m_RestartViewerTimeIntervalFrom = value; }
        }

        public DateTime RestartViewerTimeIntervalTo
        {
            get { return m_RestartViewerTimeIntervalTo; }
            set { m_RestartViewerTimeIntervalTo = value; }
        }

        public DateTime ViewerStartedDateTime
        {
            get { return m_ViewerStartedDateTime; }
            set { m_ViewerStartedDateTime = value; }
        }

        /// <summary>
        /// The element name in the file comes from this property name, not from the field, so
        /// renaming the property would make older files load this value as false.
        /// </summary>
        public bool LastRequestNeedRestart
        {
            get { return m_bLastRequestNeedViewerRestart; }
            set { m_bLastRequestNeedViewerRestart = value; }
        }

        public string LastRequestName
        {
            get { return m_strLastRequestName; }
            set { m_strLastRequestName = value; }
        }

        /// <summary>
        /// Serialized under the name LastSetLayout, and null until assigned or loaded.
        /// </summary>
        public ZENMETROLayoutSettings LastSetLayout
        {
            get { return m_Layout; }
            set { m_Layout = value; }
        }

        public SetViewerUrlDetailsReq URLViewSettings
        {
            get { return m_URLViewSettings; }
            set { m_URLViewSettings = value; }
        }

        /// <summary>
        /// Defaults to 2 from the constructor, and is kept apart from ErrorFileSize, which starts
        /// at 0.
        /// </summary>
        public int MaxLogFileSizeInMB
        {
            get { return m_iMaxLogFileSizeInMB; }
            set { m_iMaxLogFileSizeInMB = value; }
        }

        /// <summary>
        /// Static, so it is never part of the XML file; XmlIgnore states the same.
        /// </summary>
        [XmlIgnore()]
        public static EMOSType OSType
        {
            get
            {
                // WinNT Version values:
                //
                // Windows 2000: Major=5 && Minor=0
                // Windows Xp: Major = 5 && Minor=1
                // Windows 2003 Or Windows Xp 64 Bit: Major = 5 && Minor=2
                // WindowsVista: Major=6 && Minor=0 && Product Type=1 
                // Windows Server 2008: Major=6 && Minor=0 && Product Type=2 or 3 
                // Windows 7: Major=6 && Minor=1 && Product Type=1 
                // Windows Server 2008 R2: Major=6 && Minor=1 && Product Type=2 or 3 
               

                if (Environment.OSVersion.Version.Major == 5)
                {
                    // Under major version 5 only minors 1 and 2 are mapped. For example, 5.1 gives
                    // WindowsXp32, 5.2 gives Windows2003ORWindowsXP64, and 5.0 falls through to
                    // Unknown.
                    if (Environment.OSVersion.Version.Minor == 1)
                        return EMOSType.WindowsXp32;
                    else if (Environment.OSVersion.Version.Minor == 2)
                        return EMOSType.Windows2003ORWindowsXP64;
                }
                else if (Environment.OSVersion.Version.Major >= 6)
                {
                    // Any major version of 6 or higher lands here, for example 6.1. The minor
                    // version and product type listed above are not checked.
                    return EMOSType.WindowsVistaAndAbove;
                    
                }
                // Reached for major versions below 5, and for 5.x with a minor other than 1 or 2.
                return EMOSType.Unknown;
            }
        }

        public bool IsServerShutDownScheduled
        {
            get { return m_bIsServerShutDownScheduled; }
            set { m_bIsServerShutDownScheduled = value; }
        }

        /// <summary>
        /// Kept apart from IsServerShutDownScheduled, and neither setter changes the other. While
        /// the flag is false this still holds its constructor default or its last value.
        /// </summary>
        public DateTime ServerShutDownScheduleTime
        {
            get { return m_ServerShutDownScheduleTime; }
            set { m_ServerShutDownScheduleTime = value; }
        }

        public string ServerIPAddress
        {
            get { return m_strServerIPAddress; }
            set { m_strServerIPAddress = value; }
        }

        public string ServerSubNetMask
        {
            get { return m_strServerSubNetMask; }
            set { m_strServerSubNetMask = value; }
        }

        public bool IntegrateIxnevioServerLocalserver
        {
            get { return m_bIntegrateIxnevioServerLocalserver; }
            set { m_bIntegrateIxnevioServerLocalserver = value; }
        }

        public bool AutomaticallyDeleteUnUsedLayoutWhileUpdation
        {
            get { return m_bAutomaticallyDeleteUnUsedLayoutWhileUpdation; }
            set { m_bAutomaticallyDeleteUnUsedLayoutWhileUpdation = value; }
        }

        public bool ManageLicenseFromLicenseServer
        {
            get { return m_bManageLicenseFromLicenseServer; }
            set { m_bManageLicenseFromLicenseServer = value; }
        }

        public bool SyncWithIxnevioCMS
        {
            get { return m_bSyncWithIxnevioCMS; }
            set { m_bSyncWithIxnevioCMS = value; }
        }

        public string ContentUpdationWbserviceUrl
        {
            get { return m_strContentUpdationWbserviceUrl; }
            set { m_strContentUpdationWbserviceUrl = value; }
        }

        public string WebServiceUsername
        {
            get { return m_strWebServiceUsername; }
            set { m_strWebServiceUsername = value; }
        }

        public string WebservicePassword
        {
            get { return m_strWebservicePassword; }
            set { m_strWebservicePassword = value; }
        }

        public string LicenseServerWebserviceUrl
        {
            get { return m_strLicenseServerWebserviceUrl; }
            set { m_strLicenseServerWebserviceUrl = value; }
        }

        public string LicenseServerWebserviceKey
        {
            get { return m_strLicenseServerWebserviceKey; }
            set { m_strLicenseServerWebserviceKey = value; }
        }

        public string DisplayBoardName
        {
            get { return m_strDisplayBoardName; }
            set { m_strDisplayBoardName = value; }
        }


        /// <summary>
        /// Replaces SETTINGS_FILE with the serialized form of the given object; FileMode.Create
        /// makes a new file or truncates an existing one. The call blocks until the mutex is free,
        /// so a load in this process waits until the write has finished.
        /// </summary>
        public static void SaveServerSettings(EMServerSettings settings)
        {
            m_mutex.WaitOne();

            FileStream fs = null;
            try
            {
                fs = new FileStream(EMServerSettings.SETTINGS_FILE, FileMode.Create);
                XmlSerializer serializer = new XmlSerializer(typeof(EMServerSettings));
                serializer.Serialize(fs, settings);
            }
            catch (Exception ex)
            {
                // The rethrow skips the release after the finally block, so the mutex is released
                // here on the error path. On success only the final release runs, so each WaitOne
                // is matched by exactly one release.
                m_mutex.ReleaseMutex();
                throw ex;
            }
            finally
            {
                // Runs on both paths: after a successful write, and after the catch has released
                // the mutex on error. Either way the stream is closed before control leaves the
                // method.
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
            m_mutex.ReleaseMutex();
        }
        /// <summary>
        /// Reads SETTINGS_FILE and returns a new object built from it, with constructor defaults
        /// for any elements the file lacks. If the file does not exist, FileMode.Open throws; that
        /// exception, like any error from Deserialize, reaches the caller after the mutex has been
        /// released.
        /// </summary>
        public static EMServerSettings LoadServerSettings()
        {
            m_mutex.WaitOne();
            EMServerSettings settings = null;
            FileStream fs = null;
            try
            {
                fs = new FileStream(EMServerSettings.SETTINGS_FILE, FileMode.Open);
                XmlSerializer serialize = new XmlSerializer(typeof(EMServerSettings));
                // Deserialize builds the object through the parameterless constructor. The as cast
                // gives null rather than throwing if the result is not an EMServerSettings.
                settings = serialize.Deserialize(fs) as EMServerSettings;
            }
            catch (Exception ex)
            {
                // Same release-before-rethrow as in SaveServerSettings, so one release matches the
                // one WaitOne on the error path too.
                m_mutex.ReleaseMutex();
                throw ex;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }

            }
            // Reached only on success, after the finally block has closed the stream.
            m_mutex.ReleaseMutex();
            return settings;
        }
    }
}
