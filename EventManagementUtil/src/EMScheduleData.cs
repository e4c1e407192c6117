using System;

namespace EventManagementUtil
{
	/// <summary>EMScheduleData
	/// </summary>
	public class EMScheduleData
	{
        /// <summary>
        /// Holds the playlist file name
        /// </summary>
        private string m_strPlaylistFileName;

        /// <summary>
        /// Holds the playlist items
        /// </summary>
        private ZENMETROPlayListItems   m_PlaylistFiles;

        /// <summary>
        /// Media player id
        /// </summary>
        private string        m_strMediaPlayerID;

        /// <summary>
        /// Schedule data type
        /// </summary>
        private EMScheduleDataType   m_TriggerDataType;

        #region"Properties"
        #region "PlaylistFileName"
        /// <summary>
        /// Property PlaylistFileName
        /// </summary>
        public string PlaylistFileName
        {
            get
            {
                return m_strPlaylistFileName;
            }
            set
            {
                m_strPlaylistFileName = value;
            }
        }
        #endregion //PlaylistFileName

        #region "PlaylistFiles"

        /// <summary>
        /// Property PlaylistFiles
        /// </summary>
        public ZENMETROPlayListItems PlaylistFiles
		{
			get
			{
				return m_PlaylistFiles;
			}
            set
            {
                m_PlaylistFiles = value;
            }
		}
		#endregion //PlaylistFiles

		#region "MediaPlayerID"

        /// <summary>
        /// Property MediaPlayerID
        /// </summary>
		public string MediaPlayerID
		{
			get
			{
				return m_strMediaPlayerID;
			}
			set
			{
				m_strMediaPlayerID = value;
			}
		}
		#endregion //MediaPlayerID

        #region "TriggerDataType"

        /// <summary>
        /// Property TriggerDataType
        /// </summary>
        public EMScheduleDataType TriggerDataType
        {
            get
            {
                return m_TriggerDataType;
            }
            set
            {
                m_TriggerDataType = value;
            }
        }                
        #endregion
        #endregion //Properties
        
        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="TriggerDataType">Type of data to be triggered</param>
        /// <param name="strMediaPlayerID">Media player ID</param>
        public EMScheduleData(EMScheduleDataType TriggerDataType, string strMediaPlayerID)
        {
            // Starts with an empty file name and empty item list so callers can add items without
            // null checks.
            m_strPlaylistFileName = string.Empty;
            m_PlaylistFiles = new ZENMETROPlayListItems();
            m_strMediaPlayerID = strMediaPlayerID;
            m_TriggerDataType = TriggerDataType;
        }        

        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="strPlaylistFileName">Playlist file name</param>
        /// <param name="PlaylistFiles">Holds the playlist items</param>
        /// <param name="strMediaPlayerID">Media player id</param>
        /// <param name="TriggerDataType">Schedule data type</param>
        public EMScheduleData(string strPlaylistFileName, ZENMETROPlayListItems PlaylistFiles,
            string strMediaPlayerID, EMScheduleDataType TriggerDataType)
        {
            // Keeps the given item list reference, so changes to it after construction show up
            // here, and null is stored as it is.
            m_strPlaylistFileName = strPlaylistFileName;
            m_PlaylistFiles = PlaylistFiles;
            m_strMediaPlayerID = strMediaPlayerID;
            m_TriggerDataType = TriggerDataType;
        }
    }
}
