/*
 * A communication client whose error and receive handlers have empty bodies, so errors and data
 * passed to them are dropped. Sending, receiving and client recreation pass straight through to
 * the base class.
 */
using EventManagementUtil.EMCOMM;

namespace EventManagementUtil
{
    public class EMHttpComClient : EMCommClientEx
    {
        #region "Constructor"

        public EMHttpComClient()
        {
        }

        #endregion "Constructor"

        #region "OnError"
        public override void OnError(int iErrorCode, string strErrorDesc, string strErrorDetailedDesc)
        {
        }

        /// <summary>
        /// Both OnError overloads ignore their arguments and never call the base implementation.
        /// </summary>
        public override void OnError(string strErrorDesc, int iErrorCode)
        {
        }
        #endregion "OnError"

        #region "OnReceiveData"
        /// <summary>
        /// Received data is neither parsed nor forwarded.
        /// </summary>
        protected override void OnReceiveData(string strData)
        {
        }
        #endregion "OnReceiveData"

        #region "ReceiveData"
        public override bool ReceiveData(ref string strData)
        {
            return base.ReceiveData(ref strData);
        }
        #endregion "ReceiveData"

        #region "ReCreateEMClient"
        public override bool ReCreateEMClient()
        {
            return base.ReCreateEMClient();
        }
        #endregion "ReCreateEMClient"

        #region "Send"
        public override bool SendData(string strDataPacket)
        {
            return base.SendData(strDataPacket);
        }
        #endregion "Send"
    }
}
