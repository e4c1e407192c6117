using System.Windows.Forms;

namespace EventManagementUtil
{
    /// <summary>
    /// Base of the forms that own an EMWindowsAppCommClient: the client hands its errors and the
    /// replies it receives to these two methods, which a derived form overrides.
    /// </summary>
    public class EMBaseForm : Form
    {
        public virtual void OnError(string strErrorDesc, int iErrorCode)
        {
        }

        public virtual void OnReceiveData(string strData)
        {
        }
    }
}
