namespace WebBrowserUtility
{
    partial class EMViewer
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowserViewer;
        private System.Windows.Forms.ContextMenuStrip contextMenuSettings;
        private System.Windows.Forms.ToolStripMenuItem MenuItemExit;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.webBrowserViewer = new GALNERELWebBrowser();
            this.contextMenuSettings = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowserViewer
            // 
            this.webBrowserViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowserViewer.ContextMenuStrip = this.contextMenuSettings;
            this.webBrowserViewer.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserViewer.Location = new System.Drawing.Point(0, 0);
            this.webBrowserViewer.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserViewer.Name = "webBrowserViewer";
            this.webBrowserViewer.ScriptErrorsSuppressed = true;
            this.webBrowserViewer.ScrollBarsEnabled = false;
            this.webBrowserViewer.Size = new System.Drawing.Size(655, 369);
            this.webBrowserViewer.TabIndex = 1;
            this.webBrowserViewer.WebBrowserShortcutsEnabled = false;
            this.webBrowserViewer.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserViewer_DocumentCompleted);
            // 
            // contextMenuSettings
            // 
            this.contextMenuSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemExit});
            this.contextMenuSettings.Name = "contextMenuSettings";
            this.contextMenuSettings.Size = new System.Drawing.Size(93, 26);
            // 
            // MenuItemExit
            // 
            this.MenuItemExit.Name = "MenuItemExit";
            this.MenuItemExit.Size = new System.Drawing.Size(92, 22);
            this.MenuItemExit.Text = "Exit";
            this.MenuItemExit.Click += new System.EventHandler(this.MenuItemExit_Click);
            // 
            // EMViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowserViewer);
            this.Name = "EMViewer";
            this.Size = new System.Drawing.Size(655, 369);
            this.contextMenuSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
