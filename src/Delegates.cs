using System.Windows.Forms;

namespace USBImagingTool
{
    public delegate void ReportProgressHandler(object sender, ReportProgressEventArgs data);
    public delegate void ImagingTaskInProgress_Handler(object sender, ImagingTaskInProgress_EventArgs data);
    public delegate void ImagingTaskStatusChangeHandler(object sender, ImagingTaskStatusChangeEventArgs data);
    public delegate void ProgessBarEventHandler(object sender, ProgessBarEventArgs data);
    public delegate void ProgressChangeDelegate(double percentage, ref bool cancel);

    #region UI thread callbacks
    public delegate void SetPgrsBarToStartCallback(string status, ERRTYPE errType);
    public delegate void SetPgrsBarToEndCallback(bool IsSuccess, string status);
    public delegate void SetPgrsBarToStartCloneUSBCallback(string taskName, string status);
    public delegate void SetProgressbarCallback(int Value, string dispMsg);
    public delegate void UpdatePgrsDisplayTextCallback(string dispText);
    public delegate void EnableControlCallback(Control ctrlObj, bool enable);
    public delegate void ExecuteRefreshCallBack();
    public delegate void DisplayTextCallback(Label lblObj, string msg);
    #endregion
}
