using System;
using System.Collections;

namespace EventManagementUtil
{
    /// <summary>
    /// The triggers EMScheduler checks on every tick, in the order they were added.
    /// </summary>
    public class EMSchedulerTriggerInfoCollection : CollectionBase
    {
        public EMSchedulerTriggerInfo this[int index]
        {
            get { return List[index] as EMSchedulerTriggerInfo; }
        }

        public void Add(EMSchedulerTriggerInfo triggerInfo)
        {
            this.List.Add(triggerInfo);
        }
    }

    /// <summary>
    /// Raised by EMScheduler when a trigger's start or end time is reached.
    /// </summary>
    public class EMSchedulerEventArgs : EventArgs
    {
        private EM_TRIGGER_TYPE m_TriggerType;
        private EMSchedulerTriggerInfo m_TriggerInfo;

        public EMSchedulerEventArgs(EM_TRIGGER_TYPE TriggerType, EMSchedulerTriggerInfo TriggerInfo)
        {
            m_TriggerType = TriggerType;
            m_TriggerInfo = TriggerInfo;
        }

        public EM_TRIGGER_TYPE TriggerType
        {
            get { return m_TriggerType; }
        }

        public EMSchedulerTriggerInfo TriggerInfo
        {
            get { return m_TriggerInfo; }
        }
    }
}
