/*
 * Describes when a layout is shown, either always or between a start and end time, with its Name
 * as identity. Static properties give fixed morning, noon and night windows. These are built from
 * DateTime.Now when the type is first used, so their date part is that day and only the time of
 * day matters. The three-argument constructor sets SHOW_ON_PREDEFINED_TIME; the others set
 * SHOW_ALWAYS with both times at now.
 */
using System;
using System.Xml.Serialization;


namespace EventManagementUtil
{
	public class ZENMETROMultipleLayoutShowTime
	{
		#region Private Members
		private string m_strName;
		private ZENMETROMultipleLayoutShowType m_ShowType;
		private DateTime m_StartTime;
		private DateTime m_EndTime;

		/// <summary>
		/// Windows chain without gaps: 00:00–12:00, 12:00–17:00 and 17:00–23:59, each end equal to
		/// the next start.
		/// </summary>
		private static DateTime m_MorningStartTime			= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
		private static DateTime m_MorningEndTime			= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0); 
		private static DateTime m_NoonStartTime				= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0); 
		private static DateTime m_NoonEndTime				= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 0, 0); 
		private static DateTime m_NightStartTime			= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 0, 0);
		private static DateTime m_NightEndTime				= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0);
		#endregion
			
		#region Accessor Methods 
		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public ZENMETROMultipleLayoutShowType ShowType
		{
			get { return m_ShowType; }
			set { m_ShowType = value; }				
		}

		public DateTime StartTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
				
		}

		public DateTime EndTime
		{
			get { return m_EndTime; }
			set { m_EndTime = value; }				
		}

		public static DateTime MorningStartTime
		{
			get{ return m_MorningStartTime; }
		}

		public static DateTime MorningEndTime
		{
			get{ return m_MorningEndTime; }
			// Only this window bound is settable, and changing it leaves NoonStartTime at 12:00.
			set{ m_MorningEndTime = value; }
		}
		
		public static DateTime NoonStartTime
		{
			get{ return m_NoonStartTime; }
		}

		public static DateTime NoonEndTime
		{
			get{ return m_NoonEndTime; }
		}

		public static DateTime NightStartTime
		{
			get{ return m_NightStartTime; }
		}

		public static DateTime NightEndTime
		{
			get{ return m_NightEndTime; }
		}


		#endregion

		#region Constructors 
		public ZENMETROMultipleLayoutShowTime(string strName, DateTime StartTime, DateTime EndTime)
		{
			this.m_strName = strName;
			this.m_StartTime = StartTime;
			this.m_EndTime = EndTime;
			this.m_ShowType = ZENMETROMultipleLayoutShowType.SHOW_ON_PREDEFINED_TIME;
		}

		public ZENMETROMultipleLayoutShowTime(string strName)
		{
			this.m_strName = strName;
			this.m_StartTime = System.DateTime.Now;
			this.m_EndTime = System.DateTime.Now;
			this.m_ShowType = ZENMETROMultipleLayoutShowType.SHOW_ALWAYS;
		}

		/// <summary>
		/// The parameterless constructor lets XmlSerializer rebuild the object; static properties
		/// are not serialized.
		/// </summary>
		public ZENMETROMultipleLayoutShowTime()
		{
			this.m_strName = string.Empty;
			this.m_StartTime = System.DateTime.Now;
			this.m_EndTime = System.DateTime.Now;
			this.m_ShowType = ZENMETROMultipleLayoutShowType.SHOW_ALWAYS;
		}
		#endregion

		#region Methods 
		/// <summary>
		/// Timed entries show their span. For example, name "Lunch" from 12:00 to 17:00 gives
		/// "Lunch(12:00 PM-5:00 PM)" under en-US, since the short time format follows the current
		/// culture.
		/// </summary>
		public override string ToString()
		{
			if(this.m_ShowType == ZENMETROMultipleLayoutShowType.SHOW_ON_PREDEFINED_TIME)
				return string.Format("{0}({1}-{2})", this.m_strName, this.m_StartTime.ToShortTimeString(), this.m_EndTime.ToShortTimeString());
			else 
				return this.m_strName; 
		}

		public override bool Equals(object obj)
		{
			ZENMETROMultipleLayoutShowTime objItemToCompare = obj as ZENMETROMultipleLayoutShowTime; 
			if(objItemToCompare == null)
				return false;
			// String == is ordinal and case-sensitive, so "Night" and "night" differ; times and
			// show type are ignored.
			if(this.Name == objItemToCompare.Name )
				return true;
			return false ;			
		}

		// Hashes the Name, as Equals compares it.
		public override int GetHashCode()
		{
			return this.Name == null ? 0 : this.Name.GetHashCode();
		}
		#endregion
	}
}
