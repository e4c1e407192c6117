namespace EventManagementUtil.XMLLib.Request
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Request body for ResetMultipleLayout request.
    /// </summary>
    [XmlType(TypeName = "ResetMultipleLayoutReq")]
    [Serializable()]
    public class ResetMultipleLayoutReq : EMReqBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ResetMultipleLayoutReq()
        { }
    }
}
