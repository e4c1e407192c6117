/*
 * Request wrapping one ZENMETROCellItemBlockData, serialized under the XML type name
 * SendItemBlockDataReq.
 */
using System;
using System.Xml.Serialization;
using EventManagementUtil.XMLLib.Objects;

namespace EventManagementUtil.XMLLib.Request
{
    [System.Serializable]    
    [XmlTypeAttribute(TypeName = "SendItemBlockDataReq")]
    public class SendItemBlockDataReq : EMReqBase
    {
        /// <summary>
        /// Stays null until assigned, because the constructor leaves it unset; a request serialized
        /// without it carries no item block.
        /// </summary>
        ZENMETROCellItemBlockData m_ItemBlockData;

        public ZENMETROCellItemBlockData ItemBlockData
        {
            get
            {
                return m_ItemBlockData;
            }
            set
            {
                m_ItemBlockData = value;
            }
        }
        public SendItemBlockDataReq():base()
        {
            
        }
    }
}
