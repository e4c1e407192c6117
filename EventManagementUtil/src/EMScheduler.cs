/*
 * Turns the cells of a layout into time triggers and raises start and end notifications when the
 * clock reaches them. CollectTriggersFromLayout flattens the layout into one list, which is
 * rebuilt whenever Layout is set. The list holds a trigger for each event cell, one for every
 * program inside it, and one for each standalone program cell. StartScheduling first raises
 * On_Initialization for enabled cells, then starts a 100 ms timer whose handler compares the
 * current time with every trigger and raises Scheduled_DateTime_Happened. Each trigger keeps start
 * and end flags, so a notification fires once even though many ticks fall within the matching
 * second.
 */
using System;

namespace EventManagementUtil
{
    public class EMScheduler
    {
        /// <summary>
        /// Each EMScheduler has its own timer.
        /// </summary>
        System.Timers.Timer m_Timer;
        /// <summary>
        /// Source of both the trigger list and the initialization notifications; the Layout setter
        /// keeps m_Triggers in step with it.
        /// </summary>
        ZENMETROLayoutSettings m_Layout;

        /// <summary>
        /// Replaced as a whole by the Layout setter; the timer handler walks whichever list is
        /// current when its tick begins.
        /// </summary>
        EMSchedulerTriggerInfoCollection m_Triggers;

        public ZENMETROLayoutSettings Layout
        {
            get
            {
                return m_Layout;
            }

            set
            {
                m_Layout = value;
                m_Triggers = CollectTriggersFromLayout();
            }
        }

        /// <summary>
        /// The interval is set here, but the Elapsed handler is attached only in StartScheduling,
        /// so the timer does nothing until then.
        /// </summary>
        public EMScheduler(ZENMETROLayoutSettings Layout)
        {
            m_Layout = Layout;            
            // m_Layout must be assigned first because CollectTriggersFromLayout reads it; a null
            // layout makes this line throw.
            m_Triggers = this.CollectTriggersFromLayout();
            m_Timer = new System.Timers.Timer();
            m_Timer.Interval = 100; //Monitor for every 100 miliseconds
        }

        /// <summary>
        /// Starts with the empty layout's (empty) trigger list until Layout is assigned.
        /// </summary>
        public EMScheduler()
        {
            m_Layout = new ZENMETROLayoutSettings();            
            m_Triggers = this.CollectTriggersFromLayout();
            m_Timer = new System.Timers.Timer();
            m_Timer.Interval = 100; //Monitor for every 100 miliseconds
        }

        /// <summary>
        /// Cells of any other type add nothing. For an event cell with EventId 7, the playlist is
        /// the path from GetPlaylistFilePath for the layout's monitor and ID plus
        /// "\EventPlaylist7.asx". The event's own trigger has an empty item list and is built from
        /// its start and end dates and EnableDate. Each of its programs gets a trigger with its own
        /// dates, times and flags, but shares the event's playlist, media object ID and EVENT type.
        /// A standalone program cell with ProgramID 3 uses "\ProgramPlaylist3.asx" and the PROGRAM
        /// type.
        /// </summary>
        private EMSchedulerTriggerInfoCollection CollectTriggersFromLayout()
        {
            EMSchedulerTriggerInfoCollection triggers = new EMSchedulerTriggerInfoCollection();

            #region for every cell

            foreach (ZENMETROCellBase zenmetroCell in m_Layout.ZENMETROCellArray)
            {
                switch (zenmetroCell.CellType)
                {

                    #region Event
                    case ZENMETROCellType.ZENMETROEventCell:

                        ZENMETROEventCell eventCell = zenmetroCell as ZENMETROEventCell;
                        String strPlaylist = ZENMETROPath.GetPlaylistFilePath(m_Layout.MonitorInfo.MonitorID, m_Layout.LayoutID) + "\\EventPlaylist" + eventCell.EventId.ToString() + ".asx";
                        EMScheduleData eventData = new EMScheduleData(strPlaylist, new ZENMETROPlayListItems(), eventCell.GetMediaObjectUniqueID(), EMScheduleDataType.EVENT);
                        triggers.Add(new EMSchedulerTriggerInfo(eventCell.StartDate, eventCell.EndDate, eventCell.EnableDate, eventData));

                        foreach (ZENMETROEventProgramCell programCell in eventCell.ProgramDetails)
                        {
                            ZENMETROEventProgramCell currentProgramCell = programCell;
                            ZENMETROPlayListItems playListItems = this.GetPlaylistItems(currentProgramCell);
                            string strMediaObjectID = eventCell.GetMediaObjectUniqueID();
                            EMScheduleData programData = new EMScheduleData(strPlaylist, playListItems, strMediaObjectID,EMScheduleDataType.EVENT);
                            triggers.Add(new EMSchedulerTriggerInfo(currentProgramCell.ProgramStartDate, currentProgramCell.ProgramEndDate, currentProgramCell.ProgramStartTime, currentProgramCell.ProgramEndTime, currentProgramCell.IsDateEnabled, currentProgramCell.IsTimeEnabled, programData));
                        }
                        break;

                    #endregion                        

                    #region Program
                        
                    case ZENMETROCellType.ZENMETROEventProgramCell:
                        
                        ZENMETROEventProgramCell programCellOnly = zenmetroCell as ZENMETROEventProgramCell;
                        strPlaylist = ZENMETROPath.GetPlaylistFilePath(m_Layout.MonitorInfo.MonitorID, m_Layout.LayoutID) + "\\ProgramPlaylist" + programCellOnly.ProgramID.ToString() + ".asx";                        
                        ZENMETROPlayListItems playListItemsOnly = this.GetPlaylistItems(programCellOnly);
                        string strMediaObjID = programCellOnly.GetMediaObjectUniqueID();
                        EMScheduleData programOnlyData = new EMScheduleData(strPlaylist, playListItemsOnly, strMediaObjID, EMScheduleDataType.PROGRAM);
                        triggers.Add(new EMSchedulerTriggerInfo(programCellOnly.ProgramStartDate, programCellOnly.ProgramEndDate, programCellOnly.ProgramStartTime, programCellOnly.ProgramEndTime, programCellOnly.IsDateEnabled, programCellOnly.IsTimeEnabled, programOnlyData));
                        break;
                        
                    #endregion

                }
            }

            #endregion

            return triggers;

        }

        /// <summary>
        /// Builds one playlist entry per event item, keyed by the item id, with the file path
        /// resolved through ZENMETROPath.GetActualPath.
        /// </summary>
        private ZENMETROPlayListItems GetPlaylistItems(ZENMETROEventProgramCell programCell)
        {
            ZENMETROPlayListItems playListItems = new ZENMETROPlayListItems();

            foreach (ZENMETROEventItemCell eventItem in programCell.EventItemDetails)
            {
                playListItems.Add(new ZENMETROPlayListItem(eventItem.EventItemId.ToString(), ZENMETROPath.GetActualPath(eventItem.EventItemFile.ItemPathOrURL)));
            }

            return playListItems;
        }

        /// <summary>
        /// Runs once from StartScheduling, before the timer starts. It raises On_Initialization
        /// synchronously for each event cell with EnableDate set and each program cell with date or
        /// time enabled. Each trigger is stamped with the current time and an empty item list, and
        /// other cells are skipped. A subscriber that throws stops the loop, and StartScheduling
        /// wraps the exception.
        /// </summary>
        private void InitializeScheduledItems()
        {
            #region for every cell

            foreach (ZENMETROCellBase zenmetroCell in m_Layout.ZENMETROCellArray)
            {
                switch (zenmetroCell.CellType)
                {

                    #region Event
                    case ZENMETROCellType.ZENMETROEventCell:

                        ZENMETROEventCell eventCell = zenmetroCell as ZENMETROEventCell;                                                
                        if (eventCell.EnableDate)
                        {
                            String strPlaylist = ZENMETROPath.GetPlaylistFilePath(m_Layout.MonitorInfo.MonitorID, m_Layout.LayoutID) + "\\EventPlaylist" + eventCell.EventId.ToString() + ".asx";
                            EMSchedulerTriggerInfo triggerInfo = new EMSchedulerTriggerInfo( DateTime.Now, new EMScheduleData(strPlaylist, new ZENMETROPlayListItems(), eventCell.GetMediaObjectUniqueID(), EMScheduleDataType.EVENT));
                            if (m_OnInitialization != null)
                            {
                                m_OnInitialization(triggerInfo);
                            }
                        }
                        break;

                    #endregion                        

                    #region Program

                    case ZENMETROCellType.ZENMETROEventProgramCell:
                        ZENMETROEventProgramCell programCellOnly = zenmetroCell as ZENMETROEventProgramCell;
                        if (programCellOnly.IsDateEnabled || programCellOnly.IsTimeEnabled)
                        {
                            String strPlaylist = ZENMETROPath.GetPlaylistFilePath(m_Layout.MonitorInfo.MonitorID, m_Layout.LayoutID) + "\\ProgramPlaylist" + programCellOnly.ProgramID.ToString() + ".asx";                            
                            EMSchedulerTriggerInfo triggerInfo = new EMSchedulerTriggerInfo(DateTime.Now, new EMScheduleData(strPlaylist, new ZENMETROPlayListItems(), programCellOnly.GetMediaObjectUniqueID(), EMScheduleDataType.PROGRAM));
                            if (m_OnInitialization != null)
                            {
                                m_OnInitialization(triggerInfo);
                            }
                        }
                        break;

                    #endregion

                }
            }

           #endregion
        }

        #region delegate declaration
        /// <summary>
        /// Raised on the thread that calls StartScheduling, not on a timer thread.
        /// </summary>
        public delegate void delegateOnInitialization(EMSchedulerTriggerInfo schedulerTriggerInfo);
        delegateOnInitialization m_OnInitialization;
        public event delegateOnInitialization On_Initialization
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnInitialization += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnInitialization -= value;
            }
        }

        /// <summary>
        /// Raised from the timer's Elapsed handler, so subscribers run on a thread-pool thread
        /// while the timer is paused. A slow handler delays the triggers still to be scanned in
        /// that tick.
        /// </summary>
        public delegate void delegateScheduled_DateTime_Happened(object Sender, EMSchedulerEventArgs e);
        delegateScheduled_DateTime_Happened m_ScheduledDateTimeHappened;

        public event delegateScheduled_DateTime_Happened Scheduled_DateTime_Happened
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_ScheduledDateTimeHappened += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_ScheduledDateTimeHappened -= value;
            }
        } 
        #endregion

        /// <summary>
        /// Call this after subscribing, since initialization notifications are raised before it
        /// returns. With no triggers, no handler is attached and the timer is never started. Each
        /// call attaches one more Elapsed handler, and each Stop detaches one.
        /// </summary>
        public void StartScheduling()
        {
            try
            {
                this.InitializeScheduledItems();

                if (m_Triggers.Count == 0) return;
                m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(m_Timer_Elapsed);
                m_Timer.Start();
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException.
                throw new Exception("An error occured starting sheduler.Details " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The handler is detached even when a tick has paused the timer, so a tick that restarts
        /// it afterwards schedules nothing more.
        /// </summary>
        public void Stop()
        {
            try
            {
                // A newly built delegate removes the attached one because delegates compare equal
                // by target and method.
                m_Timer.Elapsed -= new System.Timers.ElapsedEventHandler(m_Timer_Elapsed);
                m_Timer.Stop();
            }
            catch (Exception ex)
            {
                throw new Exception("An error occured stoping sheduler.Details " + ex.Message, ex);
            }
        }

        private void RaiseScheduledDateTimeHappened(EMSchedulerEventArgs args)
        {
            if (m_ScheduledDateTimeHappened != null)
            {
                m_ScheduledDateTimeHappened(this, args);
            }
        }

        /// <summary>
        /// Each trigger is checked in an if/else chain, so at most one of start or end fires for a
        /// trigger in one tick. Triggers with neither date nor time enabled are ignored.
        /// </summary>
        void m_Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Read once before scanning, so every trigger in this tick is compared against the
                // same instant.
                DateTime dtCurrentDateTime = DateTime.Now;

                // Pausing the timer stops ticks from overlapping while the triggers are scanned.
                // It is restarted even when a handler throws.
                m_Timer.Stop();//Stop monitoring

                foreach (EMSchedulerTriggerInfo triggerInfo in m_Triggers)
                {
                    if (triggerInfo.UseDate && triggerInfo.UseTime)
                    {

                        #region Start trigger
                        // Times match on whole seconds after rounding. A start time of 09:30:15 is
                        // 34215 seconds, and a tick at 09:30:14.6 also rounds to 34215, so the
                        // start can fire up to half a second early. The start flag keeps the other
                        // ticks in that window from firing it again. A start is only seen if some
                        // tick lands inside that window.
                        if ((DateTime.Compare(triggerInfo.StartDate.Date, dtCurrentDateTime.Date) == 0) && (Convert.ToInt32(triggerInfo.StartTime.TimeOfDay.TotalSeconds) == Convert.ToInt32(dtCurrentDateTime.TimeOfDay.TotalSeconds)) && !triggerInfo.IsStartTriggerHappened())
                        {
                            triggerInfo.SetStartTriggerAsHappened();
                            RaiseScheduledDateTimeHappened(new EMSchedulerEventArgs(EM_TRIGGER_TYPE.START,triggerInfo));
                        }
                        #endregion
                        #region End trigger
                        else if ((DateTime.Compare(triggerInfo.EndDate.Date, dtCurrentDateTime.Date) == 0) && (Convert.ToInt32(triggerInfo.EndTime.TimeOfDay.TotalSeconds) == Convert.ToInt32(dtCurrentDateTime.TimeOfDay.TotalSeconds))&& !triggerInfo.IsEndTriggerHappened())
                        {
                            // Reached only when the start branch did not fire. Once start has
                            // happened, its condition is false, so the end can still fire on a
                            // later tick.
                            triggerInfo.SetEndTriggerAsHappned();
                            RaiseScheduledDateTimeHappened(new EMSchedulerEventArgs(EM_TRIGGER_TYPE.END, triggerInfo));
                        } 
                        #endregion

                    }
                    else if (triggerInfo.UseDate)
                    {
                        #region Start trigger                        

                        // With date only, start fires on any tick during the start day. End fires
                        // on the end day once the time of day carried in EndDate itself is
                        // reached.
                        if (DateTime.Compare(triggerInfo.StartDate.Date, dtCurrentDateTime.Date) == 0 && !triggerInfo.IsStartTriggerHappened())
                        {
                            triggerInfo.SetStartTriggerAsHappened();
                            RaiseScheduledDateTimeHappened(new EMSchedulerEventArgs(EM_TRIGGER_TYPE.START, triggerInfo));
                        }
                        #endregion
                        #region End trigger
                        else if (DateTime.Compare(triggerInfo.EndDate.Date, dtCurrentDateTime.Date) == 0 && Convert.ToInt32(triggerInfo.EndDate.TimeOfDay.TotalSeconds) <= Convert.ToInt32(dtCurrentDateTime.TimeOfDay.TotalSeconds)&& !triggerInfo.IsEndTriggerHappened())
                        {
                            // Unlike the exact matches elsewhere, this uses <=. For example, an
                            // EndDate carrying 18:00 fires the end on the first tick at or after
                            // 18:00 on that day. If start and end share a day, the start fires
                            // first and the end fires on a later tick.
                            triggerInfo.SetEndTriggerAsHappned();
                            RaiseScheduledDateTimeHappened(new EMSchedulerEventArgs(EM_TRIGGER_TYPE.END, triggerInfo));
                        } 
                        #endregion

                    }
                    else if (triggerInfo.UseTime)
                    {
                        // Time-only triggers ignore dates and compare only the rounded second of
                        // the day, as above. Each flag, once set, keeps its branch silent for as
                        // long as it stays set.
                        if (Convert.ToInt32(triggerInfo.StartTime.TimeOfDay.TotalSeconds) == Convert.ToInt32(dtCurrentDateTime.TimeOfDay.TotalSeconds) && !triggerInfo.IsStartTriggerHappened())
                        {
                            triggerInfo.SetStartTriggerAsHappened();                            
                            RaiseScheduledDateTimeHappened(new EMSchedulerEventArgs(EM_TRIGGER_TYPE.START, triggerInfo));
                        }
                        else if (Convert.ToInt32(triggerInfo.EndTime.TimeOfDay.TotalSeconds) == Convert.ToInt32(dtCurrentDateTime.TimeOfDay.TotalSeconds)&&!triggerInfo.IsEndTriggerHappened())
                        {
                            triggerInfo.SetEndTriggerAsHappned();
                            RaiseScheduledDateTimeHappened(new EMSchedulerEventArgs(EM_TRIGGER_TYPE.END, triggerInfo));
                        }
                    }
                    else
                    {
                        //Do Nothing                        
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("An error occured while handling m_Timer_Elapsed event.Details " + ex.Message, ex);
            }
            finally
            {
                m_Timer.Start();
            }
        }


    }
}
