/*
 * Abstract serializable base that stores a start time, a start interval and a task type as plain
 * settable properties, with no logic of its own.
 */
using System;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
    [Serializable]
    public abstract class Task
    {
        /// <summary>
        /// Holds DateTime.MinValue until it is set; no constructor assigns any of these fields.
        /// </summary>
        System.DateTime startTime;
        System.TimeSpan startInterval;
        TASK_TYPE taskType;

        public Task()
        {
        }

        public System.DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public System.TimeSpan StartInterval
        {
            get { return startInterval; }
            set { startInterval = value; }
        }

        public TASK_TYPE TaskType
        {
            get { return taskType; }
            set { taskType = value; }
        }
    }
}
