/*
 * Status levels whose XmlEnum names fix the text written to and read from XML, separately from the
 * member identifiers.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    [Serializable]
    public enum sysStatus
    {
        [XmlEnum(Name = "Normal")]
        Normal,
        [XmlEnum(Name = "Warning")]
        Warning,
        [XmlEnum(Name = "Error")]
        Error
    }
}
