/*
 * Renders one media item as an HTML table cell, using two settings that are chosen independently:
 * the player type picks the markup template, and the media source decides how the item path
 * becomes the media URL. GenerateHTMLContent first builds the width and height text. It then picks
 * a template, resolves the path, fills the template with string.Format and appends the empty-cell
 * tags for the column span. In the DirectX branch, DirectXVideoSource is copied into the inherited
 * ItemPathOrURL before the path is resolved, and that property keeps the new value after the call.
 */
namespace EventManagementUtil
{
    /// <summary>
    /// Declares its own non-virtual GenerateHTMLContent, which hides the base one, so a call made
    /// through a ZENMETROEventItemCell reference runs the base version instead.
    /// </summary>
    public class DNBWMVMovieCell : ZENMETROEventItemCell
    {
        /// <summary>
        /// The base class's field of the same name is private and separate from this one; only the
        /// constructors and the MediaPlayerType property change this one.
        /// </summary>
        ZENMETROMediaPlayerTypes m_MediaPlayerType;
        string m_strBase64File;
        DNBMEDIA_SOURCE m_MediaSource;
        string m_strDirectXVideoSource;
        /// <summary>
        /// Read only in the DirectX branch, where true shrinks the video object to 0 by 0 and shows
        /// a notice in the cell.
        /// </summary>
        bool m_bIsPreviewMode;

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

        public DNBMEDIA_SOURCE MediaSource
        {
            get
            {
                return m_MediaSource;
            }

            set
            {
                m_MediaSource = value;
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

        public string DirectXVideoSource
        {
            get
            {
                return m_strDirectXVideoSource;
            }

            set
            {
                m_strDirectXVideoSource = value;
            }
        }

        public bool IsPreviewMode
        {
            get
            {
                return m_bIsPreviewMode;
            }

            set
            {
                m_bIsPreviewMode = value;
            }
        }

        public DNBWMVMovieCell()
        {
            CellType               = ZENMETROCellType.DNBWMVMovieCell;
            m_MediaPlayerType      = ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER;
            m_strBase64File        = string.Empty;
            m_MediaSource          = DNBMEDIA_SOURCE.WMV_FILE;
            m_strDirectXVideoSource= string.Empty;
            m_bIsPreviewMode       = false;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this leaves m_strDirectXVideoSource at its string
        /// default, null, so the DirectX branch copies null into ItemPathOrURL unless
        /// DirectXVideoSource is set first.
        /// </summary>
        public DNBWMVMovieCell(string strBase64File, string strPathOrUrl)
        {
            CellType          = ZENMETROCellType.DNBWMVMovieCell;
            m_MediaPlayerType = ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER;
            m_strBase64File   = strBase64File;
            ItemPathOrURL     = strPathOrUrl;
            m_MediaSource     = DNBMEDIA_SOURCE.WMV_FILE;
            m_bIsPreviewMode  = false;
        }

        public string GenerateHTMLContent()
        {
            // Pixel mode writes bare numbers and percent mode adds a percent sign, so Width 50
            // becomes 50 or 50%; these fill {0} and {1}.
            string strWidth  = this.Width.ToString();
            string strHeight = this.Height.ToString();

            if (false == IsMeasurementInPixel)
            {
                strWidth  = this.Width.ToString() + "%";
                strHeight = this.Height.ToString() + "%";
            }

            // Used for any player type that no case matches, and for the VLC, QuickTime and
            // general cases; with no placeholders, string.Format returns it unchanged and ignores
            // the arguments.
            string strFormat = "</td>";

            switch (m_MediaPlayerType)
            {
                case ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER:
                    {
                        // Every template uses {0} width, {1} height, {2} border thickness, {3} and
                        // {4} colours, {5} colspan, {6} resolved media path and {7} AutoRepeat. A
                        // literal brace added to any template must be doubled, or string.Format
                        // throws FormatException.
                        strFormat = "<td width=\"{0}\"; height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\"><OBJECT ID=\"MediaPlayer\" WIDTH=\"100%\" HEIGHT=\"100%\" CLASSID=\"CLSID:22D6F312-B0F6-11D0-94AB-0080C74C7E95\" STANDBY=\"Loading Windows Media Player components...\" TYPE=\"application/x-oleobject\">"
                            + "<PARAM NAME=\"FileName\" VALUE=\"{6}\">"
                            + "<PARAM NAME=\"loop\" VALUE=\"{7}\">"
                            + "<PARAM name=\"ShowControls\" VALUE=\"false\">"
                            + "<param name=\"ShowStatusBar\" value=\"false\">"
                            + "<PARAM name=\"ShowDisplay\" VALUE=\"false\">"
                            + "<PARAM name=\"autostart\" VALUE=\"true\">"
                            + "<EMBED TYPE=\"application/x-mplayer2\" SRC=\"{6}\" NAME=\"MediaPlayer\""
                            + "WIDTH=\"100%\" HEIGHT=\"100%\" ShowControls=\"0\" ShowStatusBar=\"0\" ShowDisplay=\"0\" autostart=\"1\"> </EMBED>"
                            + "</OBJECT></td>";
                        break;
                    }

                case ZENMETROMediaPlayerTypes.VLC_PLAYER:
                    {
                        strFormat = "</td>";
                        break;
                    }

                case ZENMETROMediaPlayerTypes.QUICK_TIME_PLAYER:
                    {
                        strFormat = "</td>";
                        break;
                    }

                case ZENMETROMediaPlayerTypes.GENERAL_PURPOSE_PLAYER:
                    {
                        strFormat = "</td>";
                        break;
                    }

                case ZENMETROMediaPlayerTypes.DIRECTX_VIDEO_PLAYER:
                    {
                        // Storing the DirectX source in ItemPathOrURL lets the MediaSource switch
                        // below read it like any other path.
                        ItemPathOrURL = m_strDirectXVideoSource;
                        // Preview keeps the object in the markup at 0 by 0 and shows a red notice
                        // in its place.
                        if(m_bIsPreviewMode)
                        {
                        strFormat = "<td width=\"{0}\" height=\"{1}\" style=\" border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                                    "<OBJECT ID=\"LocalVideoSource\" WIDTH=\"0\" HEIGHT=\"0\" CLASSID=\"CLSID:3940C03B-7C4D-4A39-95A0-701E0BFC4B74\" localSource=\"{6}\" loop=\"{7}\"></OBJECT>" +
                                    "<center><font color=\"red\"><h1>DirectX video preview is not availble on client.</h1></font></center></td>";
                        }
                        else
                        {
                            strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                                    "<OBJECT ID=\"LocalVideoSource\" WIDTH=\"{0}\" HEIGHT=\"{1}\" CLASSID=\"CLSID:3940C03B-7C4D-4A39-95A0-701E0BFC4B74\" localSource=\"{6}\" loop=\"{7}\"></OBJECT></td>";
                        }
                        break;
                    }

                case ZENMETROMediaPlayerTypes.HTML5_MEDIA_PLAYER:
                    {
                        // Height - 8 is concatenated before formatting, so it is fixed in pixels:
                        // Height 240 gives height="232px", while the width goes through {0} with
                        // px appended.
                        strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                                    "<video width=\"{0}px\" height=\"" + (Height - 8) + "px\" autoplay=\"autoplay\" loop=\"{7}\">" +
                                    "<source src=\"{6}\">" +
                                    "Your browser does not support the html5 video tag.</video></td>";
                        break;
                    }
            }

            string mediaPath = string.Empty;

            // Keyed on MediaSource, not player type: file sources go through
            // ZENMETROPath.GetRelativePath, streaming URLs and DirectX sources pass through as
            // they are, and any other value leaves {6} empty.
            switch (MediaSource)
            {
                case DNBMEDIA_SOURCE.WMV_FILE:
                    mediaPath = ZENMETROPath.GetRelativePath(ItemPathOrURL);
                    break;
                case DNBMEDIA_SOURCE.STREAMING_URL:
                    mediaPath = ItemPathOrURL;
                    break;
                case DNBMEDIA_SOURCE.DIRECTX_VIDEO_SOURCE:
                    mediaPath = ItemPathOrURL;
                    break;
                case DNBMEDIA_SOURCE.HTML5_VIDEO_FILE:
                    mediaPath = ZENMETROPath.GetRelativePath(ItemPathOrURL);
                    break;
            }

            string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness, ZENMETROColor.ToHtmlColor(CellBkgColor), ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, mediaPath, AutoRepeat);
            // The empty-cell tags for ColSpan follow the cell in every branch, including the
            // fallback that is only "</td>".
            strTags += GetEmptyCelltags(ColSpan);
            return strTags;


        }
    }
}
