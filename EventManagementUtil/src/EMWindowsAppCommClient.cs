/*
 * A communication client that forwards errors and received data to the form given at construction.
 * Sending, receiving and reconnecting are left to the base class.
 */
using EventManagementUtil.EMCOMM;
using EventManagementUtil;

namespace EventManagementUtil
{
    public class EMWindowsAppCommClient : EMCommClientEx
    {
        private EMBaseForm m_objBaseFrm;

        #region "Constructor"

        /// <summary>
        /// Private, so instances can only be created through the constructor that takes a form.
        /// </summary>
        private EMWindowsAppCommClient()
            : base()
        {   }

        public EMWindowsAppCommClient(EMBaseForm objBasFrm)
            : this()
        {
            m_objBaseFrm = objBasFrm;
        }

        #endregion "Constructor"

        #region "OnError"
        public override void OnError(int iErrorCode, string strErrorDesc, string strErrorDetailedDesc)
        {
            // The detailed description is dropped; the form gets only the short description and
            // code, exactly as from the two-argument overload.
            m_objBaseFrm.OnError(strErrorDesc, iErrorCode);
        }
        #endregion "OnError"

        #region "OnError"
        public override void OnError(string strErrorDesc, int iErrorCode)
        {
            m_objBaseFrm.OnError(strErrorDesc, iErrorCode);
        }
        #endregion "OnError"

        #region "OnReceiveData"

        protected override void OnReceiveData(string strData)
        {
            //Calling off the Form "Receive" handler method
            m_objBaseFrm.OnReceiveData(strData);

            // Runs after the form's receive handler returns, so it follows whatever state that
            // handler changed.
            m_objBaseFrm.Invalidate();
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
        #endregion Send"        
    }
}
