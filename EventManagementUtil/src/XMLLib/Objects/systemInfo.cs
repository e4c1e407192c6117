/*
 * A plain data holder that XmlSerializer maps under the type name systemInfo. Each public string
 * field becomes a child element of the same name, and fields absent from the XML stay null.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// The display machine's identity and figures, as getSystemInfoResp carries them.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "systemInfo")]
    public class systemInfo
    {
        public string sysAddress;
        public string sysContact;
        public string sysDescr;
        public string sysLocation;
        public string sysName;
        public string sysPort;
        public string sysUpTime;
        public string sysStreamingPort;
        public string HDDSerialKey;
        public string ProcessorSerialKey;
        public string NICCardSerialNumber;
    }
}
