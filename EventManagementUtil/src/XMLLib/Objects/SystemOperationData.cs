using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    /// <summary>
    /// The operation a SystemOperationReq asks the display machine to run.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "SystemOperationData")]
    public class SystemOperationData
    {
        private EMOperation m_Operation;

        public EMOperation Operation
        {
            get { return m_Operation; }
            set { m_Operation = value; }
        }
    }
}
