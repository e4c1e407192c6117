/*
 * Turns a web page item into a table-cell HTML fragment. The constructors set the cell type and
 * start with an empty supporting-file list and the flag off. The properties carry the encoded
 * file, the supporting files and the player type. GenerateHTMLContent picks a format string by
 * measurement mode and resolves the page path. It fills the placeholders with the cell's size,
 * border, colour, column span and path, then appends padding cells for the column span.
 */
using System;
using System.Collections.Generic;
using EventManagementUtil.EMException;

namespace EventManagementUtil
{
    /// <summary>
    /// A web page item shown in an iframe. On failure it throws EventManagementException with code
    /// 101.
    /// </summary>
    public class ZENMETROHtmlPageCell : ZENMETROEventItemCell
    {
        const int ERROR_CODE = 101;
        string m_strBase64File;
        ZENMETROMediaPlayerTypes m_MediaPlayerType;

        /// <summary>
        /// The flag is held apart from the list: adding to SupportingFileList or replacing it never
        /// changes HasSupportingFiles, so callers set both.
        /// </summary>
        bool m_bHasSupportingFiles;
        List<string> m_strSupportingFileList;

        public ZENMETROHtmlPageCell()
        {
            CellType        = ZENMETROCellType.ZENMETROHtmlPageCell;
            m_strBase64File = string.Empty;
            m_strSupportingFileList = new List<string>();
            m_bHasSupportingFiles = false;
        }

        /// <summary>
        /// Only this constructor sets ItemPathOrURL, which GenerateHTMLContent reads and which must
        /// not be null there.
        /// </summary>
        public ZENMETROHtmlPageCell(string strBase64File, string strPathOrUrl)
        {
            CellType        = ZENMETROCellType.ZENMETROHtmlPageCell;
            m_strBase64File = strBase64File;
            ItemPathOrURL   = strPathOrUrl;
            m_strSupportingFileList = new List<string>();
            m_bHasSupportingFiles = false;
        }

        public string Base64File
        {
            get
            {
                return m_strBase64File;
            }

            set
            {
                m_strBase64File = value;
            }
        }

        public List<string> SupportingFileList
        {
            get
            {
                return m_strSupportingFileList;
            }
            set
            {
                m_strSupportingFileList = value;
            }
        }

        public bool HasSupportingFiles
        {
            get
            {
                return m_bHasSupportingFiles;
            }
            set
            {
                m_bHasSupportingFiles = value;
            }
        }

        public ZENMETROMediaPlayerTypes MediaPlayerType
        {
            get
            {
                return m_MediaPlayerType;
            }

            set
            {
                m_MediaPlayerType = value;
            }
        }

        public string GenerateHTMLContent()
        {
            try
            {
                // In pixel mode the width is 2 less than the cell, so a Width of 400 gives 398.
                // Percentage mode overwrites this value.
                string strWidth  = (this.Width-2) + "";
                string strHeight = this.Height.ToString();
                string strFormat = string.Empty;

                if(false == IsMeasurementInPixel)
                {
                    strWidth  = this.Width.ToString() + "%";
                    strHeight = this.Height.ToString() + "%";
                    // The td takes percentages while the iframe fills it at 100%, so a Width of 50
                    // and Height of 30 give a td of "50%" by "30%".
                    strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                    "<iframe scrolling=\"no\" width=\"100%\" height=\"100%\" src=\"{6}\" frameborder=\"0\"></iframe></td>";
                }
                else
                {
                    // Placeholders {0} and {1} appear twice, so the iframe gets the same pixel
                    // size as the td, for example 398 wide when Width is 400.
                    strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                    "<iframe scrolling=\"no\" width=\"{0}\" height=\"{1}\" src=\"{6}\" frameborder=\"0\"></iframe></td>";
                }

                string strFilePath = string.Empty;

                // Paths containing ".htm", which also matches ".html", are treated as local pages
                // and resolved per item. Anything else is used unchanged as a URL. A null
                // ItemPathOrURL throws here.
                if (ItemPathOrURL.ToLower().Contains(".htm"))
                {
                    strFilePath = ZENMETROPath.GetEventItemFileRelativePath(ItemName, ItemPathOrURL, CellType);
                }
                else
                {
                    strFilePath = ItemPathOrURL;
                }

                // CellBkgColor fills both the border colour and the background, and {6} takes the
                // page path chosen above.
                string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness,
                                                ZENMETROColor.ToHtmlColor(CellBkgColor), ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, strFilePath);
                // The padding from GetEmptyCelltags comes after this cell's closing td, so the
                // result can hold more than one cell.
                strTags += GetEmptyCelltags(ColSpan);

                return strTags;
            }
            catch (Exception Ex)
            {
                // The caught exception stays as the inner exception, and its message is appended
                // to the text.
                throw new EventManagementException(ERROR_CODE, "An error occured while generating html from html event item." + "Details " + Ex.Message, Ex);
            }
        }
    }
}
