using System;

namespace EventManagementUtil.XMLLib.Request
{
    /// <summary>
    /// This class contains the required parameters and methods required for providing the system info from the viewer.
    /// </summary>
    [Serializable,System.Xml.Serialization.XmlRoot(ElementName = "SystemInfoRequestEx", IsNullable = false)]
    public class SystemInfoRequestEx : EMReqBase
    {
        #region["Constructors"]

        #region["SystemInfoRequestEx"]
        /// <summary>
        /// Constructor
        /// </summary>
        public SystemInfoRequestEx()
        {
        }
        #endregion

        #endregion
    }
}
