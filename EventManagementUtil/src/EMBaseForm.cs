using System.Windows.Forms;

namespace EventManagementUtil
{
    /// <summary>
    /// Base of the forms that own an EMWindowsAppCommClient: the client hands its errors and the
    /// replies it receives to these two methods, which a derived form implements.
    /// </summary>
    public abstract class EMBaseForm : Form
    {
        public abstract void OnError(string strErrorDesc, int iErrorCode);

        public abstract void OnReceiveData(string strData);
    }
}
