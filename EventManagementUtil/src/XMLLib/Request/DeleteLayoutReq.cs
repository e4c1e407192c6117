/*
 * XML request message, serialized under the type name DeleteLayoutReq, that adds one layout
 * settings object to the common EMReqBase request data.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "DeleteLayoutReq")]
    public class DeleteLayoutReq : EMReqBase
    {
        private ZENMETROLayoutSettings m_Layout;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Layout"></param>
        public DeleteLayoutReq(ZENMETROLayoutSettings Layout)
        {
            m_Layout = Layout;
        }
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; Layout stays null until it is
        /// set or deserialized.
        /// </summary>
        public DeleteLayoutReq()
        {
            m_Layout = null;
        }

        public ZENMETROLayoutSettings Layout
        {
            get { return m_Layout; }
            set { m_Layout = value; }
        }
    }
}
