/*
 * Shows web content inside a user control, deciding for each string given to Start whether to
 * render it as inline HTML, navigate to a web address, open a local file, or show a generated
 * error page. Start, InvokeScript and ClearViewerContents first re-run themselves on the control's
 * UI thread when called from another thread. When a page finishes loading, scrolling on its body
 * is turned off and the event is passed on through Load_DocumentCompleted. A right-click menu
 * offers Exit, which closes a hosting form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;


namespace WebBrowserUtility
{
    public partial class EMViewer : UserControl
    {
      
        #region Declarations
        public delegate void LoadDocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e);
        public event LoadDocumentCompleted Load_DocumentCompleted;

        private delegate void delegateClearContents();
        private delegate object delegateInvokescript(string strScriptName, object[] args);
        private delegate void delegateStart(string strUrl);

        /// <summary>
        /// Holds only what was last assigned through Html; Start and ClearViewerContents change the
        /// page without updating it, so Html may not match what is shown.
        /// </summary>
        private string m_strHtml;
        private string m_strHtmlFilePath;
        private string m_strCurrentUrl;

        #endregion

        #region Properties

        public string Html
        {
            get { return m_strHtml; }
            set
            {
                m_strHtml = value;
                webBrowserViewer.DocumentText = m_strHtml;
            }
        }

        /// <summary>
        /// Write-only; false removes the Exit menu, and the browser's built-in menu stays off
        /// either way because the designer disables it.
        /// </summary>
        public bool ShowContextMenu
        {
            set
            {
                if (value)
                {
                    webBrowserViewer.ContextMenuStrip = contextMenuSettings;
                }
                else
                {
                    webBrowserViewer.ContextMenuStrip = null;
                }
            }
        }

        public GALNERELWebBrowser WebBrowserViewer
        {
            get { return (GALNERELWebBrowser)this.webBrowserViewer; }
            set
            {
                this.webBrowserViewer = value;
            }
        }


        #endregion

        #region Constructor

        public EMViewer() 
        {
            InitializeComponent();
            m_strHtml = string.Empty;
            m_strHtmlFilePath = string.Empty;
            m_strCurrentUrl = string.Empty;
        }

        #endregion

        #region Public Methods

        public void Stop() 
        {
            webBrowserViewer.Stop();
        }

        public void Start(string strUrl) 
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run Start, so the caller returns only
                    // after the browser has been given the new content.
                    this.Invoke(new delegateStart(Start), new object[] { strUrl });
                    return;
                }

                if (strUrl != null && strUrl.Contains("<html>") && strUrl.Contains("Trial Period Expired"))
                {
                    webBrowserViewer.DocumentText = strUrl;
                }
                else if (strUrl != null && strUrl.Contains("html") && strUrl.Contains("GALNEREL IxneVio Trial Period Expired"))
                {
                    webBrowserViewer.DocumentText = strUrl;
                }
                else if (string.IsNullOrEmpty(strUrl))
                {
                    webBrowserViewer.DocumentText = GetErrorHtmlPage("Url is empty");
                }
                else if (strUrl.Contains("http") && strUrl.Contains("://"))
                {
                    webBrowserViewer.Url = new Uri(strUrl);
                }
                else if (!System.IO.File.Exists(strUrl))
                {
                    webBrowserViewer.DocumentText = GetErrorHtmlPage("Cannot find the file or url");
                }
                else
                {
                    webBrowserViewer.Navigate(string.Format("file:///{0}", strUrl));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a centered full-window page; strErrorMessage replaces {0} as-is, so any markup in
        /// it is rendered.
        /// </summary>
        private string GetErrorHtmlPage(string strErrorMessage)
        {
            string strHTML = "<html><body><table width=\"100%\" height=\"100%\"><tr><td align=\"center\">"
                             + "<p><font size=\"10\" face=\"arial\" color=\"red\">"
                             + "Preview Failed !!!!</p>"
                             + "<p><font size=\"3\" face=\"arial\" color=\"black\">Details: {0}</font></p>"
                             + "</td></tr></body></html>";
            return string.Format(strHTML, strErrorMessage);
        }
        #endregion

        #region Eventhandlers
        private void MenuItemExit_Click(object sender, EventArgs e)
        {
            if (this.Parent == null)
            {
                return;
            }

            // Only a form that is the direct parent is closed; inside a panel or other container
            // the click does nothing.
            if (this.Parent is Form)
            {
                ((Form)this.Parent).Close();
            }
        }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, which the designer created with it as container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        public object InvokeScript(string strScriptName, object[] args)
        {


            try
            {
                if (this.InvokeRequired)
                {
                    // The script's return value comes back through Invoke, so callers on other
                    // threads get the same result as a direct call.
                    return this.Invoke(new delegateInvokescript(InvokeScript), new object[] { strScriptName, args });
                }

                // Needs a loaded document that defines the named function.
                return webBrowserViewer.Document.InvokeScript(strScriptName, args);
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        public void ClearViewerContents()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new delegateClearContents(ClearViewerContents));
                    return;
                }
                if (webBrowserViewer.DocumentStream != null)
                {
                    // DocumentStream hands out a copy, so the page is cleared by replacing it.
                    webBrowserViewer.DocumentText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void webBrowserViewer_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Applied after every completed load, error pages included, so no page shows scroll
            // bars.
            webBrowserViewer.Document.Body.Style = "overflow:hidden";
            if (this.Load_DocumentCompleted != null)
            {
                this.Load_DocumentCompleted(sender, e);
            }
        }
    }
}
