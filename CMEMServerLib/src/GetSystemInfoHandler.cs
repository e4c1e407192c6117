/*
 * Answers a system-information request. HandleXMLData deserializes the request and checks its
 * credentials through the base class. On success it calls GenerateResp, which fills a
 * getSystemInfoResp with host, hardware and configuration details and serializes it. GetSystemInfo
 * reads the manager's Settings and also queries WMI, the registry and the network stack, while
 * GetSettingsInfo copies configuration values. HandleXMLData writes m_strType and the later
 * fallback replies read it, so HandleXMLData must run first for those replies to carry the request
 * type. The gathering helpers log and rethrow their errors, and GenerateResp turns them into a
 * failure status instead of letting them reach the caller.
 */
using System;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    /// <summary>
    /// Handler for system-information requests. Both GenerateResp and the gathering helpers rely on
    /// the manager supplied at construction.
    /// </summary>
    class GetSystemInfoHandler : EMHandler
    {
        /// <summary>
        /// Source of the Settings values, IP addresses and logging used throughout. Every method
        /// dereferences it, so it must be non-null.
        /// </summary>
        private CMEMManager m_objMEMManager;
        /// <summary>
        /// Request type saved by HandleXMLData. It is read only by the base-class fallback replies
        /// and stays empty until a request has arrived.
        /// </summary>
        private string m_strType = string.Empty;

        /// <summary>
        /// A private parameterless constructor means instances can only be built with a manager, so
        /// m_objMEMManager is always set.
        /// </summary>
        private GetSystemInfoHandler()
        { 
            
        }

        public GetSystemInfoHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
	    {
            m_objMEMManager = objManager;
            // Logs through the manager right away, so passing a null manager throws here rather
            // than on the first request.
            m_objMEMManager.LogWarning("Constructor. ", "GetSystemInfoHandler", -1, EMLogLevel.All);
	    }
		
        /// <summary>
        ///  For Generating Generate Response
        /// </summary>
        private string GenerateResp()
        {
            // Two levels of failure handling. The inner catch turns any gathering error into a
            // serialized reply with Status false and SystemInfo null. The outer catch only covers
            // serialization and falls back to the base three-argument GenerateResp.
            string strReturn = string.Empty;
            try
            {
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GenerateResp", "", -1, EMLogLevel.All);
                getSystemInfoResp objResponse = new getSystemInfoResp();
                try
                {
                    // Status is set to success before gathering starts. The catch below replaces
                    // RespData completely, so a failure never leaves this success status in the
                    // reply.
                    objResponse.RespData = new EventManagementRespData();
                    objResponse.RespData.Status = true;
                    objResponse.RespData.StatusMsg = "Success";
                    objResponse.SystemInfo = GetSystemInfo();
                    objResponse.SettingsInfo = GetSettingsInfo();
                    m_objMEMManager.LogWarning("GetSystemInfoHandler::GenerateResp", "Response created successfully", -1, EMLogLevel.All);
                }
                catch (Exception E)
                {
                    m_objMEMManager.LogWarning("GetSystemInfoHandler::GetSystemInfo Failed", E.Message, -1, EMLogLevel.All);
                    EventManagementUtil.XMLLib.Objects.EventManagementRespData responseStatusData = new EventManagementRespData();
                    responseStatusData.Status = false;
                    responseStatusData.StatusMsg = "Failed to get system Info";
                    objResponse.SystemInfo = null;
                    objResponse.RespData = responseStatusData;
                }
                // Serialization sits outside the inner try, so a reply that cannot be serialized
                // goes to the outer catch and not to the status-false path.
                strReturn = this.SerializeEMXMLObject(objResponse);
            }
            catch (Exception Ex)
            {
                // m_strType comes from the last HandleXMLData call, which is how the fallback
                // reply names the request type.
                strReturn = GenerateResp(m_strType, Ex.Message, false);
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GenerateResp", "GeneralException " + strReturn, -1, EMLogLevel.All);
            }
            return strReturn;
        }

        /// <summary>
        ///  for handling the Xml Data
        /// </summary>
        /// <param name="strType">Type of the request</param>
        /// <param name="strXML">Xml to be handled</param>
        public override string HandleXMLData(string strType, String strXML)
        {
            try
            {
                m_objMEMManager.LogWarning("GetSystemInfoHandler::HandleXMLData", strType, -1, EMLogLevel.All);
                // The request instance exists only to supply its runtime type to
                // DeSerializeEMXMLString. The response is used only on the authentication-failure
                // path.
                EventManagementUtil.XMLLib.Request.getSystemInfoReq request = new EventManagementUtil.XMLLib.Request.getSystemInfoReq();
                EventManagementUtil.XMLLib.Response.getSystemInfoResp response = new EventManagementUtil.XMLLib.Response.getSystemInfoResp();
                m_strType = strType;
                // Malformed XML raises System.Xml.XmlException, which the first catch handles. Any
                // other deserialization error goes to the general catch.
                request = (EventManagementUtil.XMLLib.Request.getSystemInfoReq)DeSerializeEMXMLString(strXML, request.GetType());
                m_objMEMManager.LogWarning("GetSystemInfoHandler::HandleXMLData", "Xml deserialized successfully " + strType, -1, EMLogLevel.All);
                // If AuthenticationInfo is absent, the dereference throws and the general catch
                // returns a failure reply carrying the exception message.
                if (!AuthenticationRequest(request.AuthenticationInfo.UserName, request.AuthenticationInfo.Password))
                {
                    m_objMEMManager.LogWarning("Authentication Failed", "",-1, EMLogLevel.All);
                    EventManagementUtil.XMLLib.Objects.EventManagementRespData responseStatusData = new EventManagementRespData();
                    responseStatusData.Status = false;
                    responseStatusData.StatusMsg = "Authentication Failed";
                    response.SystemInfo = null;
                    response.RespData = responseStatusData;
                    // Rejected credentials get a serialized response with Status false and no
                    // system information. GenerateResp is never reached.
                    return this.SerializeEMXMLObject(response);
                }
                return GenerateResp();
            }
            catch (System.Xml.XmlException e)
            {
                m_objMEMManager.LogWarning("GetSystemInfoHandler::HandleXMLData", "XMLException " + e.Message, -1, EMLogLevel.All);
                // XML errors and general errors both produce the same base-class failure reply.
                // They differ only in the log prefix.
                return GenerateResp(m_strType, e.Message, false);
            }
            catch (Exception e)
            {
                m_objMEMManager.LogWarning("GetSystemInfoHandler::HandleXMLData", "GeneralException " + e.Message, -1, EMLogLevel.All);
                return GenerateResp(m_strType, e.Message, false);
            }
        }

        /// <summary>
        ///  For getting the System Information
        /// </summary>
        private systemInfo GetSystemInfo()
        {
            try
            {
                systemInfo tmpSystemInfo = new systemInfo();

                string[] arrIP = m_objMEMManager.GetIPAddress();
                string strIp = string.Empty;
                int iCount = 0;
                foreach (string strTmpIp in arrIP)
                {
                    if (iCount > 0)
                    {
                        strIp += ", ";
                    }
                    iCount++;
                    strIp += strTmpIp;
                }

                tmpSystemInfo.sysAddress = strIp;
                tmpSystemInfo.sysContact = m_objMEMManager.Settings.ContactNumber;
                string strDescription = GetSysDescription();
                tmpSystemInfo.sysDescr = strDescription;
                tmpSystemInfo.sysLocation = m_objMEMManager.Settings.SystemLocation;
                tmpSystemInfo.sysName = m_objMEMManager.Settings.DomainName;
                // Ports are stored as text in systemInfo, so the numeric settings are converted
                // with ToString.
                tmpSystemInfo.sysPort = m_objMEMManager.Settings.Port.ToString();
                tmpSystemInfo.sysUpTime = GetSysStartTime();
                tmpSystemInfo.sysStreamingPort = m_objMEMManager.Settings.StartViewerPort.ToString();

                // Trim is applied to the disk serial. GetHDDSerialNumber returns an empty string
                // rather than throwing when the query fails.
                tmpSystemInfo.HDDSerialKey = GetHDDSerialNumber().Trim();
                tmpSystemInfo.ProcessorSerialKey = GetProcessorSerialNumber();
                tmpSystemInfo.NICCardSerialNumber = GetNICSerialNumber();
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GetSystemInfo", "Collected system info successfully", -1, EMLogLevel.All);
                return tmpSystemInfo;
            }
            catch (Exception Ex)
            {
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GetSystemInfo", Ex.Message, -1, EMLogLevel.All);
                // The rethrown exception reaches the inner catch in GenerateResp, which reports
                // "Failed to get system Info".
                throw Ex;
            }
        }

        private string GetNICSerialNumber()
        {
            // The NIC serial is the identifier of the fastest interface found by GetMacAddress,
            // not a value read from the card.
            return GetMacAddress();
        }
        
        /// <summary>
        /// To get the identifier of the highest speed Network Interface
        /// </summary>
        /// <returns>Interface identifier. Returns an empty string if no Network interface is present or no network interface has an identifier of at least 12 characters</returns>
        private string GetMacAddress()
        {
            // Starting maxSpeed at -1 lets an interface reporting speed 0 still be chosen. Only a
            // strictly greater speed replaces the current pick, so on a tie the earlier interface
            // wins.
            string strMac = "";
            long maxSpeed = -1;

            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach (System.Net.NetworkInformation.NetworkInterface nic in nics)
            {
                string tempMac = nic.Id;
                // Example: a 100 Mbps interface with a 38-character Id and a 1 Gbps interface with
                // a 5-character Id. The second fails the length test, so the first one's Id is
                // returned.
                if (nic.Speed > maxSpeed &&
                    !string.IsNullOrEmpty(tempMac) &&
                    tempMac.Length >= 12)
                {
                    maxSpeed = nic.Speed;
                    strMac = tempMac;
                }
            }
            return strMac;
        }
        
        private string GetProcessorSerialNumber()
        {
            // Any exception from the WMI query becomes an empty string, so a missing processor Id
            // never fails the whole reply.
            try
            {
                return RunQuery("Processor", "ProcessorId");
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }
        
        private string GetHDDSerialNumber()
        {
            try
            {
                // Same fallback as the processor query. An error gives an empty disk serial
                // instead of an exception.
                return RunQuery("PhysicalMedia", "SerialNumber");
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }
        
        /// <summary>
        ///  Queries the given Win32 hardware class and returns the given property of the first object found
        /// </summary>
        private static string RunQuery(string TableName, string PropertyName)
        {
            // The class name is built as "Win32_" + TableName, so "PhysicalMedia" queries
            // Win32_PhysicalMedia. Both the searcher and its result collection are disposed when
            // the method leaves.
            using (System.Management.ManagementObjectSearcher myObjectSearcher = new System.Management.ManagementObjectSearcher("Select * from Win32_" + TableName))
            using (System.Management.ManagementObjectCollection objCollection = myObjectSearcher.Get())
            {
                foreach (System.Management.ManagementObject objManagementObject in objCollection)
                {
                    try
                    {
                        // Returns from inside the loop, so only the first object's property is
                        // used. If the property is missing or null, the lookup throws and an empty
                        // string is returned.
                        return objManagementObject[PropertyName].ToString();
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            // Reached only when the query returns no objects.
            return string.Empty;
        }

        /// <summary>
        /// For getting the setings Information of all the settings
        /// </summary>
        private SettingsInfo GetSettingsInfo()
        {
            try
            {
                EventManagementUtil.XMLLib.Objects.SettingsInfo tmpSettingsInfo = new EventManagementUtil.XMLLib.Objects.SettingsInfo();
                // Entries are added one at a time to the collection of the new SettingsInfo, so
                // that collection must already exist after construction. An empty
                // AllowedIPAddresses setting leaves it empty.
                foreach (string strAllowedIp in m_objMEMManager.Settings.AllowedIPAddresses)
                {
                    tmpSettingsInfo.AllowedIPAddresses.Add(strAllowedIp);
                }
                tmpSettingsInfo.DefaultLayoutID = m_objMEMManager.Settings.DefaultLayoutID;
                tmpSettingsInfo.DefaultMonitor = m_objMEMManager.Settings.DefaultMonitor;
                tmpSettingsInfo.DisableUserForViewer = m_objMEMManager.Settings.DisableUserForViewer;
                tmpSettingsInfo.LastViewedLayoutID = m_objMEMManager.Settings.LastViewedLayoutID;
                tmpSettingsInfo.LastViewedMonitorID = m_objMEMManager.Settings.LastViewedMonitorID;
                tmpSettingsInfo.LayoutPath = m_objMEMManager.Settings.LayoutPath;
                tmpSettingsInfo.RegistrationName = m_objMEMManager.Settings.RegistrationName;
                tmpSettingsInfo.ShowViewerForThisUser = m_objMEMManager.Settings.ShowViewerForThisUser;
                tmpSettingsInfo.StartMonitoringViewer = m_objMEMManager.Settings.StartMonitoringViewer;
                tmpSettingsInfo.StartStreamingOnStartup = m_objMEMManager.Settings.StartStreamingOnStartup;
                tmpSettingsInfo.Viewer = m_objMEMManager.Settings.Viewer;
                // ViewerPort and sysStreamingPort in GetSystemInfo both come from the same
                // StartViewerPort setting.
                tmpSettingsInfo.ViewerPort = m_objMEMManager.Settings.StartViewerPort;
                tmpSettingsInfo.ViewerUrl = m_objMEMManager.Settings.ViewerUrl;
                tmpSettingsInfo.WindowsUserName = m_objMEMManager.Settings.WindowsUserName;
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GetSettingsInfo", "Collected settings info successfully", -1, EMLogLevel.All);
                return tmpSettingsInfo;
            }
            catch (Exception Ex)
            {
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GetSettingsInfo", Ex.Message, -1, EMLogLevel.All);
                // Rethrown to GenerateResp. That catch then nulls SystemInfo and reports failure
                // even though system info was collected.
                throw Ex;
            }
        }

        /// <summary>
        /// For getting the server uptime
        /// </summary>
        private string GetSysStartTime()
        {
            try
            {
                // Milliseconds since the system started, counted in 64 bits: Environment.TickCount
                // wraps after 24.9 days.
                long iUpTime = System.Diagnostics.Stopwatch.GetTimestamp() / (System.Diagnostics.Stopwatch.Frequency / 1000);
                // Breaks milliseconds into days, hours, minutes and seconds. Example: 90061000 ms
                // gives 90061 s, then 1501 min with 1 s left, then 25 h with 1 min left, then 1
                // day with 1 h left, so the result is "1 Day(s) 1 Hour(s) 1 Minute(s) 1 Second(s)
                // ".
                long iSecond = iUpTime / 1000;
                long iMinute = iSecond / 60;
                iSecond = iSecond % 60;
                long iHour = iMinute / 60;
                iMinute = iMinute % 60;
                long iDay = iHour / 24;
                iHour = iHour % 24;
                return iDay.ToString() + " Day(s) " + iHour.ToString() + " Hour(s) " + iMinute.ToString() + " Minute(s) " + iSecond.ToString() + " Second(s) ";
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex.InnerException);
            }
        }

        /// <summary>
        /// For getting the system description
        /// </summary>
        private string GetSysDescription()
        {
            string strDescription = string.Empty;
            try
            {
                int iCount;
                // Reads at most four CPU subkeys, numbered 0 to 3, and stops at the first missing
                // one. More processors are counted only in the ProcessorCount figure further down.
                string registryKey = "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\";
                string strCpuInfo = string.Empty;
                for (iCount = 0; iCount < 4; iCount++)
                {
                    string strPath = registryKey + iCount;
                    Microsoft.Win32.RegistryKey cpuKey = Microsoft.Win32.Registry.LocalMachine;
                    cpuKey = cpuKey.OpenSubKey(strPath);

                    // Still didn't find anything, exit.
                    if (cpuKey == null)
                    {
                        break;
                    }
                    Object valueIdentifier = cpuKey.GetValue("VendorIdentifier");
                    // Values found in the registry get ". " appended and missing ones get
                    // placeholder text. An entry reads like "Processor 0 is  <name>. : <vendor>. :
                    // 2400 MHz. ".
                    String ValueIdentifier = valueIdentifier == null ? "type unknown" : valueIdentifier.ToString() + ". ";

                    Object cpuSpeedValue = cpuKey.GetValue("~MHz");
                    Object CPUName = cpuKey.GetValue("ProcessorNameString");
                    String CpuName = CPUName == null ? "Name Unknown " : CPUName.ToString() + ". ";
                    String CPUSpeedValue = cpuSpeedValue == null ? " Speed unknown " : cpuSpeedValue.ToString() + " MHz. ";

                    strCpuInfo += "Processor " + iCount.ToString() + " is  " + CpuName + " : " + ValueIdentifier + " : " + CPUSpeedValue;

                    cpuKey.Close();
                }
                // The processor text is copied into strDescription only after the loop. If the
                // registry loop fails, the catch message is therefore appended to an empty string.
                strDescription = strCpuInfo;
                string[] strDrives = Environment.GetLogicalDrives();

                string strNetBiosDeviceName = Environment.MachineName;
                OperatingSystem osVersion = Environment.OSVersion;
                string strPlatformVersion = osVersion.VersionString;
                int iProcessorCount = Environment.ProcessorCount;
                string strUserDomainName = Environment.UserDomainName;
                string strUserName = Environment.UserName;

                // WorkingSet is in bytes. Two integer divisions by 1024 give whole megabytes, so
                // 52428800 becomes 50.
                long lWorking = Environment.WorkingSet;
                lWorking = lWorking / (1024);
                lWorking = lWorking / (1024);

                string strLogicalDrives = " Drives ";
                foreach (string strDrive in strDrives)
                {
                    strLogicalDrives += strDrive + " ";
                }
                strDescription = strDescription + "Logical Drives " + strLogicalDrives + ". Net BIOS Name " + strNetBiosDeviceName + ". Version " + strPlatformVersion
                                + ". Number of processors " + iProcessorCount + ". User Domain " + strUserDomainName + ". User Name " + strUserName
                                + ". Memmory mapped for the process " + lWorking + " MB. ";


                // Adds up the Capacity of every memory module in bytes and converts the total to
                // megabytes as a double. Two 8589934592-byte modules give 16384.
                double dblCapacity = 0;
                System.Management.ObjectQuery objOq = new System.Management.ObjectQuery("select * from Win32_PhysicalMemory");
                using (System.Management.ManagementObjectSearcher objOs = new System.Management.ManagementObjectSearcher(objOq))
                using (System.Management.ManagementObjectCollection objOC = objOs.Get())
                {
                    foreach (System.Management.ManagementObject objMO in objOC)
                    {
                        dblCapacity += System.Convert.ToDouble(objMO.GetPropertyValue("Capacity"));
                    }
                }
                dblCapacity = dblCapacity / 1024;
                dblCapacity = dblCapacity / 1024;
                String strCapacity = "Total Machine Memory = " + dblCapacity + " MB. ";
                strDescription += strCapacity;
            }
            catch (Exception Ex)
            {
                // Never throws. The message is appended to whatever strDescription already holds,
                // so a failure in the memory query keeps the processor, drive and environment
                // text.
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GetSysDescription", Ex.Message, -1, EMLogLevel.All);
                strDescription += " Exception occured while getting system Info. " + Ex.Message;
            }
            return strDescription;
        }
    }
}
