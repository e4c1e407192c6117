/*
 * Saves one block of a media file per request. After the credentials are checked, the item's path
 * is mapped to a local one and its folder is created. The block is then written in create or
 * append mode according to its number, and the reply names the saved block.
 */
using System;
using System.IO;
using System.Xml;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using EventManagementUtil.XMLLib.Request;
using EventManagementUtil.XMLLib.Response;

namespace CMEMServerLib
{
    /// <summary>
    /// Writes the media blocks that HttpFileTranferZENMETROClient sends before a layout: block 0
    /// creates the file (and its folder) at the item's path, later blocks append to it.
    /// </summary>
    public class SendItemBlockDataRequestHandler : EMHandler
    {
        private CMEMManager m_objMEMManager;

        public SendItemBlockDataRequestHandler(CMEMManager objManager, EMServerSettings serverSettings)
            : base(serverSettings)
        {
            m_objMEMManager = objManager;
        }

        public override string HandleXMLData(string strType, string strXML)
        {
            try
            {
                SendItemBlockDataReq objBlockReq = (SendItemBlockDataReq)DeSerializeEMXMLString(strXML, typeof(SendItemBlockDataReq));
                // Credentials are checked on every block, not only on the first.
                if (!this.AuthenticationRequest(objBlockReq.AuthenticationInfo.UserName, objBlockReq.AuthenticationInfo.Password))
                {
                    m_objMEMManager.LogWarning("SendItemBlockDataRequestHandler::HandleXMLData", "Authentication Failed", -1, EMLogLevel.Error);
                    return GenerateResp(strType, "Authentication Failed", false);
                }
                ZENMETROCellItemBlockData objBlock = objBlockReq.ItemBlockData;
                string strFilePath = ZENMETROPath.GetActualPath(objBlock.CellItemInfo.ItemPathOrURL);
                Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));
                // No offset is kept. Blocks must arrive in order, a resent block is appended
                // again, and a new block 0 starts the file over.
                using (FileStream fs = new FileStream(strFilePath, objBlock.FileBlockNo == 0 ? FileMode.Create : FileMode.Append))
                {
                    // A null buffer writes nothing, but the file is still created or opened.
                    byte[] buffer = objBlock.ItemFileBuff ?? new byte[0];
                    fs.Write(buffer, 0, buffer.Length);
                }
                return GenerateResp(strType, "Block " + objBlock.FileBlockNo + " saved", true);
            }
            catch (Exception ex)
            {
                // Any failure, including missing AuthenticationInfo or an unwritable path, becomes
                // a failed reply.
                m_objMEMManager.LogWarning("SendItemBlockDataRequestHandler::HandleXMLData", "GeneralException " + ex.Message, -1, EMLogLevel.Error);
                return GenerateResp(strType, ex.Message, false);
            }
        }
    }
}
