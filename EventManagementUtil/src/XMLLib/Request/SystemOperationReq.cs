/*
 * A request carrying one SystemOperationData payload plus the inherited authentication info;
 * OperationData stays null until it is set or read from XML.
 */
using System;
using System.Xml.Serialization;

using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable()]
    [XmlType(TypeName = "SystemOperationReq")]
    public class SystemOperationReq:EMReqBase
    {
        private SystemOperationData m_objOperation;

        public SystemOperationData OperationData
        {
            get { return m_objOperation; }
            set { m_objOperation = value; }
        }
    }
}
