/*
 * Holds one schedule trigger: a date range and a time window, each with its own use flag, the
 * related EMScheduleData, and flags recording whether the start and end triggers have fired. Each
 * constructor clears both flags, and no method here clears them again once set.
 */
using System;


namespace EventManagementUtil
{
	public class EMSchedulerTriggerInfo
	{
		#region Private Members
		private bool m_bUseDate;
		private DateTime m_StartDate;
		private DateTime m_EndDate;
		private bool m_bUseTime;
		private DateTime m_StartTime;
		private DateTime m_EndTime;
		private bool m_bIsStartTriggerHappened;
		private bool m_bIsEndTriggerHappened;
		private EMScheduleData m_ScheduleData;
		#endregion

		#region Accessor Methods
		public bool UseDate
		{
			get{ return m_bUseDate; }
		}

		public DateTime StartDate
		{
			get{ return m_StartDate; }
		}

		public DateTime EndDate
		{
			get{ return m_EndDate; }
		}

		public bool UseTime
		{
			get{ return m_bUseTime; }
		}

		public DateTime StartTime
		{
			get{ return m_StartTime; }
		}

		public DateTime EndTime
		{
			get{ return m_EndTime; }
		}

		public EMScheduleData ScheduleData
		{
			get{ return m_ScheduleData; }
			set{ m_ScheduleData = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Only StartTime and ScheduleData are given. UseDate and UseTime are false, and StartDate,
		/// EndDate and EndTime stay at DateTime.MinValue.
		/// </summary>
		public EMSchedulerTriggerInfo(DateTime nextScheduleTime, EMScheduleData ScheduleData)
		{
			this.m_bIsStartTriggerHappened = false;
			this.m_bIsEndTriggerHappened = false;
			this.m_bUseDate = false;
			this.m_StartTime = nextScheduleTime;
			this.m_ScheduleData = ScheduleData;
		}

		public EMSchedulerTriggerInfo(DateTime StartDate, DateTime EndDate, DateTime StartTime, DateTime EndTime, bool bUseDates, bool bUseTimes, EMScheduleData ScheduleData)
		{
			this.m_bIsStartTriggerHappened = false;
			this.m_bIsEndTriggerHappened = false;
			this.m_bUseDate = bUseDates;
			this.m_bUseTime = bUseTimes;
			this.m_StartDate = StartDate.Date;
			// The end date moves to the last second of its day so the range covers the whole end
			// day; an EndDate at 08:30 becomes 23:59:59 that day, while StartDate drops to
			// midnight.
			this.m_EndDate = EndDate.Date.Add(new TimeSpan(23, 59, 59));
			this.m_StartTime = StartTime;
			this.m_EndTime = EndTime;
			this.m_ScheduleData = ScheduleData;
		}

		public EMSchedulerTriggerInfo(DateTime StartDate, DateTime EndDate, bool bUseDates, EMScheduleData ScheduleData)
		{
			this.m_bIsStartTriggerHappened = false;
			this.m_bIsEndTriggerHappened = false;
			this.m_bUseDate = bUseDates;
			this.m_bUseTime = false;
			this.m_StartDate = StartDate.Date;
			this.m_EndDate = EndDate.Date.Add(new TimeSpan(23, 59, 59));
			// UseTime is false in this form, so both times are just set to now.
			this.m_StartTime = DateTime.Now;
			this.m_EndTime = DateTime.Now;
			this.m_ScheduleData = ScheduleData;
		}
		#endregion

		#region Methods
		public void SetStartTriggerAsHappened()
		{
			this.m_bIsStartTriggerHappened = true;
		}

		public bool IsStartTriggerHappened()
		{
			return this.m_bIsStartTriggerHappened;
		}

		public void SetEndTriggerAsHappned()
		{
			this.m_bIsEndTriggerHappened = true;
		}

		public bool IsEndTriggerHappened()
		{
			return this.m_bIsEndTriggerHappened;
		}
		#endregion
	}
}
