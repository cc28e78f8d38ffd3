using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using USBImagingTool.Properties;

namespace USBImagingTool
{
    /// <summary>
    /// Clone_USB class, which would prepare the USB for booting also copy the images
    /// onto the usb in appropriate fat32 formatted partitions
    /// </summary>
    class CloneUSBKey : USBImagingBackgroudWorker
    {
        #region Handle Events for UI Progress

        #region Variables

        /// <summary>
        /// Lets keep the SrcDrive and DestDrive as string only, but added actual properties to take either the drive letter or Partition Details as
        /// arguments
        /// </summary>
        private string m_srcDrive = "";
        private string m_DestDrive = "";

        /// <summary>
        /// Object for ImgDataDrive for source and destination drives
        /// </summary>
        private TalnerelImageAndDataDrive m_imgDataDrvSrc = null;
        private TalnerelImageAndDataDrive m_imgDataDrvDest = null;

        /// <summary>
        /// Must be set before the work starts, because formatting is refused while it is still
        /// None.
        /// </summary>
        public EArchTypeSelected ArchType = EArchTypeSelected.None;
        private PictureBox m_pictureBoxCircle = null;

        /// <summary>
        /// We will use m_prepareUSB to handle event registration.
        /// </summary>
        private PrepareUSB m_prepareUSB = null;

        #endregion //Variables

        /// <summary>
        /// Progress handlers passed on to the drive preparation step.
        /// </summary>
        public event ReportProgressHandler PrepareReportProgress;

        /// <summary>
        /// public properties to fetch details about the source and destination drives
        /// </summary>
        public string SrcDrive
        {
            // Setting a drive letter also looks up its partition details at once. An empty value
            // keeps whatever details object was already cached.
            set
            {
                m_srcDrive = value;
                if (!String.IsNullOrEmpty(m_srcDrive))
                    m_imgDataDrvSrc = (new UtilityDisk()).GetFixedDriveInfo(m_srcDrive);
            }
            get  { return m_srcDrive; }
        }

        public string DestDrive
        {
            set
            {
                m_DestDrive = value;
                if(!String.IsNullOrEmpty(m_DestDrive))
                    m_imgDataDrvDest = (new UtilityDisk()).GetFixedDriveInfo(m_DestDrive);
            }
            get  { return m_DestDrive; }
        }

        public TalnerelImageAndDataDrive ImgDataDrvSrc
        {
            // The details are built on demand when they are missing. If the letter is empty or the
            // lookup fails, this throws rather than returning null.
            get
            {
                if (m_imgDataDrvSrc == null)
                {
                    if (String.IsNullOrEmpty(m_srcDrive))
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImageClone-SrcDrive is unexpectedly empty.");
                        throw(new Exception(Resources.ErrFormatNoOnline));
                    }

                    m_imgDataDrvSrc = (new UtilityDisk()).GetFixedDriveInfo(m_srcDrive);
                    if (m_imgDataDrvSrc == null)
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImageClone-SrcDrive is unexpectedly empty.");
                        throw (new Exception(Resources.ErrFormatNoOnline));
                    }

                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImageClone-On demand creation of ImgDataDrvSrc.");
                }
                return m_imgDataDrvSrc;
            }
        }

        public TalnerelImageAndDataDrive ImgDataDrvDest
        {
            get
            {
                if (m_imgDataDrvDest == null)
                {
                    if (String.IsNullOrEmpty(m_DestDrive))
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImageClone-DestDrive is unexpectedly empty.");
                        throw (new Exception(Resources.ErrFormatNoOnline));
                    }

                    m_imgDataDrvDest = (new UtilityDisk()).GetFixedDriveInfo(m_DestDrive);
                    if (m_imgDataDrvDest == null)
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImageClone-DestDrive is unexpectedly empty.");
                        throw (new Exception(Resources.ErrFormatNoOnline));
                    }

                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImageClone-On demand creation of ImgDataDrvDest.");
                }
                return m_imgDataDrvDest;
            }
        }

        /// <summary>
        /// Accessor method to check for null drives. Thhis was required in order to avoid a run-time crash
        /// which occurred when the code tried to access a 'null' object.
        /// </summary>
        /// <returns>True if either of the objects are 'null'. </returns>
        public bool IsNonExistentDisk()
        {
            // Reads only the cached fields, so unlike the getters above it never triggers a lookup
            // and never throws.
            return ((m_imgDataDrvSrc == null) || (m_imgDataDrvDest== null));
        }

        public PictureBox CogWheelBox
        {
            set { m_pictureBoxCircle = value; }
            get { return m_pictureBoxCircle; }
        }
        #endregion

        /// <summary>
        /// Cloning USB cannot be done directly onto the destination drives as the images
        /// can be larger than 4 GB which will not fit in the fat32 formatted drive.
        /// Once formatted the drive, will have partitions(2 partitions) from
        /// which we can then read the data from source partitions and copy the
        /// same to destination.
        /// </summary>
        private BackgroundWorker BackgroundWorkerClone = new BackgroundWorker();
        private TalnerelImageDetailsList imageNodeList;        //recent list
        public string CloneTaskComplete = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public CloneUSBKey()
        {

            m_srcDrive = "";
            m_DestDrive = "";
            // The clone starts as ToBeStarted and moves to InProgress in RunWorkerAsync, then to
            // Failed or Successful when the work completes.
            status = ImagingStatus.ToBeStarted;
            imageNodeList = new TalnerelImageDetailsList();
            BackgroundWorkerClone = new BackgroundWorker();
            BackgroundWorkerClone.WorkerSupportsCancellation = true;
            BackgroundWorkerClone.DoWork += new DoWorkEventHandler(BackgroundWorkerClone_DoWork);
            BackgroundWorkerClone.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerClone_RunWorkerCompleted);

        }

        /// <summary>
        /// Cancels the cloning process which may be running asynchronously.
        /// </summary>
        public override void CancelAsync()
        {
            // Only a cancel request is made, and DoWork never checks for cancellation, so a clone
            // already running goes on to the end.
            if (BackgroundWorkerClone.IsBusy)
                BackgroundWorkerClone.CancelAsync();
        }

        /// <summary>
        /// Notifies listeners that the state of the clone task has changed.
        /// </summary>
        private void TaskStatusChanged(ImagingStatus e)
        {
            OnImagingTaskStatusChanged(this, new ImagingTaskStatusChangeEventArgs(EImagingTask.CloneUsb, e));
        }

        private void SetProgressBarToStart(string taskName, string msg)
        {
            OnReportProgress(this, new ProgessBarEventArgs(taskName, msg));
        }

        private void SetProgressBarToEnd(bool status, string msg)
        {
            OnReportProgress(this, new ProgessBarEventArgs(status, msg));
        }

        private void SetProgressBarValue(int percent, string msg)
        {
            OnReportProgress(this, new ProgessBarEventArgs(percent, msg));
        }

        /// <summary>
        /// execute the UI thread of this class i.e. the sender so that the progress bar appears
        /// </summary>
        public override void RunWorkerAsync()
        {
            status = ImagingStatus.InProgress;
            TaskStatusChanged(ImagingStatus.InProgress);
            BackgroundWorkerClone.RunWorkerAsync();
        }

        #region BackgroundWorker Overrides

        /// <summary>
        /// Implements the expensive part of the task on a separate sender
        /// This will be run on a separate sender
        /// </summary>
        /// <param name="sender">sender, which initiates the execution of this task (which is Main window in this case)</param>
        /// <param name="e">Event parameters with any return value required for main window</param>
        private void BackgroundWorkerClone_DoWork(object sender, DoWorkEventArgs e)
        {

            ShowCogProgress(true);
            string preUpgradeMountDrive = string.Empty;

            // The order is format, then prepare, then copy images. Each step runs only if the one
            // before it succeeded.
            if (!FormatDrive())
            {
                string msg = "Failed to format USB Drive. Correct partitions were not present. See log for details.";
                e.Result = msg;

                LogHandler.LogMessage(MSGTYPE.MSGERR, msg);
                status = ImagingStatus.Failed;
            }
            else
            {
                SetProgressBarToEnd(true, "Successfully formatted the USB Drive.");
                // The short pauses let the finished state of each progress step stay visible
                // before the next step resets the bar.
                System.Threading.Thread.Sleep(500);

                if (!PrepareUSB())
                {
                    string msg = "Failed to prepare the USB Drive. Check log file on file-copy steps.";
                    e.Result = msg;

                    SetProgressBarToEnd(false, msg);
                    status = ImagingStatus.Failed;
                }
                else
                {
                    //Copy networkconfigfiles folder and its contents from the source image to the destination drive if it exists

                    if (System.IO.Directory.Exists(m_srcDrive + "\\networkconfigfiles"))
                    {
                        if (ImgDataDrvDest.TorritixTalnerelDataDrive[0].ToString() != null)
                        {
                            System.IO.Directory.CreateDirectory(ImgDataDrvDest.TorritixTalnerelDataDrive[0].ToString() + ":\\\\networkconfigfiles");
                            string[] networkconfigfilescontents = System.IO.Directory.GetFiles(m_srcDrive + "\\networkconfigfiles", "*.*", System.IO.SearchOption.AllDirectories);
                            foreach (string file in networkconfigfilescontents)
                            {
                                // Each destination path is built by swapping the source folder
                                // prefix inside the full path. Subfolders are kept, and each
                                // file's folder is created on the destination before the copy.
                                string destFile = file.Replace(m_srcDrive + "\\networkconfigfiles", ImgDataDrvDest.TorritixTalnerelDataDrive[0].ToString() + ":\\\\networkconfigfiles");
                                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destFile));
                                System.IO.File.Copy(file, destFile, true);
                            }
                        }
                    }
                    // The same folder is copied again to the image partition, so both destination
                    // partitions end up holding the network settings.
                    if (System.IO.Directory.Exists(m_srcDrive + "\\networkconfigfiles"))
                    {
                        preUpgradeMountDrive = ImgDataDrvDest.ImagePartitionDrive[0].ToString() + ":\\";
                        System.IO.Directory.CreateDirectory(preUpgradeMountDrive + "\\networkconfigfiles");
                        string[] networkconfigfilescontents = System.IO.Directory.GetFiles(m_srcDrive + "\\networkconfigfiles", "*.*", System.IO.SearchOption.AllDirectories);
                        foreach (string file in networkconfigfilescontents)
                        {
                            string destFile = file.Replace(m_srcDrive + "\\networkconfigfiles", preUpgradeMountDrive + "\\networkconfigfiles");
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destFile));
                            System.IO.File.Copy(file, destFile, true);
                        }
                    }
                    //Done networkconfigfiles folder copy
                    SetProgressBarToEnd(true, "Successfully prepared the USB Drive.");
                    System.Threading.Thread.Sleep(500);

                    /// now do the actual copying of the images here
                    if (ImageNodeList.Count > 0)
                    {
                        SetProgressBarToStart("Copying images", "");
                        System.Threading.Thread.Sleep(500);

                        // Spreads 90 percent of the bar evenly across the images, leaving the rest
                        // for finishing. With 4 images incr is 22, so the bar shows 22, 44, 66 and
                        // 88. Integer division makes incr zero when there are more than 90 images.
                        int incr = 90 / (ImageNodeList.Count);
                        int cntImage = 1;
                        foreach (TalnerelImageDetails talnerelImage in ImageNodeList.ImageList)
                        {
                            // The value is reported before the copy starts, so the last image
                            // shows incr times Count rather than the full 90.
                            SetProgressBarValue((incr * cntImage), "Copying image : " + talnerelImage.ImageName);
                            try
                            {
                                string imagedir = talnerelImage.FullPath;
                                // Strips the file name so the whole image folder is copied, e.g.
                                // "F:\Images\image123\file" becomes "F:\Images\image123".
                                imagedir = imagedir.Remove(imagedir.LastIndexOf('\\'));//"F:\Images\image123"
                                // Uses the drive object held by m_prepareUSB, so this step depends
                                // on PrepareUSB having run and set m_prepareUSB first.
                                string destImgDir = Convert.ToString(m_prepareUSB.ImgDataDrvDest.TorritixTalnerelDataDrive[0]);//"G" bcoz H & I r asso with backup images partitions
                                // Substring(1) drops the source drive letter and keeps
                                // ":\Images\image123", so the data drive letter on the destination
                                // takes its place.
                                destImgDir = destImgDir + imagedir.Substring(1);//"G" + "\\Images\image123"
                                System.IO.Directory.CreateDirectory(destImgDir);
                                Utility.CopyDirectory(imagedir, destImgDir);

                                //copy the select rsp file if it exists.
                                Utility.CopyRspUponInspection(imagedir, destImgDir, talnerelImage.ImageName);
                            }
                            catch (Exception exBackup)
                            {
                                // A failed image is logged and the loop goes on, so the other
                                // images are still copied and one failure marks the whole clone as
                                // failed.
                                LogHandler.LogException(exBackup, "Failed to copy image : " + talnerelImage.ImageName);
                                status = ImagingStatus.Failed;
                            }
                            cntImage++;
                        }

                        // This status is the class field, set either in the catch above or before
                        // the loop.
                        if (ImagingStatus.Failed == status)
                        {
                            string msg = "Failed to copy one of the images. Please check log file.";
                            e.Result = msg;

                            SetProgressBarToEnd(false, msg);
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Format the destination drive to do the cloning
        /// </summary>
        private bool FormatDrive()
        {
            if (ArchType == EArchTypeSelected.None)
            {
                SetProgressBarToEnd(false, "Invalid Arch type during format. Failed to clone the USB Drive. USB Drive can be removed.");
                return false;
            }
            SetProgressBarToStart("Prepare USB", "Formatting destination USB Drive.");

            try
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Formatting USB Drive - " + DestDrive);
                Utility.FormatUSBKey(ImgDataDrvDest, ArchType);

                bool isFormatted = UtilityDisk.IsProperlyFormatted(ImgDataDrvDest, ArchType);
                if (isFormatted)
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Formatting USB Drive successful");
                else
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Formatting USB Drive failed. " + Resources.ErrFormatInstruct);

                return isFormatted;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to format USB Drive.");
                return false;
            }
        }

        /// <summary>
        /// This method has to implement all the cleanup routines to be done after the background task(here its file copying) gets over
        /// Cleanup as well as note the exceptions which my occur during file copying.
        /// </summary>
        /// <param name="sender">sender, which initiates the execution of this task (which is Main window in this case)</param>
        /// <param name="e">Event parameters with any return value required for main window</param>

        private void BackgroundWorkerClone_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            /// let make the progress bar running, while we do the somemore work
            SetProgressBarToStart("Overall Progress", "Finalising the USB Drive for removal.");
            int i = 10;
            while (i != 50)
            {
                System.Threading.Thread.Sleep(100);
                SetProgressBarValue(i, "Finalising the USB Drive for removal.");
                i += 10;
            }

            /// if we got a result, show up the message will get us some more information about the background task
            // An exception that escaped the work marks the clone failed and gives the message,
            // since reading e.Result would rethrow it.
            if (e.Error != null)
                status = ImagingStatus.Failed;
            string resultMsg = e.Error != null ? e.Error.Message : e.Result as string;

            // Success is decided by the status field, not by e.Result. A result message is only
            // read to explain a failure.
            if (ImagingStatus.Failed == status)
            {
                if (String.IsNullOrEmpty(resultMsg))
                    resultMsg = "Failed to clone the USB Drive. Please check log file. USB Drive can be removed. ";

                SetProgressBarToEnd(false, resultMsg);
            }
            else
            {
                SetProgressBarToEnd(true, "Successsfully cloned the USB Drive. USB Drive can be removed.");
                status = ImagingStatus.Successful;
                CloneTaskComplete = "true";
                // After a successful clone, refresh and drive selection stay disabled on the main
                // form.
                MainForm.TheMainForm.btnRefresh.Enabled = false;
                MainForm.TheMainForm.cmbBoxUSB.Enabled = false;
            }

            TaskStatusChanged(status);

            ShowCogProgress(false);

            /// give the UI thread a chance to refresh
            MainForm.TheMainForm.TheEvents.DeviceRedrawRequired = "YES";
        }

        #endregion //BackgroundWorker Events

        /// <summary>
        /// fill in the partitions after succesful formatting
        /// </summary>
        /// <returns>true if successful</returns>
        private bool PrepareUSB()
        {
            bool retCode = false;
            try
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Finalising the USB Drive");
                SetProgressBarToStart("Prepare USB", "Preparing destination USB Drive.");

                m_prepareUSB = new PrepareUSB(ImgDataDrvDest);
                // The handlers are attached only for the time the files are being prepared. An
                // exception skips the detach below.
                m_prepareUSB.ReportProgress += PrepareReportProgress;
                bool retVal = false;
                // ARM keys get the WLoader boot files. Every other arch gets the silent file copy.
                if (ArchType == EArchTypeSelected.ARM)
                    retVal = m_prepareUSB.CopyWLoaderFiles();
                else
                    retVal = m_prepareUSB.CopyFiles(true); //copy files silently
                if (retVal)
                { 
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copied grub files");

                    if (m_prepareUSB.CopyXMLFiles())
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "Updated xml files.");
                        retCode = true;
                    }
                    else
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to update xml files.");
                    }
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to copy grub files.");
                }

                m_prepareUSB.ReportProgress -= PrepareReportProgress;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to finialise the USB Drive.");
                retCode = false;
            }

            return retCode;
        }

        /// <summary>
        /// read the list of images from the source drive
        /// </summary>
        /// <returns>true if images are found else false</returns>
        public bool ReadSourceDrive()
        {
            bool retCode = false;
            // Clears the list before checking the drive, so a failed read leaves no images from an
            // earlier source.
            ImageNodeList.Clear();

            // if SrcDrive is no longer valid, get the updated one
            System.IO.DriveInfo diToBeChanged=null;
            // If the drive fails validation, the method returns false without logging anything.
            if (Utility.IsSelectedDriveValid(SrcDrive, out diToBeChanged))
            {
                if (diToBeChanged == null)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to get the USB Drive information. Verify if USB Drive is connected to the system and try again.");
                    retCode = false;
                }
                else
                {
                    if (!(null == ImageNodeList))
                    {
                        ImageNodeList.Clear();
                    }
                    if (ImageNodeList.LoadImagesFromDrive(SrcDrive))
                    {
                        if (ImageNodeList.Count == 0)
                        {
                            LogHandler.LogMessage("No images are present in the USB Drive : " + SrcDrive);
                            retCode = false;
                        }
                        else
                        {
                            LogHandler.LogMessage("Successfully loaded the images from the USB Drive : " + SrcDrive);
                            retCode = true;
                        }
                    }
                    else
                    {
                        LogHandler.LogMessage("Failed to read the images from the USB Drive : " + SrcDrive);
                        retCode = false;
                    }
                }
            }
            return retCode;
        }

        private delegate void CogProgressDelegate(bool doShow);
        public void ShowCogProgress(bool doShow)
        {
            // Called from the worker thread, so the image change is handed to the UI thread
            // without waiting for it. Throws if CogWheelBox was never set.
            if (m_pictureBoxCircle.InvokeRequired)
                m_pictureBoxCircle.BeginInvoke(new CogProgressDelegate(ShowCogProgress), new object[] { doShow });
            else
                ShowCogProgressUI(doShow);
        }

        private void ShowCogProgressUI(bool doShow)
        {
            if (doShow)
                m_pictureBoxCircle.Image = Resources.ImageA;
            else
                m_pictureBoxCircle.Image = null;
        }

        public TalnerelImageDetailsList ImageNodeList
        {
            get
            {
                return imageNodeList;
            }
        }

        private ImagingStatus status = ImagingStatus.ToBeStarted;
    }
}
