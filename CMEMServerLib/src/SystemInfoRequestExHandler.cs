/*
 * Reports current machine resource usage and never reads the request body. CPU and RAM percentages
 * come from SystemData, and each ready drive contributes its free and total space in whole
 * gigabytes. All of these are packaged as ResourceInfo entries in a SystemInfoResponseEx. Two
 * nested try blocks separate failures. An error while gathering data still yields the typed
 * response, with Status false and the exception message. An error while building or serializing
 * the response falls back to the type-string overload.
 */
using System;
using EventManagementUtil.XMLLib;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;
using EventManagementUtil.XMLLib.Objects;
using System.IO;


namespace CMEMServerLib
{
    public class SystemInfoRequestExHandler : EMHandler
    {
        CMEMManager m_objMEMManager;
        string m_strType = string.Empty;

        /// <summary>
        /// Stores the manager without logging, unlike the other handlers.
        /// </summary>
        public SystemInfoRequestExHandler(CMEMManager manager, EMServerSettings serverSettings) : base(serverSettings) 
        {
            m_objMEMManager = manager;
        }


        /// <summary>
        /// strXML is ignored; m_strType is kept only for the fallback response.
        /// </summary>
        public override string HandleXMLData(string strType, string strXML)
        {
            // we dont have to parse the xml as the GetSystemInfo has no content
            m_strType = strType;
            return GenerateResp();
        }

        string GenerateResp()
        {
            string strXml = string.Empty;
            SystemInfoResponseEx objSysInfoResp = null;
            try
            {
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GenerateResp", "", -1, EMLogLevel.INFO);
                objSysInfoResp = new SystemInfoResponseEx();

                // get the system resource details
                SystemData objSystemData = null;
                // Entries added before an exception stay in ResourceDetails, so a failure response
                // can still carry partial data.
                try
                {
                    objSystemData = new SystemData();
                    ResourceInfo resource = new ResourceInfo();
                    resource.Name = "Processor";
                    resource.Attributes.Add(new AttributeInfo("Usage", objSystemData.GetCPUUsagePercentage().ToString()));
                    objSysInfoResp.ResourceDetails.Add(resource);

                    ResourceInfo ramresource = new ResourceInfo();
                    ramresource.Name = "RAM";
                    ramresource.Attributes.Add(new AttributeInfo("Usage",objSystemData.GetUsedMemoryPercentage().ToString()));
                    objSysInfoResp.ResourceDetails.Add(ramresource);

                    ResourceInfo hddresource = new ResourceInfo();
                    hddresource.Name = "HDD";
                    DriveInfo[] drives = DriveInfo.GetDrives();
                    foreach (DriveInfo drive in drives)
                    {
                        // Drives that are not ready, such as an empty card reader, are skipped
                        // because reading their sizes would throw.
                        if (!drive.IsReady)
                            continue;
                        // Integer division truncates: 1,610,612,736 bytes (1.5 GiB) becomes "1".
                        // Attribute names join the drive name and a suffix, e.g. "C:\\|Available".
                        hddresource.Attributes.Add(new AttributeInfo(drive.Name+"|Available", (drive.AvailableFreeSpace / 1024 / 1024 / 1024).ToString()));
                        hddresource.Attributes.Add(new AttributeInfo(drive.Name+"|Total", (drive.TotalSize / 1024 / 1024 / 1024).ToString()));
                    }

                    objSysInfoResp.ResourceDetails.Add(hddresource);
                    // RespData is created only after every resource is gathered, which is why the
                    // catch must check it for null.
                    objSysInfoResp.RespData = new EventManagementRespData();
                    objSysInfoResp.RespData.Status = true;
                }
                catch (Exception Ex)
                {
                    if (objSysInfoResp.RespData == null)
                        objSysInfoResp.RespData = new EventManagementRespData();
                    objSysInfoResp.RespData.Status = false;
                    objSysInfoResp.RespData.StatusMsg = Ex.Message;
                }
                strXml = SerializeEMXMLObject(objSysInfoResp);
            }
            catch (Exception e)
            {
                // Reached when constructing or serializing the response fails; the generic
                // overload's text is returned and also logged.
                strXml = GenerateResp(m_strType, e.Message, false);
                m_objMEMManager.LogWarning("GetSystemInfoHandler::GenerateResp", "GeneralException " + strXml, -1, EMLogLevel.INFO);
            }
            return strXml;
        }
    }
}
