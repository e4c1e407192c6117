/*
 * Browser control subclass that EMViewer's designer creates and exposes.
 */
using System.Windows.Forms;

namespace WebBrowserUtility
{
    public class GALNERELWebBrowser : WebBrowser
    {
        public GALNERELWebBrowser() : base()
        {
        }
    }
}
