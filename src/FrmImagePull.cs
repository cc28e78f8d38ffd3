/*
 * Prepares a USB drive for pulling a device image: the user picks an architecture and the
 * components, and the Configure button runs the preparation on a BackgroundWorker. The click
 * handler checks the backup options on the UI thread. DoImagePullWork then runs on the worker: it
 * confirms with the user through ShowDialogMessage and m_DialogMessageEvent, backs the drive up to
 * a temp folder when preserve is checked, formats it, copies boot and XML files in FinaliseUSB and
 * restores the backup. Helper steps store their outcome in the shared backupAndFormatRes field,
 * which callers read right after each call. PrepareUSB progress is mapped into the bar through the
 * m_curTaskStartPos/m_curTaskEndPos window, while drive selection, refresh and the radio buttons
 * keep the cached drive info, the architecture flag and the button state in step.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using USBImagingTool.Properties;

namespace USBImagingTool
{
    public partial class FrmImagePull : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Lets ShowCogProgress re-post itself to the UI thread with BeginInvoke when it is called
        /// from the worker.
        /// </summary>
        private delegate void CogProgressDelegate(bool doShow);
        /// <summary>
        /// Lets ShowDialogMessage re-post itself to the UI thread; because BeginInvoke does not
        /// wait, the caller gets the answer by waiting on m_DialogMessageEvent and then reading
        /// m_diagResult.
        /// </summary>
        private delegate void ShowMessageDelegate(String msg, MessageBoxButtons msgBtns, MessageBoxIcon msgIcon);

        /// <summary>
        /// Invoked by OnTaskStatusChanged on whatever thread calls it, which includes the worker
        /// thread inside DoImagePullWork, so subscribers must marshal their own UI work.
        /// </summary>
        private ImagingTaskInProgress_Handler m_taskStatusChanged;

        /// <summary>
        /// One run can raise this several times with the same value: true from the click and again
        /// from DoImagePullWork, and false from BackgroundWorkerPull_DoWorkNEW and again from
        /// MyBackgroundWorker_RunWorkerCompleted.
        /// </summary>
        public event ImagingTaskInProgress_Handler TaskStatusChanged
        {
            add
            {
                m_taskStatusChanged += value;
            }
            remove
            {
                m_taskStatusChanged -= value;
            }
        }

        /// <summary>
        /// Writing this field directly, as RefreshDataWithDriveSelection does when it rejects a
        /// drive, leaves m_imgDataDrvDest holding the drive info built for the earlier value.
        /// </summary>
        private String m_DestDrive  = "";
        public  String DestDrive
        {
            get
            {
                return m_DestDrive;
            }
            // A non-empty value rebuilds the cached drive info at once through UtilityDisk; an
            // empty value only clears the text and keeps the previous cache.
            set
            {
                m_DestDrive = value;
                if(!String.IsNullOrEmpty(m_DestDrive))
                    m_imgDataDrvDest = new UtilityDisk().GetFixedDriveInfo(m_DestDrive);
            }
        }

        /// <summary>
        /// Filled by the DestDrive setter or on demand by ImgDataDrvDest; GetArchName and
        /// SetRadioButtonByArch test this field rather than the property so that a missing drive
        /// returns early instead of throwing.
        /// </summary>
        private TalnerelImageAndDataDrive m_imgDataDrvDest = null;

        public TalnerelImageAndDataDrive ImgDataDrvDest
        {
            get
            {
                // Lazy path for when the cache is empty: it throws with the ErrFormatNoOnline
                // resource when no drive is chosen or the lookup returns null, so callers such as
                // SetCompressionMode need a surrounding try.
                if(m_imgDataDrvDest == null)
                {
                    if (String.IsNullOrEmpty(m_DestDrive))
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImagePull-DestDrive is unexpectedly empty.");
                        throw new Exception(Properties.Resources.ErrFormatNoOnline);
                    }
                    m_imgDataDrvDest = new UtilityDisk().GetFixedDriveInfo(m_DestDrive);
                    if(m_imgDataDrvDest == null)
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImagePull-DestDrive is unexpectedly empty.");
                        throw new Exception(Properties.Resources.ErrFormatNoOnline);
                    }
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImagePull-On demand creation of ImgDataDrv.");
                }
                return m_imgDataDrvDest;
            }
        }
        FrmBackupAndFormat msgBox = new FrmBackupAndFormat();
        /// <summary>
        /// Result slot shared by the backup, format and restore helpers; each helper writes it and
        /// its caller switches on it straight after the call, so the value left by the previous
        /// step stays until overwritten.
        /// </summary>
        EBackupAndFormatResult backupAndFormatRes = EBackupAndFormatResult.None;
        /// <summary>
        /// InProgress makes btnCreateUSBKey_Click return without starting anything; the work steps
        /// set Failed or Successful.
        /// </summary>
        ImagingStatus m_imagingStatus = ImagingStatus.ToBeStarted;       
        private int m_curTaskStartPos = 0; // Current task start position range is 0-100%
        private int m_curTaskEndPos = 0;   // Current task end position. Range is 0-100%
        /// <summary>
        /// Reset to false at the start of each run and set true just before formatting;
        /// DoFinaliseUsbWorkNEW restores only when it is true, and FormatDriveNEW keeps the backup
        /// folder on a format exception when it is true.
        /// </summary>
        private Boolean m_backupSuccessful = false;
        /// <summary>
        /// Set by the radio handlers whenever an architecture becomes checked, including the
        /// programmatic changes made by SetRadioButtonByArch; it is reset only in the lower-version
        /// branch of bgWorkerUpgradeMerlin_DoWorkNEW.
        /// </summary>
        private Boolean m_architectureChanged = false;
        /// <summary>
        /// Only ever assigned false in this control; it is passed to RefreshDataWithDriveSelection.
        /// </summary>
        private Boolean m_IsRefreshClicked = false;
        /// <summary>
        /// Handshake between worker and UI: ShowDialogMessageUI sets it after the message box
        /// closes. Because it is an AutoResetEvent, one Set releases exactly one WaitOne, and a Set
        /// made before the wait keeps it signaled until that wait happens.
        /// </summary>
        private AutoResetEvent m_DialogMessageEvent = new AutoResetEvent(false);
        /// <summary>
        /// The DoWork, ProgressChanged and RunWorkerCompleted handlers are attached by
        /// InitializeBackgroundWorkerNew, which FrmImagePull_Load calls.
        /// </summary>
        private BackgroundWorker MyBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Set to "true" by BackgroundWorkerPull_DoWorkNEW when a preparation completes; nothing in
        /// this control clears it.
        /// </summary>
        public string PullTaskComplete = "";

        public FrmImagePull()
        {
            InitializeComponent();
            // The designer sets no tooltip for this check box, so its text is taken from the
            // resources after InitializeComponent has created the control.
            toolTip1.SetToolTip(chkPreserveKeyContents, Resources.PreserveUsbContentsForPullMessage);
        }
        /// <summary>
        /// Each call attaches another copy of all three handlers, so it has to run only once for
        /// the worker; it is called from FrmImagePull_Load.
        /// </summary>
        private void InitializeBackgroundWorkerNew()
        {
            MyBackgroundWorker.WorkerReportsProgress = true;
            MyBackgroundWorker.WorkerSupportsCancellation = true;
            MyBackgroundWorker.DoWork += MyBackgroundWorker_DoWork;
            MyBackgroundWorker.ProgressChanged += MyBackgroundWorker_ProgressChanged;
            MyBackgroundWorker.RunWorkerCompleted += MyBackgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Events subscription for operation progress
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">progress changed event arguments</param>
        void MyBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Background worker thread for image pull
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">DoWorkEventArgs arguments</param>
        void MyBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {            
            // The spinner is posted to the UI thread without waiting, then the whole preparation
            // runs synchronously on this worker thread; its ExeResult becomes e.Result for
            // MyBackgroundWorker_RunWorkerCompleted.
            ShowCogProgress(true);
            e.Result = DoImagePullWork();            
        }
        /// <summary>
        /// RunWorkerCompleted CallBack is raised when the background operation is completed
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">RunWorkerCompletedEventArgs arguments</param>
        void MyBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the thread that called RunWorkerAsync, the UI thread from the button
            // click, so controls are updated directly here.
            ShowCogProgress(false);

            if (e.Cancelled)
            {
                SetPgrsBarToEnd(false, "User cancelled the operation.");
            }
            else
            {
                // An exception that escaped the work is shown as a failure; e.Result would
                // rethrow it.
                var res = e.Error != null ? new ExeResult(ERRTYPE.FAILURE, e.Error.Message) : e.Result as ExeResult;
                if(res != null)
                {
                    // Any result other than SUCCESS ends the bar in the error state. That covers
                    // the INFORMATION results returned when the user declines a confirmation as
                    // well as ERROR and FAILURE results.
                    if (res.ErrType != ERRTYPE.SUCCESS)
                        SetPgrsBarToEnd(false, res.Message);
                }                    
            }
            // The end-of-task notice is raised after every run, whatever the outcome, even when a
            // work step already raised it.
            OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false));
            // The main form's DeviceRedrawRequired flag is set after every run, successful or not.
            MainForm.TheMainForm.TheEvents.DeviceRedrawRequired = "YES"; 
            EnableMainControls(false);
        }
        /// <summary>
        /// Request back ground cancel
        /// </summary>
        public void RequestBackgroundCancel()
        {
            // CancelAsync only sets the worker's CancellationPending flag. It throws if
            // WorkerSupportsCancellation is false, which InitializeBackgroundWorkerNew sets to
            // true, so this must not be called before the control has loaded.
            MyBackgroundWorker.CancelAsync();            
        }
        private void ShowCogProgress(bool doShow)
        {
            // Called from the worker, this posts the change without waiting, so the spinner can
            // appear after the preparation has already begun.
            if (this.InvokeRequired)
                this.BeginInvoke(new CogProgressDelegate(ShowCogProgress), new object[] { doShow });
            else
                ShowCogProgressUI(doShow);
        }
        private void ShowCogProgressUI(bool doShow)
        {
            // The ImageA resource is shown while busy; a null image clears the picture box.
            if (doShow)
                my_pictureBoxCircle.Image = global::USBImagingTool.Properties.Resources.ImageA;
            else
                my_pictureBoxCircle.Image = null;
        }

        private void ShowDialogMessage(String msg, MessageBoxButtons msgBtns, MessageBoxIcon msgIcon)
        {
            // When already on the UI thread, the message box runs synchronously and the event is
            // set before the caller waits, so the following WaitOne returns at once.
            if (this.InvokeRequired)
                this.BeginInvoke(new ShowMessageDelegate(ShowDialogMessage), new object[] { msg, msgBtns, msgIcon });
            else
                ShowDialogMessageUI(msg, msgBtns, msgIcon);
        }
        /// <summary>
        /// Written on the UI thread before m_DialogMessageEvent is set and read on the worker after
        /// WaitOne returns; the event orders the write before the read.
        /// </summary>
        DialogResult m_diagResult = DialogResult.None;
        private void ShowDialogMessageUI(String msg, MessageBoxButtons msgBtns, MessageBoxIcon msgIcon)
        {
            m_diagResult = MessageBox.Show(msg, Resources.LblAppTitlePull, msgBtns, msgIcon);
            // Released only after MessageBox.Show returns, so the waiting worker sees the user's
            // final answer.
            m_DialogMessageEvent.Set();
        }

        private void OnTaskStatusChanged(object sender, ImagingTaskInProgress_EventArgs data)
        {
            // The field is null when no subscriber is attached, so the check avoids invoking a
            // null delegate.
            if (m_taskStatusChanged != null)
            {
                m_taskStatusChanged.Invoke(sender, data);
            }
        }

        private void InitializeBackgroundWorker()
        {
        }

        private void bgWorkerUpgradeMerlin_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// With a PrepareUSB object passed in, it deletes the Merlin contents and runs the full
        /// finalise through DoFinaliseUsbWorkNEW. With null, it builds its own object, then either
        /// recopies all files (lower version on the drive or a changed architecture) or only
        /// updates the XML and EFI files. Any exception, including the restore failure thrown by
        /// DoFinaliseUsbWorkNEW, is logged and turned into a FAILURE result.
        /// </summary>
        private ExeResult bgWorkerUpgradeMerlin_DoWorkNEW(PrepareUSB prepareUsbObject)
        {
            try
            {
                if (null != prepareUsbObject)
                {
                    // A 0 to 100 window makes OnSetProgressBar map PrepareUSB percentages one to
                    // one onto the bar.
                    m_curTaskEndPos = 100;
                    m_curTaskStartPos = 0;
                    prepareUsbObject.DeleteMerlinContents();
                    m_curTaskEndPos = 100;
                    m_curTaskStartPos = 0;
                    SetPgrsBarToStart(string.Empty, ERRTYPE.INFORMATION);
                    return DoFinaliseUsbWorkNEW();
                }
                else
                {
                    m_curTaskEndPos = 100;
                    m_curTaskStartPos = 0;
                    // Built with the current options so the copied files match the chosen
                    // components and compression.
                    prepareUsbObject = new PrepareUSB(ImgDataDrvDest, chkOS.Checked, chkBIOS.Checked, chkCompressImage.Checked);
                    // Subscribes so that PrepareUSB reports move the bar through OnSetProgressBar.
                    prepareUsbObject.ReportProgress += new ReportProgressHandler(OnSetProgressBar);
                    SetPgrsBarToStart(string.Empty, ERRTYPE.INFORMATION);
                    // A lower Merlin version on the drive or a changed architecture needs a full
                    // recopy; otherwise only the XML files and the EFI folder are brought in line.
                    if (MainForm.s_IsMerlinLowerVersionFound || m_architectureChanged)
                    {
                        prepareUsbObject.DeleteMerlinContents();
                        m_architectureChanged = false;
                        // EFI is the folder SetRadioButtonByArch and GetArchName read as 64-bit,
                        // so it is removed when 32-bit is chosen.
                        if (!rdbtnx64.Checked && Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                        {
                            OnSetProgressBar(this, new ReportProgressEventArgs(20, "Deleting EFI files..."));
                            Directory.Delete(ImgDataDrvDest.ImagePartitionDrive + "EFI", true);
                        }
                        // Recopies every file after the Merlin contents were deleted above.
                        prepareUsbObject.CopyFiles(true);
                        SetPgrsBarToEnd(true, "Successfully prepared the USB Drive for image pull. USB Drive can be removed.");
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Create USB Drive for Image pull successful");
                        OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false));
                    }
                    else
                    {
                        m_curTaskEndPos = 100;
                        m_curTaskStartPos = 0;
                        OnSetProgressBar(this, new ReportProgressEventArgs(10, "Started updating files..."));
                        // Fast path: the boot files are kept and only the XML files are refreshed.
                        prepareUsbObject.CopyXMLFiles();
                        if (!rdbtnx64.Checked && Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                        {
                            OnSetProgressBar(this, new ReportProgressEventArgs(20, "Deleting EFI files..."));
                            Directory.Delete(ImgDataDrvDest.ImagePartitionDrive + "EFI", true);
                        }
                        else if (rdbtnx64.Checked && !Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                        {
                            OnSetProgressBar(this, new ReportProgressEventArgs(20, "Copying EFI files..."));
                            Utility.CopyDirectory(Application.StartupPath + @"\EFI", ImgDataDrvDest.ImagePartitionDrive + "EFI");
                        }
                        SetPgrsBarToEnd(true, "Successfully prepared the USB Drive for image pull. USB Drive can be removed.");
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Create USB Drive for Image pull successful");
                        OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false));
                    }
                    // This branch always reports SUCCESS once it gets here, since failures within
                    // it surface only as exceptions.
                    return new ExeResult(ERRTYPE.SUCCESS, "Success on Copy.");
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex);
            }
            // Reached only after an exception, which the catch has logged.
            return new ExeResult(ERRTYPE.FAILURE, "Failure on copy area.");
        }
        /// <summary>
        /// Marks the run successful, refreshes the main form's USB details and raises the
        /// end-of-task notice.
        /// </summary>
        private void BackgroundWorkerPull_DoWork(object sender, DoWorkEventArgs e)
        {
            m_imagingStatus = ImagingStatus.Successful;

            if (m_imagingStatus != ImagingStatus.Successful)
            {
            }
            else
            {
                SetPgrsBarToEnd(true, "Successfully prepared the USB Drive for image pull. USB Drive can be removed.");
                // Invoke runs UsbDetails on the main form's thread and blocks until it returns.
                MainForm.TheMainForm.Invoke(new MethodInvoker(MainForm.TheMainForm.UsbDetails));
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Create USB Drive for Image pull successful");
            }
            OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false));
        }
        /// <summary>
        /// Final step of a successful preparation, reached from DoFinaliseUsbWorkNEW; it always
        /// returns SUCCESS.
        /// </summary>
        private ExeResult BackgroundWorkerPull_DoWorkNEW()
        {
            m_imagingStatus = ImagingStatus.Successful;

            if (m_imagingStatus != ImagingStatus.Successful)
            {
            }
            else
            {
                // This re-enables the main form's refresh button and drive list, so the two
                // EnableControl calls below have to come after it.
                SetPgrsBarToEnd(true, "Successfully prepared the USB Drive for image pull. USB Drive can be removed.");
                // Runs UsbDetails on the main form's thread and waits for it.
                MainForm.TheMainForm.Invoke(new MethodInvoker(MainForm.TheMainForm.UsbDetails));
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Create USB Drive for Image pull successful");
                PullTaskComplete = "true";
                // Refresh and drive selection stay disabled after a success, since
                // MyBackgroundWorker_RunWorkerCompleted calls SetPgrsBarToEnd only for results
                // other than SUCCESS.
                EnableControl(MainForm.TheMainForm.btnRefresh, false);
                EnableControl(MainForm.TheMainForm.cmbBoxUSB, false);
            }
            OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false));
            return new ExeResult(ERRTYPE.SUCCESS, "Success");
        }
        /// <summary>
        /// Copies the boot files and then the XML files to the prepared drive. Success needs both
        /// copies to report true; any exception turns into a FAILURE whose message is the exception
        /// text, and a failure also sets m_imagingStatus to Failed.
        /// </summary>
        private ExeResult FinaliseUSB()
        {
            bool bRV = false;
            string errCondition = "";
            try
            {
                UpdateOverAllProgressText("Copying system files.");
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Finalising the USB Drive");

                SetPgrsBarToStart("Finalising the USB Drive...", ERRTYPE.INFORMATION);

                // A 0 to 100 window lets PrepareUSB percentages drive the whole bar during the
                // copy.
                m_curTaskStartPos = 0;
                m_curTaskEndPos = 100;
                PrepareUSB prepareUsb = new PrepareUSB(ImgDataDrvDest, chkOS.Checked, chkBIOS.Checked, chkCompressImage.Checked);
                prepareUsb.ReportProgress += new ReportProgressHandler(OnSetProgressBar);

                // The argument is true unless CheckIfVersionUpgradeRequiredOnUSBKey found a lower
                // Merlin version on the drive.
                if (prepareUsb.CopyFiles(!MainForm.s_IsMerlinLowerVersionFound))
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copied Grub files");
                    // XML files are copied only after the boot file copy succeeded.
                    if (prepareUsb.CopyXMLFiles())
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "Updated XML files");
                        bRV = true;
                    }
                    else
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to Update XML files");
                    }
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to Copy Grub files");
                }
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added above.
                prepareUsb.ReportProgress -= new ReportProgressHandler(OnSetProgressBar);
                // An empty window makes OnSetProgressBar ignore any later PrepareUSB report.
                m_curTaskStartPos = 0;
                m_curTaskEndPos = 0;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to finialise the USB");
                // Keeps the exception text so the failure branch below shows it instead of the
                // generic message.
                errCondition = ex.Message;
                bRV = false;
            }
            // On success the bar ends green and the main form's USB details are refreshed on its
            // own thread before returning.
            if (bRV)
            {
                errCondition = "Successfully finalised the USB Drive...";
                SetPgrsBarToEnd(true, errCondition);
                MainForm.TheMainForm.Invoke(new MethodInvoker(MainForm.TheMainForm.UsbDetails));
                return new ExeResult(ERRTYPE.SUCCESS, errCondition);
            }
            else
            {
                // Only a plain false from the copies lacks a message, so the generic text fills
                // in.
                if (string.IsNullOrEmpty(errCondition))
                    errCondition = "Failed to finalise the USB Drive...";
                SetPgrsBarToEnd(false, errCondition);
                m_imagingStatus = ImagingStatus.Failed;
                return new ExeResult(ERRTYPE.FAILURE, errCondition);
            }
        }

        private void BackgroundWorkerPull_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Starts with the options disabled and the progress area hidden until a drive is
        /// validated; compression starts checked.
        /// </summary>
        private void FrmImagePull_Load(object sender, EventArgs e)
        {
            InitializeBackgroundWorkerNew();
            lblPrgsBarDisplayText.Text = "";
            EnableControls(false);
            EnableMainControls(true);
            EnableControl(btnCreateUSBKey,false);
            chkCompressImage.Checked = true;
            prgsBarCreateUSBKey.Visible = false;
            lblPrgsBarDisplayText.Visible = false;
            lblOverallProgress.Visible = false;
            // rdbtnX86 is checked by default, so this records 32-bit mode in Utility before any
            // user choice.
            Utility.SetCurrentBitMode(rdbtnx64.Checked);
            try
            {
                // Exceptions are swallowed so the control still loads when the main form's events
                // or drive list cannot be reached.
                MainForm.TheMainForm.TheEvents.DriveLetterChangeEvent += TheEvents_DriveLetterChangeEvent;
                MainForm.TheMainForm.TheEvents.RefreshRequiredEvent += TheEvents_RefreshRequiredEvent;
                MainForm.TheMainForm.cmbBoxUSB.SelectionChangeCommitted += cmbBoxUSB_SelectionChangeCommitted;

            }
            catch
            {

            }
        }

        private void TheEvents_RefreshRequiredEvent(object sender, PropertyChangedEventArgs e)
        {
            // The event can be raised off the UI thread, and ExecuteRefresh marshals the work
            // back.
            ExecuteRefresh();
        }

        private void TheEvents_DriveLetterChangeEvent(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Invoke waits for the UI thread, so the label is set by the time this returns.
        /// </summary>
        private void DisplayTextMsg(System.Windows.Forms.Label lblObj, string msg)
        {
            if (lblObj.InvokeRequired)
            {
                DisplayTextCallback d = new DisplayTextCallback(DisplayTextMsg);
                lblObj.Invoke(d, new object[] { lblObj, msg });
            }
            else
            {
                lblObj.Text = msg;
            }
        }

        private void FrmImagePull_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Each time the control becomes visible with a drive chosen, the drive is checked
                // again and the compression option is read from its XML files.
                if (!string.IsNullOrEmpty(DestDrive))
                {
                    try
                    {
                        RefreshDataWithDriveSelection(true);
                        SetCompressionMode();
                    }
                    catch(Exception ex)
                    {
                        // Errors here are logged only; the control stays visible with its options
                        // disabled.
                        LogHandler.LogException(ex, Resources.WrnDiskAssignMsg);
                    }
                }
            }
        }
        /// <summary>
        /// Validates the drive chosen in the main form and enables the options only when it passes.
        /// A drive that is invalid, smaller than 1,024,000,000 bytes, or needs formatting that the
        /// user refuses clears the main form's selection. The parameter is not read.
        /// </summary>
        private void RefreshDataWithDriveSelection(bool isControlEnablingRequired)
        {
            // The options stay disabled unless every check below passes, because each failure path
            // returns before the enabling calls.
            EnableControls(false);
            btnCreateUSBKey.Enabled = false;            
            if (MainForm.TheMainForm.cmbBoxUSB.Text != "")
            {
                try
                {
                    // The setter also rebuilds the cached drive info for this drive.
                    DestDrive = MainForm.TheMainForm.cmbBoxUSB.Text;
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Selected Drive : " + DestDrive);
                    DriveInfo drvInfo = null;
                    // drvInfo is filled only when the check passes; its size and format are read
                    // below.
                    if (!Utility.IsSelectedDriveValid(DestDrive, out drvInfo))
                    {
                        SetPgrsBarToStart("Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.", ERRTYPE.ERROR);
                        MainForm.TheMainForm.cmbBoxUSB.Text = "";
                        return;
                    }
                    long driveSize = drvInfo.TotalSize;
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Drive Size : " + driveSize);
                    // Example: a drive reporting 1,000,000,000 bytes is rejected, while one
                    // reporting 2,000,000,000 bytes continues.
                    if (driveSize < 1024000000L)
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "USB Drive size is less than 1GB. This USB Drive cannot be used for pulling the image.");
                        LogHandler.ShowMessage("USB Drive size is less than 1GB. This USB Drive cannot be used for pulling the image.", MSGBOXTYPE.ERROR);
                        MainForm.TheMainForm.cmbBoxUSB.Text = "";
                        m_DestDrive = "";
                        return;
                    }
                    string strReasonPartInvalidated = null;
                    string strPartInvalidateMsg = null;
                    EArchTypeSelected archType = EArchTypeSelected.None;
                    archType = arch_Selected();
                    // 32L << 30 is 34,359,738,368 bytes (32 GiB). Above it a drive must be NTFS,
                    // below it FAT32, and a drive of exactly that size passes either way.
                    // arch_Selected returns only X86 or X64, so its part of the test always holds.
                    // Example: a 64 GiB FAT32 drive gets the NTFS prompt, and a 16 GiB NTFS drive
                    // gets the FAT32 prompt.
                    if (drvInfo.IsReady &&
                        (drvInfo.TotalSize > 32L << 30) && (drvInfo.DriveFormat != "NTFS") && (archType == EArchTypeSelected.X64 || archType == EArchTypeSelected.X86))
                    {
                        strReasonPartInvalidated = "USB Drive is not in NTFS format";
                        strPartInvalidateMsg = "USB Drive is not in NTFS format. USB Drive needs formatting and all data will be erased. Do you want to continue preparing the USB Drive?";
                    }
                    else if (drvInfo.IsReady && (drvInfo.TotalSize < 32L << 30) && (drvInfo.DriveFormat != "FAT32"))
                    {
                        strReasonPartInvalidated = "USB Drive is not in FAT32 format";
                        strPartInvalidateMsg = "USB Drive is not in FAT32 format. USB Drive needs formatting and all data will be erased. Do you want to continue preparing the USB Drive?";
                    }
                    // A null reason means the current file system already fits the size rule.
                    if (strReasonPartInvalidated != null)
                    {                        
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, strReasonPartInvalidated);
                        // This modal box runs on the UI thread, so the refresh waits for the
                        // answer.
                        if (DialogResult.No ==
                                    MessageBox.Show(
                                        strPartInvalidateMsg,
                                        Resources.LblAppTitlePull,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question))
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGINFO, "User has cancelled fomatting of USB Drive.");
                            MainForm.TheMainForm.cmbBoxUSB.Text = "";
                            m_DestDrive = "";
                            return;
                        }
                        else
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGINFO, "USB Drive needs to be formatted.");
                            // Checked and locked once the user accepts formatting, so the run
                            // backs the drive up before formatting and restores it afterwards.
                            chkPreserveKeyContents.Checked = true;
                            chkPreserveKeyContents.Enabled = false;
                        }
                    }
                    else
                    {
                        // A drive that needs no formatting resets the options to their defaults:
                        // both components, compression and no preserve.
                        chkPreserveKeyContents.Checked = false;
                        chkBIOS.Checked = true;
                        chkOS.Checked = true;
                        chkCompressImage.Checked = true;
                    }
                    // Reached only when all checks passed or the user accepted formatting.
                    EnableControls(true);
                    btnCreateUSBKey.Enabled = true;
                }
                catch (Exception ex)
                {
                    // On an enumeration error the main form's selection is cleared, and the
                    // options stay disabled from the start of this method.
                    MainForm.TheMainForm.cmbBoxUSB.Text = "";
                    LogHandler.LogException(ex, "Error in enumerating USB Drive");
                    LogHandler.ShowMessage("Error in enumerating USB Drive.", MSGBOXTYPE.ERROR);
                }
            }
        }

        private void cmbBoxUSB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Exceptions are swallowed so a bad drive does not break the drive list.
                RefreshDataWithDriveSelection(m_IsRefreshClicked);
                SetCompressionMode();
                SetRadioButtonByArch();
            }
            catch
            {

            }
        }
        #region USB Handling
        /// <summary>
        /// Marks the run in progress, raises the start notice and runs the Merlin update
        /// synchronously on the calling thread.
        /// </summary>
        private ExeResult UpdateMerlinFilesToLatestVersionNEW(PrepareUSB prepareObject)
        {
            UpdateOverAllProgressText("Updating system files.");
            m_imagingStatus = ImagingStatus.InProgress;
            OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, true));
            return bgWorkerUpgradeMerlin_DoWorkNEW(prepareObject);
        }

        /// <summary>
        /// Gets the backup path.
        /// </summary>
        /// <returns>backup path string</returns>
        public static string GetBackupPath()
        {
            // Example: a setting of "D:\Backups\" is trimmed to "D:\Backups" and gives
            // "D:\Backups\temp_data"; an empty setting gives temp_data under the application
            // folder.
            string str = Settings.Default.TempBackUpPath.TrimEnd('\\');
            if (!String.IsNullOrEmpty(str))
                return str + @"\temp_data";
            return (Application.StartupPath + @"\temp_data");
        }

        private void SetPgrsBarToStart(string status, ERRTYPE err)
        {
            try
            {
                // Invoke blocks the worker until the UI thread has reset the bar, so the steps
                // stay in order.
                if (prgsBarCreateUSBKey.InvokeRequired)
                {
                    SetPgrsBarToStartCallback d = new SetPgrsBarToStartCallback(SetPgrsBarToStart);
                    Invoke(d, new object[] { status, err });
                }
                else
                {
                    // Puts the native bar back into the normal state after SetPgrsBarToEnd may
                    // have left it in the error state.
                    Utility.SendMessage(prgsBarCreateUSBKey.Handle, Utility.PBM_SETSTATE, (IntPtr)Utility.PBST_NORMAL, IntPtr.Zero);
                    // The refresh button and drive list stay disabled while an operation runs;
                    // SetPgrsBarToEnd re-enables them. An error message starts no operation, so
                    // the user can still refresh or pick another drive.
                    if(err == ERRTYPE.ERROR)
                        lblPrgsBarDisplayText.ForeColor = Color.Red;
                    else
                    {
                        // Only non-error starts begin an operation, so only they lock the main
                        // form's refresh and drive list.
                        lblPrgsBarDisplayText.ForeColor = Color.Blue;
                        MainForm.TheMainForm.btnRefresh.Enabled = false;
                        MainForm.TheMainForm.cmbBoxUSB.Enabled = false;
                    }
                    
                    prgsBarCreateUSBKey.SetNormal();
                    // The bar restarts from 0 because SetProgressBarValue only ever moves it
                    // forward.
                    prgsBarCreateUSBKey.Value = 0;
                    UpdateProgressText(status);
                }
            }
            catch (Exception exc)
            {
                LogHandler.LogException(exc, "Failed to update progress bar");
            }
        }

        private void SetPgrsBarToEnd(bool IsSuccess, string status)
        {
            try
            {
                // Synchronous marshaling, as in SetPgrsBarToStart.
                if (prgsBarCreateUSBKey.InvokeRequired)
                {
                    SetPgrsBarToEndCallback d = new SetPgrsBarToEndCallback(SetPgrsBarToEnd);
                    Invoke(d, new object[] { IsSuccess, status });
                }
                else
                {
                    // A failure sets the native error state and turns the status text red; success
                    // shows blue.
                    if (!IsSuccess)
                    {
                        Utility.SendMessage(prgsBarCreateUSBKey.Handle, Utility.PBM_SETSTATE, (IntPtr)Utility.PBST_ERROR, IntPtr.Zero);
                        prgsBarCreateUSBKey.SetError();
                        lblPrgsBarDisplayText.ForeColor = Color.Red; 
                    }
                    else
                    {
                        lblPrgsBarDisplayText.ForeColor = Color.Blue; 
                    }
                    // Steps the bar by 10 until its value equals Maximum, so the bar is full when
                    // the method ends whatever point the task reached.
                    do
                    {
                        prgsBarCreateUSBKey.Increment(10);
                    }
                    while (prgsBarCreateUSBKey.Value != prgsBarCreateUSBKey.Maximum);

                    // Adds whatever remains up to Maximum; after the loop this difference is zero.
                    prgsBarCreateUSBKey.Increment(prgsBarCreateUSBKey.Maximum - prgsBarCreateUSBKey.Value);
                    UpdateProgressText(status);
                    // Undoes the lock applied by SetPgrsBarToStart, so every end of an operation
                    // gives refresh and drive selection back.
                    MainForm.TheMainForm.btnRefresh.Enabled = true;
                    MainForm.TheMainForm.cmbBoxUSB.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                LogHandler.LogException(exc, "Failed to update ProgresBar");
            }
        }

        private void UpdateProgressText(string dispMsg)
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, dispMsg);
            lblPrgsBarDisplayText.Text = dispMsg;
            // Update repaints the label at once, since the UI thread may stay busy with the steps
            // that follow.
            lblPrgsBarDisplayText.Update();
        }

        /// <summary>
        /// Enables or Disables the Main Controls.
        /// </summary>
        /// <param name="bEnable">true|false</param>
        private void EnableMainControls(bool bEnable)
        {
        }

        /// <summary>
        /// The drive parameter is not read; restore uses DestDrive. The outcome comes from
        /// backupAndFormatRes, because bgWorkerRestoreDrive_DoWorkNEW returns true even when its
        /// copy failed.
        /// </summary>
        private bool RestoreNEW(string drive)
        {
            bool bRV = false;
            UpdateOverAllProgressText("Restoring saved files to USB Drive");
            try
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Restoring the USB Drive contents.");
                SetPgrsBarToStart("Restoring the USB Drive contents.", ERRTYPE.INFORMATION);

                bgWorkerRestoreDrive_DoWorkNEW(DestDrive);
                // Any result other than the two restore values, such as one left over from the
                // format step, throws and is reported by the catch below.
                switch (backupAndFormatRes)
                {
                    case EBackupAndFormatResult.RestoreSuccessful:
                        SetPgrsBarToEnd(true, "USB Drive's content restored successfully.");
                        bRV = true;
                        break;

                    case EBackupAndFormatResult.RestoreFailed:
                        LogHandler.ShowMessage("Failed to restore the USB Drive contents.", MSGBOXTYPE.ERROR);
                        SetPgrsBarToEnd(false, "Failed to restore the USB Drive contents.");
                        bRV = false;
                        break;

                    default:
                        bRV = false;
                        throw new Exception("Invalid operation");
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to restore the USB Drive : " + DestDrive);
                LogHandler.ShowMessage("Failed to restore the USB Drive : " + DestDrive, MSGBOXTYPE.ERROR);
                
                SetPgrsBarToEnd(false, "Failed to restore the USB Drive contents");
                bRV = false;
            }
            return bRV;
        }

        /// <summary>
        /// True only when the drive holding the backup folder has more free space than the USB
        /// drive has in use. A missing backup folder throws DirectoryNotFoundException to the
        /// caller, and a missing drive shows a message and returns false.
        /// </summary>
        private bool IsRequiredBackupSpaceAvailable()
        {
            bool bRv = false;
            DriveInfo drvInfoDest = new DriveInfo(DestDrive);
            DirectoryInfo dirBackup = new DirectoryInfo(Settings.Default.TempBackUpPath);
            if (dirBackup == null || !dirBackup.Exists)
            {
                throw new DirectoryNotFoundException(Resources.InvalidBackupPathMessage);
            }
            DriveInfo dstnDriveInfo = new DriveInfo(dirBackup.Root.Name);
            try
            {
                // Example: a 16 GB USB drive with 4 GB free has 12 GB in use, so the backup drive
                // needs more than 12 GB free; exactly 12 GB is not enough.
                if (null != dstnDriveInfo)
                {
                    //Required space is drive size - Free space
                    if (dstnDriveInfo.TotalFreeSpace > (drvInfoDest.TotalSize - drvInfoDest.TotalFreeSpace))
                    {
                        bRv = true;
                    }
                }
            }
            catch (DriveNotFoundException)
            {
                // Thrown when a drive's size or free space is read and the drive does not exist;
                // the result stays false.
                MessageBox.Show(this, Resources.InvalidBackupPathMessage, Resources.LblAppTitlePull, MessageBoxButtons.OK);
            }
            return bRv;
        }

        /// <summary>
        /// Repeats the space test of IsRequiredBackupSpaceAvailable and is true only when that
        /// passes and the USB drive's used space is under 32 whole GiB.
        /// </summary>
        private bool IsImageSizeUnder32GB()
        {
            bool bRv = false;
            DriveInfo drvInfoDest = new DriveInfo(DestDrive);
            DirectoryInfo dirBackup = new DirectoryInfo(Settings.Default.TempBackUpPath);
            if (dirBackup == null || !dirBackup.Exists)
            {
                throw new DirectoryNotFoundException(Resources.InvalidBackupPathMessage);
            }
            DriveInfo dstnDriveInfo = new DriveInfo(dirBackup.Root.Name);
            try
            {
                if (null != dstnDriveInfo)
                {
                    //Required space is drive size - Free space
                    if (dstnDriveInfo.TotalFreeSpace > (drvInfoDest.TotalSize - drvInfoDest.TotalFreeSpace))
                    {
                        // Integer division rounds down: 31.9 GiB in use gives 31 and passes, while
                        // 40 GiB gives 40 and fails.
                        if (((drvInfoDest.TotalSize - drvInfoDest.TotalFreeSpace) / (1024 * 1024 * 1024) < 32)) bRv = true;
                    }
                }
            }
            catch (DriveNotFoundException)
            {
                MessageBox.Show(this, Resources.InvalidBackupPathMessage, Resources.LblAppTitlePull, MessageBoxButtons.OK);
            }
            return bRv;
        }

        /// <summary>
        /// The drive parameter is not read; the backup copies DestDrive. As with restore, the
        /// result is read from backupAndFormatRes after the copy.
        /// </summary>
        private bool BackupNEW(string drive)
        {
            bool bRV = false;            
            try
            {
                UpdateOverAllProgressText("Saving USB Drive data.");
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Backing up the contents of the USB Drive.");
                SetPgrsBarToStart("Backing up the contents of the USB Drive.", ERRTYPE.INFORMATION);

                // Runs synchronously on the current thread; the name refers to no worker.
                bgWorkerCopyDrive_DoWorkNEW(DestDrive);
                // If the copy returned false without throwing, backupAndFormatRes still holds its
                // earlier value, and anything other than the two backup values throws into the
                // catch.
                switch (backupAndFormatRes)
                {
                    case EBackupAndFormatResult.BackUpSuccessful:
                        SetPgrsBarToEnd(true, "Backup successful.");
                        bRV = true;
                        break;

                    case EBackupAndFormatResult.BackUpFailed:
                        SetPgrsBarToEnd(false, Resources.ErrBackupFailure);
                        bRV = false;
                        break;

                    default:
                        bRV = false;
                        throw new Exception("Invalid operation");
                }
            }
            catch (Exception ex)
            {
                // Checks the shared result to tell a user cancel, shown as information, from a
                // real failure, which also gets a message box.
                if (backupAndFormatRes == EBackupAndFormatResult.UserCancelledBackupOperation)
                {
                    LogHandler.LogException(ex, "Back-up operation is cancelled by user.");
                    SetPgrsBarToStart("User has cancelled the back-up operation.", ERRTYPE.INFORMATION);
                }
                else
                {
                    LogHandler.LogException(ex, Resources.ErrBackupFailure + " (" + DestDrive + ")");
                    LogHandler.ShowMessage(Resources.ErrBackupFailure + " (" + DestDrive + ")", MSGBOXTYPE.ERROR);
                    
                    SetPgrsBarToEnd(false, Resources.ErrBackupFailure);
                }
                bRV = false;
            }
            return bRV;
        } 

        /// <summary>
        /// With warnUser false, as DoImagePullWork calls it, no question is asked and formatting
        /// goes ahead. With true, the worker waits on m_DialogMessageEvent for the answer, and a No
        /// sets UserCancelledFormatOperation without formatting.
        /// </summary>
        private bool FormatDriveNEW(string drive, bool warnUser, string msg)
        {
            bool bRV = false;
            try
            {
                bool userCancelled = false;
                if (warnUser)
                {
                    ShowDialogMessage(msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // The message box is posted to the UI thread, so this wait is what blocks
                    // until the user answers.
                    m_DialogMessageEvent.WaitOne();
                    userCancelled = DialogResult.No == m_diagResult;
                }
                if (userCancelled)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "User has cancelled the USB Drive format request. Cancelling the preparation of USB Drive for image push.");
                    backupAndFormatRes = EBackupAndFormatResult.UserCancelledFormatOperation;
                    bRV = false;
                }
                else
                {
                    UpdateOverAllProgressText("Configuring USB Drive.");
                    SetPgrsBarToStart("Formatting the USB Drive...", ERRTYPE.INFORMATION);
                    // Formatting runs synchronously; its outcome is read from backupAndFormatRes
                    // just below.
                    bgWorkerFormatDrive_DoWorkNEW(DestDrive);
                    switch (backupAndFormatRes)
                    {
                        case EBackupAndFormatResult.FormatSuccessful:
                            SetPgrsBarToEnd(true, "Successfully formatted the USB Drive.");
                            bRV = true;
                            break;

                        case EBackupAndFormatResult.FormatFailed:
                            SetPgrsBarToEnd(false, "Failed to format USB Drive.");
                            bRV = false;
                            break;

                        default:
                            bRV = false;
                            throw new Exception("Invalid operation");
                    }
                }
            }
            catch (Exception ex)
            {
                // On a format exception, a backup made in this run holds the drive's contents, so
                // it is kept.
                string backPath = GetBackupPath();
                if (Directory.Exists(backPath) && !m_backupSuccessful)
                {
                    Directory.Delete(backPath, true);
                }
                LogHandler.LogException(ex, "Failed to format the USB Drive : " + DestDrive);
                LogHandler.ShowMessage("Failed to format the USB Drive : " + DestDrive, MSGBOXTYPE.ERROR);

                SetPgrsBarToEnd(false, "Failed to format the USB Drive.");
                bRV = false;
            }
            return bRV;
        }

        /// <summary>
        /// Copies the whole drive into the backup folder, then strips the boot, kernel and XML
        /// entries from the copy, so the restore copies back only the remaining contents.
        /// </summary>
        private void bgWorkerCopyDrive_DoWorkNEW(string drive)
        {
            try
            {
                string backupPath = GetBackupPath();
                // An old backup is deleted first so files from an earlier run are not mixed into
                // this one.
                if (Directory.Exists(backupPath))
                {
                        Directory.Delete(backupPath, true);
                }

                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copying USB contents to Tmp Folder - " + backupPath);
                // When CopyDirectory returns false, backupAndFormatRes keeps whatever value it
                // already had.
                if (Utility.CopyDirectory(drive, backupPath))
                {
                    // Removes the same entries the tool writes (grub, grub2, EFI, xmlfiles and the
                    // others below) so the restore does not copy them back over the freshly
                    // prepared ones.
                    if (Directory.Exists(backupPath + @"\grub")) Directory.Delete(backupPath + @"\grub", true);
                    if (Directory.Exists(backupPath + @"\grub2")) Directory.Delete(backupPath + @"\grub2", true);
                    if (Directory.Exists(backupPath + @"\xmlfiles")) Directory.Delete(backupPath + @"\xmlfiles", true);
                    if (Directory.Exists(backupPath + @"\template")) Directory.Delete(backupPath + @"\template", true);
                    if (Directory.Exists(backupPath + @"\initrd")) Directory.Delete(backupPath + @"\initrd", true);
                    if (Directory.Exists(backupPath + @"\kernel")) Directory.Delete(backupPath + @"\kernel", true);
                    if (Directory.Exists(backupPath + @"\EFI"))
                    {
                        Directory.Delete(backupPath + @"\EFI", true);
                    }
                    if (File.Exists(backupPath + @"\kernelmsg.log")) File.Delete(backupPath + @"\kernelmsg.log");
                    if (File.Exists(backupPath + @"\wloader.cfg")) File.Delete(backupPath + @"\wloader.cfg");
                    if (File.Exists(backupPath + @"\OS_PLATFORM"))
                    {
                        File.Delete(backupPath + @"\OS_PLATFORM");
                    }
                    backupAndFormatRes = EBackupAndFormatResult.BackUpSuccessful;
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, Resources.ErrBackupFailure);
                // Any exception during copy or cleanup marks the backup as failed.
                backupAndFormatRes = EBackupAndFormatResult.BackUpFailed;
            }
        }

        /// <summary>
        /// Copies the backup folder back to the image's data drive, or to the given drive when no
        /// data drive is known. It returns true whenever no exception occurred; the copy's own
        /// outcome is in backupAndFormatRes.
        /// </summary>
        private bool bgWorkerRestoreDrive_DoWorkNEW(string drive)
        {
            bool bRV = false;
            try
            {
                // May throw through ImgDataDrvDest when no drive is cached, which ends in
                // RestoreFailed.
                string destPath = ImgDataDrvDest.TorritixTalnerelDataDrive;
                if(null == destPath)
                    destPath = drive;
                string backupPath = GetBackupPath();
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Restore USB Drive contents from temp folder - " + backupPath);
                backupAndFormatRes = Utility.CopyDirectory(backupPath, destPath) ? EBackupAndFormatResult.RestoreSuccessful : EBackupAndFormatResult.RestoreFailed;
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Deleting USB Drive contents from temp folder.");
                // The backup folder is deleted only when the restore copy succeeded, so a failed
                // restore keeps the preserved contents there.
                if (backupAndFormatRes == EBackupAndFormatResult.RestoreSuccessful)
                    Directory.Delete(backupPath, true);
                // Set even when the copy failed, which is why RestoreNEW reads backupAndFormatRes
                // instead of this value.
                bRV = true;
                LogHandler.LogMessage("----------------------went through the last hurdle----------------------");
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to restore USB Drive.");
                backupAndFormatRes = EBackupAndFormatResult.RestoreFailed;
            }
            return bRV;
        }

        private void bgWorkerRestoreDrive_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Decides whether the drive must be formatted. It returns false when the drive is invalid
        /// and true whenever preserve is off. With preserve on, only two cases skip formatting: a
        /// removable FAT32 drive with diskSize below 32, and a removable FAT32 drive above 32 with
        /// ARM or X64. Every other case returns true, including a diskSize of exactly 32.
        /// </summary>
        internal static bool bCheckFormatRequired(string drive, EArchTypeSelected archType, bool preserveContents)
        {
            DriveInfo drvInfo = null;
            string volName = "DELLWYSEIMG";
            
            int dsize = 0;
    
            if (!Utility.IsSelectedDriveValid(drive, out drvInfo))
            {
                return false;
            }
            // Setting DriveInfo.VolumeLabel renames the volume on the drive, and this happens
            // before any decision is made.
            drvInfo.VolumeLabel = volName;
            // Without preserve, the drive is always formatted.
            if ( true != preserveContents)
                return true;

            // The units of this value come from Utility.diskSize; the tests below compare it with
            // 32.
            dsize = Utility.diskSize(drive);

            // Example: a removable FAT32 drive with diskSize 16 keeps its contents, while the same
            // drive as NTFS is formatted.
            if (dsize < 32 && drvInfo.DriveType == DriveType.Removable && drvInfo.DriveFormat == "NTFS")
                return true;
            else if (dsize < 32 && drvInfo.DriveType == DriveType.Removable && drvInfo.DriveFormat == "FAT32")
                return false;

            else if (dsize > 32 && drvInfo.DriveType == DriveType.Removable && drvInfo.DriveFormat == "FAT32" && (archType == EArchTypeSelected.ARM || archType == EArchTypeSelected.X64))
                return false;
            else if (dsize > 32 && drvInfo.DriveType == DriveType.Removable && drvInfo.DriveFormat == "FAT32" && archType == EArchTypeSelected.X86)
                    return true;

            else if (dsize > 32 && drvInfo.DriveType == DriveType.Removable && drvInfo.DriveFormat == "NTFS" && (archType == EArchTypeSelected.ARM || archType == EArchTypeSelected.X64))
                return true;
            else if (dsize > 32 && drvInfo.DriveType == DriveType.Fixed && drvInfo.DriveFormat == "FAT32" && (archType == EArchTypeSelected.X86 || archType == EArchTypeSelected.X64))
                    return true;
            else if (dsize > 32 && drvInfo.DriveType == DriveType.Fixed && drvInfo.DriveFormat == "NTFS" && archType == EArchTypeSelected.ARM)
                return true;
            else
                return true;
        }

        /// <summary>
        /// Formats only when bCheckFormatRequired says so and then checks the layout with
        /// UtilityDisk.IsProperlyFormatted. With no format needed, the result is FormatSuccessful
        /// straight away.
        /// </summary>
        private ExeResult bgWorkerFormatDrive_DoWorkNEW(string drive)
        {
            try
            {
                EArchTypeSelected archType = EArchTypeSelected.None;
                bool isFormatRequired = false;
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Pull-Formatting USB Drive - " + drive);

                archType = arch_Selected();

                bool bPartitionSuccess = true;

                // With preserve unchecked, bCheckFormatRequired returns true for any valid drive,
                // so the drive is formatted.
                isFormatRequired = bCheckFormatRequired(drive, archType, chkPreserveKeyContents.Checked);
                if (isFormatRequired)
                {
                    Utility.FormatUSBKey(ImgDataDrvDest, archType);
                    // A format counts as successful only when the check below confirms the
                    // partitions for the chosen architecture.
                    bPartitionSuccess =  UtilityDisk.IsProperlyFormatted(ImgDataDrvDest, archType);
                }

                if (bPartitionSuccess)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Pull-Formatting USB Drive successful");
                    backupAndFormatRes = EBackupAndFormatResult.FormatSuccessful;
                    return new ExeResult(ERRTYPE.SUCCESS, "Success");
                }

                backupAndFormatRes = EBackupAndFormatResult.FormatFailed;                
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Pull-Formatting USB Drive failed. " + Resources.ErrFormatInstruct);
                return new ExeResult(ERRTYPE.FAILURE, "Failure");
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to format USB Drive.");
                backupAndFormatRes = EBackupAndFormatResult.FormatFailed;
            }
            return new ExeResult(ERRTYPE.FAILURE, "Failure");
        }

        private void bgWorkerFormatDrive_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Warns about a drive holding an older Merlin version. A version of 0 asks for
        /// reconfiguration; any other value, including -1 when no drive is chosen, shows the
        /// old-version message.
        /// </summary>
        private void CheckIfVersionUpgradeRequiredOnUSBKey()
        {
            Boolean IsUpgradable = Utility.IsMerlinVersionUpgradeRequiredOnUSBKey(DestDrive);
            if (IsUpgradable)
            {
                // This static flag is only set here, never cleared; it later makes DoImagePullWork
                // and FinaliseUSB choose the upgrade path.
                MainForm.s_IsMerlinLowerVersionFound = true;
                int ver = GetMerlinVersionInUSBKey();
                if(0 == ver)
                {
                    MessageBox.Show(this, Resources.ReConfigureKeyText, Resources.LblAppTitlePull, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(this, Resources.OldVersion, Resources.LblAppTitlePull, MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only for a selection the user makes, not for ones set
        /// in code such as in LoadUSBDrives.
        /// </summary>
        private void cmbBoxUSB_SelectionChangeCommitted(object sender, EventArgs e)
        {
            CheckIfVersionUpgradeRequiredOnUSBKey();
        }

        /// <summary>
        /// Checks the compression option when an XML file on the image partition that is not in the
        /// DefaultCompressOsTypes list contains a transferEncoding element. It never unchecks the
        /// option, and a drive without an xmlfiles folder leaves the option unchanged.
        /// </summary>
        private void SetCompressionMode()
        {
            string partitionPath = ImgDataDrvDest.ImagePartitionDrive;
            DirectoryInfo dirXmlFiles = new DirectoryInfo(partitionPath + "xmlfiles");
            if (dirXmlFiles != null && dirXmlFiles.Exists)
            {
                FileInfo[] xmlFiles = dirXmlFiles.GetFiles("*.xml");
                // A '|'-separated list of lower-case file names that are skipped in the test.
                string strReceivedList = Resources.ResourceManager.GetString("DefaultCompressOsTypes");
                string[] compressExclusionList = null;
                if (!String.IsNullOrEmpty(strReceivedList) && strReceivedList.Length > 0)
                {
                    compressExclusionList = strReceivedList.Split('|');
                }
                if (null != xmlFiles)
                {
                    foreach (FileInfo xmlFile in xmlFiles)
                    {
                        // File names are lower-cased before the lookup, so "Win10.XML" matches an
                        // entry "win10.xml".
                        if (null != compressExclusionList && compressExclusionList.Contains(xmlFile.Name.ToLower()))
                        {
                            continue;
                        }
                        // The first match is enough; the loop stops once the option is checked.
                        if (IsCompressionFile(xmlFile))
                        {
                            chkCompressImage.Checked = true;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Configure is allowed only while at least one component is chosen, matching the check in
        /// DoImagePullWork; btnCreateUSBKey_EnabledChanged can still force it off.
        /// </summary>
        private void chkOS_CheckedChanged(object sender, EventArgs e)
        {
            btnCreateUSBKey.Enabled = chkBIOS.Checked || chkOS.Checked;
        }

        private void chkBIOS_CheckedChanged(object sender, EventArgs e)
        {
            btnCreateUSBKey.Enabled = chkBIOS.Checked || chkOS.Checked;
        }

        /// <summary>
        /// Only flags the request; the refresh itself runs in ExecuteRefresh, reached from the
        /// RefreshRequiredEvent subscription made in FrmImagePull_Load.
        /// </summary>
        public void btnRefresh_Click(object sender, EventArgs e)
        {
            UtilityDisk.ForceRefresh = true; //Send refresh request
            MainForm.TheMainForm.TheEvents.RefreshRequired = "From|FrmImagePull";
        }

        /// <summary>
        /// BeginInvoke queues the refresh on the UI thread without waiting for it.
        /// </summary>
        private void ExecuteRefresh() //It will be executed in main thread
        {
            if (this.InvokeRequired)
            {
                ExecuteRefreshCallBack d = new ExecuteRefreshCallBack(ExecuteRefresh);
                this.BeginInvoke(d, new object[] { });
            }
            else
            {
                ExecuteRefreshImpl();
            }
        }

        /// <summary>
        /// Reloads the drive list and rechecks the selected drive. If the drive is gone it shows
        /// the error and returns with the options still disabled; otherwise, and also after an
        /// exception, it enables the options and the Configure button again.
        /// </summary>
        private void ExecuteRefreshImpl()
        {
            try
            {
                Utility.CursorWait();
                EnableMainControls(false);
                EnableControls(false);
                EnableControl(btnCreateUSBKey, false);
                // May change DestDrive to the first listed drive when the old one is gone.
                LoadUSBDrives();
                DriveInfo drvInfo = null;
                if (!Utility.IsSelectedDriveValid(DestDrive, out drvInfo))
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, DestDrive + " - Selected drive is not available.");
                    SetPgrsBarToStart("Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.", ERRTYPE.ERROR);
                    EnableMainControls(true);
                    Utility.CursorDefault();
                    return;
                }
                // Can show a modal message box while the wait cursor is up.
                CheckIfVersionUpgradeRequiredOnUSBKey();
                SetCompressionMode();
                MainForm.TheMainForm.TheEvents.DeviceRedrawRequired = "YES";
            }
            catch (Exception exc)
            {
                m_IsRefreshClicked = false;
                EnableMainControls(true);
                EnableControls(true);
                LogHandler.LogException(exc, "Error in refreshing USB Drive");
            }
            // Reached after both success and a caught exception; the button may still be forced
            // off by btnCreateUSBKey_EnabledChanged.
            EnableMainControls(true);
            EnableControls(true);
            EnableControl(btnCreateUSBKey, true);
            
            m_IsRefreshClicked = false;
            Utility.CursorDefault();
        }

        /// <summary>
        /// Reads the Merlin version from the initrd file on the image partition. It returns -1 when
        /// no drive is chosen; other values come from Utility.GetMerlinVersionAsNumeric.
        /// </summary>
        public int GetMerlinVersionInUSBKey()
        {
            int ver = -1;
            FileInfo finitrd = null;
            if (!string.IsNullOrEmpty(DestDrive))
            {
                finitrd = new FileInfo(ImgDataDrvDest.ImagePartitionDrive + Resources.RelativePathOfInitrd);
                ver = Utility.GetMerlinVersionAsNumeric(finitrd);
            }
            return ver;
        }

        /// <summary>
        /// Ends a Configure click that stops before the work starts: clears the main form's busy
        /// flag, raised with true at the click, and enables again the controls that
        /// SetPgrsBarToStart disabled.
        /// </summary>
        private void EndTaskNotStarted()
        {
            MainForm.TheMainForm.TaskInProgress = false;
            MainForm.TheMainForm.btnRefresh.Enabled = true;
            MainForm.TheMainForm.cmbBoxUSB.Enabled = true;
        }

        /// <summary>
        /// Runs on the UI thread: it shows the progress area, raises the start notice, checks the
        /// backup location and space when preserve is checked, and starts the worker. Each early
        /// return goes through EndTaskNotStarted.
        /// </summary>
        public void btnCreateUSBKey_Click(object sender, EventArgs e)
        {
            LogHandler.LogMessage("__________________________________________________________EXECUTE PULL");
            prgsBarCreateUSBKey.Visible = true;
            lblPrgsBarDisplayText.Visible = true;
            lblOverallProgress.Visible = true;
            // The progress area is already visible when this returns, so a click during a run only
            // shows it again.
            if (m_imagingStatus == ImagingStatus.InProgress)
                return;
            OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, true));
            SetPgrsBarToStart(string.Empty, ERRTYPE.INFORMATION);
            SetProgressBarValue(0, string.Empty);
            int ver = GetMerlinVersionInUSBKey();
            prgsBarCreateUSBKey.Value = 0;
            prgsBarCreateUSBKey.Refresh();

            // These checks need message boxes on the UI thread, so they run here before the worker
            // starts.
            if (chkPreserveKeyContents.Checked)
            {
                try
                {
                    DriveInfo drvinfoDest = new DriveInfo(DestDrive);
                    DirectoryInfo dirBackup = new DirectoryInfo(Settings.Default.TempBackUpPath);
                    string backuppath = dirBackup.ToString();
                    string destdir = drvinfoDest.ToString();

                    // This is a case-insensitive substring test of the backup path against the
                    // drive root text, for example a path starting with "e:\" against "E:\".
                    if (backuppath.IndexOf(destdir, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        SetPgrsBarToStart("Make sure that the backup path is different from the USB Drive.",
                                          ERRTYPE.ERROR);
                        EndTaskNotStarted();
                        return;
                    }

                    // Throws DirectoryNotFoundException when the backup folder is missing, which
                    // the catch below reports as an invalid backup path.
                    if (!IsRequiredBackupSpaceAvailable())
                    {

                        MessageBox.Show(Resources.NotEnoughBackupSpaceMessage, Resources.LblAppTitlePull, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        EndTaskNotStarted();
                        return;
                    }
                    // Only reached when backup space is enough, so a false here means at least 32
                    // GiB is in use on the USB drive.
                    if (!IsImageSizeUnder32GB())
                    {
                        if (DialogResult.No == MessageBox.Show(Resources.ImageSizeGt32GB, Resources.LblAppTitlePull, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                        {
                            EndTaskNotStarted();
                            return;
                        }
                        // This box has only an OK button, so closing it returns OK and always
                        // unchecks preserve; the run then formats without a backup.
                        if (DialogResult.OK == MessageBox.Show(Resources.ImageSizeGt32GBPreserve, Resources.LblAppTitlePull, MessageBoxButtons.OK, MessageBoxIcon.Information))
                        {
                            chkPreserveKeyContents.Checked = false; 
                        }
                    }

                }
                catch (Exception ex)
                {
                    string errDispMsg = Resources.InvalidBackupPathCaption + "\r\n\r\n" + ex.Message;
                    MessageBox.Show(errDispMsg, Resources.LblAppTitlePull, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    EndTaskNotStarted();
                    return;

                }
            }

            // Throws InvalidOperationException if the worker is still busy; the InProgress test
            // above guards the usual case.
            MyBackgroundWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Runs on the worker thread. After the confirmations it validates the drive, optionally
        /// upgrades Merlin files, backs up, formats, and finalises, which includes the restore.
        /// Each failing step returns its own ExeResult, and an exception, such as a failed restore,
        /// is logged, shown and ends in the final FAILURE.
        /// </summary>
        private ExeResult DoImagePullWork()
        {
            int ver = GetMerlinVersionInUSBKey();
            // Built with only the drive; the component and compression options are applied by the
            // PrepareUSB objects made later in FinaliseUSB.
            PrepareUSB objPullUsb = new PrepareUSB(ImgDataDrvDest);
            string errMsg;
            // With preserve checked and a Merlin version on the drive, a lower version goes
            // straight to the upgrade path and skips backup and format; otherwise the user must
            // confirm. With preserve checked and no version above 0, no question is asked.
            if (true == chkPreserveKeyContents.Checked && ver > 0)
            {
                if (objPullUsb != null && MainForm.s_IsMerlinLowerVersionFound)
                {
                    return UpdateMerlinFilesToLatestVersionNEW(objPullUsb);
                }
                errMsg = Resources.ChosenPreserveOptionText + "\r\n\r\n" + Resources.ThisOperationMayTakeTime + Resources.ContinueOrNotText;
                ShowDialogMessage(errMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                // Blocks the worker until the UI thread has shown the box and stored the answer in
                // m_diagResult.
                m_DialogMessageEvent.WaitOne();
                if (DialogResult.No == m_diagResult)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "User cancelled preparation of USB Drive with preserve contents option.");
                    return new ExeResult(ERRTYPE.INFORMATION, "User cancelled preparation of USB Drive with preserve contents option.");
                }
            }
            else if (false == chkPreserveKeyContents.Checked)
            {
                errMsg = Resources.NoPreserveSelectedText + "\r\n\r\n" + Resources.ContinueOrNotText;
                ShowDialogMessage(errMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                m_DialogMessageEvent.WaitOne();
                if (DialogResult.No == m_diagResult)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "User cancelled preparation of USB Drive with do not preserve contents option.");
                    return new ExeResult(ERRTYPE.INFORMATION, "User cancelled preparation of USB Drive with do not preserve contents option.");
                }
            }

            // The UI normally disables Configure when both are unchecked, so this is a second
            // guard inside the worker.
            if (!chkOS.Checked && !chkBIOS.Checked)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "OS and BIOS are not checked. CommandsXml file cannot be generated.");
                LogHandler.ShowMessage("OS and BIOS options are not checked. USB Drive cannot be prepared for image pull.", MSGBOXTYPE.ERROR);
                return new ExeResult(ERRTYPE.ERROR, "Error");
            }

            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Prepare USB Drive for image pull.");

            SetPgrsBarToStart("Configuring USB Drive.", ERRTYPE.INFORMATION);

            try
            {
                m_backupSuccessful = false;
                DriveInfo drvInfoDest = null;
                // The drive is checked again here because it can be removed between the click and
                // this point.
                if (!Utility.IsSelectedDriveValid(DestDrive, out drvInfoDest))
                {
                    LogHandler.ShowMessage("USB Drive is not available.", MSGBOXTYPE.ERROR);
                    SetPgrsBarToEnd(false, "USB Drive is not available.");
                    m_imagingStatus = ImagingStatus.Failed;
                    return new ExeResult(ERRTYPE.ERROR, "USB Drive is not available.");
                }

                EnableControls(false);
                EnableMainControls(false);
                EnableControl(btnCreateUSBKey, false);
                // From here a second click returns early in btnCreateUSBKey_Click.
                m_imagingStatus = ImagingStatus.InProgress;
                OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, true));
                // Reachable only without preserve, since with preserve and a lower version the
                // method already returned above. The upgrade then runs ahead of the format and
                // finalise below, and those run whatever it returns.
                if (null != objPullUsb && MainForm.s_IsMerlinLowerVersionFound && ver > 0)//if merlin version is low- updates it
                {
                    UpdateMerlinFilesToLatestVersionNEW(objPullUsb);
                }

                if (true == chkPreserveKeyContents.Checked)
                {
                    // A user-cancelled backup is not treated as a failure; the else branch below
                    // reports it.
                    if (!BackupNEW(DestDrive) && backupAndFormatRes != EBackupAndFormatResult.UserCancelledBackupOperation)
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, Resources.ErrBackupFailure + " (" + DestDrive + ")");
                        m_imagingStatus = ImagingStatus.Failed;
                        errMsg = Resources.ErrBackupFailure + " (" + DestDrive + ")";
                        SetPgrsBarToEnd(false, errMsg);
                        return new ExeResult(ERRTYPE.FAILURE, errMsg);
                    }
                }
                if (backupAndFormatRes != EBackupAndFormatResult.UserCancelledBackupOperation)
                {
                    // Set before formatting even when no backup was made; DoFinaliseUsbWorkNEW
                    // also requires preserve to be checked before it restores.
                    m_backupSuccessful = true;
                    // warnUser is false, so no confirmation is asked here.
                    if (!FormatDriveNEW(DestDrive, false, ""))
                    {
                        m_imagingStatus = ImagingStatus.Failed;
                        errMsg = "Failed to format USB Drive. Invalid partitions. Please check logs.";
                        SetPgrsBarToEnd(false, errMsg);
                        LogHandler.LogMessage(MSGTYPE.MSGERR, errMsg);
                        return new ExeResult(ERRTYPE.FAILURE, errMsg);
                    }
                }
                // The same cancel test as above decides between finishing the run and reporting
                // the cancelled backup.
                if (backupAndFormatRes != EBackupAndFormatResult.UserCancelledBackupOperation)
                {
                    ExeResult res = DoFinaliseUsbWorkNEW();
                    // A failed finalise returns its own result and leaves the drive unconfigured,
                    // so it can be tried again. Otherwise, success is reported below.
                    if (m_imagingStatus == ImagingStatus.Failed)
                    {
                        Utility.m_bIsUSBConfigured = false;
                        return res;
                    }
                }
                else
                {
                    LogHandler.LogMessage("Back-up operation is cancelled by user.");
                    SetPgrsBarToEnd(false, "User has cancelled the back-up operation.");
                    EnableMainControls(true);
                    EnableControl(chkOS, true);
                    EnableControl(chkBIOS, true);
                    EnableControl(chkPreserveKeyContents, true);
                    EnableControl(chkCompressImage, true);
                    EnableControl(btnCreateUSBKey, true);
                }
                // The EnabledChanged handler now keeps Configure disabled until a failed run
                // clears this flag.
                Utility.m_bIsUSBConfigured = true;
                return new ExeResult(ERRTYPE.SUCCESS, "Success");
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to prepare USB Drive for image pull");
                LogHandler.ShowMessage(ex.Message, MSGBOXTYPE.ERROR);

                SetPgrsBarToEnd(false, ex.Message);
                EnableControls(false);
                EnableMainControls(true);
                EnableControl(btnCreateUSBKey, false);
                OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false));
                // The run failed and the drive is not configured, so selecting it again enables
                // the button for a retry.
                m_imagingStatus = ImagingStatus.Failed;
                Utility.m_bIsUSBConfigured = false;
            }
            // Reached only through the catch above; every success or known failure returns
            // earlier.
            return new ExeResult(ERRTYPE.FAILURE, "Failed to prepare USB Drive for image pull");
        }
        /// <summary>
        /// Finalises the drive, restores the backup when preserve is checked and a backup was made,
        /// then records success. A finalise failure is returned, while a restore failure is thrown
        /// so the caller's catch reports it.
        /// </summary>
        public ExeResult DoFinaliseUsbWorkNEW()
        {
            ExeResult finaliseResult = FinaliseUSB();
            if (finaliseResult.ErrType == ERRTYPE.FAILURE)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to prepare USB Drive.");
                m_imagingStatus = ImagingStatus.Failed;
                EnableControls(true);
                return finaliseResult;
            }
            // m_backupSuccessful is true only when DoImagePullWork reached the format step in this
            // run.
            if (true == chkPreserveKeyContents.Checked && m_backupSuccessful)
            {
                if (!RestoreNEW(DestDrive))
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to restore USB Drive contents.");
                    m_imagingStatus = ImagingStatus.Failed;
                    EnableControls(true);
                    // Thrown instead of returned, so DoImagePullWork's catch reports it.
                    throw new Exception("Failed to restore USB Drive contents.");
                }
            }
            LogHandler.LogMessage(MSGTYPE.MSGERR, "Preparing USB Drive completed.");
            
            // Reports success, refreshes the main form's USB details and raises the end-of-task
            // notice.
            return BackgroundWorkerPull_DoWorkNEW();
        }

        public void FinaliseUsbWorkCompleted(Object sender, RunWorkerCompletedEventArgs args)
        {
        }

        /// <summary>
        /// Lists the USB Drives in the cmbBoxUSB.
        /// </summary>
        public void LoadUSBDrives()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "List USB Drives.");
            try
            {
                // The list is rebuilt from scratch, so a drive that was removed drops out.
                MainForm.TheMainForm.cmbBoxUSB.Items.Clear();
                string[] usbDrives = Utility.GetRemovableDrives();

                foreach (string drive in usbDrives)
                {
                    MainForm.TheMainForm.cmbBoxUSB.Items.Add(drive);
                }
                if (MainForm.TheMainForm.cmbBoxUSB.Items != null && MainForm.TheMainForm.cmbBoxUSB.Items.Count > 0)
                {
                    // Keeps the current drive selected when it is still attached; this can raise
                    // SelectedIndexChanged if cmbBoxUSB_SelectedIndexChanged is subscribed.
                    if (MainForm.TheMainForm.cmbBoxUSB.Items.Contains(DestDrive))
                    {
                        MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = MainForm.TheMainForm.cmbBoxUSB.Items.IndexOf(DestDrive);
                    }
                    else
                    {
                        // The handler is detached while index 0 is chosen so that
                        // RefreshDataWithDriveSelection does not run mid-reload. It is added back
                        // afterwards, and the remove before each add leaves only one subscription
                        // from this method.
                        MainForm.TheMainForm.cmbBoxUSB.SelectedIndexChanged -= new EventHandler(cmbBoxUSB_SelectedIndexChanged);
                        MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = 0;
                        DestDrive = MainForm.TheMainForm.cmbBoxUSB.Text;
                        MainForm.TheMainForm.cmbBoxUSB.SelectedIndexChanged += new EventHandler(cmbBoxUSB_SelectedIndexChanged);
                    }
                }
                // Runs after the selection so the radio buttons follow the drive now chosen.
                SetRadioButtonByArch();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Names the architecture of the image on the drive for the warning texts. The order
        /// matters: a partition with both EFI and grub2 reports "64Bit". No cached drive gives
        /// "different" without reading the disk.
        /// </summary>
        private string GetArchName()
        {
            if (null == m_imgDataDrvDest)
                return "different";
            string partitionPath = ImgDataDrvDest.ImagePartitionDrive;
            if (Directory.Exists(partitionPath + "EFI"))
                return "64Bit";
            else if (Directory.Exists(partitionPath + "grub2"))
                return "32Bit";
            else if (Directory.Exists(partitionPath + "grub"))
                return "32Bit";
            else if (File.Exists(partitionPath + "wloader.cfg"))
                return "ARM";
            else
                return "different";
        }
        /// <summary>
        /// Sets radio button (64bit or 32bit) according to selected USB key.
        /// </summary>
        private void SetRadioButtonByArch()
        {
            // Chooses the radio button from the image on the drive: EFI means 64-bit, and
            // everything else means 32-bit. Setting Checked raises the CheckedChanged handlers, so
            // this also sets m_architectureChanged and may show warnings or check compression.
            try
            {
                // The field is tested instead of ImgDataDrvDest so that no drive means no change
                // rather than an exception.
                if (null == m_imgDataDrvDest)
                    return;
                string partitionPath = ImgDataDrvDest.ImagePartitionDrive;
                if (Directory.Exists(partitionPath + "EFI"))
                {
                    rdbtnx64.Checked = true;
                    rdbtnX86.Checked = false;
                }
                else if (Directory.Exists(partitionPath + "grub2"))
                {
                    rdbtnx64.Checked = false;
                    rdbtnX86.Checked = true;
                }
                else if (Directory.Exists(partitionPath + "grub"))
                {
                    rdbtnx64.Checked = false;
                    rdbtnX86.Checked = true;
                }
                else
                {
                    rdbtnx64.Checked = false;
                    rdbtnX86.Checked = true;
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "List USB Drives - FAILED");
                LogHandler.ShowMessage("Unable to load USB Drives.", MSGBOXTYPE.ERROR);
            }
        }

        /// <summary>
        /// Maps a sub-task percentage into the current window on the overall bar. Example: with a
        /// window of 20 to 60, a report of 50% gives 40 * 50 / 100 + 20 = 40. An empty window, with
        /// start equal to end, drops the report.
        /// </summary>
        public void OnSetProgressBar(object sender, ReportProgressEventArgs data)
        {
            int CurPos = 0;
            int range = m_curTaskEndPos - m_curTaskStartPos;

            if (range > 0)
            {
                // Integer arithmetic rounds down: a window of 0 to 100 at 33% gives 33.
                CurPos = (range * data.Percentage) / 100;
                CurPos += m_curTaskStartPos;

                SetProgressBarValue(CurPos, data.Message);
            }
        }

        /// <summary>
        /// Moves the bar forward to Value and never back. Example: with the bar at 30, a Value of
        /// 50 increments by 20, and a Value of 20 increments by 0 but still updates the text.
        /// </summary>
        public void SetProgressBarValue(int Value, string dispMsg)
        {
            try
            {
                if (prgsBarCreateUSBKey.InvokeRequired)
                {
                    SetProgressbarCallback d = new SetProgressbarCallback(SetProgressBarValue);
                    Invoke(d, new object[] { Value, dispMsg });
                }
                else
                {
                    Value = (Value < 0 ? 0 : Value);
                    // Turns the absolute target into the positive step Increment needs; negative
                    // targets were already clamped to 0 above.
                    Value = (Value > prgsBarCreateUSBKey.Value ? Value - prgsBarCreateUSBKey.Value : 0);
                    prgsBarCreateUSBKey.Increment(Value);
                    UpdateProgressText(dispMsg);
                }
            }
            catch (Exception exc)
            {
                LogHandler.LogException(exc, dispMsg);
            }
        }
        public void EnableControl(Control ctrlObj, bool enable)
        {
            if (ctrlObj.InvokeRequired)
            {
                EnableControlCallback d = new EnableControlCallback(EnableControl);
                // Invoke waits, so the control's state has changed before the call returns to the
                // worker.
                ctrlObj.Invoke(d, new object[] { ctrlObj, enable });
            }
            else
            {
                ctrlObj.Enabled = enable;
            }
        }

        /// <summary>
        /// Enable or Disable the controls on tab page
        /// </summary>
        /// <param name="bEnable">Enable / Disable</param>
        public void EnableControls(bool bEnable)
        {
            // Enables or disables only the option controls; the Configure button is handled
            // separately by callers.
            try
            {
                EnableControl(chkOS, bEnable);
                EnableControl(chkBIOS, bEnable);
                EnableControl(chkPreserveKeyContents, bEnable);
                EnableControl(chkCompressImage, bEnable);
                EnableControl(rdbtnX86, bEnable);
                EnableControl(rdbtnx64, bEnable);
                
                // Enabling hides the progress area, so a finished run's bar disappears once the
                // options come back.
                if (bEnable)
                {
                    prgsBarCreateUSBKey.Visible = false;
                    lblOverallProgress.Visible = false;
                    lblPrgsBarDisplayText.Visible = false;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unlike RequestBackgroundCancel, this checks IsBusy first, so it has no effect when no
        /// run is active.
        /// </summary>
        public void CancelProcessing()
        {
            if (MyBackgroundWorker.IsBusy)
                MyBackgroundWorker.CancelAsync();            
        }

        /// <summary>
        /// True when a line of the XML file contains a transferEncoding start tag; the file is read
        /// as plain text line by line, not parsed.
        /// </summary>
        public static bool IsCompressionFile(FileInfo fileInfo)
        {
            bool IsCompressed = false;
            var data = String.Empty;
            if (fileInfo != null && fileInfo.Exists)
            {
                // A case-sensitive compare, so a file ending in ".XML" returns false even though
                // GetFiles("*.xml") lists it on Windows.
                if (0 == String.Compare(".xml", fileInfo.Extension))
                {
                    try
                    {
                        using (StreamReader reader = new StreamReader(fileInfo.FullName))
                        {
                            if (null != reader)
                            {
                                // Reading stops at the first matching line or at the end of the
                                // file.
                                while ((null != (data = reader.ReadLine())))
                                {
                                    if (data.Contains("<transferEncoding>"))
                                    {
                                        IsCompressed = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (XmlException) { }
                }
            }

            return IsCompressed;
        }

        /// <summary>
        /// Invoke waits, so the overall-progress text is set before the worker moves on.
        /// </summary>
        private void UpdateOverAllProgressText(string dispText)
        {
            if (lblOverallProgress.InvokeRequired)
            {
                UpdatePgrsDisplayTextCallback d = new UpdatePgrsDisplayTextCallback(UpdateOverAllProgressText);
                Invoke(d, new object[] { dispText });
            }
            else
            {
                lblOverallProgress.Text = dispText;
            }
        }

        /// <summary>
        /// Warns when 32-bit is chosen for a drive holding a 64-bit (EFI) or ARM (wloader.cfg)
        /// image, enables Configure when the choice differs from the saved bit mode, and records
        /// the new mode in Utility.
        /// </summary>
        private void rdbtnX86_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button losing the check too; only the newly checked one
            // does the work.
            if (!rdbtnX86.Checked)
                return;
            m_architectureChanged = true;

            int ver = GetMerlinVersionInUSBKey();
            // A version of -1 (no drive) also passes this test, so the DestDrive checks below keep
            // ImgDataDrvDest from throwing.
            if (0 != ver)
            {
                if (!string.IsNullOrEmpty(DestDrive) && Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                {
                    LogHandler.ShowMessage(string.Format(Resources.WrnX32OsSelection, GetArchName()),
                                       MSGBOXTYPE.WARNING);
                }
                else if (!string.IsNullOrEmpty(DestDrive) && System.IO.File.Exists(ImgDataDrvDest.ImagePartitionDrive + "wloader.cfg"))
                {
                    LogHandler.ShowMessage(string.Format(Resources.WrnX32OsSelection, GetArchName()),
                                       MSGBOXTYPE.WARNING);
                }
            }

            int iBit = Settings.Default.BitMode;
            int iCompareBit = 64;
            if (rdbtnX86.Checked)
            {
                iCompareBit = 32;
            }

            // Example: a saved BitMode of 64 with 32-bit chosen enables Configure; a saved value
            // of 32 leaves the button as it was.
            if (iBit != iCompareBit)
            {
                btnCreateUSBKey.Enabled = true;
            }
            Utility.SetCurrentBitMode(rdbtnx64.Checked);
        }

        /// <summary>
        /// Warns when ARM is chosen for a drive holding a grub2 or EFI image and marks the
        /// architecture as changed.
        /// </summary>
        private void rdARM_CheckedChanged(object sender, EventArgs e)
        {
            if (Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2"))
            {
                LogHandler.ShowMessage(string.Format(Resources.WrnARMOsSelection, GetArchName()),
                                       MSGBOXTYPE.WARNING);
            }
            else if (Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
            {
                LogHandler.ShowMessage(string.Format(Resources.WrnARMOsSelection, GetArchName()),
                                        MSGBOXTYPE.WARNING);
            }
            m_architectureChanged = true;
        }

        /// <summary>
        /// While Utility.m_bIsUSBConfigured is true, any attempt to enable Configure is reversed at
        /// once; the false assignment raises this event again, but leaves the button disabled.
        /// </summary>
        private void btnCreateUSBKey_EnabledChanged(object sender, EventArgs e)
        {
            if(Utility.m_bIsUSBConfigured)
                btnCreateUSBKey.Enabled = false;
        }

        /// <summary>
        /// Also checks compression for 64-bit, then applies the same bit-mode test as the 32-bit
        /// handler with the values swapped.
        /// </summary>
        private void rdbtnx64_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbtnx64.Checked)
                return;
            m_architectureChanged = true;
            chkCompressImage.Checked = true;
            int ver = GetMerlinVersionInUSBKey();
            if (0 != ver)
            {
                // Only a grub2 image is flagged here; ARM images are warned about in
                // rdbtnx64_Click.
                if (Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2"))
                {
                    LogHandler.ShowMessage(string.Format(Resources.WrnX64OsSelection, GetArchName()),
                                       MSGBOXTYPE.WARNING);
                }
            }
            
            int iBit = Settings.Default.BitMode;
            int iCompareBit = 32;
            if (rdbtnx64.Checked)
            {
                iCompareBit = 64;
            }

            if (iBit != iCompareBit)
            {
                btnCreateUSBKey.Enabled = true;
            }
            // Records 64-bit mode in Utility, because this handler returns early unless rdbtnx64
            // is checked.
            Utility.SetCurrentBitMode(rdbtnx64.Checked);
        }

        private void rdbtnX86_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For 64-bit on a removable drive, warns when the data drive is larger than
        /// UtilityDisk.ARMDELLDATA; otherwise warns when the drive holds an ARM image
        /// (wloader.cfg). At most one of the two warnings is shown.
        /// </summary>
        private void rdbtnx64_Click(object sender, EventArgs e)
        {
            bool bOptionReset = false;
            if (rdbtnx64.Checked)
            {
                if (ImgDataDrvDest.DiskDriveType == DriveType.Removable)
                {
                    DriveInfo dataDrvInfo = UtilityDisk.GetDriveInfo(ImgDataDrvDest.TorritixTalnerelDataDrive);
                    if (null != dataDrvInfo)
                    {
                        // TotalSize / 1024 gives kilobytes, so UtilityDisk.ARMDELLDATA is compared
                        // in kilobytes; for example a 64 GiB data drive gives 67,108,864.
                        if ((dataDrvInfo.TotalSize / 1024) > UtilityDisk.ARMDELLDATA)
                        {
                            LogHandler.ShowMessage(Resources.WrnX64ARMChop32GB, MSGBOXTYPE.WARNING);
                            bOptionReset = true;
                        }
                    }
                }
            }
            // The ARM warning is skipped when the size warning was already shown.
            if (false == bOptionReset)
            {
                if (!string.IsNullOrEmpty(DestDrive) && System.IO.File.Exists(ImgDataDrvDest.ImagePartitionDrive + "wloader.cfg"))
                {
                    LogHandler.ShowMessage(string.Format(Resources.WrnX64OsSelection, GetArchName()), MSGBOXTYPE.WARNING);
                }
            }
        }

        private void rdARM_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns only X86 or X64: X86 is the default, and X64 only when rdbtnx64 is checked.
        /// </summary>
        private EArchTypeSelected arch_Selected()
        {
            EArchTypeSelected archSelected = EArchTypeSelected.X86;
            if (rdbtnx64.Checked)
            {
                archSelected = EArchTypeSelected.X64;
            }
            else if (rdbtnX86.Checked)
            {
                archSelected = EArchTypeSelected.X86;
            }
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$$$]PULL-Using Architecture " + archSelected);
            return archSelected;
        }

        private void chkCompressImage_CheckedChanged(object sender, EventArgs e)
        {
            // Only unchecking shows the notice; checking the option, including when the code sets
            // it, shows nothing.
            if(false==chkCompressImage.Checked)
            {
                MessageBox.Show("User will not be able to PULL image from Device having 32GB or greater size Flash/Disk. Please use compress option to pull an Image", "Torritix Talnerel USB Imaging Tool - Push", MessageBoxButtons.OK);
            }
        }
    }
}
