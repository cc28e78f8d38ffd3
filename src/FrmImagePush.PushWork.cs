/*
 * Prepares a USB drive for network image push and keeps this user control's screen in step with
 * that work. DoImagePushWork is the entry point: it checks the drive and image list, then chooses
 * to back up and format, format only, update in place or cancel. Except on update in place, it
 * then finalises the drive, restores any backup and processes the images through
 * BackgroundWorkerPush_DoWorkNEW. The steps share imagingStatus, backupAndFormatRes and
 * backupSuccessful, and each later step reads these to decide whether to run and what result to
 * return. NewConfig writes the encrypted network configuration, CopyConfigFiles lays down boot and
 * XML files, and ReadSelectedDrive refreshes drive sizes, the image grid and the architecture
 * buttons.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Diagnostics.Contracts;
using System.Management;
using System.Windows.Forms;
using USBImagingTool;
namespace USBImagingTool
{
    public partial class FrmImagePush : System.Windows.Forms.UserControl
    {
        #region Task Specific
        /// <summary>
        /// Finishes a task on the UI side: it clears the main form's in-progress flag, shows the
        /// success text at the end of the bar, hides the busy picture and records completion in
        /// TaskComplete as the string "true". The USB combo box and refresh button stay disabled
        /// afterwards, so the drive just configured cannot be swapped from this screen.
        /// </summary>
        private void CompleteTask()
        {
            MainForm.TheMainForm.TaskInProgress = false;
            SetPgrsBarToEnd(true, string.Format("Successfully configured the USB Drive. USB Drive can be removed"));
           
            my_pictureBoxCircle.Visible = false;
            TaskComplete = "true";
            MainForm.TheMainForm.cmbBoxUSB.Enabled = false;
            MainForm.TheMainForm.btnRefresh.Enabled = false;
        }

        /// <summary>
        /// Puts the control into its busy state before a push starts. It resets the bar, hides the
        /// image-adding controls and locks the architecture choice, tabs, grid and update button.
        /// It sets TaskInProgress before EnableControls(false) and before the main form's drive
        /// controls are turned off.
        /// </summary>
        private void DisableControls()
        {
            prgsBarCreateUSBKey.Visible = true;
            SetPgrsBarToStart(string.Empty, ERRTYPE.INFORMATION);            

            lblPrgsBarDisplayText.Visible = true;
            btn_AddNewImage.Visible = false;
            rdbtnx64.Enabled = false;
            rdbtnX86.Enabled = false;
            lblAddImage.Visible = false;         
            tabcontrolpush.Enabled = false;
            NetworkImagesGrid.Enabled = false;           
            btnUpdateUSBKeyPush.Enabled = false;
            MainForm.TheMainForm.TaskInProgress = true;
            EnableControls(false);
            this.EnableControl(MainForm.TheMainForm.cmbBoxUSB, false);
            this.EnableControl(MainForm.TheMainForm.btnRefresh, false);
        }
        #endregion

        /// <summary>
        /// Builds the network configuration on the image partition from ConfigUrl. Each entry is
        /// split on "&gt;&gt;&gt;" and must yield at least four fields, or indexing userData
        /// throws. Field 0 is written as SERVER, 1 as USERNAME and 2 as PASSWORD, and field 3 goes
        /// in as a raw line after a fixed PULL=0 line.
        /// </summary>
        private void NewConfig()
        {
            string[] userData;

            foreach (string url in ConfigUrl)
            {
                userData = url.Split(new[] { ">>>" }, StringSplitOptions.None);

                // Every line is appended, so networkconfig.txt collects all ConfigUrl entries in
                // order before it is read back and encrypted below.
                File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig.txt", "SERVER=" + userData[0] + "\n");
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Successfully configured network image from " + userData[0] + " to USB");
                File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig.txt", "USERNAME=" + userData[1] + "\n");
                File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig.txt", "PASSWORD=" + userData[2] + "\n");
                File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig.txt", "PULL=0\n");
                File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig.txt", userData[3] + "\n");

                // networkpath.txt gets one line per entry. For a server value holding ".rsp" the
                // text from the last dot onward is dropped, so \\srv\img\a.rsp becomes
                // \\srv\img\a. Other values are written unchanged.
                if (userData[0].Contains(".rsp"))
                {
                    File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt", userData[0].Substring(0, userData[0].LastIndexOf(".")) + "\r\n");
                }
                else
                {
                    File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt", userData[0] + "\r\n");
                }
            }

            // The plain text is read only after the loop, so one encryption covers all entries
            // together.
            string content = File.ReadAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig.txt");

            // init is called before ToolUtility.Salt is handed to the EncryptionHandler. The
            // encrypted text goes to the networkconfig file, which has no extension.
            ToolUtility utility = new ToolUtility();
            utility.init();

            EncryptionHandler handle = new EncryptionHandler(ToolUtility.Salt);
            string encryptedConfig = handle.Encrypt(content);

            File.WriteAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig", encryptedConfig);

            // The plain-text file is deleted only after the encrypted one is written, leaving
            // networkconfig in the folder. networkpath.txt is not deleted here and keeps its
            // appended lines.
            File.Delete(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig.txt");
            // arch.txt records the bit mode setting: a BitMode of 32 writes x86, and any other
            // value writes x86_64.
            if (Properties.Settings.Default.BitMode == 32)
            {
                File.WriteAllText(ImgDataDrvDest.ImagePartitionDrive + "\\template\\arch.txt", "x86");
            }
            else {
                File.WriteAllText(ImgDataDrvDest.ImagePartitionDrive + "\\template\\arch.txt", "x86_64");
            }

            // The whole networkconfigfiles folder, now holding the encrypted file, is mirrored to
            // the data partition. A failure here is only printed to standard error and does not
            // reach the caller.
            try
            {
                copyDirectory(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles", ImgDataDrvDest.TorritixTalnerelDataDrive  + "\\networkconfigfiles");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Lays down boot files and image-definition XML files from the application folder onto the
        /// image partition. kernel, template and OS_PLATFORM are overwritten every time, while
        /// initrd is copied only when no file of that name exists at the destination.
        /// </summary>
        private void CopyConfigFiles()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copying configure files to USB for network push");
           
            if (!File.Exists(ImgDataDrvDest.ImagePartitionDrive + "initrd"))
            {
                Utility.CopyDirectory(Application.StartupPath + "\\initrd", ImgDataDrvDest.ImagePartitionDrive + "initrd");
            }
            Utility.CopyDirectory(Application.StartupPath + "\\kernel", ImgDataDrvDest.ImagePartitionDrive + "kernel");
            File.Copy(Application.StartupPath + "\\OS_PLATFORM", ImgDataDrvDest.ImagePartitionDrive + "OS_PLATFORM", true);
            Utility.CopyDirectory(Application.StartupPath + "\\template", ImgDataDrvDest.ImagePartitionDrive + "template");
            // xmlfiles is deleted and recreated so it holds exactly the files copied below, with
            // nothing left over from an earlier configuration.
            if (Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "xmlfiles"))
            {
                Directory.Delete(ImgDataDrvDest.ImagePartitionDrive + "xmlfiles",true);
            }
            Directory.CreateDirectory(ImgDataDrvDest.ImagePartitionDrive + "xmlfiles");
            // Each *_comp.xml source is stored under a *_pushpull.xml name. The overwrite flag
            // lets a rerun replace existing copies.
            File.Copy(Application.StartupPath + "\\xmlfiles\\xpe_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\xpe_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wince_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wince_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wtos_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wtos_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\linux_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\linux_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_recovery_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\linux_ubuntu16_recovery_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_OS_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\linux_ubuntu16_OS_pushpull.xml", true);
           
            File.Copy(Application.StartupPath + "\\xmlfiles\\wes_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wes_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wes7_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wes7_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wes7p_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wes7p_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\we8sx_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\we8sx_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\we8s_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\we8s_pushpull.xml", true);

            // The plain definition files keep their source names on the drive.
            File.Copy(Application.StartupPath + "\\xmlfiles\\xpe.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\xpe.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wince.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wince.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wtos.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wtos.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\linux.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\linux.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_recovery.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\linux_ubuntu16_recovery.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_OS.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\linux_ubuntu16_OS.xml", true);


            File.Copy(Application.StartupPath + "\\xmlfiles\\wes.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wes.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wes7.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wes7.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\wes7p.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\wes7p.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\we8sx.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\we8sx.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\we8s.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\we8s.xml", true);

            // Not every source in this last group ends in _comp, but each target still takes a
            // _pushpull.xml name.
            File.Copy(Application.StartupPath + "\\xmlfiles\\xenith_comp.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\xenith_pushpull.xml", true);

            File.Copy(Application.StartupPath + "\\xmlfiles\\Janus_ubuntu.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\Janus_ubuntu_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\Janus_wtos.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\Janus_wtos_pushpull.xml", true);
            File.Copy(Application.StartupPath + "\\xmlfiles\\ubuntu.xml", ImgDataDrvDest.ImagePartitionDrive + "xmlfiles\\ubuntu_pushpull.xml", true);

        }
        /// <summary>
        /// Copies a folder tree recursively, creating missing target folders and overwriting
        /// existing files. Dst must not be empty, because its last character is read to decide
        /// whether to append the separator; for example, E:\net becomes E:\net\ before names are
        /// joined to it.
        /// </summary>
        public static void copyDirectory(string Src, string Dst)
        {
            if (!(Dst[Dst.Length - 1] == Path.DirectorySeparatorChar))
                Dst += Path.DirectorySeparatorChar;
            if (!Directory.Exists(Dst)) Directory.CreateDirectory(Dst);
            String[] Files = Directory.GetFileSystemEntries(Src);
            // Directory.Exists sorts the entries: folders recurse under the same name inside Dst,
            // and everything else is copied as a file.
            foreach (string Element in Files)
            {
                // Sub directories
                if (Directory.Exists(Element))
                    copyDirectory(Element, Dst + Path.GetFileName(Element));
                // Files in directory
                else
                    File.Copy(Element, Dst + Path.GetFileName(Element), true);
            }
        }

        /// <summary>
        /// Runs the whole push and reports through the progress bar, task-status events and the
        /// returned ExeResult. The Continue choice returns from inside the switch. The Backup and
        /// Format choices fall through to the shared finalise-and-process block. Any exception
        /// thrown in the try becomes an ERROR result in the catch.
        /// </summary>
        private ExeResult DoImagePushWork()
        {
          
            // m_prepareUsb must be set before GetMerlinVersionInUSBKey runs, because that method
            // reads its ImgDataDrvDest. A version below 1, including the -1 returned when the read
            // fails, later forces backup and format.
            m_prepareUsb = new PrepareUSB(ImgDataDrvDest);
            m_prepareUsb.ReportProgress += this.OnSetProgressBar;
            int merlinversion = GetMerlinVersionInUSBKey();
            // Reset at the start so that a restore is attempted only after a backup made in this
            // run.
            this.backupSuccessful = false;
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Configure USB Drive for image push.");

            try
            {
                DriveInfo selectedDrive = null;
                // The drive is checked first, so an invalid drive fails before any control is
                // locked.
                if (!Utility.IsSelectedDriveValid(this.DestDrive, out selectedDrive))
                {
                    LogHandler.ShowMessage("USB Drive is not available.", MSGBOXTYPE.ERROR);
                    SetPgrsBarToEnd(false, "USB Drive is not available.");
                    imagingStatus = ImagingStatus.Failed;
                    this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
                    return new ExeResult(ERRTYPE.ERROR, "USB not available");
                }

                // With no images listed there is nothing to push, so the update button is turned
                // off and the method returns.
                if (m_imageNodeList.Count == 0)
                {
                    lblPrgsBarDisplayText.Text = " ";
                    SetPgrsBarToStart("No images found on USB Drive.Add a new image to confiure the USB drive.", ERRTYPE.ERROR);
                    btnUpdateUSBKeyPush.Enabled = false;
                    imagingStatus = ImagingStatus.Failed;
                    this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
                    return new ExeResult(ERRTYPE.ERROR, "No image found"); 
                }

                // From here the drive selector, refresh and update button stay locked until a
                // completion or error path enables them again.
                EnableControls(false);
                this.EnableControl(MainForm.TheMainForm.cmbBoxUSB, false);
                this.EnableControl(MainForm.TheMainForm.btnRefresh, false);
                this.EnableControl(btnUpdateUSBKeyPush, false);
                this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, true));

                //Show the backup and format window
                m_frmBackupAndFormat = new FrmBackupAndFormat();
                // Format stays chosen only when none of the rules below override it and the dialog
                // is skipped because m_EbackupFormat is FormatOnly.
                BackupAndFormatDialogResult opRes = BackupAndFormatDialogResult.Format;

                // A required format chooses Backup, which here means back up, format and later
                // restore. So do a version below 1 and a true bCheckFormatRequired.
                // FormatSelectedDrive also chooses Backup and is reset, so it applies to one run
                // only.
                if (formatDriveRequired)
                {
                    opRes = BackupAndFormatDialogResult.Backup;
                }
                else if (!FormatSelectedDrive)
                {
                    if (merlinversion < 1)
                        {
                            opRes = BackupAndFormatDialogResult.Backup;
                        }

                    else
                    {
                        EArchTypeSelected ArchSelected = EArchTypeSelected.None;
                        bool shdFormat = false;
                        ArchSelected = arch_Selected();
                        // bCheckFormatRequired is given the drive and the architecture picked in
                        // the radio buttons.
                        shdFormat = this.bCheckFormatRequired(DestDrive, ArchSelected);

                        if (shdFormat)
                        {
                            opRes = BackupAndFormatDialogResult.Backup;
                        }
                        else
                        {
                            if (m_EbackupFormat != EBackupAndFormat.FormatOnly)
                            {
                                 // The dialog result is used only after m_DialogMessageEvent is
                                 // signalled, so this thread blocks until the dialog side sets it.
                                 opRes = m_frmBackupAndFormat.ShowDialog(m_DialogMessageEvent);
                                m_DialogMessageEvent.WaitOne();
                            }
                        }
                    }

                }

                else
                {
                    opRes = BackupAndFormatDialogResult.Backup;
                    FormatSelectedDrive = false;
                }

                string errMsg = null;
                switch (opRes)
                {
                    case BackupAndFormatDialogResult.Backup:
                        //Check whether backup is possible
                        if (!IsRequiredBackupSpaceAvailable())
                        {
                            EnableControls(true);
                            this.EnableControl(MainForm.TheMainForm.cmbBoxUSB, true);
                            this.EnableControl(MainForm.TheMainForm.btnRefresh, true);
                            this.EnableControl(btnUpdateUSBKeyPush, true);
                            imagingStatus = ImagingStatus.Failed;
                            this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
                            return new ExeResult(ERRTYPE.ERROR, "Not enough space available to backup");
                        }
                        else
                        {
                            DeleteImagesMarkedForDeletion();
                            // A user cancel during backup is not treated as an error. It skips the
                            // format here, and after the switch it skips finalising and only
                            // refreshes the form.
                            if (!BackupNEW(DestDrive) && this.backupAndFormatRes != EBackupAndFormatResult.UserCancelledBackupOperation)
                            {
                                errMsg = "Failed to backup USB Drive contents and format USB Drive.";
                                LogHandler.LogMessage(MSGTYPE.MSGERR, errMsg);
                                imagingStatus = ImagingStatus.Failed;
                                throw new Exception(errMsg);
                            }
                            if (this.backupAndFormatRes != EBackupAndFormatResult.UserCancelledBackupOperation)
                            {
                                // backupSuccessful is set before formatting so
                                // FinaliseUsbWorkCompletedNEW will restore the saved contents.
                                // This format runs with no prompt, passing false and an empty
                                // message.
                                backupSuccessful = true;
                                if (!FormatDriveNEW(DestDrive, false, ""))
                                {
                                    errMsg = "Failed to format USB Drive. Invalid partitions. Please check logs.";
                                    LogHandler.LogMessage(MSGTYPE.MSGERR, errMsg);
                                    imagingStatus = ImagingStatus.Failed;
                                    throw new Exception(errMsg);
                                }
                            }
                        }
                        break;
                    case BackupAndFormatDialogResult.Format:
                        // FormatDriveNEW asks the user with the given message, and its outcome is
                        // read from backupAndFormatRes rather than from its return value. A failed
                        // format or a user refusal throws and ends in the catch.
                        FormatDriveNEW(DestDrive, true, "Formatting the USB Drive will delete the existing data. Do you want to format?");
                        switch (backupAndFormatRes)
                        {
                            case EBackupAndFormatResult.FormatFailed:
                                errMsg = "Failed to format USB Drive. Invalid partitions. Please check logs. (2)";
                                LogHandler.LogMessage(MSGTYPE.MSGERR, errMsg);
                                imagingStatus = ImagingStatus.Failed;
                                throw new Exception(errMsg);
                            case EBackupAndFormatResult.UserCancelledFormatOperation:
                                this.imagingStatus = ImagingStatus.Cancelled;
                                throw new Exception("Operation was cancelled by user.");
                            default:
                                break;
                        }
                        break;
                    // Continue updates the drive in place without formatting. The bar spans 0 to
                    // 100 and starts at 10. Passing m_prepareUsb makes
                    // BackgroundWorkerPush_DoWorkNEW delete and recopy system files before
                    // processing images.
                    case BackupAndFormatDialogResult.Continue:
                        {
                            curTaskEndPos = 100;
                            curTaskStartPos = 0;
                            this.OnSetProgressBar(this, new ReportProgressEventArgs(10, "Started updating files..."));
                            imagingStatus = ImagingStatus.InProgress;
                            this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, true));
                            BackgroundWorkerPush_DoWorkNEW(m_prepareUsb);
                            // The outcome of the in-place update decides both the bar text and,
                            // further down, whether the drive is marked as configured.
                            if (imagingStatus != ImagingStatus.Failed)
                            {
                                this.Refresh();
                                SetPgrsBarToEnd(true, string.Format("Successfully configured the USB Drive. USB Drive can be removed"));
                                TaskComplete = "true";
                            }
                            else
                            {
                                SetPgrsBarToEnd(false, string.Format("Failed to configure USB drive."));
                            }
                            // ReadSelectedDrive(false) only refreshes the free and total sizes,
                            // since it returns before reloading images.
                            ReadSelectedDrive(false);
                            this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
                            // A failed update neither marks the USB Drive as configured nor returns success.
                            if (imagingStatus != ImagingStatus.Failed)
                                Utility.m_bIsUSBConfigured = true;
                            // UsbDetails runs through Invoke, so it executes on the main form's
                            // thread.
                            MainForm.TheMainForm.Invoke(new MethodInvoker(MainForm.TheMainForm.UsbDetails));
                            return imagingStatus == ImagingStatus.Failed ? new ExeResult(ERRTYPE.ERROR, "Failed to configure USB drive.") : new ExeResult(ERRTYPE.INFORMATION, "Over");
                        }
                    // Cancel sets Cancelled and then throws, so the catch reports it.
                    // UpdateFormOnComplete there replaces the bar text with its cancel message.
                    case BackupAndFormatDialogResult.Cancel:
                        string msg = "User has cancelled backup and format operation.";
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, msg);
                        imagingStatus = ImagingStatus.Cancelled;
                        btnUpdateUSBKeyPush.Enabled = true;
                        throw new Exception(msg);
                    default:
                        break;
                }
                // Shared path after Backup or Format: finalise the drive, restore any backup, then
                // process images. Passing null skips the system-file step. A failed finalise sets
                // Failed, which skips image processing.
                if (this.backupAndFormatRes != EBackupAndFormatResult.UserCancelledBackupOperation)
                {
                    bool isFinalised = DoFinaliseUsbWorkNEW();
                    FinaliseUsbWorkCompletedNEW(isFinalised);
                    if (imagingStatus != ImagingStatus.Failed && imagingStatus != ImagingStatus.Cancelled)
                        BackgroundWorkerPush_DoWorkNEW(null);
                    // imagingStatus is Successful here only when BackgroundWorkerPush_DoWorkNEW
                    // succeeded. Any other value, including Failed after a finalise failure, shows
                    // the failure text.
                    ReadSelectedDrive(false);
                    if (imagingStatus == ImagingStatus.Successful)
                    {
                        SetPgrsBarToEnd(true, string.Format("Successfully configured the USB Drive. USB Drive can be removed"));
                        MainForm.TheMainForm.Invoke(new MethodInvoker(MainForm.TheMainForm.UsbDetails));
                        TaskComplete = "true";
                    }
                    else
                    {
                        SetPgrsBarToEnd(false, string.Format("Failed to configure the USB Drive. USB Drive can be removed"));
                    }
                   
                }
                else
                {
                    // Reached when the user cancelled the backup. The form is refreshed and the
                    // controls enabled again, with no finalise or image step.
                    UpdateFormOnComplete();
                    EnableControls(true);
                    this.EnableControl(btnUpdateUSBKeyPush, true);
                }
            }

            catch (Exception ex)
            {
                // Every exception thrown inside the try ends here as an ERROR result carrying its
                // message. When the status is Cancelled, UpdateFormOnComplete overwrites the bar
                // text just set.
                LogHandler.LogException(ex, "Failed to prepare USB Drive for image push.");
                SetPgrsBarToEnd(false, ex.Message);
                this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
                UpdateFormOnComplete();
                this.EnableControl(btnUpdateUSBKeyPush, true);
                this.EnableControl(btn_AddNewImage, true);
                return new ExeResult(ERRTYPE.ERROR, ex.Message); 
            }
            // This is reached only through the shared path after the switch. The Continue case and
            // the error paths return earlier. A failed finalise or image step is not a success.
            if (imagingStatus != ImagingStatus.Failed)
                Utility.m_bIsUSBConfigured = true;
            this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
            return imagingStatus == ImagingStatus.Failed ? new ExeResult(ERRTYPE.ERROR, "Failed to configure the USB Drive.") : new ExeResult(ERRTYPE.INFORMATION, "Over"); 
        }

        /// <summary>
        /// Runs FinaliseUSBNEW and marks the run Failed when it returns false. The same value is
        /// then passed to FinaliseUsbWorkCompletedNEW.
        /// </summary>
        public bool DoFinaliseUsbWorkNEW()
        {
           
            bool finaliseSuccessful = FinaliseUSBNEW();
            if (!finaliseSuccessful)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to prepare USB Drive.");
                imagingStatus = ImagingStatus.Failed;
            }
            return finaliseSuccessful;
        }

       
        /// <summary>
        /// Restores the backed-up contents only when a backup was made in this run. A failed
        /// restore throws, and DoImagePushWork turns that into an ERROR result.
        /// </summary>
        public void FinaliseUsbWorkCompletedNEW(bool isFinalised)
        {
            // A failed finalise enables the controls again and returns before any restore.
            if (!isFinalised)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to prepare USB Drive.");
                imagingStatus = ImagingStatus.Failed;
                EnableControls(true);
                EnableRefreshControls(true);
                return;
            }
            if (this.backupSuccessful && !this.RestoreNEW(DestDrive))
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to restore USB Drive contents.");
                throw new Exception("Failed to restore USB Drive contents.");
            }
        }

        /// <summary>
        /// Reads the version from the initrd file on the image partition through
        /// Utility.GetMerlinVersionAsNumeric. Any exception, including one from an unset
        /// m_prepareUsb, is swallowed and -1 is returned.
        /// </summary>
        public int GetMerlinVersionInUSBKey()
        {
            try
            {
                string initrdFilePath = m_prepareUsb.ImgDataDrvDest.ImagePartitionDrive + Properties.Resources.RelativePathOfInitrd;
                FileInfo initrdFile = new FileInfo(initrdFilePath);
                return Utility.GetMerlinVersionAsNumeric(initrdFile);
            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// Runs the push steps on the calling thread and sets imagingStatus to Successful or Failed
        /// from their outcome. A non-null prepareUsbObject first deletes and recopies system files,
        /// and a failure there skips ProcessImages. Null goes straight to the images.
        /// </summary>
        private void BackgroundWorkerPush_DoWorkNEW(PrepareUSB prepareUsbObject)
        {
            bool isSuccessful = true;
            try
            {
                

                if (prepareUsbObject != null)
                {
                    SetPgrsBarToStart(string.Empty, ERRTYPE.INFORMATION);
                    isSuccessful = prepareUsbObject.DeleteMerlinContents();
                    if (isSuccessful)
                    {
                        isSuccessful = prepareUsbObject.CopyFiles(true);
                        if (!isSuccessful)
                            LogHandler.LogMessage(MSGTYPE.MSGERR, "Prepare USB Drive failed. Could not copy system files.");
                    }
                    else
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Prepare USB Drive failed. Could not delete system files.");
                    }
                }
                if (isSuccessful)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Prepare USB Drive for Image Push STARTED");
                    // BackgroundWorkerPush_Completed leaves imagingStatus as ToBeStarted; the
                    // assignment at the end of this method replaces that with Successful.
                    isSuccessful = ProcessImages();
                    if (isSuccessful)
                        this.BackgroundWorkerPush_Completed();
                }

            }
            catch (Exception)
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Prepare USB Drive failed. Could not copy images.");
                isSuccessful = false;
            }
            if (!isSuccessful)
                imagingStatus = ImagingStatus.Failed;
            else
                imagingStatus = ImagingStatus.Successful; 
        }

        /// <summary>
        /// Logs per-image results and updates the form after ProcessImages succeeds. Images marked
        /// for deletion are left out, and each remaining image is reported as Successful or Failed
        /// according to ExistInDrive.
        /// </summary>
        private void BackgroundWorkerPush_Completed()
        {
                       
            try
            {
                
                TalnerelImageDetails imgDetails = null;
                statusMsg += "Status of Images : \r\n";
                for (int i = 0, cnt = m_imageNodeList.Count; i < cnt; i++)
                {
                    imgDetails = m_imageNodeList[i];
                    if (!imgDetails.ToBeDeleted)
                    {
                        statusMsg += imgDetails.ImageName;
                        if (imgDetails.ExistInDrive)
                            statusMsg += " : Successful";
                        else
                            statusMsg += " : Failed";
                        statusMsg += "\n";
                       

                        // statusMsg is logged inside the loop, so each call logs all the text
                        // gathered so far; the second image's call, for example, logs both images'
                        // lines.
                        LogHandler.LogMessage(statusMsg);
                        
                    }
                    imgDetails = null;
                }
               
                SetPgrsBarToStart("Processing USB Drive for removal...", ERRTYPE.INFORMATION);
                // Only InProgress is promoted to Successful here; Cancelled and Failed are kept
                // for UpdateFormOnComplete.
                if(imagingStatus == ImagingStatus.InProgress && imagingStatus != ImagingStatus.Failed)
                {
                    imagingStatus = ImagingStatus.Successful;
                }
                UpdateFormOnComplete();
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Prepare USB Drive for Image Push completed.");
               
   

                // statusMsg is cleared only on this path, so after an exception it keeps its text
                // into the next run.
                statusMsg = "";
           
            }

            catch (Exception ex)
            {               
                LogHandler.LogException(ex, "Preparing USB Drive for Image Push");             
                
            }
            // Whatever happened above, the status is reset to ToBeStarted and listeners are told
            // the push is no longer running.
            imagingStatus = ImagingStatus.ToBeStarted;
            this.OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));

        }

        private void BackgroundWorkerPush_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// Sets the final bar text from imagingStatus. Failed leaves the text set by the failing
        /// step, and statuses without a case leave the bar untouched.
        /// </summary>
        private void UpdateFormOnComplete()
        {
            try
            {

                UpdateOverAllProgressText("Overall progress");
                switch (imagingStatus)
                {
                    case ImagingStatus.Failed:
                        {
                            break;
                        }
                    case ImagingStatus.Cancelled:
                        SetPgrsBarToEnd(false, "User has cancelled image push preparation.");
                        break;
                    case ImagingStatus.Successful:                      
                        SetPgrsBarToEnd(true, "Successfully prepared the USB Drive for image push. Please remove USB Drive.");
                        break;
                }
              


            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to load USB Drive. Please retry the operation.");
                LogHandler.ShowMessage(ex.Message, MSGBOXTYPE.ERROR);
                SetPgrsBarToEnd(false, ex.Message);
            }

        }

        /// <summary>
        /// Reads the selected drive's sizes and, when asked, reloads the image list and grid.
        /// Returns false for an invalid drive, missing drive information or a failed image load.
        /// </summary>
        private bool ReadSelectedDrive(bool isImageListRefreshRequired)
        {
            bool retVal = true;
            System.IO.DriveInfo driveInfo = null;
            if (!Utility.IsSelectedDriveValid(DestDrive, out driveInfo))
            {
                retVal = false;
                SetPgrsBarToStart("Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.", ERRTYPE.ERROR);
            }
            else
            {
                if (driveInfo == null)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to Get the Drive Information. Verify if USB Drive is connected to the system and try again.");
                    LogHandler.ShowMessage("Failed to Read the Drive Information. Verify if USB Drive is connected to the system and try again.", MSGBOXTYPE.ERROR);
                    return false;
                }
                // Sizes are stored in GiB, so 8,589,934,592 bytes gives 8.0.
                AvailableFreeSpaceOnUsb = (driveInfo.AvailableFreeSpace / (1024.0f * 1024.0f * 1024.0f));
                TotalSizeofUsb = ((((driveInfo.TotalSize) / 1024.0f) / 1024.0f) / 1024.0f);
                LogHandler.LogMessage("Drive : " + DestDrive);
                LogHandler.LogMessage("Available Free Space : " + AvailableFreeSpaceOnUsb.ToString());
                LogHandler.LogMessage("Total Size : " + TotalSizeofUsb.ToString());
              
                // With false the method returns here, so the image list and the architecture
                // buttons below are left as they are.
                if (!isImageListRefreshRequired)
                {
                    return retVal;
                }
                //Read and load the images from the key
                if (null != m_imageNodeList)
                {
                    m_imageNodeList.Clear();
                }

                // Images are loaded from the data partition, not from the image partition that
                // holds the configuration files.
                if (m_imageNodeList.LoadImagesFromDrive(ImgDataDrvDest.TorritixTalnerelDataDrive))
                {
                    if (m_imageNodeList.Count == 0)
                    {
                        LogHandler.LogMessage("No Images are present in the drive : " + DestDrive);
                    }
                    else
                    {
                        // SizeofImages is recomputed from zero as the sum of each image folder's
                        // size in GiB. Entries whose file is missing are neither counted nor added
                        // to the grid.
                        SizeofImages = 0;
                        LogHandler.LogMessage("Successfully loaded the images from the drive : " + DestDrive);
                        foreach (TalnerelImageDetails imageDetail in m_imageNodeList.ImageList)
                        {
                            if (null == imageDetail)
                                continue;

                            System.IO.FileInfo imgDetailFileInfo = new System.IO.FileInfo(imageDetail.FullPath);
                            if (imgDetailFileInfo != null && imgDetailFileInfo.Exists)
                            {
                                SizeofImages += Utility.DirectorySize(imgDetailFileInfo.Directory) / (1024.0f * 1024.0f * 1024.0f);
                                AddImageInfoToGrid(imageDetail);
                            }
                        }
                    }

                    EnableControls(true);
                }
                else
                {
                    LogHandler.LogMessage("Failed to read the images from the drive : " + DestDrive);
                    retVal = false;
                }
            }
            // Also reached after an invalid drive. The architecture buttons follow the image
            // partition layout: an EFI folder selects x64, and any other layout (grub2, grub or
            // neither) selects x86.
            String usbImageDataPartition = ImgDataDrvDest.ImagePartitionDrive;


            System.IO.DirectoryInfo efiFolder = new System.IO.DirectoryInfo(usbImageDataPartition + "EFI");
            if (efiFolder.Exists)
            {
                rdbtnx64.Checked = true;
                rdbtnX86.Checked = false;
            }
            else if (System.IO.Directory.Exists(usbImageDataPartition + "grub2"))
            {
                rdbtnx64.Checked = false;
                rdbtnX86.Checked = true;
            }
            else if (System.IO.Directory.Exists(usbImageDataPartition + "grub"))
            {
                rdbtnx64.Checked = false;
                rdbtnX86.Checked = true;
            }
            else
            {
                rdbtnx64.Checked = false;
                rdbtnX86.Checked = true;
            }    

            return retVal;
        }

        /// <summary>
        /// Searches depth-first for fileName under directory. A match needs exact string equality
        /// with the combined path, such as D:\a\b.img. A missing directory gives false, and the
        /// search stops at the first subfolder that holds the file.
        /// </summary>
        public bool CheckIfFileExists(string fileName, string directory)
        {
            bool isFileExists = false;
            string fileNameToCheck = System.IO.Path.Combine(directory, fileName);

            //Check if directory exists
            if (System.IO.Directory.Exists(directory))
            {
                //Check if file exists in the root dir
                isFileExists = System.IO.Directory.GetFiles(directory).Any(fileNameFound => { return fileNameFound == fileNameToCheck; });
                if (!isFileExists)
                {
                    foreach (string subdirectory in System.IO.Directory.GetDirectories(directory))
                    {
                        isFileExists = CheckIfFileExists(fileName, subdirectory);
                        if (isFileExists)
                        {
                            break;
                        }
                    }
                }
            }

            return isFileExists;
        }

        /// <summary>
        /// Returns the text between the first &lt;masterKey&gt; and the first &lt;/masterKey&gt; in
        /// the file. The 11 skips the opening tag's characters, so
        /// "&lt;masterKey&gt;abc&lt;/masterKey&gt;" gives nStart 11, nEnd 14 and the result "abc".
        /// A missing closing tag makes the length negative, and Substring throws.
        /// </summary>
        public static string GetSecurityKey(string filename)
        {
            string key = string.Empty;
            string SecurityKeyFileContent = File.ReadAllText(filename);
            int nStart = SecurityKeyFileContent.IndexOf("<masterKey>") + 11;
            int nEnd = SecurityKeyFileContent.IndexOf("</masterKey>");
            key = SecurityKeyFileContent.Substring(nStart, nEnd - nStart);

            return key;
        }
    }
}
