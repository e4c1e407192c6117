/*
 * Declares the shared enumerations of the event management utility: log kinds, trigger points,
 * failure reasons, media player and source kinds, scroll and alignment options, transfer modes and
 * progress kinds, message statuses, cell kinds and schedule data kinds. It holds no logic, only
 * named values that other code chooses among.
 */
namespace EventManagementUtil
{
    public enum LOG_TYPE
    {
        ERROR,
        STATUS_LOG
    }

    public enum EM_TRIGGER_TYPE
    {
        START,
        END
    }

    public enum ZENMETROMultipleLayoutShowType
    {
        SHOW_ALWAYS,
        SHOW_ON_PREDEFINED_TIME
    }

    public enum EM_FAILURE_REASON
    {
        PINGING_FAILED,
        ZENMETRO_SERVER_NOT_RUNNING,
        ZENMETRO_VIEWER_NOT_RUNNING,
        UNKNOWN
    }

    public enum ZENMETROMediaPlayerTypes
    {
        /// <summary>
        /// Values are fixed explicitly at 0 through 5, so a cast between int and this enum stays
        /// the same even if members are reordered. A new member should take an unused number.
        /// </summary>
        WINDOWS_MEDIAPLAYER = 0,
        VLC_PLAYER = 1,
        QUICK_TIME_PLAYER = 2,
        GENERAL_PURPOSE_PLAYER = 3,
        DIRECTX_VIDEO_PLAYER = 4,
        HTML5_MEDIA_PLAYER = 5
    }

    public enum DNBMEDIA_SOURCE
    {
        /// <summary>
        /// As with the player types, the explicit numbers 0 to 3 keep integer casts stable.
        /// </summary>
        WMV_FILE = 0,
        STREAMING_URL = 1,
        DIRECTX_VIDEO_SOURCE = 2,
        HTML5_VIDEO_FILE = 3
    }

    public enum ZENMETROScrollSpeed
    {
        SLOW,
        MEDIUM,
        FAST
    }

    public enum ZENMETROScrollType
    {
        NONE,
        LEFT_2_RIGHT,
        RIGHT_2_LEFT,
        TOP_2_BOTTOM,
        BOTTOM_2_TOP
    }

    public enum ZENMETROAlignments
    {
        LEFT,
        RIGHT,
        MIDDLE
    }

    public enum ZENMETROHtmlItemType
    {
        HTML_PAGE,
        URL
    }

    public enum ZENMETROHttpClentMode
    {
        SINGLE_LAYOUT_TRASFER_MODE,
        LAYOUT_GROUP_TRANSFER_MODE
    }

    public enum HttpDataTransferProgressType
    {
        PARTIAL_PROGRESS,
        TOTAL_PROGRESS
    }

    public enum EMFtpTransferType
    {
        UPLOAD,
        DOWNLOAD
    }

    public enum EMFtpProgressType
    {
        PARTIAL_PROGRESS,
        TOTAL_PROGRESS
    }

    public enum MessageStatus
    {
        EM_MSG_ERROR,
        EM_MSG_SUCCESS,
        EM_MSG_WARNING,
        EM_MSG_INFORMATION
    }

    public enum ZENMETROCellType
    {
        /// <summary>
        /// Members without explicit values take 0, 1, 2 and so on in declaration order, so
        /// inserting a member mid-list shifts the integer of every member after it.
        /// </summary>
        ZENMETROTextCell,
        ZENMETRODateCell,
        ZENMETROEventCell,
        ZENMETROEventProgramCell,
        ZENMETROEventItemCell,
        DNBWMVMovieCell,
        ZENMETROFlashMovieCell,
        ZENMETROImageCell,
        ZENMETROHtmlPageCell,
        DNBPPTCell,
        DNBRSSFeedCell
    }

    public enum EMScheduleDataType
    {
        EVENT,
        PROGRAM
    }
}
