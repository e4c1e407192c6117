/*
 * Holds one event with its metadata and ordered program cells, and turns it into either a playlist
 * file or an HTML table cell that plays a playlist. CreateItemsAndPlaylist walks every program and
 * every item in order, resolves each item's file path and writes the entries through the shared
 * ZENMETROPlayList. GenerateHTMLContent does not read that playlist object; it embeds whatever
 * PlaylistFilePath holds. The two agree only if a caller sets PlaylistFilePath to the file that
 * was written. GetMediaObjectUniqueID supplies the object id in the markup.
 */
using System;
using System.Collections.Generic;

namespace EventManagementUtil
{
    public class ZENMETROEventCell : ZENMETROCellBase
    {
        int m_iEventId;
        int m_iDestinationId;
        string m_strEventTitle;
        bool m_bEnableDate;
        DateTime m_DateTimeStartDate;
        DateTime m_DateEndDate;
        string m_strLocation;
        string m_strDescription;
        /// <summary>
        /// CreateItemsAndPlaylist visits the programs, and then each program's items, in this
        /// list's order.
        /// </summary>
        List<ZENMETROEventProgramCell> m_Programs;
        /// <summary>
        /// Reused across calls; CreateItemsAndPlaylist clears its items before refilling it, so
        /// repeated calls do not pile up entries.
        /// </summary>
        ZENMETROPlayList m_Playlist;
        /// <summary>
        /// Private and assigned only by the constructors, both to WINDOWS_MEDIAPLAYER, so within
        /// this class GenerateHTMLContent always takes its first case.
        /// </summary>
        ZENMETROMediaPlayerTypes m_MediaPlayerType;
        /// <summary>
        /// Null after the parameterless constructor and empty after the named one; string.Format
        /// writes either one as an empty {6}.
        /// </summary>
        string m_strPlaylistFilePath;
        object m_tag;
        int m_iDefaultImageDisplayTime;

        /// <summary>
        /// An event cell titled with the given name, otherwise as the parameterless constructor
        /// makes it.
        /// </summary>
        public ZENMETROEventCell(string EventName)
            : this()
        {
            // Runs after this(), so these lines repeat values already set, except
            // PlaylistFilePath, which becomes empty instead of staying null.
            m_strEventTitle = EventName;
            CellType = ZENMETROCellType.ZENMETROEventCell;
            m_MediaPlayerType = ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER;
            m_strPlaylistFilePath = string.Empty;
        }

        public ZENMETROEventCell()
        {
            // StartDate, EndDate and EnableDate are not set and keep their defaults,
            // DateTime.MinValue and false.
            CellType               = ZENMETROCellType.ZENMETROEventCell;
            m_iEventId             = 0;
            m_iDestinationId       = 0;
            m_strEventTitle        = string.Empty;
            m_strLocation          = string.Empty;
            m_strDescription       = string.Empty;
            m_Programs             = new List<ZENMETROEventProgramCell>();
            m_Playlist             = new ZENMETROPlayList();
            m_MediaPlayerType      = ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER;
            m_tag                  = null;
            m_iDefaultImageDisplayTime = 5;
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

        public string EventTitle
        {
            get
            {
                return m_strEventTitle;
            }

            set
            {
                m_strEventTitle = value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return m_DateTimeStartDate;
            }

            set
            {
                m_DateTimeStartDate = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return m_DateEndDate;
            }

            set
            {
                m_DateEndDate = value;
            }
        }

        public string Location
        {
            get
            {
                return m_strLocation;
            }

            set
            {
                m_strLocation = value;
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
        /// The setter keeps the caller's list reference, so later changes to that list reach
        /// CreateItemsAndPlaylist; a null list makes that method throw.
        /// </summary>
        public List<ZENMETROEventProgramCell> ProgramDetails
        {
            get
            {
                return m_Programs;
            }

            set
            {
                m_Programs = value;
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

        public string PlaylistFilePath
        {
            get
            {
                return m_strPlaylistFilePath;
            }

            set
            {
                m_strPlaylistFilePath = value;
            }
        }


        #region
        public int DefaultImageDisplayTime
        {
            get
            {
                return m_iDefaultImageDisplayTime;
            }
            set
            {
                m_iDefaultImageDisplayTime = value;
            }
        }
        #endregion

        public bool EnableDate
        {
            get
            {
                return m_bEnableDate;
            }
            set
            {
                m_bEnableDate = value;
            }
        }

        public string GenerateHTMLContent()
        {
            string strWidth  = this.Width.ToString();
            string strHeight = this.Height.ToString();

            if(false == IsMeasurementInPixel)
            {
                strWidth  = this.Width.ToString() + "%";
                strHeight = this.Height.ToString() + "%";
            }

            string strFormat = "</td>";

            switch (m_MediaPlayerType)
            {
                case ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER:
                    {
                        // {8} is the unique object id, and {6} is the playlist path rather than a
                        // single media file.
                        strFormat = "<td width=\"{0}\" height=\"{1}\" style=\"border:{2}px; border-color:{3}; background-color:{4}\" colspan=\"{5}\">" +
                            "<object id=\"{8}\" width=\"100%\" height=\"100%\" classid=\"clsid:22d6f312-b0f6-11d0-94ab-0080c74c7e95\" standby=\"loading windows media player components...\" type=\"application/x-oleobject\">" +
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


            // Unlike ZENMETROEventItemCell.GenerateHTMLContent, this appends no empty-cell tags
            // after the cell.
            string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness,
                                            ZENMETROColor.ToHtmlColor(CellBkgColor) , ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, m_strPlaylistFilePath, AutoRepeat,
                                            GetMediaObjectUniqueID());
            return strTags;
        }

        public void CreateItemsAndPlaylist(string strPlaylistFileName)
        {
            try
            {
                // The playlist title is the event id as text, so EventId 12 gives 12.
                m_Playlist.Title = m_iEventId.ToString();
                m_Playlist.PlayListItems.Clear();

                string strFileName;

                // Flattens programs, then items: programs A (items a1, a2) and B (item b1) give
                // the order a1, a2, b1. An item whose EventItemFile is null throws here.
                foreach (ZENMETROEventProgramCell eventProgramDetail in m_Programs)
                {
                    foreach (ZENMETROEventItemCell eventItem in eventProgramDetail.EventItemDetails)
                    {
                        // Playlist entries use GetActualPath, while the cell markup generators use
                        // GetRelativePath for the same kind of stored path.
                        strFileName = ZENMETROPath.GetActualPath(eventItem.EventItemFile.ItemPathOrURL);
                        m_Playlist.PlayListItems.Add(new ZENMETROPlayListItem(eventItem.EventItemFile.ItemName.ToString(), strFileName));
                    }
                }
                // Runs only after every item is collected, so a failure while collecting writes no
                // file but leaves the playlist partly filled until the next call clears it.
                m_Playlist.CreatePlaylistFile(strPlaylistFileName);
            }
            catch (Exception e)
            {
                // Any failure, including a null EventItemFile or an error while writing the file,
                // is rethrown as a plain Exception with a prefixed message and the original as
                // InnerException.
                throw new Exception("An error occured while creating plalist details " + e.Message, e);
            }
        }

        /// <summary>
        /// Ids are only as distinct as EventId values: two cells with EventId 0 both give
        /// EventCellID_0.
        /// </summary>
        public string GetMediaObjectUniqueID()
        {
            return "EventCellID_" + EventId;
        }
    }
}
