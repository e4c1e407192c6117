/*
 * Specializes EMCommClientEx only by clearing IsAsynchronous whenever an instance is constructed.
 */
namespace EventManagementUtil
{
    public class EMWebAppCommClient:EMCOMM.EMCommClientEx
    {
        #region "Constructor"
        public EMWebAppCommClient()
        {
            IsAsynchronous = false; 
        }
        #endregion
    }
}
