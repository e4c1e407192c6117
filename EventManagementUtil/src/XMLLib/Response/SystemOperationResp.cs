namespace EventManagementUtil.XMLLib.Response
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This class defines the system operation response
    /// </summary>
    [Serializable, XmlType(TypeName = "SystemOperationResp")]
    public class SystemOperationResp : EMRespBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SystemOperationResp()
            : base()
        {
        }
    }
}
