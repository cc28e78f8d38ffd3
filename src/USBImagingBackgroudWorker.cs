namespace USBImagingTool
{
    /// <summary>
    /// Subclasses supply starting and cancelling; IsBusy can be set only from within this assembly.
    /// </summary>
    abstract class USBImagingBackgroudWorker
    {
        #region Class Members

        // IsBusy
        public bool IsBusy { get; internal set; }
        #endregion
        #region Class Constructors And Finalizers

        // Constructor
        protected USBImagingBackgroudWorker()
        {
        }
        #endregion
        #region Class Methods


        // Run the background worker
        public abstract void RunWorkerAsync();

        // Cancel the background worker
        public abstract void CancelAsync();

        #endregion
        #region Class Events

        // ImagingTaskStatusChanged
        public event ImagingTaskStatusChangeHandler ImagingTaskStatusChanged = null;

        // Event use to report task status chages
        protected void OnImagingTaskStatusChanged(object sender, ImagingTaskStatusChangeEventArgs data)
        {
            // Trigger event
            if (ImagingTaskStatusChanged != null)
            {
                ImagingTaskStatusChanged(sender, data);
            }
        }

        // Event use to report progress bar
        public event ProgessBarEventHandler ReportProgress = null;

        /// <summary>
        /// Handlers run synchronously on whichever thread calls this, so a caller on a worker
        /// thread runs them there.
        /// </summary>
        protected void OnReportProgress(object sender, ProgessBarEventArgs data)
        {

            // With no subscribers the event field is null, and invoking it would throw.
            if (ReportProgress != null)
            {
                ReportProgress(sender, data);
            }
        }

        #endregion
    }
}
