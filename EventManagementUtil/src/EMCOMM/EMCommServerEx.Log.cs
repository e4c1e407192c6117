using System;

namespace EventManagementUtil.EMCOMM
{
    public abstract partial class EMCommServerEx
    {
        /// <summary>
        /// Called by StartListening when reading a request failed: writes the last error recorded
        /// by OnError to the error log.
        /// </summary>
        public virtual void LogWarning()
        {
            string strMessage = string.Format("{0} Details {1}", LastErrorDesc, LastErrorDetailedDesc);
            ErrorManager.Log(LOG_TYPE.ERROR, strMessage, LastErrorCode);
        }
    }
}
