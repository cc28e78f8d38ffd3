using System;

namespace USBImagingTool
{
    /// <summary>
    /// Progress of PrepareUSB and CloneUSBKey steps, in percent, with the text to show.
    /// </summary>
    public class ReportProgressEventArgs : EventArgs
    {
        public int Percentage { get; private set; }
        public string Message { get; private set; }

        public ReportProgressEventArgs(int percentage, string message)
        {
            Percentage = percentage;
            Message = message;
        }
    }

    public class ImagingTaskStatusChangeEventArgs : EventArgs
    {
        public EImagingTask Task { get; private set; }
        public ImagingStatus Status { get; private set; }

        public ImagingTaskStatusChangeEventArgs(EImagingTask task, ImagingStatus status)
        {
            Task = task;
            Status = status;
        }
    }

    /// <summary>
    /// A progress bar request; the constructor used sets Event to Start, End or SetValue.
    /// </summary>
    public class ProgessBarEventArgs : EventArgs
    {
        public ProgessBarEvent Event { get; private set; }
        public string TaskName { get; private set; }
        public bool Status { get; private set; }
        public int Percent { get; private set; }
        public string Message { get; private set; }

        public ProgessBarEventArgs(string taskName, string message)
        {
            Event = ProgessBarEvent.Start;
            TaskName = taskName;
            Message = message;
        }

        public ProgessBarEventArgs(bool status, string message)
        {
            Event = ProgessBarEvent.End;
            Status = status;
            Message = message;
        }

        public ProgessBarEventArgs(int percent, string message)
        {
            Event = ProgessBarEvent.SetValue;
            Percent = percent;
            Message = message;
        }
    }

    /// <summary>
    /// Result of a background task: its kind and the text to show.
    /// </summary>
    public class ExeResult
    {
        public ERRTYPE ErrType { get; private set; }
        public string Message { get; private set; }

        public ExeResult(ERRTYPE errType, string message)
        {
            ErrType = errType;
            Message = message;
        }
    }
}
