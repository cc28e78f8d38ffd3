/*
 * Prepares a USB drive for an image push and, for network images, records server access on it. The
 * local path backs up, formats and restores the drive and applies each image's add, update or
 * delete action. The network path reads an HTTP directory listing with typed credentials, adds a
 * grid row and a ConfigUrl entry per image, then installs boot files and writes an encrypted
 * network config. The methods share state through fields: the drive-work calls leave their outcome
 * in backupAndFormatRes, failures set imagingStatus to Failed, and ConfigUrl is filled by
 * btnLogin_Click, then read and cleared by CreatePath.
 */
namespace USBImagingTool
{
    using Properties;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;


    public partial class FrmImagePush : UserControl
    {
        #region Push methods

        /// <summary>
        /// Runs the restore on the DestDrive field, not on the drive argument, and learns the
        /// outcome by reading backupAndFormatRes once the direct call returns. Only
        /// RestoreSuccessful yields true. RestoreFailed yields false with a message, and any other
        /// value throws into the catch below, which also shows an error and returns false.
        /// </summary>
        private bool RestoreNEW(string drive)
        {
            bool operationSucceeded = false;
            try
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Restoring USB Drive contents.");
                SetPgrsBarToStart("Restoring USB Drive contents.", ERRTYPE.INFORMATION);
                bgWorkerRestoreDrive_DoWorkNEW(DestDrive);

                switch (backupAndFormatRes)
                {
                    case EBackupAndFormatResult.RestoreSuccessful:
                        {
                            SetPgrsBarToEnd(true, "Successfully restored the contents of the USB Drive.");
                            string destFolder = ImgDataDrvDest.ImagePartitionDrive;
                            // On success the marker template\arch.txt on the image partition is
                            // written from Settings BitMode: 32 gives "x86", and any other value,
                            // such as 64, gives "x86_64".
                            if (Settings.Default.BitMode == 32)
                            {
                                File.WriteAllText(destFolder + "\\template\\arch.txt", "x86");
                            }
                            else
                            {
                                File.WriteAllText(destFolder + "\\template\\arch.txt", "x86_64");
                            }
                            operationSucceeded = true;
                        }
                        break;
                    case EBackupAndFormatResult.RestoreFailed:
                        LogHandler.ShowMessage("Failed to restore the USB Drive contents.", MSGBOXTYPE.ERROR);
                        SetPgrsBarToEnd(false, "Failed to restore the USB Drive contents.");
                        operationSucceeded = false;
                        break;
                    default:
                        operationSucceeded = false;
                        throw new Exception("Invalid operation");
                }

            }
            catch (Exception e)
            {
                LogHandler.LogException(e, "Failed to restore the USB Drive : " + DestDrive);
                LogHandler.ShowMessage("Failed to restore the USB Drive : " + DestDrive, MSGBOXTYPE.ERROR);
                SetPgrsBarToEnd(false, "Failed to restore the USB Drive contents.");
                operationSucceeded = false;
            }
            return operationSucceeded;
        }

        /// <summary>
        /// Backs up the given drive and reads the outcome from backupAndFormatRes after the call.
        /// The switch has no case for UserCancelledBackupOperation, so a cancel reaches the catch
        /// through the default throw.
        /// </summary>
        private bool BackupNEW(string drive)
        {
            bool operationSucceeded = false;

            try
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Backing-up the contents of the USB Drive.");
                SetPgrsBarToStart("Backing-up the contents of the USB Drive.", ERRTYPE.INFORMATION);
                bgWorkerCopyDrive_DoWorkNEW(drive);

                switch (backupAndFormatRes)
                {
                    case EBackupAndFormatResult.BackUpSuccessful:
                        {
                            SetPgrsBarToEnd(true, "Copying the contents of the USB Drive.");
                            operationSucceeded = true;
                        }
                        break;
                    case EBackupAndFormatResult.BackUpFailed:
                        LogHandler.ShowMessage(Resources.ErrBackupFailure, MSGBOXTYPE.ERROR);
                        SetPgrsBarToEnd(false, Resources.ErrBackupFailure);
                        operationSucceeded = false;
                        break;
                    default:
                        operationSucceeded = false;
                        throw new Exception("Invalid operation");
                }

            }
            catch (Exception e)
            {
                // A cancel by the user is only logged and shown on the progress bar; every other
                // failure also shows an error box naming DestDrive.
                if (backupAndFormatRes == EBackupAndFormatResult.UserCancelledBackupOperation)
                {
                    LogHandler.LogException(e, "Back-up operation is cancelled by user.");
                    SetPgrsBarToEnd(false, "User has cancelled the back-up operation.");
                }
                else
                {
                    LogHandler.LogException(e, Resources.ErrBackupFailure + " (" + DestDrive + ")");
                    LogHandler.ShowMessage(Resources.ErrBackupFailure + " (" + DestDrive + ")", MSGBOXTYPE.ERROR);
                    SetPgrsBarToEnd(false, Resources.ErrBackupFailure);
                }

                operationSucceeded = false;
            }

            return operationSucceeded;
        }

        /// <summary>
        /// Formats DestDrive (the drive argument is not used) after an optional prompt. With
        /// warnUser the question goes through ShowDialogMessage, and this thread blocks on
        /// m_DialogMessageEvent until the answer is placed in m_diagResult. Only an answer of No
        /// cancels, recording UserCancelledFormatOperation. Yes, or any other answer, goes on to
        /// format. Without warnUser the call proceeds as if Yes were chosen.
        /// </summary>
        private bool FormatDriveNEW(string drive, bool warnUser, string msg)
        {
            bool operationSucceeded = false;

            try
            {

                DialogResult UserResponse = DialogResult.None;

                if (warnUser)
                {
                    ShowDialogMessage(msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    m_DialogMessageEvent.WaitOne();
                    UserResponse = m_diagResult;
                }
                else
                {
                    UserResponse = DialogResult.Yes;
                }

                if (UserResponse == DialogResult.No)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "User has cancelled the USB Drive format request. Cancelling the preparation of USB Drive for image push.");
                    backupAndFormatRes = EBackupAndFormatResult.UserCancelledFormatOperation;
                    operationSucceeded = false;
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Formatting the USB Drive.");
                    SetPgrsBarToStart("Formatting the USB Drive.", ERRTYPE.INFORMATION);
                    bgWorkerFormatDrive_DoWorkNEW(DestDrive);

                    // As with backup and restore, any outcome other than FormatSuccessful or
                    // FormatFailed throws into the catch; FormatFailed returns false without a
                    // message box.
                    switch (backupAndFormatRes)
                    {
                        case EBackupAndFormatResult.FormatSuccessful:
                            {
                                SetPgrsBarToEnd(true, "Successfully formatted the USB Drive.");
                                operationSucceeded = true;
                            }
                            break;
                        case EBackupAndFormatResult.FormatFailed:
                            SetPgrsBarToEnd(false, "Failed to format USB Drive.");
                            operationSucceeded = false;
                            break;
                        default:
                            operationSucceeded = false;
                            throw new Exception("Invalid operation");
                    }
                }
            }
            catch (Exception e)
            {
                String path = FrmImagePull.GetBackupPath();

                // A backup made in this run holds the drive's contents, so it is kept.
                if (Directory.Exists(path) && !backupSuccessful)
                {
                    Directory.Delete(path, true);
                }

                LogHandler.LogException(e, "Failed to format the USB Drive : " + DestDrive);
                LogHandler.ShowMessage("Failed to format the USB Drive : " + DestDrive, MSGBOXTYPE.ERROR);
                SetPgrsBarToEnd(false, "Failed to format the USB Drive.");
                operationSucceeded = false;
                e = null;
            }

            return operationSucceeded;
        }

        /// <summary>
        /// Deletes from the drive every image flagged ToBeDeleted, whether or not ExistInDrive is
        /// set, then drops the successful ones from m_imageNodeList.ImageList. The removal runs in
        /// a second loop over a separate list, so the first foreach never sees its own list change.
        /// A failed delete leaves the image in the list and sets imagingStatus to Failed without
        /// stopping the loop.
        /// </summary>
        private void DeleteImagesMarkedForDeletion()
        {
            IList<TalnerelImageDetails> deletedImages = new List<TalnerelImageDetails>();
            if (m_imageNodeList != null && null != m_imageNodeList.ImageList)
            {
                foreach (TalnerelImageDetails image in m_imageNodeList.ImageList)
                {
                    if (image.ToBeDeleted)
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "Delete the image in USB Drive");
                        SetPgrsBarToStart("Deleting the image{" + image.ImageName + "} ...", ERRTYPE.INFORMATION);
                        if (image.DeleteImageInUSBKey(ImgDataDrvDest.TorritixTalnerelDataDrive))
                        {
                            SetPgrsBarToEnd(true, "Sucessfully deleted the image : " + image.ImageName);
                            deletedImages.Add(image);
                        }
                        else
                        {
                            SetPgrsBarToEnd(false, "Failed to deleted the image : " + image.ImageName);
                            imagingStatus = ImagingStatus.Failed;
                        }
                    }
                }
            }
            // Example: of three flagged images, if the second fails to delete, only that one is
            // left in ImageList.
            foreach (TalnerelImageDetails deletedImage in deletedImages)
            {
                if (m_imageNodeList != null && null != m_imageNodeList.ImageList)
                {
                    if (m_imageNodeList.ImageList.Contains(deletedImage))
                    {
                        m_imageNodeList.ImageList.Remove(deletedImage);
                    }
                }
            }
        }

        /// <summary>
        /// Walks ImageList once and picks one action per image from ExistInDrive, ToBeDeleted and
        /// IsEdited. Images already on the drive are deleted or updated, and new ones are either
        /// discarded or added. Returns true only if no step failed. A failed delete, or an
        /// exception, marks failure and moves on to the next image. A failed update or add ends the
        /// loop and leaves later images unprocessed.
        /// </summary>
        private bool ProcessImages()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Processing the images...");
            SetPgrsBarToStart("Preparing USB...", ERRTYPE.INFORMATION);
            bool operationSucceeded = true;

            foreach (TalnerelImageDetails image in m_imageNodeList.ImageList)
            {
                try
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Processing image : " + image.ImageName);
                    UpdateOverAllProgressText("Processing image : " + image.ImageName);

                    if (image.ExistInDrive)
                    {
                        if (image.ToBeDeleted)
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Delete the image in USB Drive");
                            SetPgrsBarToStart("Deleting the image{" + image.ImageName + "} ...", ERRTYPE.INFORMATION);
                            if (image.DeleteImageInUSBKey(ImgDataDrvDest.TorritixTalnerelDataDrive))
                            {
                                SetPgrsBarToEnd(true, "Sucessfully deleted the image : " + image.ImageName);
                            }
                            else
                            {
                                SetPgrsBarToEnd(false, "Failed to deleted the image : " + image.ImageName);
                                imagingStatus = ImagingStatus.Failed;
                                operationSucceeded = false;
                            }
                        }
                        else if (image.IsEdited)
                        {
                            // Edited images are rewritten in place; images on the drive that are
                            // neither flagged nor edited need no work.
                            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Update the image in USB Drive");
                            SetPgrsBarToStart("Updating the image{" + image.ImageName + "} ...", ERRTYPE.INFORMATION);
                            if (image.UpdateImageOnUSBKey(ImgDataDrvDest.TorritixTalnerelDataDrive))
                            {
                                SetPgrsBarToEnd(true, "Sucessfully updated the image : " + image.ImageName);
                            }
                            else
                            {
                                SetPgrsBarToEnd(false, "Failed to update the image : " + image.ImageName);
                                imagingStatus = ImagingStatus.Failed;
                                operationSucceeded = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // An image not yet on the drive but flagged for deletion is never copied.
                        // For an I2D image the folder holding FullPath is removed recursively,
                        // e.g. FullPath C:\imgs\A\a.i2d clears C:\imgs\A. Other image types just
                        // report success.
                        if (image.ToBeDeleted)
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Delete the image in USB Drive");
                            SetPgrsBarToStart("Deleting the image{" + image.ImageName + "} ...", ERRTYPE.INFORMATION);
                            if (image.ImageType == EImageType.I2D)
                            {
                                FileInfo fInfo = new FileInfo(image.FullPath);
                                String parentFolder = fInfo.DirectoryName;
                                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Clearing folder : " + parentFolder);
                                Directory.Delete(parentFolder, true);
                            }
                            SetPgrsBarToEnd(true, "Sucessfully deleted the image : " + image.ImageName);
                        }
                        else
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Add the image to USB Drive");
                            SetPgrsBarToStart("Adding the image{" + image.ImageName + "} ...", ERRTYPE.INFORMATION);
                            // AddImageToUSBKey receives the progress bar control as well as the
                            // destination drive data.
                            if (image.AddImageToUSBKey(ImgDataDrvDest, prgsBarCreateUSBKey))
                            {
                                SetPgrsBarToEnd(true, "Sucessfully added the image : " + image.ImageName);
                            }
                            else
                            {
                                SetPgrsBarToEnd(false, "Failed to add the image : " + image.ImageName);
                                imagingStatus = ImagingStatus.Failed;
                                operationSucceeded = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception affects only the current image: it is logged, the run is marked
                    // failed and the loop goes on.
                    LogHandler.LogException(e, "Failed to Process Image : " + image.ImageName);
                    imagingStatus = ImagingStatus.Failed;
                    operationSucceeded = false;
                }
            }
            return operationSucceeded;
        }

        /// <summary>
        /// Shows the progress controls, then copies the grub files through m_prepareUsb and, only
        /// if that works, the XML files. curTaskStartPos and curTaskEndPos frame this task as 0 to
        /// 100 while it runs and are reset to 0 afterwards. Either failure, a false return or an
        /// exception, ends the bar as failed and sets imagingStatus to Failed.
        /// </summary>
        private bool FinaliseUSBNEW()
        {
            bool operationSucceeded = false;
            btn_AddNewImage.Visible = false;
            lblAddImage.Visible = false;

            prgsBarCreateUSBKey.Visible = true;
            lblPrgsBarDisplayText.Visible = true;
            lbl_OverAllProgress.Visible = true;
            try
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Preparing the USB Drive");
                UpdateOverAllProgressText("Preparing USB");
                SetPgrsBarToStart("Preparing USB...", ERRTYPE.INFORMATION);
                curTaskStartPos = 0;
                curTaskEndPos = 100;

                if (m_prepareUsb.CopyFiles(true))
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copied grub files");
                    if (m_prepareUsb.CopyXMLFiles())
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "Updated xml files");
                        operationSucceeded = true;
                    }
                    else
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to update xml files");
                    }
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to copy grub files");
                }
                // Detaches OnSetProgressBar from m_prepareUsb.ReportProgress; removing a handler
                // that is not attached is a no-op for a C# event.
                m_prepareUsb.ReportProgress -= this.OnSetProgressBar;
                curTaskStartPos = 0;
                curTaskEndPos = 0;
            }
            catch (Exception e)
            {
                LogHandler.LogException(e, "Failed to prepare the USB Drive.");
                operationSucceeded = false;
            }

            if (operationSucceeded)
            {
                SetPgrsBarToEnd(true, "Preparing USB Drive successful.");
            }
            else
            {
                SetPgrsBarToEnd(false, "Failed to prepare USB Drive.");
                imagingStatus = ImagingStatus.Failed;
            }

            return operationSucceeded;
        }

        /// <summary>
        /// Sums Size over images that are already on the drive and not flagged for deletion; images
        /// still to be added are not counted. Example: a kept on-drive image of 4 GB, a flagged
        /// on-drive image of 2 GB and a new 3 GB image give 4 GB. A null list or ImageList gives 0,
        /// and null entries are skipped.
        /// </summary>
        private long GetTotalSizeOfImageToBeBackedUp()
        {
            long totalImageSize = 0;
            if (m_imageNodeList != null && null != m_imageNodeList.ImageList)
            {
                foreach (TalnerelImageDetails image in m_imageNodeList.ImageList)
                {
                    if (!(null == image))
                    {
                        if (image.ExistInDrive && !image.ToBeDeleted)
                        {
                            totalImageSize += image.Size;
                        }
                    }
                }
            }
            return totalImageSize;
        }

        /// <summary>
        /// Returns true only when the drive holding Settings TempBackUpPath has strictly more free
        /// space than GetTotalSizeOfImageToBeBackedUp. Example: 10 GB needed with exactly 10 GB
        /// free fails. The backup folder must exist; otherwise the progress bar shows the
        /// invalid-path error and false is returned.
        /// </summary>
        private bool IsRequiredBackupSpaceAvailable()
        {
            bool retVal = false;
            DriveInfo destDrInfo = new DriveInfo(DestDrive);
            DirectoryInfo backupPath = new DirectoryInfo(Settings.Default.TempBackUpPath);

            if (null == backupPath || !backupPath.Exists)
            {
                SetPgrsBarToStart(Resources.InvalidBackupPathMessage, ERRTYPE.ERROR);
                return retVal;
            }

            // Free space is read from the backup path's root drive, e.g. D:\ for D:\Temp\Backup,
            // not from the folder itself.
            DriveInfo backupDrInfo = new DriveInfo(backupPath.Root.Name);
            try
            {
                if (backupDrInfo != null)
                {
                    double totalImageSizeToBeBackedUp = GetTotalSizeOfImageToBeBackedUp();
                    if (backupDrInfo.TotalFreeSpace > (long)totalImageSizeToBeBackedUp)
                    {
                        retVal = true;
                    }
                    else
                    {
                        SetPgrsBarToStart(Resources.NotEnoughBackupSpaceMessage, ERRTYPE.ERROR);
                    }
                }
            }
            catch (DriveNotFoundException ex)
            {
                // A missing drive is reported in a message box and leaves the result false.
                MessageBox.Show(Resources.InvalidBackupPathMessage + "\r\n" + ex.Message, Resources.LblAppTitlePush, MessageBoxButtons.OK);
            }

            return retVal;
        }


        #endregion

        #region UI Event handlers

        /// <summary>
        /// Handles the Update button for both tabs. Pending network deletions run first and lock
        /// the architecture choice. On the network tab, a Standard and an Upgrade image that share
        /// their first three characters block the push and restore the controls; otherwise the
        /// drive is checked for boot folders and the network background worker starts. On the local
        /// tab the push worker starts only when the image grid has rows.
        /// </summary>
        public void btnUpdateUSBKeyPush_Click(object sender, EventArgs e)
        {

            DisableControls();
            List<string> NetImages = new List<string>();
            if (NetworkDeleteList.Count > 0)
            {
                DeleteNetworkImage();
                rdbtnx64.Enabled = false;
                rdbtnX86.Enabled = false;
            }
            if (tabcontrolpush.SelectedTab == tabnetwork && NetworkImagesGrid.Rows.Count > 0)
            {
                DisableControls();

                // Each name cell that contains "_standard" or "_upgrade", case-insensitively, adds
                // its first three characters. Such a name is at least nine characters long, so
                // Substring(0, 3) stays in range. A name containing both markers adds its prefix
                // twice.
                foreach (DataGridViewRow row in NetworkImagesGrid.Rows)
                {
                    if (row.Cells[1].Value.ToString().ToLower().Contains("_standard"))
                    {
                        NetImages.Add(row.Cells[1].Value.ToString().Substring(0, 3));
                    }
                    if (row.Cells[1].Value.ToString().ToLower().Contains("_upgrade"))
                    {
                        NetImages.Add(row.Cells[1].Value.ToString().Substring(0, 3));
                    }
                }


                // Keeps every prefix seen more than once. Example: "X64_Standard" and
                // "X64_Upgrade" both yield "X64", which is reported as a duplicate.
                List<string> duplicatePrefixes = NetImages.GroupBy(x => x).Where(x => x.Count() > 1).Select(x => x.Key).ToList();
                DialogResult result;

                if (duplicatePrefixes.Count > 0)
                {
                    MessageBox.Show("Delete either one of Standard/Upgrade before Continuing", "Torritix Talnerel USB Imaging Tool - Push");
                    MainForm.TheMainForm.TaskInProgress = false;
                    btnUpdateUSBKeyPush.Enabled = true;
                    EnableControls(true);
                    EnableControl(MainForm.TheMainForm.cmbBoxUSB, true);
                    EnableControl(MainForm.TheMainForm.btnRefresh, true);
                    tabcontrolpush.Enabled = true;
                    btn_AddNewImage.Visible = true;
                    prgsBarCreateUSBKey.Visible = false;
                    lbl_OverAllProgress.Visible = false;
                    lblPrgsBarDisplayText.Visible = false;
                    NetworkImagesGrid.Enabled = true;
                    lblAddImage.Visible = true;
                }
                else
                {
                    // A drive whose image partition has neither a grub2 nor an EFI folder is
                    // treated as needing a format, and the user must agree before the worker
                    // starts.
                    if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2") && !Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                    {
                        result = MessageBox.Show("USB Drive needs formatting and all data will be erased. Do you want to continue preparing the USB Drive?", "Torritix Talnerel USB Imaging Tool - Push", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            lblPrgsBarDisplayText.Text = "Formatting USB drive";
                            MyBackGroundWorker2.RunWorkerAsync();
                        }
                        else if (result == DialogResult.No)
                        {
                            CancelProcess();
                        }
                    }
                    else
                    {
                        // With a boot folder present the worker starts without a prompt and the
                        // task is marked in progress.
                        MainForm.TheMainForm.TaskInProgress = true;
                        MyBackGroundWorker2.RunWorkerAsync();
                    }
                }
            }
            else if (tabcontrolpush.SelectedTab == tablocal)
            {
                LogHandler.LogMessage("__________________________________________________________EXECUTE PUSH");
                if (dataGridViewImagesPush.RowCount != 0)
                {

                    MyBackgroundWorker.RunWorkerAsync();

                }
                else
                {
                    MessageBox.Show(Resources.PushButtonPreChecknoImage, Resources.LblAppTitlePush, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
        }

        /// <summary>
        /// Restores the controls after a declined prompt. It clears TaskInProgress, ends the
        /// progress bar as cancelled, and re-enables the push button, the tab control, and the main
        /// form's drive list and refresh button.
        /// </summary>
        private void CancelProcess()
        {
            MainForm.TheMainForm.TaskInProgress = false;
            SetPgrsBarToEnd(false, "User cancelled the operation.");
            btnUpdateUSBKeyPush.Enabled = true;
            EnableControls(true);
            EnableControl(MainForm.TheMainForm.cmbBoxUSB, true);
            EnableControl(MainForm.TheMainForm.btnRefresh, true);
            tabcontrolpush.Enabled = true;
        }

        /// <summary>
        /// Returns one fixed pattern for any url. It matches an uppercase &lt;A HREF ...&gt; anchor
        /// up to the next &lt;/A&gt; and captures the link text in group 1. Without
        /// RegexOptions.IgnoreCase, lowercase tags do not match.
        /// </summary>
        public static string GetDirectoryListingRegexForUrl(string url)
        {
            return "(?:<A HREF.*?>)(.*?)<\\/A>";
        }


        #region Network Boot Traversal

        /// <summary>
        /// Scans the anchors of a directory listing. Each anchor mentioning commandsXml.xml or .rsp
        /// sets ConfigFile to its link text, so the last such anchor wins, and each .rsp anchor is
        /// also added to HttpCommonList. More than one .rsp sets CommonImage to "1"; otherwise
        /// CommonImage keeps the value the caller set. Example: anchors a.rsp and b.rsp give
        /// HttpCommonList {a.rsp, b.rsp}, ConfigFile b.rsp and CommonImage "1".
        /// </summary>
        private void FolderMatch(MatchCollection matches)
        {
            HttpCommonList.Clear();
            foreach (Match match in matches)
            {
                if (match.ToString().Contains("commandsXml.xml") || match.ToString().Contains(".rsp"))
                {
                    // The replacement keeps only the text between the opening tag and the closing
                    // </A>, turning <A HREF="a.rsp">a.rsp</A> into a.rsp.
                    ConfigFile = Regex.Replace(match.ToString(), "<A\\b[^>]+>([^<]*(?:(?!</a)<[^<]*)*)</A>", "$1");

                }
                if (match.ToString().Contains(".rsp"))
                {
                    HttpCommonList.Add(ConfigFile);
                }
            }
            if (HttpCommonList.Count > 1)
            {

                CommonImage = "1";
            }
        }

        /// <summary>
        /// Reads the directory listing of the typed network path with the typed credentials, checks
        /// the image found there against the selected architecture as AddNewImage does, and adds
        /// it to the network grid and to ConfigUrl.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            string listing;
            url = txtNetwork.Text.TrimEnd('/') + "/";
            ConfigFile = "";
            // CommonImage is reset here because FolderMatch only ever sets it to "1".
            CommonImage = "0";
            WebClient client = new WebClient();
            client.Credentials = new NetworkCredential(txtUsername.Text, txtPassword.Text);
            try
            {
                // Any download failure, such as rejected credentials or an unreachable host, only
                // shows the invalid-credentials label and stops.
                listing = client.DownloadString(url);
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to read the network path " + url);
                lblinvalidcred.Visible = true;
                return;
            }
            lblinvalidcred.Visible = false;
            FolderMatch(Regex.Matches(listing, GetDirectoryListingRegexForUrl(url)));
            ConfiguredArch = rdbtnx64.Checked ? "x64" : "x86";
            InvalidArch = "The selected image is not compatible to " + (rdbtnx64.Checked ? "64" : "32") + " bit architecture";
            // With several .rsp files each one is checked and added; otherwise the single
            // ConfigFile is used.
            foreach (string image in (CommonImage == "1" ? HttpCommonList : new List<string> { ConfigFile }))
            {
                try
                {
                    // Each image file is downloaded to a temporary file, read for its security key
                    // and then deleted.
                    string keyFile = Path.GetTempFileName();
                    client.DownloadFile(url + image, keyFile);
                    string securityKey = GetSecurityKey(keyFile);
                    File.Delete(keyFile);
                    // When the listing names boot files, they decide the architecture: the x64
                    // choice needs initrd64.pxe and the x86 choice needs initrd.pxe, so a listing
                    // with only bootloader.img fails either way. Otherwise
                    // IsSecurityKeyArchMismatch decides from the security key.
                    if (listing.Contains("initrd64.pxe") || listing.Contains("initrd.pxe") || listing.Contains("bootloader.img"))
                    {
                        ArchMismatch = listing.Contains(rdbtnx64.Checked ? "initrd64.pxe" : "initrd.pxe") ? 0 : 1;
                    }
                    else
                    {
                        ArchMismatch = TalnerelImageDetails.IsSecurityKeyArchMismatch(securityKey, rdbtnx64.Checked) ? 1 : 0;
                    }
                }
                catch (Exception ex)
                {
                    // Both this return and the mismatch return below leave in place the rows and
                    // ConfigUrl entries already added for earlier images.
                    LogHandler.LogException(ex, "Invalid network image " + url + image);
                    MessageBox.Show("Invalid Image.", "Torritix Talnerel USB Imaging Tool - Push");
                    return;
                }
                if (ArchMismatch == 1)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, InvalidArch);
                    SetPgrsBarToStart(InvalidArch, ERRTYPE.ERROR);
                    MessageBox.Show(InvalidArch, "Torritix Talnerel USB Imaging Tool - Push");
                    return;
                }
                string imageName = image.Contains(".rsp") ? Path.GetFileNameWithoutExtension(image) : Path.GetFileName(url.TrimEnd('/'));
                // The name cell holds the name and the architecture on two lines. NetworkPushWork
                // searches this text for x64 or x86, and the Update handler takes its first three
                // characters.
                NetworkImagesGrid.Rows.Add(Resources.ico_location_Network, imageName + "\r\n" + ConfiguredArch, url + image, DeleteImage);
                // Stores one entry as url>>>user>>>password>>>COMMON=flag; CreatePath splits it on
                // ">>>" into these four parts in this order.
                ConfigUrl.Add(url + image + ">>>" + txtUsername.Text + ">>>" + txtPassword.Text + ">>>COMMON=" + CommonImage);
            }
            LoginPanel.Visible = false;
            NetworkImagesGrid.Visible = true;
            NetworkImagesDataGrid.Visible = true;
            btnUpdateUSBKeyPush.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Used by the 64-bit branch of NetworkPushWork. It runs the space check, removes flagged
        /// images, backs up, formats without a prompt, then calls
        /// FinaliseUsbWorkCompletedNEW(true). Any failing step sets imagingStatus to Failed, logs
        /// and throws, so the remaining steps are skipped; the space check also re-enables the
        /// controls first. backupSuccessful is set between backup and format, so FormatDriveNEW
        /// keeps the backup folder if formatting throws.
        /// </summary>
        private void FormatAndBackupNetworkPush()
        {
            if (!IsRequiredBackupSpaceAvailable())
            {
                EnableControls(true);
                EnableControl(MainForm.TheMainForm.cmbBoxUSB, true);
                EnableControl(MainForm.TheMainForm.btnRefresh, true);
                EnableControl(this.btnUpdateUSBKeyPush, true);
                imagingStatus = ImagingStatus.Failed;
                String msg = "Not enough space available to backup.";
                LogHandler.LogMessage(MSGTYPE.MSGERR, msg);
                throw new Exception(msg);
            }
            DeleteImagesMarkedForDeletion();

            if (!this.BackupNEW(this.DestDrive))
            {
                String msg = "Failed to backup USB Drive contents and format USB Drive.";
                LogHandler.LogMessage(MSGTYPE.MSGERR, msg);
                imagingStatus = ImagingStatus.Failed;
                throw new Exception(msg);
            }
            this.backupSuccessful = true;

            bool operationSucceeded = FormatDriveNEW(DestDrive, false, "");
            if (!operationSucceeded)
            {
                String msg = "Failed to format USB Drive. Invalid partitions. Please check logs.";
                LogHandler.LogMessage(MSGTYPE.MSGERR, msg);
                imagingStatus = ImagingStatus.Failed;
                throw new Exception(msg);
            }

            if (backupSuccessful)
            {
                FinaliseUsbWorkCompletedNEW(true);
            }
        }

        /// <summary>
        /// Configures the drive for the network image chosen in the grid, formatting it first when
        /// the needed boot setup is absent.
        /// </summary>
        private void NetworkPushWork()
        {

            // Turning off CheckForIllegalCrossThreadCalls disables the WinForms check on which
            // thread touches a control, so the label updates below are not checked.
            Control.CheckForIllegalCrossThreadCalls = false;


            // The 64-bit branch is taken when the second selected cell's text contains x64 or
            // Linux64Image is "true". It is tested first, so text that also matches the 32-bit
            // test still goes 64-bit.
            if ((this.NetworkImagesGrid.SelectedCells[1].Value.ToString().Contains("x64")||this.Linux64Image=="true") )
            {
                // A removable drive with TotalSizeofUsb over 32.0 and no EFI folder goes through
                // the full backup and format sequence. Otherwise only a drive lacking both grub2
                // and EFI is formatted, using the architecture from arch_Selected.
                if (TotalSizeofUsb > 32.0 && ImgDataDrvDest.DiskDriveType == DriveType.Removable && !Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                {
                    FormatAndBackupNetworkPush();
                }
                else
                {
                    if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2") && !Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                    {
                        lblPrgsBarDisplayText.Text = "Formatting USB drive";
                        EArchTypeSelected archTypeSelected = EArchTypeSelected.None;
                        archTypeSelected = arch_Selected();
                        Utility.FormatUSBKey(ImgDataDrvDest, archTypeSelected);
                    }
                }
                lblPrgsBarDisplayText.Text = "Configuring USB drive for Network Push";
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Configuring USB with 64 bit network image");
                Configure64Bit();
            }
            else if (this.NetworkImagesGrid.SelectedCells[1].Value.ToString().Contains("x86")||this.Linux32Image=="true")
            {
                // The 32-bit path formats only when neither boot folder exists and never goes
                // through the backup sequence.
                if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2") && !Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                {
                    lblPrgsBarDisplayText.Text = "Formatting USB drive";
                    EArchTypeSelected archTypeSelected = EArchTypeSelected.None;
                    archTypeSelected = arch_Selected();
                    Utility.FormatUSBKey(ImgDataDrvDest, archTypeSelected);
                }
                lblPrgsBarDisplayText.Text = "Configuring USB drive for Network Push";
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Configuring USB with 32 bit network image");
                Configure32Bit();
            }
            else
            {
                // Text with neither marker, and neither Linux flag set to "true", is rejected as
                // an invalid image.
                MessageBox.Show("Invalid Image.", "Torritix Talnerel USB Imaging Tool - Push");
                SetPgrsBarToEnd(false, "Failed to configure USB.");
                btnUpdateUSBKeyPush.Enabled = true;
            }
        }

        /// <summary>
        /// An EFI folder marks a drive set up for 64-bit. If the user agrees, networkconfigfiles
        /// and EFI are deleted and grub2 is copied in from the application folder if missing;
        /// because networkconfig is gone, CreatePath then starts a fresh config through NewConfig.
        /// A drive without EFI just gets grub2 if needed. Either way the config files are copied,
        /// grub is installed and CreatePath runs.
        /// </summary>
        private void Configure32Bit()
        {
            if ((Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI")))
            {
                DialogResult result = MessageBox.Show(" USB is configured for 64 bit architecture. Adding a 32 bit image  might corrupt the image. Do you want to continue?", "Torritix Talnerel USB Imaging Tool - Push", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {

                    if (Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "networkconfigfiles"))
                    {
                        Directory.Delete(ImgDataDrvDest.ImagePartitionDrive + "networkconfigfiles", true);
                    }
                    Directory.Delete(ImgDataDrvDest.ImagePartitionDrive + "EFI", true);
                    if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2"))
                    {
                        Utility.CopyDirectory(Application.StartupPath + "\\grub2", ImgDataDrvDest.ImagePartitionDrive + "grub2");
                    }
                    CopyConfigFiles();
                    InstallGrub();
                    CreatePath();
                }
                else if (result == DialogResult.No)
                {
                    CancelProcess();
                }
            }
            else
            {
                if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2"))
                {
                    Utility.CopyDirectory(Application.StartupPath + "\\grub2", ImgDataDrvDest.ImagePartitionDrive + "grub2");
                }
                CopyConfigFiles();
                InstallGrub();
                CreatePath();
            }

        }

        /// <summary>
        /// Mirrors Configure32Bit. A grub2 folder marks a 32-bit setup, and agreeing deletes
        /// networkconfigfiles and grub2 and copies EFI from the application folder. Unlike the
        /// 32-bit path, InstallGrub is not called here.
        /// </summary>
        private void Configure64Bit()
        {
            if ((Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "grub2")))
            {
                DialogResult result = MessageBox.Show("USB is configured for 32 bit architecture. Adding a 64 bit image  might corrupt the image. Do you want to continue?", "Torritix Talnerel USB Imaging Tool - Push", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    if (Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "networkconfigfiles"))
                    {
                        Directory.Delete(ImgDataDrvDest.ImagePartitionDrive + "networkconfigfiles", true);
                    }
                    Directory.Delete(ImgDataDrvDest.ImagePartitionDrive + "grub2", true);
                    if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                    {
                        Utility.CopyDirectory(Application.StartupPath + "\\EFI", ImgDataDrvDest.ImagePartitionDrive + "EFI");
                    }
                    CopyConfigFiles();
                    CreatePath();
                }
                else if (result == DialogResult.No)
                {
                    CancelProcess();
                }

            }
            else
            {

                if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "EFI"))
                { Utility.CopyDirectory(Application.StartupPath + "\\EFI", ImgDataDrvDest.ImagePartitionDrive + "EFI"); }
                CopyConfigFiles();
                CreatePath();
            }
        }

        /// <summary>
        /// Picks the grub2 mode from TotalSizeofUsb and the drive type. Over 32.0 on a Fixed drive
        /// gives Uefi, and under 32.0 on a Removable drive gives ForceBoth. Every other case, such
        /// as exactly 32.0 or a fixed drive under 32.0, gives Classic. A return of -1 is only
        /// logged as failure; nothing is thrown, so configuration goes on to CreatePath.
        /// </summary>
        private void InstallGrub()
        {
            string selectedDrive = this.ImgDataDrvDest.ImagePartitionDrive;
            if (TotalSizeofUsb > 32.0 && ImgDataDrvDest.DiskDriveType == DriveType.Fixed)
            {
                if (Utility.InstallGrub2OnDrive(selectedDrive, ExecutableExecutionMode.Uefi) == -1)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to install grub2 on USB Drive.");
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Installed grub2 on USB Drive.");
                }
            }
            else if (TotalSizeofUsb < 32.0 && (ImgDataDrvDest.DiskDriveType == DriveType.Removable))
            {

                if (Utility.InstallGrub2OnDrive(selectedDrive, ExecutableExecutionMode.ForceBoth) == -1)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to install grub2 on USB Drive.");
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Installed grub2 on USB Drive.");
                }
            }
            else
            {
                if (Utility.InstallGrub2OnDrive(selectedDrive, ExecutableExecutionMode.Classic) == -1)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to install grub2 on USB Drive.");
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Installed grub2 on USB Drive.");
                }
            }
        }

        /// <summary>
        /// Merges the ConfigUrl entries into the encrypted networkconfig on the image partition, or
        /// starts a new config through NewConfig when the file is absent or holds under 40
        /// characters. In the merge case it also writes arch.txt and copies the folder to the data
        /// drive. In every case it then calls CompleteTask, clears ConfigUrl so entries are not
        /// appended again on the next run, and locks the architecture buttons.
        /// </summary>
        private void CreatePath()
        {
            if (!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles"))
            {
                Directory.CreateDirectory(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles");
            }
            if (File.Exists(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig"))
            {
                // The decryption key is the byte length of initrd\initrdx.pxe, relative to the
                // current directory, written as a decimal string such as "1048576".
                FileInfo fInfo = new FileInfo(@".\initrd\initrdx.pxe");
                string fileSize = Convert.ToString(fInfo.Length);
                EncryptionHandler decryptHandler = new EncryptionHandler(fileSize);
                String encryptedConfig = File.ReadAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig");
                // Stored text shorter than 40 characters is not decrypted; the file is deleted and
                // a new config is written instead.
                if (encryptedConfig.Length < 40)
                {
                    File.Delete(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig");
                    NewConfig();
                }
                else
                {
                    string decryptedConfig = decryptHandler.Decrypt(encryptedConfig);
                    // All carriage returns are removed, then one trailing newline is cut when the
                    // text ends with two: "A=1\n\n" becomes "A=1\n", while "A=1\n\n\n" becomes
                    // "A=1\n\n".
                    if (decryptedConfig.Contains("\r"))
                    {
                        decryptedConfig = decryptedConfig.Replace("\r", "");
                    }
                    if (decryptedConfig.EndsWith("\n\n"))
                    {
                        decryptedConfig = decryptedConfig.Substring(0, decryptedConfig.LastIndexOf("\n"));
                    }
                    // The decrypted text goes to a plain file so entries can be appended to it;
                    // that file is deleted once the content is re-encrypted.
                    File.WriteAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt", decryptedConfig);
                    string[] userData;


                    foreach (string url in ConfigUrl)
                    {
                        // The split gives url, user name, password and COMMON=flag, in that order;
                        // the fourth part is written unchanged as the last line of the block.
                        userData = url.Split(new string[] { ">>>" }, StringSplitOptions.None);

                        // Each entry appends five lines: SERVER, USERNAME, PASSWORD, PULL=0 and
                        // the COMMON flag.
                        File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt", "SERVER=" + userData[0] + "\n");
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "Successfully configured network image from " + userData[0] + " to USB");
                        File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt", "USERNAME=" + userData[1] + "\n");
                        File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt", "PASSWORD=" + userData[2] + "\n");
                        File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt", "PULL=0\n");
                        File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt", userData[3] + "\n");

                        if (userData[0].Contains(".rsp"))
                        {
                            File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt", userData[0].Substring(0,userData[0].LastIndexOf(".")) + "\r\n");
                        }
                        else
                        {
                            File.AppendAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt", userData[0] + "\r\n");
                        }
                    }
                    string modifiedContent = File.ReadAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt");
                    // init() runs before ToolUtility.Salt is read. The merged content is encrypted
                    // with that salt, not with the file-length key used to decrypt it.
                    ToolUtility utility = new ToolUtility();
                    utility.init();
                    EncryptionHandler encryptHandler = new EncryptionHandler(ToolUtility.Salt);
                    string encModifiedContent = encryptHandler.Encrypt(modifiedContent);
                    File.WriteAllText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig", encModifiedContent);
                    File.Delete(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt");
                    // Same BitMode rule as in RestoreNEW: 32 gives x86, and anything else gives
                    // x86_64.
                    if (Settings.Default.BitMode == 32)
                    {
                        File.WriteAllText(ImgDataDrvDest.ImagePartitionDrive + "\\template\\arch.txt", "x86");
                    }
                    else
                    {
                        File.WriteAllText(ImgDataDrvDest.ImagePartitionDrive + "\\template\\arch.txt", "x86_64");
                    }

                    // A failing copy to the data drive is only written to the error console, so
                    // CompleteTask still runs.
                    try
                    {
                        copyDirectory(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles", ImgDataDrvDest.TorritixTalnerelDataDrive + "\\networkconfigfiles");

                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e.Message);
                    }
                }
            }
            else
            {
                NewConfig();
            }
            CompleteTask();
            ConfigUrl.Clear();
            rdbtnx64.Enabled = false;
            rdbtnX86.Enabled = false;
        }
        #endregion
    }
}
