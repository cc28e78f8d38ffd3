/*
 * A user control that clones a bootable USB drive. The user picks the source in the main form's
 * USB combo and the destination here, sees the images found on the source, and then starts the
 * copy. Selecting or refreshing either drive runs LoadSourceDriveDataInfo and
 * LoadDestinationDriveDataInfo. These check the drives, store letters and sizes in fields and in
 * the shared CloneUSBKey instance, fill the image grid, and end in CompareDriveInfo, which decides
 * whether the Configure button is enabled. Clicking the button checks space, asks for
 * confirmation, locks the drive selectors and starts the CloneUSBKey worker. The worker reports
 * back through progress and status events, whose handlers move the progress bar on the UI thread
 * and unlock the selectors after a failure or a cancellation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;



namespace USBImagingTool
{
    public partial class FrmCloneUSBKey : UserControl
    {
        /// <summary>
        /// TaskStatusChanged event
        /// </summary>
        public event ImagingTaskInProgress_Handler TaskStatusChanged;

        /// <summary>
        /// OnTaskStatusChanged event notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data">Data</param>
        private void OnTaskStatusChanged(object sender, ImagingTaskInProgress_EventArgs data)
        {
            // The delegate is copied to a local first, so a handler that unsubscribes between the
            // null check and the call cannot leave a null to invoke.
            ImagingTaskInProgress_Handler handler = TaskStatusChanged;
            if (handler != null)
            {
                handler(sender, data);
            }

        }
        /// <summary>
        /// One CloneUSBKey instance serves the whole life of the control. It collects the source
        /// and destination letters, the architecture and the image list that the clone worker later
        /// uses, so every load method writes into it before a clone starts.
        /// </summary>
        CloneUSBKey m_cloneUSBKey = new CloneUSBKey();
     

        /// <summary>
        /// Mirrors the text of the main form's source combo. An empty value means no source is
        /// chosen, and FrmCloneUSBKey_VisibleChanged then skips reloading the source.
        /// </summary>
        private string m_sourceDriveLetter = string.Empty;
        private string m_destinationDriveLetter = string.Empty;
        /// <summary>
        /// Bytes in use on the source volume (total minus available free space). CompareDriveInfo
        /// compares this against the destination's total size.
        /// </summary>
        private long m_srcTotalSizeofImages = 0;
        private long m_srcTotalSizeofUsb = 0;
        /// <summary>
        /// Total size in bytes of the destination volume, set by LoadDestinationDriveDataInfo and
        /// reset to 0 when the destination is found invalid.
        /// </summary>
        private long m_destTotalSizeofUsb = 0;
        /// <summary>
        /// Set to "true" only when the worker reports a successful clone.
        /// </summary>
        public string CloneTaskComplete = "";
        public FrmCloneUSBKey()
        {
            InitializeComponent();
            // All warning labels and progress widgets start hidden. The load and compare methods
            // show them only when their condition is found.
            lblSameUsb.Visible = false;
            lblNoImage.Visible = false;
            picNoImage.Visible = false;
            pic_NoNetoworkImage.Visible = false;
            lbl_NoNetworkImage.Visible = false;
            prgrssBarCloneUSBKey.Visible = false;
            lblPrgsBarDisplayText.Visible = false;
            lblOverAllProgress.Visible = false;
            // The same green is set again in SetPgrsBarToStart, which gives the bar its colour
            // back after SetPgrsBarToEnd turns it red on failure.
            prgrssBarCloneUSBKey.ForeColor = Color.LimeGreen;
            dataGridViewImages.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            cmbBoxDestinationUSB.Focus();
            // No destination is preselected, so cmbBoxDestinationUSB_SelectedIndexChanged runs
            // only once a drive is actually chosen or listed.
            cmbBoxDestinationUSB.SelectedIndex = -1;
            // The worker gets this picture box to use while it runs. The control itself never sets
            // an image on it.
            m_cloneUSBKey.CogWheelBox = my_pictureBoxCircle;
            // The progress setters check InvokeRequired and marshal when needed, so these handlers
            // work whichever thread the worker raises its events on.
            m_cloneUSBKey.ImagingTaskStatusChanged +=
                new ImagingTaskStatusChangeHandler(cloneUSBKey_ImagingTaskStatusChanged);
            m_cloneUSBKey.ReportProgress += new ProgessBarEventHandler(cloneUSBKey_ReportProgress);
            m_cloneUSBKey.PrepareReportProgress += new ReportProgressHandler(this.OnSetProgressBar);


        }

        /// <summary>
        /// Form load event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void FrmCloneUSBKey_Load(object sender, EventArgs e)
        {
            try
            {
                // The row height is set before any rows exist so that every image row added later
                // takes it from the template.
                dataGridViewImages.RowTemplate.Height = 40;
                LoadSourceDriveDataInfo();
                btnCloneUSBKey.Enabled = false;
                lblPrgsBarDisplayText.Text = "";
                // These subscriptions reach into the main form's shared event object and its
                // source combo. If anything earlier in this block throws, the empty catch swallows
                // it and the remaining subscriptions are never attached.
                MainForm.TheMainForm.TheEvents.DriveLetterChangeEvent += TheEvents_DriveLetterChangeEvent;
                MainForm.TheMainForm.TheEvents.RefreshRequiredEvent += TheEvents_RefreshRequiredEvent;
                MainForm.TheMainForm.cmbBoxUSB.SelectionChangeCommitted += cmbBoxUSB_SelectionChangeCommitted;
            }
            catch
            {
            }
        }

        private void cmbBoxUSB_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only when the user commits a choice, not when code
            // sets the index. So a user's source change reloads the image list and reruns the
            // version check here.
            LoadSourceDriveDataInfo();
            CheckIfVersionUpgradeRequiredOnUSBKey();
            // Drives are compared by their item text. The label only warns here; CompareDriveInfo
            // is what disables the button for equal letters.
            if (MainForm.TheMainForm.cmbBoxUSB.SelectedItem != null && cmbBoxDestinationUSB.SelectedItem != null
                && MainForm.TheMainForm.cmbBoxUSB.SelectedItem.ToString() == cmbBoxDestinationUSB.SelectedItem.ToString())
            {
                lblSameUsb.Visible = true;
            }
            else
            {
                lblSameUsb.Visible = false;
            }
        }
        /// <summary>
        /// Refresh event notification
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data </param>
        private void TheEvents_RefreshRequiredEvent(object sender, PropertyChangedEventArgs e)
        {
            // The refresh event may be raised off the UI thread, so the work goes through
            // ExecuteRefresh, which marshals it.
            ExecuteRefresh();
        }

        private void ExecuteRefresh()
        {
            if (this.InvokeRequired)
            {
                ExecuteRefreshCallBack d = new ExecuteRefreshCallBack(ExecuteRefresh);
                // BeginInvoke queues the call on the UI thread and returns at once, so the raising
                // thread does not wait for the refresh to finish.
                this.BeginInvoke(d, new object[] { });
            }
            else
            {
                ExecuteRefreshImpl();
            }
           
        }
        private void ExecuteRefreshImpl()
        {
            try
            {
                // If a step throws, the catch logs it and puts the cursor back.
                Utility.CursorWait();
                // Do refresh for source USB
                ExecuteRefreshSource();

                // Do refresh for destination USB
                ExecuteRefreshDest();

                // The version check runs last because it reads the source image partition, which
                // only exists after the source list has been reloaded.
                CheckIfVersionUpgradeRequiredOnUSBKey();
                Utility.CursorDefault();

            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Error in refreshing USB Drive");
                Utility.CursorDefault();
            }
        }

        /// <summary>
        /// Event notification
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void TheEvents_DriveLetterChangeEvent(object sender, PropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// Imaging tool status notification event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="data">Event data</param>
        private void cloneUSBKey_ImagingTaskStatusChanged(object sender, ImagingTaskStatusChangeEventArgs data)
        {
            // Each status also tells the task manager, through TaskStatusChanged, whether a clone
            // task is running. InProgress registers the task and both end states unregister it.
            switch (data.Status)
            {
                case ImagingStatus.InProgress:
                    {
                        // The button stays off while the worker runs.
                        btnCloneUSBKey.Enabled = false;

                        // Register thread for TaskManager
                        OnTaskStatusChanged(this,
                            new ImagingTaskInProgress_EventArgs(EImagingTask.CloneUsb, true));
                    }
                    break;

                case ImagingStatus.Successful:
                    {
                        btnCloneUSBKey.Enabled = false;
                        // UnRegister thread for TaskManager
                        OnTaskStatusChanged(this,
                            new ImagingTaskInProgress_EventArgs(EImagingTask.CloneUsb, false));
                        // The success flag is a string, not a bool. Only this case writes it.
                        CloneTaskComplete = "true";
                        // After a successful clone, the main form's source combo and refresh
                        // button are disabled here.
                        MainForm.TheMainForm.cmbBoxUSB.Enabled = false;
                        MainForm.TheMainForm.btnRefresh.Enabled = false;
                    }
                    break;

                case ImagingStatus.Cancelled:
                case ImagingStatus.Failed:
                    {
                        EnableControls(true);
                        // A failed or cancelled clone unlocks the drive selectors and allows a
                        // retry, so the drive no longer counts as configured.
                        Utility.m_bIsUSBConfigured = false;
                        // The configured flag has to be cleared before the button is enabled.
                        // Otherwise btnCloneUSBKey_EnabledChanged would see it still set and
                        // switch the button straight back off.
                        btnCloneUSBKey.Enabled = true;
                        // UnRegister thread for TaskManager
                        OnTaskStatusChanged(this,
                            new ImagingTaskInProgress_EventArgs(EImagingTask.CloneUsb, false));
                    }
                    break;

            }
        }

        /// <summary>
        /// Report Progress notification event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="data">Progess bar data</param>
        private void cloneUSBKey_ReportProgress(object sender, ProgessBarEventArgs data)
        {
            // Start, SetValue and End map onto the three progress-bar helpers. Any other event
            // value is ignored.
            switch (data.Event)
            {
                case ProgessBarEvent.Start:
                    {
                        SetPgrsBarToStart(data.TaskName, data.Message);
                    }
                    break;

                case ProgessBarEvent.SetValue:
                    {
                        SetProgressBarValue(data.Percent, data.Message);
                    }
                    break;

                case ProgessBarEvent.End:
                    {
                        SetPgrsBarToEnd(data.Status, data.Message);
                    }
                    break;
            }
        }

        public void SetProgressBarValue(int Value, string dispMsg)
        {
            try
            {
                // The check is against the bar, but the marshal goes through this control; both
                // were created on the same UI thread.
                if (prgrssBarCloneUSBKey.InvokeRequired)
                {
                    SetProgressbarCallback d = new SetProgressbarCallback(SetProgressBarValue);
                    // Invoke is synchronous, so the calling worker thread waits until the UI
                    // thread has updated the bar and label.
                    this.Invoke(d, new object[] { Value, dispMsg });
                }
                else
                {
                    LogHandler.LogMessage(Value + " | " + dispMsg);
                    // Negative percentages are treated as 0.
                    Value = Value < 0 ? 0 : Value;
                    // The incoming value is an absolute percentage, but Increment takes a delta,
                    // so it is turned into the gap from the current value. For example, with the
                    // bar at 30, a value of 50 increments by 20, while a value of 20 gives 0, so
                    // the bar never moves backwards.
                    Value = (Value > prgrssBarCloneUSBKey.Value) ? (Value - prgrssBarCloneUSBKey.Value) : 0;
                    prgrssBarCloneUSBKey.Increment(Value);
                    lblPrgsBarDisplayText.Text = dispMsg;
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, dispMsg);
            }
        }


        /// <summary>
        /// The signature matches SetProgressBarValue so that method can hand itself to Invoke.
        /// </summary>
        private delegate void SetProgressbarCallback(int Value, string DispMsg);




        /// <summary>
        /// Add Image details to Data Grid
        /// </summary>
        /// <param name="dr">DataGridViewRow to which we need to add image details</param>
        /// <param name="Image">Row details / Image details</param>
        private void AddImageInfoToGrid(DataGridViewRow dr, TalnerelImageDetails Image)
        {
            // The row must already exist in the grid. Passing null throws here, before any cell is
            // touched.
            if (dr == null) throw new ArgumentNullException("Selected Row is null");
            dataGridViewImages.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            string isBios = Image.BIOS ? "BIOS" : "";
            // Windows-family images are recognised by a substring of the enum name, so any OsType
            // whose name contains WIN, WES or WE8 gets the Windows icon. The three OS types listed
            // next get their own icon, and everything else falls to the last icon.
            if (Image.OsType.ToString().Contains("WIN") ||
            Image.OsType.ToString().Contains("WES") ||
           Image.OsType.ToString().Contains("WE8"))
            {
                dr.Cells[0].Value = Properties.Resources.ico_image_win;
            }
            else if (Image.OsType == OSType.WTOS
            || Image.OsType == OSType.WTOSPCOIP || Image.OsType == OSType.XENITH)
            {
                dr.Cells[0].Value = Properties.Resources.dell_32;
            }
            else
            {
                dr.Cells[0].Value = Properties.Resources.ico_image_suse;
            }

            // The second cell holds two lines: the image name, then the OS type, the architecture
            // and "BIOS" for BIOS images. For non-BIOS images the text ends with the comma and
            // spaces and nothing after them.
            dr.Cells[1].Value = Image.ImageName + Environment.NewLine + Image.OsType + "   " + Image.GetImageArch() + ",   " + isBios;

            // Sizes of 1000 MiB or less are shown in MiB, larger ones in GiB, both divided as
            // floats so the fraction stays. Example: 1.5 MiB shows "1.50MB".
            if ((Image.Size / 1048576L) <= 1000)
            {
                // For example, 524288000 bytes is 500 MiB, so it shows "500.00MB".
                dr.Cells[2].Value = string.Format("{0:0.00}", (float)Image.Size / 1048576L) + "MB";
            }
            else
            {
                // For example, 3221225472 bytes is 3072 MiB, which is over 1000, so it shows
                // "3.00GB".
                dr.Cells[2].Value = string.Format("{0:0.00}", (float)Image.Size / 1073741824L) + "GB";
            }
            // Only a grid with a fourth column gets the remove icon.
            if (dr.Cells.Count > 3)
            {
                dr.Cells[3].Value = Properties.Resources.ico_remove;
            }

        }

        /// <summary>
        /// Add Image details to Data Grid
        /// </summary>
        /// <param name="Image">Row details / Image details</param>
        private void AddImageInfoToGrid(TalnerelImageDetails Image)
        {
            try
            {
                if (Image != null)
                {
                    // Each added image enables the Configure button. CompareDriveInfo, which runs
                    // after the list is filled, may turn it back off.
                    btnCloneUSBKey.Enabled = true;
                    // Because AllowUserToAddRows is false there is no placeholder row, so the
                    // count taken before Add equals the index of the new row.
                    int i = dataGridViewImages.Rows.Count;
                    int nIndex = dataGridViewImages.Rows.Add();
                    AddImageInfoToGrid(dataGridViewImages.Rows[i], Image);
                    // Moving the current cell to the new row leaves the last image added as the
                    // selected one.
                    dataGridViewImages.CurrentCell = dataGridViewImages.Rows[nIndex].Cells[0];
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to add Image details to Data Grid.");
            }
        }

        /// <summary>
        /// Enable/Disable the controls
        /// </summary>
        /// <param name="isEnabled">Set the refresh source/dest controls</param>
        /// <param name="isSourceToBeRefreshed">To determine whether its refresh source or dest</param>
        private void EnableRefreshControls(bool isEnabled, bool isSourceToBeRefreshed)
        {
            // The same three controls are toggled whichever side is being refreshed: the
            // destination refresh button, the destination combo and the main form's source combo.
            btnRefreshDestination.Enabled = isEnabled;

            cmbBoxDestinationUSB.Enabled = isEnabled;
            MainForm.TheMainForm.cmbBoxUSB.Enabled = isEnabled;

        }

        /// <summary>
        /// Execute refresh steps for USB Drive - parsing is done here
        /// </summary>
        private void ExecuteRefreshSource()
        {
            try
            {
                // disable controls
                EnableRefreshControls(false, true);

                // Empty the image list
                dataGridViewImages.Rows.Clear();

                // Make drive letter available
                MainForm.TheMainForm.cmbBoxUSB.Text = "";
                // Show Clone button only if images are found on the drive.
                btnCloneUSBKey.Enabled = false;

                // Load USB Drives
                LoadUSBDrivesSource();

                // enable controls
                EnableRefreshControls(true, true);
                
                // check if the drive selected is available.
                DriveInfo driveInfo = null;
                // The drive is checked only after the controls are enabled again, so an invalid
                // drive leaves the user free to pick another.
                if (!Utility.IsSelectedDriveValid(m_sourceDriveLetter, out driveInfo))
                {
                    // raise error if the drive is not available
                    SetPgrsBarToStart("Error", "Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.");
                    LogHandler.LogMessage(MSGTYPE.MSGERR, m_sourceDriveLetter + " - Selected drive is not available.");
                    return;
                }               
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to enumerate USB Drives connected to the system");
                LogHandler.ShowMessage("Failed to enumerate USB Drives connected to the system", MSGBOXTYPE.ERROR);
                // A failure part-way through would otherwise leave the selectors disabled by the
                // first step.
                EnableRefreshControls(true, true);
            }
        }

        /// <summary>
        ///Execute refresh steps for Destination USB Drive - parsing is done here
        /// </summary>
        public void btnRefreshDestination_Click(object sender, EventArgs e)
        {
            

            // The force flag is raised before the refresh request is posted so that the next disk
            // enumeration does not reuse earlier results.
            UtilityDisk.ForceRefresh = true;
            // The string identifies this view and the destination side to the shared events object
            // on the main form.
            MainForm.TheMainForm.TheEvents.RefreshRequired = "From|FrmCloneUSBKeys|Dest";

            // The source is reloaded directly as well, which also re-runs the destination
            // comparison when a destination letter is stored.
            LoadSourceDriveDataInfo();
        }


        private void ExecuteRefreshDest()
        {
            try
            {
                // reset the progress label texts
                lblOverAllProgress.Text = "Overall progress";
                // The progress labels go back to their neutral text before the destination list is
                // rebuilt.
                lblPrgsBarDisplayText.Text = "";

                // disable controls
                EnableRefreshControls(false, false);

                // Make drive letter available
                cmbBoxDestinationUSB.Text = "";

                // Show Clone button only if images are found on the drive.
                btnCloneUSBKey.Enabled = false;

                // Load USB Drives
                LoadUSBDrivesDest();
                
                // enable controls
                EnableRefreshControls(true, false);

                // check if the drive selected is available.
                DriveInfo driveInfo = null;
                // An unavailable destination produces the same red error text as an unavailable
                // source.
                if (!Utility.IsSelectedDriveValid(m_destinationDriveLetter, out driveInfo))
                {
                    // raise error if the drive is not available
                    SetPgrsBarToStart("Error", "Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.");
                    LogHandler.LogMessage(MSGTYPE.MSGERR, m_destinationDriveLetter + " - Selected drive is not available.");
                    return;
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to enumerate USB Drives connected to the system");
                LogHandler.ShowMessage("Failed to enumerate USB Drives connected to the system", MSGBOXTYPE.ERROR);
                EnableRefreshControls(true, false);
            }
        }


        private void CheckIfVersionUpgradeRequiredOnUSBKey()
        {
            // Nothing is checked while the view is hidden, so no message boxes appear for a tab
            // the user is not looking at. FrmCloneUSBKey_VisibleChanged runs the check again when
            // the view is shown.
            if (this.Visible == false)
                return;

            // The check stops here when the worker reports that the disk does not exist.
            if (m_cloneUSBKey.IsNonExistentDisk())
                return;

            // Folder and file names are appended directly to this string, so it is expected to end
            // with a path separator.
            string drivename = m_cloneUSBKey.ImgDataDrvSrc.ImagePartitionDrive;

            // The upgrade test is evaluated before the folder checks, so it runs even when an
            // earlier branch decides the outcome.
            bool isMerlinVersionUpgradeRequired = Utility.IsMerlinVersionUpgradeRequiredOnUSBKey(drivename);

            // The branches are tested in order and the first match wins. A drive with grub and
            // wloader.cfg gets no message at all. grub with Image also returns quietly. EFI with
            // Image shows the old-version warning. Only when none of these layouts match does the
            // upgrade test decide.
            if (Directory.Exists(drivename + "grub") && File.Exists(drivename + "wloader.cfg"))
            {
                //It's a merlin key 
            }
            else if (Directory.Exists(drivename + "grub") && Directory.Exists(drivename + "Image"))
            {
                //Doesn't required version upgrade, installed from supported merlin iso, user has created multiple partition, copying the clone tool from it's another partition.
                return;
            }
            else if (Directory.Exists(drivename + "EFI") && Directory.Exists(drivename + "Image"))
            {
                //Doesn't required version upgrade,
                MessageBox.Show(Properties.Resources.OldVersion, "Platform Check  - Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (isMerlinVersionUpgradeRequired)
            {
                // The lower-version flag is static on MainForm, so other parts of the program can
                // read it after this view has found an old key.
                MainForm.s_IsMerlinLowerVersionFound = true;

                //It's a merlin key (not supported), upgrade/reconfigure it.
                int merlinVersion = GetMerlinVersionInUSBKey();

                // A version of 0 asks the user to reconfigure the key. Any other value, including
                // the -1 returned on a read failure, shows the upgrade-files message instead.
                if (merlinVersion == 0)
                {
                    MessageBox.Show(Properties.Resources.ReConfigureKeyText, Properties.Resources.ProductTitleText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.UpgradeFilesText, Properties.Resources.ProductTitleText, MessageBoxButtons.OK);
                }
            }
        }

        private int GetMerlinVersionInUSBKey()
        {
            try
            {
                string initrdPath = m_cloneUSBKey.ImgDataDrvSrc.ImagePartitionDrive + Properties.Resources.RelativePathOfInitrd;
                FileInfo fileInfo = new FileInfo(initrdPath);
                // The version is read from the initrd file at the resource-defined relative path
                // on the source image partition.
                return Utility.GetMerlinVersionAsNumeric(fileInfo);
            }
            catch
            {
            }
            // -1 means the version could not be read.
            return -1;
        }
        

        private bool IsEnoughSizeInDest(ref long srcSize, ref string srcSizeStr, ref string destSizeStr)
        {
            try
            {
                // The size is rebuilt from 0 on each call, so the caller's starting value is
                // ignored.
                srcSize = 0;
                long destDriveAvailSize = 0;

                DriveInfo srcDrive = null;
                srcDrive = UtilityDisk.GetDriveInfo(this.m_cloneUSBKey.ImgDataDrvSrc.ImagePartitionDrive);
                if (null != srcDrive)
                {
                    // Source size is the space in use, not the volume size. The data drive is
                    // added only when it is a different volume from the image partition, so a
                    // shared volume is not counted twice.
                    srcSize += srcDrive.TotalSize - srcDrive.TotalFreeSpace;

                    DriveInfo srcDataDrv = UtilityDisk.GetDriveInfo(this.m_cloneUSBKey.ImgDataDrvSrc.DellTalnerelDataDrive);
                    if (null != srcDataDrv)
                    {
                        if (srcDrive.Name != srcDataDrv.Name)
                        {
                            srcSize += (srcDataDrv.TotalSize - srcDataDrv.TotalFreeSpace);
                        }
                    }
                }

                // If anything throws before this line, the caller's text keeps its default ("2
                // GB") and that default is what the error message shows.
                srcSizeStr = UtilityHelper.SizeFormatKMGFull(srcSize);


                DriveInfo destDrive = UtilityDisk.GetDriveInfo(this.m_cloneUSBKey.ImgDataDrvDest.ImagePartitionDrive);
                if (null != destDrive)
                {
                    // The destination is measured by total capacity, not free space, since the
                    // clone will reformat it. A separate data volume adds its capacity the same
                    // way.
                    destDriveAvailSize += destDrive.TotalSize;

                    DriveInfo destDataDrv = UtilityDisk.GetDriveInfo(this.m_cloneUSBKey.ImgDataDrvDest.DellTalnerelDataDrive);
                    if (null != destDataDrv)
                    {
                        if (destDrive.Name != destDataDrv.Name)
                        {
                            destDriveAvailSize += destDataDrv.TotalSize;
                        }

                    }
                }

                destSizeStr = UtilityHelper.SizeFormatKMGFull(destDriveAvailSize);

                // atleast need 200 MB of free space after clone.
                if (srcSize + (200L * 1024 * 1024) < destDriveAvailSize)
                {
                    // For example, a source using 3 GiB needs more than 3 GiB + 200 MiB of
                    // destination capacity, so an 8 GiB key passes. A destination exactly 200 MiB
                    // larger than the source fails, because the comparison is strict.
                    return true;
                }

            }
            catch (System.Exception ex)
            {
                // Any exception counts as not enough space, so the clone is refused rather than
                // attempted.
                LogHandler.LogException(ex, "[?]IsEnoughSizeInDest");
            }

            return false;
        }

        private bool IsEnoughSizeInDestSpecial(ref long srcSize)
        {
            // srcSize is only read here; the size it receives is the one IsEnoughSizeInDest
            // computed.
            long clonePadSize = 200L * 1024 * 1024;

            // there is limitation with 32 partition, so stop the cloning task for build greater than 32 GB.
            if (m_cloneUSBKey.ArchType == EArchTypeSelected.X64
                && m_cloneUSBKey.ImgDataDrvDest.DiskDriveType == DriveType.Removable
                && ((srcSize + clonePadSize) / 1024) > (32 * 1024 * 1024))
            {
                // The limit applies only to an X64 source cloned onto a removable destination. The
                // sum is compared in KiB: 32 GiB of used space plus the 200 MiB pad is 33759232
                // KiB, which is above 33554432 (32 GiB), so it is refused. A source using 31 GiB
                // passes.
                return false;
            }
            else
            {
                // Every other architecture or destination type passes regardless of size.
                return true;
            }
        }


        /// <summary>
        /// Clone a key based on the image available in the source key
        /// </summary>
        public void btnCloneUSBKey_Click(object sender, EventArgs e)
        {
            LogHandler.LogMessage("__________________________________________________________EXECUTE CLONE");
            // The progress widgets are shown before the checks so that the abort messages from
            // SetPgrsBarToEnd are visible.
            prgrssBarCloneUSBKey.Visible = true;
            lblPrgsBarDisplayText.Visible = true;
            lblOverAllProgress.Visible = true;

            // get size to check.
            long sizeOfImageInSrc = 0;
            // These placeholder texts appear in the error box only if the size check fails before
            // it has formatted real sizes.
            string srcDataMsg = "2 GB";
            string destDataMsg = "1 GB";
            if (!IsEnoughSizeInDest(ref sizeOfImageInSrc, ref srcDataMsg, ref destDataMsg))
            {
                // Show an information message box
                MessageBox.Show(string.Format(Properties.Resources.CloneSizeError, srcDataMsg, destDataMsg),
                    Properties.Resources.LblAppTitle);
                // Ending with failure turns the bar red and re-enables the main source selector.
                SetPgrsBarToEnd(false, "Clone was aborted due to lack of space.");
                return;
            }
            else if (!IsEnoughSizeInDestSpecial(ref sizeOfImageInSrc))
            {
                // Show an information message box
                MessageBox.Show(string.Format(Properties.Resources.CloneSizeErrorSpecial, srcDataMsg), 
                    Properties.Resources.LblAppTitle);

                SetPgrsBarToEnd(false, "Clone was aborted due to lack of space. Needs more than 32GB.");
                return;
            }

            // Show confirmation message 

            if (MessageBox.Show(string.Format(Properties.Resources.CloneFormatWarning, m_destinationDriveLetter),
                Properties.Resources.LblAppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                // Declining the confirmation hides the progress widgets again and leaves every
                // selector as it was.
                prgrssBarCloneUSBKey.Visible = false;
                lblPrgsBarDisplayText.Visible = false;
                lblOverAllProgress.Visible = false;
                return;
            }

            try
            {
                // Selectors are locked before the worker starts, so the drives cannot change under
                // a running clone. Only a Failed or Cancelled status unlocks them.
                EnableControls(false);
                // The clone runs asynchronously; its outcome arrives later through
                // cloneUSBKey_ImagingTaskStatusChanged.
                m_cloneUSBKey.RunWorkerAsync();
                backgroundWorkerProgressDisplayLbl.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to clone USB Drive.");
                LogHandler.ShowMessage("Failed to clone USB Drive.", MSGBOXTYPE.ERROR);
            }
            // Set even when starting the clone fails. While set, btnCloneUSBKey_EnabledChanged
            // disables the button again whenever anything enables it; a failed or cancelled clone
            // clears it.
            Utility.m_bIsUSBConfigured = true;
        }

        /// <summary>
        /// Enable/Disable control within the tab
        /// </summary>
        /// <param name="bEnable"></param>
        private void EnableControls(bool bEnable)
        {
            // The main form's source combo is locked and unlocked together with this view's
            // destination controls.
            MainForm.TheMainForm.cmbBoxUSB.Enabled = bEnable;
            cmbBoxDestinationUSB.Enabled = bEnable;
            btnRefreshDestination.Enabled = bEnable;
        }


        /// <summary>
        /// Set the drive
        /// </summary>
        /// <param name="comboBox">ComboBox control which to be populated</param>
        /// <param name="driveName">Drive name which to be selected if available</param>

        private void SetSelectedDrive(ComboBox comboBox, ref string driveName, bool isSource)
        {
            // An empty list leaves both the selection and driveName unchanged.
            if (comboBox.Items != null && comboBox.Items.Count > 0)
            {
                // A drive that is still attached keeps its selection.
                if (comboBox.Items.Contains(driveName))
                {
                    comboBox.SelectedIndex = comboBox.Items.IndexOf(driveName);
                }
                else
                {
                    // Otherwise the first item that differs from the current selection of the
                    // compared combo is chosen, and driveName is updated through ref. For example,
                    // with items E:\ and F:\, a stored G:\ and a current selection of E:\, F:\ is
                    // selected and driveName becomes "F:\".
                    foreach (var item in comboBox.Items)
                    {
                        if (isSource)
                        {
                            if (MainForm.TheMainForm.cmbBoxUSB.SelectedItem == null || !MainForm.TheMainForm.cmbBoxUSB.SelectedItem.Equals(item))
                            {
                                comboBox.SelectedIndex = comboBox.Items.IndexOf(item);
                                driveName = comboBox.Text;
                                break;
                            }
                        }
                        else
                        {
                            if (cmbBoxDestinationUSB.SelectedItem == null || !cmbBoxDestinationUSB.SelectedItem.Equals(item))
                            {
                                comboBox.SelectedIndex = comboBox.Items.IndexOf(item);
                                driveName = comboBox.Text;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists USB drive
        /// </summary>
        private void LoadUSBDrivesSource()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "List USB Drives for source");
            try
            {
                // The list is rebuilt from scratch on every call, so drives that were removed
                // disappear.
                MainForm.TheMainForm.cmbBoxUSB.Items.Clear();

                // Get all connected USB drives
                string[] drives = Utility.GetRemovableDrives();
                foreach (string drive in drives)
                {
                    MainForm.TheMainForm.cmbBoxUSB.Items.Add(drive);
                }

                // The previously chosen source is kept if it is still attached.
                if (MainForm.TheMainForm.cmbBoxUSB.Items.Contains(m_sourceDriveLetter))
                {
                    MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = MainForm.TheMainForm.cmbBoxUSB.Items.IndexOf(m_sourceDriveLetter);
                }
                else
                {
                    // Otherwise the first drive is taken and remembered. With no drives attached,
                    // the stored letter stays as it was.
                    if (0 < MainForm.TheMainForm.cmbBoxUSB.Items.Count)
                    {
                        MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = 0;
                        m_sourceDriveLetter = MainForm.TheMainForm.cmbBoxUSB.Text;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "LoadUSBDrivesSource- List USB Drives - FAILED");
            }

        }

        /// <summary>
        /// Lists USB drive
        /// </summary>
        private void LoadUSBDrivesDest()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "List USB Drives for dest");
            try
            {
                // The destination combo is sorted, so the index picked below refers to the sorted
                // order, not the order GetRemovableDrives returned.
                cmbBoxDestinationUSB.Items.Clear();

                // Get all connected USB drives
                string[] drives = Utility.GetRemovableDrives();
                foreach (string drive in drives)
                {
                    cmbBoxDestinationUSB.Items.Add(drive);
                }

                if (cmbBoxDestinationUSB.Items.Contains(m_destinationDriveLetter))
                {
                    // Setting SelectedIndex in code can fire
                    // cmbBoxDestinationUSB_SelectedIndexChanged, which reloads both drives.
                    cmbBoxDestinationUSB.SelectedIndex = cmbBoxDestinationUSB.Items.IndexOf(m_destinationDriveLetter);
                }
                else
                {
                    if (0 < cmbBoxDestinationUSB.Items.Count)
                    {
                        cmbBoxDestinationUSB.SelectedIndex = 0;
                        m_destinationDriveLetter = cmbBoxDestinationUSB.Text;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "LoadUSBDrivesSource- List USB Drives - FAILED");
            }

        }

        /// <summary>
        /// A general form of the two list loaders: it fills whichever combo is passed and lets
        /// SetSelectedDrive choose the selection and update the matching stored letter.
        /// </summary>
        public void LoadUSBDrivesOrg(ComboBox cmbBoxUSB, bool isSourceUsb)
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "List USB Drives");
            try
            {
                cmbBoxUSB.Items.Clear();

                // Get all connected USB drives
                string[] drives = Utility.GetRemovableDrives();
                foreach (string drive in drives)
                {
                    cmbBoxUSB.Items.Add(drive);
                }

                if (isSourceUsb)
                {
                    SetSelectedDrive(cmbBoxUSB, ref m_sourceDriveLetter, true);
                }
                else
                {
                    SetSelectedDrive(cmbBoxUSB, ref m_destinationDriveLetter, false);
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "List USB Drives - FAILED");
                LogHandler.ShowMessage("Unable to load USB drives", MSGBOXTYPE.ERROR);
            }
        }

        /// <summary>
        /// Reads the information from USB such as usb drive, partition label etc, extract the  images in XML form.
        /// </summary>
        /// <returns></returns>
        public void LoadSourceDriveDataInfo()
        {
            try
            {
                // The network grid is rebuilt before the empty-source check, so it is refreshed
                // even when no source is selected.
                ShowNetworkPath();
                m_sourceDriveLetter = MainForm.TheMainForm.cmbBoxUSB.Text;
                // With no source chosen, the method returns before the image grid is cleared, so
                // earlier rows stay visible.
                if (string.IsNullOrEmpty(m_sourceDriveLetter))
                {
                    return;
                }
                // Old rows are removed before validation, so an invalid drive leaves the grid
                // empty.
                dataGridViewImages.Rows.Clear();

                DriveInfo driveInfo = null;
                if (!Utility.IsSelectedDriveValid(m_sourceDriveLetter, out driveInfo))
                {
                    SetPgrsBarToStart("Error", "Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.");
                    LogHandler.LogMessage(MSGTYPE.MSGERR, m_sourceDriveLetter + " - Selected drive is not available.");

                    // Empty all text boxes and the list view
                    MakeSourceDriveInfoNull();

                    return;
                }

                // Used for cloning.
                this.m_srcTotalSizeofImages = driveInfo.TotalSize - driveInfo.AvailableFreeSpace;
                this.m_srcTotalSizeofUsb = driveInfo.TotalSize;

                // The used space computed above is what CompareDriveInfo checks against the
                // destination's total size.
                LogHandler.LogMessage("Source drive  : " + driveInfo);
                LogHandler.LogMessage("Image(s) size : " + this.m_srcTotalSizeofImages);
                LogHandler.LogMessage("Total size    : " + this.m_srcTotalSizeofUsb);

                m_cloneUSBKey.SrcDrive = m_sourceDriveLetter;
                // The source letter is stored first because the architecture check looks at the
                // source image partition.
                m_cloneUSBKey.ArchType = DetermineArchTypeSrcUSB();
                // The detected architecture also sets the program-wide bit mode, and
                // IsEnoughSizeInDestSpecial later uses it for its 32 GB limit.
                Utility.SetCurrentBitMode(m_cloneUSBKey.ArchType == EArchTypeSelected.X64);
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$$$]CLONE-Using Architecture " + m_cloneUSBKey.ArchType);

                // Rows are added only when the source can be read. A read failure leaves the grid
                // empty, and CompareDriveInfo then sees no images.
                if (m_cloneUSBKey.ReadSourceDrive())
                {
                    foreach (var image in m_cloneUSBKey.ImageNodeList.ImageList)
                    {
                        AddImageInfoToGrid(image);
                    }
                }

                // Check if destination key is selected
                if (!string.IsNullOrEmpty(m_destinationDriveLetter))
                    CompareDriveInfo();

                // The progress widgets are hidden only when loading gets this far; the early
                // returns leave them as they were.
                prgrssBarCloneUSBKey.Visible = false;
                lblOverAllProgress.Visible = false;
                lblPrgsBarDisplayText.Visible = false;
                
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to read drive information - " + m_sourceDriveLetter);
                LogHandler.ShowMessage("Failed to read drive information", MSGBOXTYPE.ERROR);
            }
        }

        /// <summary>
        /// Reads the information from USB such as usb drive
        /// </summary>
        /// <returns></returns>
        public void LoadDestinationDriveDataInfo()
        {
            try
            {
                // The destination letter comes from the combo text, and an empty text means
                // nothing is chosen.
                m_destinationDriveLetter = cmbBoxDestinationUSB.Text;
                if (string.IsNullOrEmpty(m_destinationDriveLetter))
                {
                    return;
                }

                DriveInfo driveInfo = null;
                if (!Utility.IsSelectedDriveValid(m_destinationDriveLetter, out driveInfo))
                {
                    SetPgrsBarToStart("Error", "Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.");
                    LogHandler.LogMessage(MSGTYPE.MSGERR, m_destinationDriveLetter + " - Selected USB Drive is not available.");

                    // Empty all text boxes and the list view
                    MakeDestDriveInfoNull();

                    return;
                }

                // Used for cloning
                m_cloneUSBKey.DestDrive = m_destinationDriveLetter;

                // The destination total is stored before the comparison runs, so CompareDriveInfo
                // sees the new size.
                m_destTotalSizeofUsb = driveInfo.TotalSize;

                // Check if source key is read.
                if (!string.IsNullOrEmpty(m_sourceDriveLetter))
                    CompareDriveInfo();
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to read USB Drive information - " + m_destinationDriveLetter);
                LogHandler.ShowMessage("Failed to read USB Drive information", MSGBOXTYPE.ERROR);
            }
        }

        /// <summary>
        /// After the destination USB Drive is selected read its info and do the comparison between the source USB Drive
        /// </summary>
        private void cmbBoxDestinationUSB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Retain the previous infomration of image list and read the destination key drive info.
           
            LoadSourceDriveDataInfo();

            // The source is reloaded first so that the image list and its used size are current
            // when the destination load calls CompareDriveInfo.
            LoadDestinationDriveDataInfo();
            if (MainForm.TheMainForm.cmbBoxUSB.SelectedItem != null && cmbBoxDestinationUSB.SelectedItem != null
                && MainForm.TheMainForm.cmbBoxUSB.SelectedItem.ToString() == cmbBoxDestinationUSB.SelectedItem.ToString())
            {
                lblSameUsb.Visible = true;
            }
            else
            {
                lblSameUsb.Visible = false;
            }
            // When the network grid has rows and the drives differ, the button is enabled here
            // even if CompareDriveInfo switched it off.
            if (NetworkImagesGridClone.Rows.Count > 0 && !lblSameUsb.Visible)
            {
                btnCloneUSBKey.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the source drive info
        /// </summary>
        private void MakeSourceDriveInfoNull()
        {
            // Clearing the stored letter also makes FrmCloneUSBKey_VisibleChanged skip reloading
            // the source next time.
            m_sourceDriveLetter = "";
            MainForm.TheMainForm.cmbBoxUSB.Text = "";
            MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = -1;
            m_srcTotalSizeofUsb = 0;
        }

        /// <summary>
        /// Clears the destination drive info
        /// </summary>
        private void MakeDestDriveInfoNull()
        {
            // The destination side is cleared the same way as the source, with its size reset to
            // 0.
            m_destinationDriveLetter = "";
            cmbBoxDestinationUSB.Text = "";
            cmbBoxDestinationUSB.SelectedIndex = -1;
            m_destTotalSizeofUsb = 0;
        }

        /// <summary>
        /// Compare the source and destination key for completing clone
        /// </summary>
        /// <returns></returns>
        private bool CompareDriveInfo()
        {
            

            // The checks run in a fixed order and each failure turns the button off: no images,
            // then the same drive on both sides, then a destination too small, then the drive
            // types. Only when all four pass is the button enabled.
            if (m_cloneUSBKey.ImageNodeList.Count < 1)
            {
                lblNoImage.Visible = true;
                picNoImage.Visible = true;
                btnCloneUSBKey.Enabled = false;
                return false;
            }
            lblNoImage.Visible = false;
            picNoImage.Visible = false;
            // The letters are compared ignoring case, so "e:\" and "E:\" count as the same drive.
            if (string.Compare(m_sourceDriveLetter, m_destinationDriveLetter, true) == 0)
            {
                lblSameUsb.Visible = true;
                btnCloneUSBKey.Enabled = false;
                return false;
            }
            lblSameUsb.Visible = false;
            // For example, a 4 GB destination is rejected when the source has 6 GB in use.
            if (m_destTotalSizeofUsb < m_srcTotalSizeofImages)
            {
                ShowDriveMessage(Properties.Resources.CloneDestDrvSmallSize);
                return false;
            }

            if (!IsValidDriveTypeForClone())
            {
                ShowDriveMessage(Properties.Resources.CloneInvalidDrvTypes); 
                return false;
            }

            //
            // Enable clone button
            //
            btnCloneUSBKey.Enabled = true;
            // Every caller ignores the result; its effect is the button state and the warning
            // labels.
            return true;
        }

        /// <summary>
        /// Display message
        /// </summary>
        /// <param name="msg">mesage details which to be shown</param>
        private void ShowDriveMessage(string msg)
        {
            // The message is only logged, not shown to the user; what the user sees is the
            // disabled button.
            LogHandler.LogMessage(MSGTYPE.MSGERR, msg);
            btnCloneUSBKey.Enabled = false;
        }

        /// <summary>
        /// Cancels thread if busy
        /// </summary>
        public void CancelProcessing()
        {
            // Cancellation is requested only while a run is active.
            if (m_cloneUSBKey.IsBusy) m_cloneUSBKey.CancelAsync();
        }

        /// <summary>
        /// Set ProgresBar to start
        /// </summary>
        /// <param name="taskName">name of the task</param>
        /// <param name="status">status </param>
        private void SetPgrsBarToStart(string taskName, string status)
        {

            try
            {
                if (prgrssBarCloneUSBKey.InvokeRequired)
                {
                    SetPgrsBarToStartCloneUSBCallback d = new SetPgrsBarToStartCloneUSBCallback(SetPgrsBarToStart);
                    this.Invoke(d, new object[] { taskName, status });
                }
                else
                {
                    LogHandler.LogMessage("Start : " + taskName);

                    // The Win32 progress-bar state message puts the bar back into its normal
                    // state, undoing any earlier error state.
                    Utility.SendMessage(prgrssBarCloneUSBKey.Handle, Utility.PBM_SETSTATE, new IntPtr(Utility.PBST_NORMAL), IntPtr.Zero);
                    prgrssBarCloneUSBKey.ForeColor = Color.LimeGreen;
                    // Each start resets the bar to 0, so later SetValue increments are measured
                    // from zero.
                    prgrssBarCloneUSBKey.Value = 0;
                    lblPrgsBarDisplayText.Text = status;
                    // An "Error" task, in any case, turns the message red and leaves the task
                    // label unchanged; it starts no task, so the user can still pick another
                    // drive. Any other task disables the main source selector until
                    // SetPgrsBarToEnd enables it again.
                    if (taskName.ToUpper() == "ERROR")
                        lblPrgsBarDisplayText.ForeColor = Color.Red;
                    else
                    {
                        lblPrgsBarDisplayText.ForeColor = Color.Blue;
                        lblOverAllProgress.Text = taskName;
                        MainForm.TheMainForm.cmbBoxUSB.Enabled = false;
                        MainForm.TheMainForm.btnRefresh.Enabled = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to update ProgresBar");
            }
        }

        /// <summary>
        /// Set ProgresBar to end status
        /// </summary>
        /// <param name="IsSuccess"> which defines operation success or failed</param>
        /// <param name="status"> defines the status of the operation</param>

        private void SetPgrsBarToEnd(bool IsSuccess, string status)
        {

            try
            {
                if (prgrssBarCloneUSBKey.InvokeRequired)
                {
                    SetPgrsBarToEndCallback d = new SetPgrsBarToEndCallback(SetPgrsBarToEnd);
                    this.Invoke(d, new object[] { IsSuccess, status });                    
                }
                else
                {

                    LogHandler.LogMessage("End : " + status);
                    if (!IsSuccess)
                    {
                        // Puts the bar into its error state on failure.
                        // SetPgrsBarToStart sets the normal state, so each start puts the
                        // bar back into that state.
                        Utility.SendMessage(prgrssBarCloneUSBKey.Handle, Utility.PBM_SETSTATE, new IntPtr(Utility.PBST_ERROR), IntPtr.Zero);
                        prgrssBarCloneUSBKey.ForeColor = Color.Red;
                    }
                    // The bar is stepped by 10 until it reports its maximum, filling it whether
                    // the task succeeded or failed.
                    do
                    {
                        prgrssBarCloneUSBKey.Increment(10);
                    }
                    while (prgrssBarCloneUSBKey.Value != prgrssBarCloneUSBKey.Maximum);
                    // Adds whatever gap remains between the value and the maximum.
                    prgrssBarCloneUSBKey.Increment(prgrssBarCloneUSBKey.Maximum - prgrssBarCloneUSBKey.Value);

                    lblPrgsBarDisplayText.Text = status;
                    // Ending any task re-enables the main source selector and refresh button that
                    // SetPgrsBarToStart disabled.
                    MainForm.TheMainForm.cmbBoxUSB.Enabled = true;
                    MainForm.TheMainForm.btnRefresh.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Failed to update ProgresBar");
            }
        }

        public void OnSetProgressBar(object sender, ReportProgressEventArgs data)
        {
            // Progress from the worker's prepare step goes through the same clamped-delta path as
            // the other progress events.
            SetProgressBarValue(data.Percentage, data.Message);
        }

        private void FrmCloneUSBKey_VisibleChanged(object sender, EventArgs e)
        {
            // Only becoming visible triggers work; hiding the view does nothing.
            if (this.Visible)
            {
                try
                {
                    // Each side is reloaded only if a letter was stored earlier, so a view shown
                    // before any choice does no disk access.
                    if (!string.IsNullOrEmpty(m_sourceDriveLetter))
                    {
                        LoadSourceDriveDataInfo();
                    }
                    if (!string.IsNullOrEmpty(m_destinationDriveLetter))
                    {
                        LoadDestinationDriveDataInfo();
                    }
                    // The version check runs here because it was skipped while the view was
                    // hidden.
                    CheckIfVersionUpgradeRequiredOnUSBKey();
                }
                catch (System.Exception ex)
                {
                    LogHandler.LogException(ex, Properties.Resources.WrnDiskAssignMsg);
                }
            }
        }

        /// <summary>
        /// disabling configure button if its already configured.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCloneUSBKey_EnabledChanged(object sender, EventArgs e)
        {
            // While the configured flag is set, any change that enables the button is reverted at
            // once. Setting it to false fires this handler again, but the flag already holds the
            // button off, so nothing more changes.
            if (Utility.m_bIsUSBConfigured)
                btnCloneUSBKey.Enabled = false;
        }




        /// <summary>
        /// Validate the drive perform clone is possible
        /// </summary>
        /// <returns></returns>
        private bool IsValidDriveTypeForClone()
        {
            // The result is false only when a letter is empty or either drive fails validation.
            // Any pair of valid drives returns true, whatever their types.
            if (string.IsNullOrEmpty(m_sourceDriveLetter) ||
                string.IsNullOrEmpty(m_destinationDriveLetter))
                return false;

            DriveInfo driveInfo = null;
            if (!Utility.IsSelectedDriveValid(m_sourceDriveLetter, out driveInfo))
                return false;

            DriveInfo driveInfoDest = null;
            if (!Utility.IsSelectedDriveValid(m_destinationDriveLetter, out driveInfoDest))
                return false;

            if (driveInfo.DriveType == DriveType.Fixed && driveInfoDest.DriveType == DriveType.Fixed)
                return true;

            if (driveInfo.DriveType == DriveType.Removable && driveInfoDest.DriveType == DriveType.Removable)
                return true;

            return true;
        }

        private EArchTypeSelected DetermineArchTypeSrcUSB()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Determine architecture type.");
            try
            {

                // With no source, X86 is returned without touching the disk.
                if (string.IsNullOrEmpty(m_sourceDriveLetter))
                    return EArchTypeSelected.X86;

                string drivename = m_cloneUSBKey.ImgDataDrvSrc.ImagePartitionDrive; 

                // An EFI folder means X64. A drive with grub2, with grub, or with neither is
                // treated as X86.
                if (System.IO.Directory.Exists(drivename + "EFI"))
                {
                    return EArchTypeSelected.X64;
                }
                else if (System.IO.Directory.Exists(drivename + "grub2"))
                {
                    return EArchTypeSelected.X86;
                }
                else if (System.IO.Directory.Exists(drivename + "grub"))
                {
                    return EArchTypeSelected.X86;
                }
                return EArchTypeSelected.X86;
            }
            catch (System.Exception ex)
            {
                LogHandler.LogException(ex, "Determining arch type - FAILED");
                LogHandler.ShowMessage("Unable to determine architecture type.", MSGBOXTYPE.ERROR);
                // None is returned only after an exception, and it comes after an error box has
                // been shown.
                return EArchTypeSelected.None;
            }
        }

        private void CloneTabControl_Toggle(object sender, EventArgs e)
        {
            // Any click on the tab control rebuilds the network grid for whichever tab is now
            // selected.
            NetworkImagesGridClone.Rows.Clear();
            ShowNetworkPath();
        }

        private void ShowNetworkPath()
        {
            NetworkImagesGridClone.Rows.Clear();
           
            // The network list is filled only while the Network tab is selected. On the Local tab
            // the grid stays empty, so the button check at the end does not enable anything.
            if (tabControlClone.SelectedTab == tabnetwork)
            {
                tabControlClone.Enabled = true;
                // Without any listed source drive nothing is read, and the no-network warnings
                // keep their previous visibility.
                if (MainForm.TheMainForm.cmbBoxUSB.Items.Count > 0)
                {
                    // SelectedItem is appended directly to the folder name, so drive strings are
                    // expected to end with a backslash, such as "E:\". A folder without
                    // networkpath.txt counts as having no network paths.
                    if (!File.Exists(MainForm.TheMainForm.cmbBoxUSB.SelectedItem + "networkconfigfiles\\networkpath.txt"))
                    {
                        pic_NoNetoworkImage.Visible = true;
                        lbl_NoNetworkImage.Visible = true;
                    }
                    else
                    {
                        pic_NoNetoworkImage.Visible = false;
                        lbl_NoNetworkImage.Visible = false;
                        string[] networkPaths = File.ReadAllLines(MainForm.TheMainForm.cmbBoxUSB.SelectedItem + "networkconfigfiles\\networkpath.txt");

                        // An empty file shows the same warning as a missing file.
                        if (networkPaths.Length > 0)
                        {
                            Bitmap networkIcon = Properties.Resources.ico_location_Network;
                            // Every line in the file, blank lines included, becomes one row with
                            // the network icon.
                            for (int i = 0; i < networkPaths.Length; i++)
                            {
                                NetworkImagesGridClone.Rows.Add(networkIcon, networkPaths[i]);
                            }
                            foreach (DataGridViewRow row in NetworkImagesGridClone.Rows)
                            {
                                // Row heights are set after the rows are added because the
                                // template height applies only to the image grid.
                                row.Height = 45;
                            }
                        }
                        else
                        {
                            pic_NoNetoworkImage.Visible = true;
                            lbl_NoNetworkImage.Visible = true;
                        }
                    }
                }
            }
            // The same rule as in cmbBoxDestinationUSB_SelectedIndexChanged: network rows with
            // differing drives enable the Configure button.
            if (NetworkImagesGridClone.Rows.Count > 0 && !lblSameUsb.Visible)
            {
                btnCloneUSBKey.Enabled = true;
            }
        }



    }
}
