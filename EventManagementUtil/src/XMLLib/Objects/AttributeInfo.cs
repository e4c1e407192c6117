namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// One name and value pair of a ResourceInfo.
    /// </summary>
    public class AttributeInfo
    {
        public string Name;
        public string Value;

        /// <summary>
        /// Needed by XmlSerializer.
        /// </summary>
        public AttributeInfo()
        {
        }

        public AttributeInfo(string strName, string strValue)
        {
            Name = strName;
            Value = strValue;
        }
    }
}
