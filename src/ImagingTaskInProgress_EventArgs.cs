using System;

namespace USBImagingTool
{
    public class ImagingTaskInProgress_EventArgs : EventArgs
    {
        public EImagingTask ImageTask 
        { 
            get;
            internal set; 
        }

        /// <summary>
        /// True event is triggered when a background task goes from "not started" -> "in progress"
        /// false when it goes "in progress" -> "complete"
        /// </summary>
        public bool InProgress
        {
            get;
            internal set;
        }

        /// <summary>
        /// InProgress is true when a task goes from not started to in progress, and false when it
        /// goes from in progress to complete.
        /// </summary>
        public ImagingTaskInProgress_EventArgs(EImagingTask imageTask, bool inProgress)
        {
            ImageTask = imageTask;
            InProgress = inProgress;
        }
    }
}
