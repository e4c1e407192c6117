/*
 * Represents one playable item of an event program and renders it as an HTML table cell. Its media
 * path is not its own ItemPathOrURL but that of the cell held in EventItemFile, which the event
 * and program cells also read when they build playlists. The movie cells derive from it and hide
 * GenerateHTMLContent with their own non-virtual versions, so the static type of the reference
 * decides which version runs.
 */
namespace EventManagementUtil
{
    public class ZENMETROEventItemCell : ZENMETROCellBase
    {
        int m_iEventItemId;
        int m_iDestinationId;
        int m_iEventId;
        int m_iProgramId;
        int m_iDelay;
        string m_strItemName;
        string m_strDescription;
        /// <summary>
        /// Null until assigned; GenerateHTMLContent here and the playlist builders in the event and
        /// program cells dereference it without a check, so each throws NullReferenceException
        /// while it is null.
        /// </summary>
        ZENMETROEventItemCell m_EventItemFile;
        /// <summary>
        /// Private and assigned only here, to WINDOWS_MEDIAPLAYER; a derived cell's own player
        /// setting does not reach it.
        /// </summary>
        ZENMETROMediaPlayerTypes m_MediaPlayerType;
        ZENMETROPlayList m_Playlist;
        object m_tag;

        /// <summary>
        /// Derived constructors run this first through the implicit base() call, then overwrite
        /// CellType with their own value.
        /// </summary>
        public ZENMETROEventItemCell()
        {
            CellType           = ZENMETROCellType.ZENMETROEventItemCell;
            m_iEventItemId     = 0;
            m_iDestinationId   = 0;
            m_iEventId         = 0;
            m_iProgramId       = 0;
            m_iDelay           = 0;
            m_strItemName      = string.Empty;
            m_strDescription   = string.Empty;
            m_EventItemFile    = null;
            m_MediaPlayerType  = ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER;
            m_Playlist         = new ZENMETROPlayList();
            m_tag              = null;
        }

        public int EventItemId
        {
            get
            {
                return m_iEventItemId;
            }
            set
            {
                m_iEventItemId = value;
            }
        }

        public int DestinationId
        {
            get
            {
                return m_iDestinationId;
            }
            set
            {
                m_iDestinationId = value;
            }
        }

        public int EventId
        {
            get
            {
                return m_iEventId;
            }
            set
            {
                m_iEventId = value;
            }
        }

        public int ProgramId
        {
            get
            {
                return m_iProgramId;
            }
            set
            {
                m_iProgramId = value;
            }
        }

        public int Delay
        {
            get
            {
                return m_iDelay;
            }
            set
            {
                m_iDelay = value;
            }
        }

        public string ItemName
        {
            get
            {
                return m_strItemName;
            }

            set
            {
                m_strItemName = value;
            }
        }

        public string Description
        {
            get
            {
                return m_strDescription;
            }

            set
            {
                m_strDescription = value;
            }
        }

        /// <summary>
        /// Another cell of this type that serves as the file reference: its ItemPathOrURL gives the
        /// media path and its ItemName gives the playlist entry name.
        /// </summary>
        public ZENMETROEventItemCell EventItemFile
        {
            get
            {
                return m_EventItemFile;
            }

            set
            {
                m_EventItemFile = value;
            }
        }

        public object Tag
        {
            get
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }

        /// <summary>
        /// Non-virtual, so it runs whenever the reference has this static type, even if the object
        /// is a DNBWMVMovieCell or a ZENMETROFlashMovieCell.
        /// </summary>
        public string GenerateHTMLContent()
        {
            string strWidth  = this.Width.ToString();
            string strHeight = this.Height.ToString();

            if(false == IsMeasurementInPixel)
            {
                strWidth  = this.Width.ToString() + "%";
                strHeight = this.Height.ToString() + "%";
            }

            // For the other player types, string.Format returns this unchanged and the arguments
            // are ignored.
            string strFormat = "</td>";

            switch (m_MediaPlayerType)
            {
                case ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER:
                    {
                        // The object id is the fixed text mediaplayer, so item cells on one page
                        // share it, unlike the event and program cells, whose ids are built from
                        // their own ids.
                        strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                            "<object id=\"mediaplayer\" width=\"100%\" height=\"100%\" classid=\"clsid:22d6f312-b0f6-11d0-94ab-0080c74c7e95\" standby=\"loading windows media player components...\" type=\"application/x-oleobject\">" +
                            "<param name=\"filename\" value=\"{6}\">" +
                            "<param name=\"loop\" value=\"{7}\">" +
                            "<param name=\"showcontrols\" value=\"false\">" +
                            "<param name=\"showstatusbar\" value=\"false\">" +
                            "<param name=\"showdisplay\" value=\"false\">" +
                            "<param name=\"autostart\" value=\"true\">" +
                            "</object>" +
                            "</td>";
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
            }

            // Runs for every player type, so a null EventItemFile throws even when the template
            // has no {6}.
            string strFilePath = ZENMETROPath.GetRelativePath(EventItemFile.ItemPathOrURL);

            string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness,
                                            ZENMETROColor.ToHtmlColor(CellBkgColor), ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, strFilePath, AutoRepeat);
            // The empty-cell tags for ColSpan follow the cell; the event and program cells do not
            // add them.
            strTags += GetEmptyCelltags(ColSpan);

            return strTags;
        }
    }
}
