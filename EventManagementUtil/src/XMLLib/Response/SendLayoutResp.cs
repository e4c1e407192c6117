using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Response
{
    /// <summary>   The Client which received Send Layout request, returns the SendLayoutResp xml stream serialized. which will be detected by sending ZENMETRO Server </summary>
    [Serializable]
    [XmlType(TypeName="SendLayoutResp")]
    public class SendLayoutResp:EMRespBase
    {
         private bool m_bStatus;
         private string m_strMessage;

         /// <summary>
         /// Starts false, so a layout counts as failed until the receiver sets it true.
         /// </summary>
         public bool LayoutStatus
         {
             get { return m_bStatus; }
             set { m_bStatus = value; }
         }

         public string Message
         {
             get { return m_strMessage; }
             set { m_strMessage = value; }
         }

         public SendLayoutResp() 
         {
             m_bStatus = false;
         }
    }
}
