/*
 * Holds a monitor's name and its ID, both as strings; the parameterless constructor, which
 * XmlSerializer needs, sets them to "Default" and "0".
 */
namespace EventManagementUtil.XMLLib.Objects
{
	public class EMMonitorInfo
	{
		#region Private Members
		private string m_strMonitorName;
		private string m_strMonitorID;
		#endregion

		#region Constructors
		public EMMonitorInfo()
		{
			this.m_strMonitorName = "Default";
			this.m_strMonitorID = "0";
		}

		public EMMonitorInfo(string strMonitorName, string strMonitorID)
		{
			this.m_strMonitorName = strMonitorName;
			this.m_strMonitorID = strMonitorID;
		}
		#endregion

		#region Accessor Methods
		public string MonitorName
		{
			get{ return m_strMonitorName; }
			set{ m_strMonitorName = value; }
		}

		public string MonitorID
		{
			get{ return m_strMonitorID; }
			set{ m_strMonitorID = value; }
		}
		#endregion
	}
}
