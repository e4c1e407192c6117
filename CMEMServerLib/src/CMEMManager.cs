/*
 * Runs the display server's request loop. OnClientRequest reads each POST body and takes its root
 * element's local name as the request type. CreateHandler then builds a fresh handler for that
 * type, and every handler gets the same EMServerSettings and this manager for logging. The
 * handler's reply, or a failure reply when parsing or handling throws, goes to
 * OnAddToResponseQueue with the request's context. StartListening can also start a
 * LayoutUpdateCheckService, whose UpdateFound events download and unzip layouts, and StopListening
 * is what stops it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using EventManagementUtil;
using EventManagementUtil.EMCOMM;
using EventManagementUtil.XMLLib.Objects;

namespace CMEMServerLib
{
    /// <summary>
    /// The display server: listens for the clients' HTTP POSTs, hands each request to the handler
    /// for its type (the XML root element name) and answers with the handler's reply.
    /// </summary>
    public class CMEMManager : EMCommServerEx
    {
        private EMServerSettings m_Settings;
        /// <summary>
        /// Set only while listening with SyncWithIxnevioCMS on, and null otherwise; StopListening
        /// checks for that.
        /// </summary>
        private LayoutUpdateCheckService m_UpdateCheckService;

        public CMEMManager(EMServerSettings settings)
        {
            m_Settings = settings;
        }

        /// <summary>
        /// The settings file the handlers load and save, the same as EMServerSettings.SETTINGS_FILE.
        /// </summary>
        public static string SETTINGS_FILE
        {
            get { return EMServerSettings.SETTINGS_FILE; }
        }

        /// <summary>
        /// The one settings instance every handler is given.
        /// </summary>
        public EMServerSettings Settings
        {
            get { return m_Settings; }
        }

        /// <summary>
        /// Listens until StopListening; with SyncWithIxnevioCMS set, layouts are also taken from
        /// the IxneVio CMS as they are uploaded there.
        /// </summary>
        public override bool StartListening()
        {
            if (m_Settings.SyncWithIxnevioCMS)
            {
                // Both events are subscribed before Start is called. DisplayBoardName serves as
                // both the board name and the destination.
                m_UpdateCheckService = new LayoutUpdateCheckService();
                m_UpdateCheckService.WebserviceURL = m_Settings.ContentUpdationWbserviceUrl;
                m_UpdateCheckService.WebserviceUserName = m_Settings.WebServiceUsername;
                m_UpdateCheckService.WebservicePassword = m_Settings.WebservicePassword;
                m_UpdateCheckService.DisplayBoardName = m_Settings.DisplayBoardName;
                m_UpdateCheckService.Destination = m_Settings.DisplayBoardName;
                m_UpdateCheckService.On_StatusChanged += new LayoutUpdateCheckService.OnStatusChanged(UpdateCheckService_On_StatusChanged);
                m_UpdateCheckService.On_UpdateFound += UpdateCheckService_On_UpdateFound;
                m_UpdateCheckService.Start();
            }
            // Only the base's result is returned; the check service is already running whether or
            // not the HTTP listener starts.
            return base.StartListening();
        }

        public override bool StopListening()
        {
            if (m_UpdateCheckService != null)
            {
                m_UpdateCheckService.Stop();
                // Cleared so that a later StartListening builds a new service from the current
                // settings.
                m_UpdateCheckService = null;
            }
            return base.StopListening();
        }

        private void UpdateCheckService_On_StatusChanged(object sender, string strStatus)
        {
            // Status text is logged at INFO, so it is written only when the LogLevel is detailed.
            LogWarning("LayoutUpdateCheckService", strStatus, -1, EMLogLevel.INFO);
        }

        /// <summary>
        /// Downloads the layout zip the CMS reports and unzips it into the layouts folder.
        /// </summary>
        private void UpdateCheckService_On_UpdateFound(object sender, UpdateFoundEventArgs e)
        {
            try
            {
                // A new downloader is made for each update. It has no on_ErrorOccured handler
                // attached, so once its own retries run out it throws, and the catch below logs
                // the error.
                IxneVioLayoutDownloader downloader = new IxneVioLayoutDownloader();
                downloader.WebserviceUrl = e.WebserviceUrl;
                downloader.DestinationID = e.Destination;
                downloader.Username = m_Settings.WebServiceUsername;
                downloader.Password = m_Settings.WebservicePassword;
                downloader.LayoutPath = e.LayoutPath;
                downloader.DownloadFile();
                // The downloader leaves the zip in the temp folder, and it is unpacked into the
                // Files\Layouts folder under the ZENMETRO root.
                EMFileUtility.UnZipFiles(downloader.DownloadedFilePath, ZENMETROPath.GetActualPath("\\Files\\Layouts"), null, true);
                LogWarning("CMEMManager::UpdateFound", "Layout " + e.LayoutPath + " of " + e.Time + " unzipped", -1, EMLogLevel.INFO);
            }
            catch (Exception ex)
            {
                // Failures are logged here and not thrown back into the check service that raised
                // the event.
                LogWarning("CMEMManager::UpdateFound", ex.Message, -1, EMLogLevel.Error);
            }
        }

        /// <summary>
        /// Errors are always written; INFO and All only when the settings' LogLevel is below
        /// LOG_LEVEL_ERROR; None never.
        /// </summary>
        public void LogWarning(string strSource, string strMessage, int iErrorCode, EMLogLevel level)
        {
            bool bDetailed = m_Settings.LogLevel < EventManagementUtil.XMLLib.Objects.EMLogLevel.LOG_LEVEL_ERROR;
            // Error and elError both count as errors. Every message written goes to ErrorManager
            // as LOG_TYPE.ERROR, with the source put in front of the text.
            if (level == EMLogLevel.Error || level == EMLogLevel.elError || (bDetailed && (level == EMLogLevel.INFO || level == EMLogLevel.All)))
            {
                ErrorManager.Log(LOG_TYPE.ERROR, strSource + " " + strMessage, iErrorCode);
            }
        }

        /// <summary>
        /// This machine's IPv4 addresses.
        /// </summary>
        public string[] GetIPAddress()
        {
            // Every interface is scanned whatever its operational state, so loopback and down
            // interfaces add their IPv4 addresses too; IPv6 addresses are skipped.
            List<string> listAddresses = new List<string>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        listAddresses.Add(address.Address.ToString());
                    }
                }
            }
            return listAddresses.ToArray();
        }

        public override void OnClientRequest(HttpListenerContext EMClientContext)
        {
            string strXML;
            // The whole body is read as UTF-8 before any parsing, so the same string can be handed
            // to the handler afterwards.
            using (StreamReader reader = new StreamReader(EMClientContext.Request.InputStream, Encoding.UTF8))
            {
                strXML = reader.ReadToEnd();
            }
            string strType = string.Empty;
            string strResp;
            try
            {
                // DTDs are refused, and only the first element is reached by MoveToContent, which
                // is enough to learn the type without reading the rest.
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                using (XmlReader xmlReader = XmlReader.Create(new StringReader(strXML), readerSettings))
                {
                    xmlReader.MoveToContent();
                    strType = xmlReader.LocalName;
                }
                // The handler gets both the type and the raw XML and deserializes the XML itself.
                strResp = CreateHandler(strType).HandleXMLData(strType, strXML);
            }
            catch (Exception ex)
            {
                LogWarning("CMEMManager::OnClientRequest", ex.Message, -1, EMLogLevel.Error);
                // strType is still empty when the body could not be read as XML. An
                // AuthenticationRequestHandler is built here only to use its GenerateResp.
                strResp = new AuthenticationRequestHandler(this, m_Settings).GenerateResp(strType, ex.Message, false);
            }
            // Every request gets exactly one reply, whether it was handled or failed.
            OnAddToResponseQueue(strResp, EMClientContext);
        }

        private EMHandler CreateHandler(string strType)
        {
            // Types are matched by exact, case-sensitive root names. Several types share a handler
            // that switches on strType again, so a type added here must also be handled there.
            switch (strType)
            {
                case "SendLayoutReq":
                    return new AddLayoutRequestHandler(this, m_Settings);
                case "DeleteLayoutReq":
                    return new DeleteLayoutRequestHandler(this, m_Settings);
                case "getSystemInfoReq":
                    return new GetSystemInfoHandler(this, m_Settings);
                case "SystemInfoRequestEx":
                    return new SystemInfoRequestExHandler(this, m_Settings);
                case "SetLicenseInfoReq":
                    return new LicenseInfoHandler(this, m_Settings);
                case "RetrieveLicenseInfoReq":
                    return new RetrieveLicenseDetailsHandler(this, m_Settings);
                case "RetrieveLayoutDetailsReq":
                    return new RetrieveLayoutDetailsRequestHandler(this, m_Settings);
                case "RetrieveLayoutShowLogReq":
                    return new RetrieveLayoutShowLogRequestHandler(this, m_Settings);
                case "StartZENMETROViewerReq":
                case "RestartZENMETROViewerReq":
                    return new StartZENMETROViewerRequestHandler(this, m_Settings);
                case "SystemOperationReq":
                    return new SystemOperationsHandler(this, m_Settings);
                case "SendItemBlockDataReq":
                    return new SendItemBlockDataRequestHandler(this, m_Settings);
                case "StartStreamingReq":
                case "SetViewerUrlReq":
                case "ResetViewerUrlReq":
                case "SetMultipleLayoutReq":
                case "ResetMultipleLayoutReq":
                    return new ViewerSettingsRequestHandler(this, m_Settings);
                case "StopStreamingReq":
                case "DesktopImageReq":
                    return new ViewerCommandRequestHandler(this, m_Settings);
                default:
                    // Everything unmatched, AuthenticationReq included, goes here, and this
                    // handler fails every type except AuthenticationReq.
                    return new AuthenticationRequestHandler(this, m_Settings);
            }
        }
    }
}
