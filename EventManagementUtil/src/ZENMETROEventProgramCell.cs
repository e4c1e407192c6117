/*
 * Represents one program within an event, holding its schedule fields, its ordered item cells and
 * a playlist built from them. CreatePlaylist resolves the path in each item's EventItemFile and
 * writes the entries to a file through the shared ZENMETROPlayList. GenerateHTMLContent separately
 * emits a table cell whose player points at PlaylistFilePath, with an object id built from EventId
 * and ProgramID. Nothing here sets PlaylistFilePath from the file CreatePlaylist writes, so
 * keeping the two in step is up to the caller. The two constructors initialise different sets of
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EventManagementUtil
{
    public class ZENMETROEventProgramCell : ZENMETROCellBase
    {
        int m_iProgramID;
        int m_iDestinationId;
        int m_iEventId;
        string m_strProgramTitle;
        bool m_bIsDateEnabled;
        DateTime m_ProgramStartDate;
        DateTime m_ProgramEndDate;
        bool m_bIsTimeEnabled;
        DateTime m_ProgramStartTime;
        DateTime m_ProgramEndTime;
        string m_strDescription;
        /// <summary>
        /// CreatePlaylist adds the items to the playlist in this list's order.
        /// </summary>
        List<ZENMETROEventItemCell> m_EventItems;
        /// <summary>
        /// Reused across calls and cleared at the start of each CreatePlaylist.
        /// </summary>
        ZENMETROPlayList m_Playlist;
        /// <summary>
        /// Set only by the two-argument constructor; the parameterless one leaves it at the enum's
        /// default value, and the GenerateHTMLContent switch then acts on that value.
        /// </summary>
        ZENMETROMediaPlayerTypes m_MediaPlayerType;
        /// <summary>
        /// Null after the parameterless constructor and empty after the two-argument one;
        /// string.Format writes either one as an empty {6}.
        /// </summary>
        string m_strPlaylistFilePath;
        object m_tag;

        /// <summary>
        /// Sets the player type and an empty PlaylistFilePath, which the parameterless constructor
        /// does not, but leaves the ids at 0 and ProgramTitle, Description and Tag null.
        /// </summary>
        public ZENMETROEventProgramCell(string EventName, string ProgramName)
        {
            CellType = ZENMETROCellType.ZENMETROEventProgramCell;
            m_EventItems = new List<ZENMETROEventItemCell>();
            m_Playlist = new ZENMETROPlayList();
            m_MediaPlayerType = ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER;
            m_strPlaylistFilePath = string.Empty;
            m_bIsDateEnabled = false;
            m_bIsTimeEnabled = false;
        }

        /// <summary>
        /// Sets the ids to 0 and the texts to empty, but leaves m_MediaPlayerType at its default
        /// and PlaylistFilePath null; in both constructors the dates and times stay
        /// DateTime.MinValue.
        /// </summary>
        public ZENMETROEventProgramCell()
        {
            CellType               = ZENMETROCellType.ZENMETROEventProgramCell;
            m_iProgramID           = 0;
            m_iDestinationId       = 0;
            m_iEventId             = 0;
            m_strProgramTitle      = string.Empty;
            m_strDescription       = string.Empty;
            m_EventItems           = new List<ZENMETROEventItemCell>();
            m_Playlist             = new ZENMETROPlayList();
            m_tag                  = null;
            m_bIsDateEnabled       = false;
            m_bIsTimeEnabled       = false;
        }

        public int ProgramID
        {
            get
            {
                return m_iProgramID;
            }
            set
            {
                m_iProgramID = value;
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

        public string ProgramTitle
        {
            get
            {
                return m_strProgramTitle;
            }

            set
            {
                m_strProgramTitle = value;
            }
        }

        public DateTime ProgramStartDate
        {
            get
            {
                return m_ProgramStartDate;
            }

            set
            {
                m_ProgramStartDate = value;
            }
        }

        public DateTime ProgramEndDate
        {
            get
            {
                return m_ProgramEndDate;
            }

            set
            {
                m_ProgramEndDate = value;
            }
        }

        public DateTime ProgramStartTime
        {
            get
            {
                return m_ProgramStartTime;
            }

            set
            {
                m_ProgramStartTime = value;
            }
        }

        public DateTime ProgramEndTime
        {
            get
            {
                return m_ProgramEndTime;
            }

            set
            {
                m_ProgramEndTime = value;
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
        /// The setter keeps the caller's list reference, so later changes to that list show up in
        /// the next CreatePlaylist, and a null list makes it throw.
        /// </summary>
        public List<ZENMETROEventItemCell> EventItemDetails
        {
            get
            {
                return m_EventItems;
            }

            set
            {
                m_EventItems = value;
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
        public bool IsDateEnabled
        {
            get
            {
                return m_bIsDateEnabled;
            }

            set
            {
                m_bIsDateEnabled = value;
            }
        }

        public bool IsTimeEnabled
        {
            get
            {
                return m_bIsTimeEnabled;
            }

            set
            {
                m_bIsTimeEnabled = value;
            }
        }
        #endregion

        /// <summary>
        /// Builds the same markup as ZENMETROEventCell.GenerateHTMLContent except for the object
        /// id, and appends no empty-cell tags.
        /// </summary>
        public string GenerateHTMLContent()
        {
            string strWidth = this.Width.ToString();
            string strHeight = this.Height.ToString();

            if (false == IsMeasurementInPixel)
            {
                strWidth = this.Width.ToString() + "%";
                strHeight = this.Height.ToString() + "%";
            }

            // Returned as plain "</td>" when the player type matches no template case.
            string strFormat = "</td>";

            switch (m_MediaPlayerType)
            {
                case ZENMETROMediaPlayerTypes.WINDOWS_MEDIAPLAYER:
                    {
                        // {8} gets GetMediaObjectUniqueID, {6} the playlist file path and {7}
                        // AutoRepeat for the loop parameter.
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

            string strTags = string.Format(strFormat, strWidth, strHeight, CellBorderThickness,
                                            ZENMETROColor.ToHtmlColor(CellBkgColor), ZENMETROColor.ToHtmlColor(CellBkgColor), ColSpan, m_strPlaylistFilePath, AutoRepeat,
                                            GetMediaObjectUniqueID());
            return strTags;
        }

        public void CreatePlaylist(string strPlaylistFileName)
        {
            try
            {
                // The title is the program id as text, so ProgramID 7 gives 7.
                m_Playlist.Title = ProgramID.ToString();
                m_Playlist.PlayListItems.Clear();
                string strFileName;

                // An item whose EventItemFile is null throws NullReferenceException here, and the
                // catch below wraps it.
                foreach (ZENMETROEventItemCell eventItem in m_EventItems)
                {
                    // The playlist entries use GetActualPath, while the cell markup elsewhere uses
                    // GetRelativePath.
                    strFileName = ZENMETROPath.GetActualPath(eventItem.EventItemFile.ItemPathOrURL);
                    m_Playlist.PlayListItems.Add(new ZENMETROPlayListItem(eventItem.EventItemFile.ItemName.ToString(), strFileName));
                }
                // Runs only after all items are added; if collecting fails, no file is written and
                // the list stays partly filled until the next call clears it.
                m_Playlist.CreatePlaylistFile(strPlaylistFileName);
            }
            catch (Exception e)
            {
                // Wraps any failure, including one while writing the file, in a plain Exception
                // with a prefixed message and the original as InnerException.
                throw new Exception("An error occured while creating plalist details " + e.Message, e);
            }
        }

        /// <summary>
        /// Includes EventId so that programs with the same ProgramID under different events get
        /// different ids: EventId 3 and ProgramID 7 give EventProgramCellID_3_7.
        /// </summary>
        public string GetMediaObjectUniqueID()
        {
            return "EventProgramCellID_" + EventId + "_" + ProgramID;
        }
    }
}
