/*
 * Builds file and folder paths under the executable's folder, in a tree of
 * Files\Layouts\{layout}\Monitors\{monitor} with EventItems, DateTimeControls, Events and Programs
 * below it. Most builders create the folder when it is missing, so even a lookup writes to disk.
 * The relative builders return a path that starts with a backslash and leaves out the executable
 * folder. GetActualPath adds that folder back by plain concatenation, and GetRelativePath goes the
 * other way, cutting a stored path down to the part below the monitor folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EventManagementUtil
{
    public class ZENMETROPath
    {
        /// <summary>
        /// For HTML page cells whose path has no .htm in it, the path is returned as given. Every
        /// other item maps to a name inside EventItems that keeps the source extension.
        /// </summary>
        public static string GetEventItemFileRelativePath(string strItemName, string strFilepath, ZENMETROCellType cellType)
        {
            string strExtension = Path.GetExtension(strFilepath);
            string strRelativePath = string.Empty;
            if (cellType == ZENMETROCellType.ZENMETROHtmlPageCell)
            {
                // The ".htm" test is a substring match in any case, so ".html" and ".HTM" match
                // too, and so does any path that merely contains ".htm" somewhere.
                if (!strFilepath.ToLower().Contains(".htm")) return strFilepath;
            }
            // Example: item "Promo" with "C:\Media\clip.wmv" gives "EventItems\Promo.wmv", and a
            // source with no extension gives just "EventItems\Promo". The result has no leading
            // backslash, unlike the folder builders.
            return string.Format("EventItems\\{0}{1}", strItemName, strExtension);
        }

        public static string GetDateTimeControlRelativeFolderPath(string strLayoutID, string strMonitorID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            // The returned path starts with a backslash and is relative to the executable folder,
            // where the folder is created.
            string strRelativeDateTimeContorlFolder = string.Format("\\Files\\Layouts\\{0}\\Monitors\\{1}\\DateTimeControls", strLayoutID, strMonitorID);
            // CreateDirectory makes every missing level, so the first call for a new layout builds
            // the whole chain.
            if (!Directory.Exists(strExePath + strRelativeDateTimeContorlFolder)) Directory.CreateDirectory(strExePath + strRelativeDateTimeContorlFolder);
            return strRelativeDateTimeContorlFolder;
        }

        /// <summary>
        /// Same tree as the date-time folder, ending in EventItems with no trailing backslash,
        /// unlike the Events and Programs helpers.
        /// </summary>
        public static string GetEventItemRelativeFolderPath(string strLayoutID, string strMonitorID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelaitveEventItemFolder = string.Format("\\Files\\Layouts\\{0}\\Monitors\\{1}\\EventItems", strLayoutID, strMonitorID);
            if (!Directory.Exists(strExePath + strRelaitveEventItemFolder)) Directory.CreateDirectory(strExePath + strRelaitveEventItemFolder);
            return strRelaitveEventItemFolder;
        }

        /// <summary>
        /// Folder layout is Events\{event}\{program}\ and the result ends with a backslash. The
        /// folder is created under strExePath, which the returned path leaves out.
        /// </summary>
        public static string GetEventRelativeFolderPath(string strLayoutID, string strMonitorID, int iEventID,int iProgramID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelativeEventFolder = string.Format("\\Files\\Layouts\\{0}\\Monitors\\{1}\\Events\\{2}\\{3}\\", strLayoutID, strMonitorID, iEventID,iProgramID);
            if (!Directory.Exists(strExePath + strRelativeEventFolder)) Directory.CreateDirectory(strExePath + strRelativeEventFolder);
            return strRelativeEventFolder;
        }

        /// <summary>
        /// Programs\{program}\ under the monitor, with a trailing backslash. Like the other
        /// relative helpers, it is created under the executable folder.
        /// </summary>
        public static string GetEventProgramsRelativeFolderPath(string strLayoutID, string strMonitorID, int iProgramID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelativeProgramsFolder = string.Format("\\Files\\Layouts\\{0}\\Monitors\\{1}\\Programs\\{2}\\", strLayoutID, strMonitorID, iProgramID);
            if (!Directory.Exists(strExePath + strRelativeProgramsFolder)) Directory.CreateDirectory(strExePath + strRelativeProgramsFolder);
            return strRelativeProgramsFolder;
        }

        /// <summary>
        /// Returns a full path to the fixed file bkMusic.mp3 in the monitor folder. Only the folder
        /// is created, so the file itself may not exist.
        /// </summary>
        public static string GetBackGroundMusicFilePath(string strLayoutID, string strMonitorID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelativePath = string.Format("{0}\\Files\\Layouts\\{1}\\Monitors\\{2}", strExePath, strLayoutID, strMonitorID);
            if (!Directory.Exists(strRelativePath)) Directory.CreateDirectory(strRelativePath);
            return strRelativePath + "\\bkMusic.mp3";

        }

        /// <summary>
        /// Full path of the monitor's Default.html. Only its folder is created here.
        /// </summary>
        public static string GetDefaultHtmlFilePath(string strLayoutID, string strMonitorID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelativePath = string.Format("{0}\\Files\\Layouts\\{1}\\Monitors\\{2}", strExePath, strLayoutID, strMonitorID);
            if (!Directory.Exists(strRelativePath)) Directory.CreateDirectory(strRelativePath);
            return string.Format("{0}\\Default.html", strRelativePath);
        }

        public static string GetEMHtmlViewerPath()
        {
            // The path is wrapped in double quotes so that a folder with spaces stays one
            // command-line token.
            return "\"" + Path.GetDirectoryName(Application.ExecutablePath) + "\\EMHtmlViewer.exe\"";
        }

        /// <summary>
        /// The layout goes first in the path and the monitor second, the reverse of the parameter
        /// order, so the folder is Layouts\{layout}\Monitors\{monitor}.
        /// </summary>
        public static string GetPlaylistFilePath(string strMonitorID,int iLayoutID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelativePath = string.Format("{0}\\Files\\Layouts\\{1}\\Monitors\\{2}", strExePath, iLayoutID, strMonitorID);
            if (!Directory.Exists(strRelativePath)) Directory.CreateDirectory(strRelativePath);
            return strRelativePath;
        }

        public static string GetActualPath(string strItemPathOrUrl)
        {
            if (string.IsNullOrEmpty(strItemPathOrUrl)) return string.Empty;
            if (strItemPathOrUrl.Contains("http://") || strItemPathOrUrl.Contains("https://")) return strItemPathOrUrl;

            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelativePath = Path.GetDirectoryName(strItemPathOrUrl);
            string strPath1 = strExePath + strRelativePath;

            string strPath2 = strExePath + strItemPathOrUrl;
            if (!Directory.Exists(strPath1)) Directory.CreateDirectory(strPath1);
            return strPath2;
        }

        public static string GenerateIframeEnabledHtmlFilePath(string strIframeSrc)
        {
            try
            {
                //Path to be genrated
                string strReplaceValue = Path.GetFileName(strIframeSrc);
                string strIframeEnabledPageName = "DefaultIframe.html"; 
                // Only the last occurrence of the file name, the file itself, is swapped.
                string strFilePath = strIframeSrc.Substring(0, strIframeSrc.LastIndexOf(strReplaceValue)) + strIframeEnabledPageName;
                string strContent = "<body><iframe id=\"dnbframe\" style=\"position: absolute;top: 0px; left: 0px;width:105%; border:0;  height:100%;\" frameborder=\"0\" scrolling=\"no\" src=\"file://{0}\"></iframe></body></html>";
                // The page script looks up the iframe's inner document and an element by ID inside
                // it. ReloadCellItem sets that element's filename and calls play, StopCellItem
                // calls stop, and both return 'ok' or the error message.
                string strFileContent = "<html><head><title></title><script type=\"text/javascript\">function ReloadCellItem(playerID,playListFile){try{var frame=document.getElementById('dnbframe');var dnbframedoc=frame.contentWindow;var player=dnbframedoc.document.getElementById(playerID);player.filename=playListFile;player.play();return 'ok';}catch(err){return err.message;}}function StopCellItem(playerID){try{var frame=document.getElementById('dnbframe');var dnbframedoc=frame.contentWindow;var player=dnbframedoc.document.getElementById(playerID);player.stop();return 'ok';}catch(err){return err.message;}}</script></head>";
                strFileContent = strFileContent +string.Format(strContent, strIframeSrc);


                // Writes DefaultIframe.html beside the source file, replacing any earlier copy.
                File.WriteAllText(strFilePath, strFileContent);

                return strFilePath;
            }
            catch (Exception e)
            {
                // Any failure is rethrown with its detail text added to the message and the
                // original kept as the inner exception.
                throw new Exception("An error occured while geneating ifram enabled html file.Details" + e.Message, e);
            }
           

        }

        /// <summary>
        /// Splits on backslashes, dropping empty pieces, and rejoins from index 5 on. Example:
        /// \Files\Layouts\L1\Monitors\M1\EventItems\a.jpg gives Files, Layouts, L1, Monitors, M1,
        /// EventItems, a.jpg, so the result is EventItems\a.jpg. Fewer than six pieces throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string GetRelativePath(string strItemPathOrUrl)
        {
            string[] strArray = strItemPathOrUrl.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            string strRelativeDir = strArray[5];

            for (int iCounter = 6; iCounter < strArray.Length; iCounter++)
            {
                strRelativeDir = strRelativeDir + "\\" + strArray[iCounter];
            }
            
            return strRelativeDir;
        }

        public static string GetPathTillLayoutID(string strLayoutID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            // Unlike the other layout helpers, this one neither creates the folder nor adds a
            // trailing backslash.
            string strRelativePath = string.Format("{0}\\Files\\Layouts\\{1}", strExePath, strLayoutID);

            return strRelativePath;
        }

        /// <summary>
        /// The returned string ends in "bkMusic.mp3"; its folder is created under the executable
        /// folder.
        /// </summary>
        public static string GetBackroundMusicRelativePath(string strLayoutID, string strMonitorID)
        {
            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            string strRelativePath = string.Format("\\Files\\Layouts\\{0}\\Monitors\\{1}\\bkMusic.mp3", strLayoutID, strMonitorID);
            // The folder is everything before the last backslash, which is the monitor folder,
            // joined to the executable folder.
            string strFolder = strExePath + strRelativePath.Substring(0, strRelativePath.LastIndexOf("\\"));
            if (!Directory.Exists(strFolder)) Directory.CreateDirectory(strFolder);
            return strRelativePath;

        }
    }
}
