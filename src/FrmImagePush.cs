/*
 * Lists OS images to push onto a USB key in a grid, works out the key's partition layout and boot
 * architecture, and reports progress while images are pushed from local files or a network share.
 * The selected drive letter comes from the main form's combo box through DestDrive, which resolves
 * partition details into m_imgDataDrvDest; ImgDataDrvDest reads that cache and fills it on demand.
 * Long work runs on two BackgroundWorkers, one for the local push and one for the network push.
 * Their handlers hand UI updates back to the control's thread, and on completion they raise
 * TaskStatusChanged and re-enable the main form's refresh controls. Per-task percentages are
 * mapped into the global progress bar through the curTaskStartPos..curTaskEndPos window. Refreshes
 * are requested through MainForm's shared events object and run on the UI thread only while no
 * task is in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Management;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace USBImagingTool
{
    public partial class FrmImagePush : UserControl
    {
        #region --- Controls ---
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imgLstImagePush;
        public System.Windows.Forms.Button btnUpdateUSBKeyPush;
        private System.Windows.Forms.Label lblPrgsBarDisplayText;
        public ProgressBarEx prgsBarCreateUSBKey;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btn_AddNewImage;
        private System.Windows.Forms.Label lbl_OverAllProgress;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        public System.Windows.Forms.RadioButton rdbtnx64;
        public System.Windows.Forms.RadioButton rdbtnX86;
        private System.Windows.Forms.PictureBox my_pictureBoxCircle;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblAddImage;
        private System.Windows.Forms.TabControl tabcontrolpush;
        private System.Windows.Forms.TabPage tablocal;
        private System.Windows.Forms.TabPage tabnetwork;
        public System.Windows.Forms.DataGridView dataGridViewImagesPush;
        private System.Windows.Forms.DataGridView NetworkImagesDataGrid;
        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtNetwork;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.DataGridView NetworkImagesGrid;
        private System.Windows.Forms.Label lblinvalidcred;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColImageName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn OS;
        private System.Windows.Forms.DataGridViewCheckBoxColumn BIOS;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColSize;
        private System.Windows.Forms.DataGridViewImageColumn Option;
        private System.Windows.Forms.DataGridViewImageColumn Column4;
        private System.Windows.Forms.Label lblOS;
        private System.Windows.Forms.Label lblBIOS;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewImageColumn del;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewImageColumn Column2;
        #endregion
        #region --- Variable Declarations ---
        /// <summary>
        /// Drive letter chosen in the main form's combo box. Assigning the field directly, as Load
        /// and ExecuteRefreshImpl do, skips the lookup in the DestDrive setter, so m_imgDataDrvDest
        /// keeps whatever it held before.
        /// </summary>
        private string m_DestDrive = string.Empty;
        /// <summary>
        /// Cached partition details for m_DestDrive. It stays null until the DestDrive setter or
        /// the ImgDataDrvDest getter resolves it, and CheckIfVersionUpgradeRequiredOnUSBKey and
        /// LoadUSBDrives return early while it is null.
        /// </summary>
        private TalnerelImageAndDataDrive m_imgDataDrvDest = null;
        private EBackupAndFormat m_EbackupFormat = EBackupAndFormat.None;
        private FrmBackupAndFormat m_frmBackupAndFormat = null;
        /// <summary>
        /// Set by ShowDialogMessageUI once m_diagResult holds the user's choice. Because it is
        /// auto-reset, each Set lets exactly one waiting thread through and then closes again.
        /// </summary>
        private AutoResetEvent m_DialogMessageEvent = new AutoResetEvent(false);
        public TalnerelImageDetailsList m_imageNodeList = new TalnerelImageDetailsList();
        private BackgroundWorker MyBackgroundWorker = new BackgroundWorker();
        private BackgroundWorker MyBackGroundWorker2 = new BackgroundWorker();
        /// <summary>
        /// Button the user pressed in the last ShowDialogMessageUI box. Read it only after
        /// m_DialogMessageEvent has been signalled.
        /// </summary>
        private DialogResult m_diagResult = DialogResult.None;
        PrepareUSB m_prepareUsb = null;
        bool auth = false;
        List<string> NetworkDeleteList = new List<string>();
        public string DestDrive
        {
            get
            {
                return m_DestDrive;
            }
            set
            {
                // Setting an empty or null value stores it but does not clear m_imgDataDrvDest, so
                // the previous drive's details stay cached.
                m_DestDrive = value;
                if (!string.IsNullOrEmpty(m_DestDrive))
                    m_imgDataDrvDest = new UtilityDisk().GetFixedDriveInfo(m_DestDrive);
            }
        }
        public TalnerelImageAndDataDrive ImgDataDrvDest
        {
            get
            {
                // Lazy fill for callers that arrive before the setter ran. If no drive letter is
                // stored, or the lookup returns null, it throws with the ErrFormatNoOnline
                // resource text instead of returning null, so callers need no null check but must
                // handle the exception.
                if (m_imgDataDrvDest == null)
                {
                    // if m_* is not set, read it based on current drive selection.
                    if (string.IsNullOrEmpty(m_DestDrive))// This is not expected. Just be safe.
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImagePush-DestDrive is unexpectedly empty.");
                        throw new Exception(USBImagingTool.Properties.Resources.ErrFormatNoOnline);
                    }
                    m_imgDataDrvDest = new UtilityDisk().GetFixedDriveInfo(m_DestDrive);
                    if (m_imgDataDrvDest == null)
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImagePush-DestDrive is unexpectedly empty.");
                        throw new Exception(USBImagingTool.Properties.Resources.ErrFormatNoOnline);
                    }
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$]ImagePush-On demand creation of ImgDataDrv.");
                }
                return m_imgDataDrvDest;
            }
        }
        /// <summary>
        /// Size and capacity figures, the config file type and the format flag form shared state
        /// for the push; nothing in the members shown here reads them.
        /// </summary>
        float SizeofImages = 0;
        float AvailableFreeSpaceOnUsb = 0;
        float TotalSizeofUsb = 0;
        string ConfigFileType = string.Empty;
        bool FormatSelectedDrive = false;
        List<string> list = new List<string>();
        String statusMsg = "";
        string ImageSecurityKey = "";
        EBackupAndFormatResult backupAndFormatRes = EBackupAndFormatResult.None;
        int curTaskEndPos = 0; // The global prog-bar reported end value of the current task
        int curTaskStartPos = 0;// The global prog-bar reported start value of the current task
        ImagingStatus imagingStatus = ImagingStatus.ToBeStarted;
        bool backupSuccessful = false;
        bool formatDriveRequired = false;
        #endregion
        #region --- Task Status Event ---
        /// <summary>
        /// Image Push Task is running or pending or Not Running any more
        /// </summary>
        public event ImagingTaskInProgress_Handler TaskStatusChanged;

        /// <summary>
        /// Copies nothing and locks nothing. Subscribers run on whichever thread raises the event,
        /// and here that is the worker completion handlers.
        /// </summary>
        private void OnTaskStatusChanged(object sender, ImagingTaskInProgress_EventArgs data)
        {
            if (TaskStatusChanged != null)
            {
                TaskStatusChanged(sender, data);
            }
        }
        #endregion

        /// <summary>
        /// Class constructor
        /// </summary>
        public FrmImagePush()
        {
            // Designer controls must exist before the workers are wired, and the workers must be
            // wired before anything can call RunWorkerAsync on them.
            InitializeComponent();
            InitializeBackgroundWorkerNew();
            InitializeBackgroundWorkerNew2();

        }
        #region --- Bg worker part ---
        private void InitializeBackgroundWorkerNew()
        {
            // Progress reporting and cancellation are enabled so that ReportProgress and
            // CancelAsync are allowed. The ProgressChanged handler bound here is empty, so
            // progress actually reaches the bar through OnSetProgressBar and SetProgressBarValue.
            MyBackgroundWorker.WorkerReportsProgress = true;
            MyBackgroundWorker.WorkerSupportsCancellation = true;
            MyBackgroundWorker.DoWork += new DoWorkEventHandler(MyBackgroundWorker_DoWork);
            MyBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(MyBackgroundWorker_ProgressChanged);
            MyBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyBackgroundWorker_RunWorkerCompleted);
        }
        private void InitializeBackgroundWorkerNew2()
        {
            // Same wiring as the local worker, but DoWork runs NetworkPushWork and no result is
            // passed back to the completion handler.
            MyBackGroundWorker2.WorkerReportsProgress = true;
            MyBackGroundWorker2.WorkerSupportsCancellation = true;
            MyBackGroundWorker2.DoWork += new DoWorkEventHandler(MyBackGroundWorker2_DoWork);
            MyBackGroundWorker2.ProgressChanged += new ProgressChangedEventHandler(MyBackGroundWorker2_ProgressChanged);
            MyBackGroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyBackGroundWorker2_RunWorkerCompleted);
        }

        private void MyBackGroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread, so ShowCogProgress posts the spinner change to the UI
            // thread with BeginInvoke rather than touching the picture box here.
            ShowCogProgress(true);
            NetworkPushWork();       
        }        

        private void MyBackGroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after NetworkPushWork returns. It stops the spinner, raises TaskStatusChanged
            // with false so listeners know the push task has ended, flags the main form's device
            // view for a redraw and unlocks the drive combo box and refresh button.
            ShowCogProgress(false);
            if (e.Cancelled)
            {
                SetPgrsBarToEnd(false, "User cancelled the operation.");
            }            
            OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
            MainForm.TheMainForm.TheEvents.DeviceRedrawRequired = "YES";
            EnableRefreshControls(true);          
        }
        void MyBackGroundWorker2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
           
        }

        private void MyBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {            
        }

        private void MyBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ShowCogProgress(true);
            // Whatever DoImagePushWork returns is passed through e.Result to
            // MyBackgroundWorker_RunWorkerCompleted, which does not read it.
            e.Result = DoImagePushWork();
        }

        private void MyBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {       
            // Shares the network completion sequence: spinner off, TaskStatusChanged(false),
            // device redraw flagged, refresh controls unlocked.
            ShowCogProgress(false);
            if (e.Cancelled)
            {
                SetPgrsBarToEnd(false, "User cancelled the operation.");                
            }            
            OnTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePush, false));
            MainForm.TheMainForm.TheEvents.DeviceRedrawRequired = "YES";
            EnableRefreshControls(true);    
            
            if (!e.Cancelled)
            {
                EnableRefreshControls(false);
            }            
                     
        }

        public void RequestBackgroundCancel()
        {
            // Only sets CancellationPending on the local push worker; the network worker is never
            // asked to stop here. The flag has an effect only where the running work polls it.
            MyBackgroundWorker.CancelAsync();            
        }

        private void ShowCogProgress(bool doShow)
        {
            // Uses BeginInvoke, so a worker thread posts the change and carries on without waiting
            // for the picture box to update.
            if (this.InvokeRequired)
                this.BeginInvoke(new CogProgressDelegate(ShowCogProgress), new object[] { doShow });
            else
                ShowCogProgressUI(doShow);
        }
        private void ShowCogProgressUI(bool doShow)
        {
            // True shows the ImageA resource as a busy indicator; false clears the picture box.
            if (doShow)
                my_pictureBoxCircle.Image = USBImagingTool.Properties.Resources.ImageA;
            else
                my_pictureBoxCircle.Image = null;
        }
        #region --- Message Box handling ---        
        private void ShowDialogMessage(string msg, MessageBoxButtons msgBtns, MessageBoxIcon msgIcon)
        {
            // When called off the UI thread this posts the box and returns at once, before the
            // user has answered. A worker that needs the answer must wait on m_DialogMessageEvent
            // and then read m_diagResult.
            if (this.InvokeRequired)
                this.BeginInvoke(new ShowMessageDelegate(ShowDialogMessage), new object[] { msg, msgBtns, msgIcon });
            else
                ShowDialogMessageUI(msg, msgBtns, msgIcon);
        }
        private void ShowDialogMessageUI(string msg, MessageBoxButtons msgBtns, MessageBoxIcon msgIcon)
        {
            // MessageBox.Show blocks the UI thread until the user closes the box. The result is
            // stored before the event is signalled, so a waiter released by Set always sees the
            // current answer.
            m_diagResult = MessageBox.Show(msg, USBImagingTool.Properties.Resources.LblAppTitlePush, msgBtns, msgIcon);
            m_DialogMessageEvent.Set();
        }
        #endregion
        #endregion
        #region --- Control Events ---
        string ConfigFile = "";
        string Linux64Image = "";
        string Linux32Image = "";
        public string TaskComplete = "";
        int ArchMismatch = 0;
        public int HiddenRows = 0;
        string url = "";
        Bitmap ImagePath = USBImagingTool.Properties.Resources.ico_image_suse;
        Bitmap DeleteImage = USBImagingTool.Properties.Resources.ico_remove;
        string InvalidArch = "";
        string ConfiguredArch = "";
        string NetworkOS = "";
        List<string> ConfigUrl = new List<string>();
        string CommonImage = "";
        List<string> HttpCommonList = new List<string>();
        #region "FrmImagePush_Load"
        /// <summary>
        /// Executed on loading the Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmImagePush_Load(object sender, EventArgs e)
        {
            // Taller rows leave room for the two-line text that AddImageInfoToGrid writes into
            // cell 1.
            dataGridViewImagesPush.RowTemplate.Height = 60;
            lblPrgsBarDisplayText.Text = "";
            lblinvalidcred.Visible = false;
            txtPassword.PasswordChar = '•';
            // Cleared without going through DestDrive, so no drive lookup happens until a refresh
            // or a combo selection picks a drive.
            m_DestDrive = "";

            NetworkImagesDataGrid.Visible = false;
            LoginPanel.Visible = false;
            txtNetwork.Text = "Http://";
            lblPrgsBarDisplayText.Visible = false;
            prgsBarCreateUSBKey.Visible = false;
            lbl_OverAllProgress.Visible = false;
            // The push button starts disabled and becomes usable only once an image row is added.
            EnableControls(false);
            MainForm.TheMainForm.cmbBoxUSB.Enabled = true;
            MainForm.TheMainForm.btnRefresh.Enabled = true;
            btnUpdateUSBKeyPush.Enabled = false;
            // The bit mode is seeded from the x64 radio button's designer state. LoadUSBDrives
            // later sets the radios from the key's layout.
            Utility.SetCurrentBitMode(rdbtnx64.Checked);
            // Subscribes to the shared drive-letter and refresh events. Any exception is
            // swallowed, so the form still loads without these subscriptions.
            try
            {
                MainForm.TheMainForm.TheEvents.DriveLetterChangeEvent += new PropertyChangedEventHandler(TheEvents_DriveLetterChangeEvent);
                MainForm.TheMainForm.TheEvents.RefreshRequiredEvent += new PropertyChangedEventHandler(TheEvents_RefreshRequiredEvent);
            }
            catch
            {
            }
        }

        void TheEvents_RefreshRequiredEvent(object sender, PropertyChangedEventArgs e)
        {
            // Can be raised from any thread; ExecuteRefresh moves the work onto the UI thread.
            ExecuteRefresh();
        }

        void TheEvents_DriveLetterChangeEvent(object sender, PropertyChangedEventArgs e)
        {

        }
        #endregion

        #region "Display Message"
        private void DisplayTextMsg(Label lblObj, string msg)
        {
            // Uses Invoke rather than BeginInvoke, so a worker caller blocks until the label text
            // has actually changed.
            if (lblObj.InvokeRequired)
            {
                lblObj.Invoke(new DisplayTextCallback(DisplayTextMsg), new object[] { lblObj, msg });
            }
            else
            {
                lblObj.Text = msg;
            }
        }
        #endregion

        #region "CheckForVersionUpgradation"
        /// <summary>
        /// Checks for the version upgradation and informs the user to upgrade the keys if required
        /// </summary>
        private void CheckIfVersionUpgradeRequiredOnUSBKey()
        {

            // Does nothing while the control is hidden or before a drive has been resolved, so no
            // warning pops up for a tab the user is not looking at.
            if (!this.Visible)
                return;
            if (m_imgDataDrvDest == null)
                return;

            // Folder and file names are appended straight onto this string, so it has to end with
            // a path separator. For example, "E:\" plus "grub" gives "E:\grub".
            string usbImageDataPartition = ImgDataDrvDest.ImagePartitionDrive;
            bool upgradeRequired = Utility.IsMerlinVersionUpgradeRequiredOnUSBKey(usbImageDataPartition);
            // Checks run in a fixed order and only the first match reports. A grub folder together
            // with wloader.cfg, grub with Image, or EFI with Image each mark the key as needing a
            // format; only when none of these match is the version-upgrade flag considered.
            if (Directory.Exists(usbImageDataPartition + "grub") && File.Exists(usbImageDataPartition + "wloader.cfg"))
            {
                MessageBox.Show(USBImagingTool.Properties.Resources.ARMand32BothConfigured, USBImagingTool.Properties.Resources.LblAppTitlePush, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                formatDriveRequired = true;                
            }
            else if (Directory.Exists(usbImageDataPartition + "grub") && Directory.Exists(usbImageDataPartition + "Image"))
            {
                MessageBox.Show(USBImagingTool.Properties.Resources.OldVersion, USBImagingTool.Properties.Resources.LblAppTitlePush, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                formatDriveRequired = true;                
            }
            else if (Directory.Exists(usbImageDataPartition + "EFI") && Directory.Exists(usbImageDataPartition + "Image"))
            {
                MessageBox.Show(USBImagingTool.Properties.Resources.OldVersion, USBImagingTool.Properties.Resources.LblAppTitlePush, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                formatDriveRequired = true;                
            }
            else if (upgradeRequired)
            {
                // Sets a process-wide static on MainForm, so other screens can see that an older
                // layout was found on this key.
                MainForm.s_IsMerlinLowerVersionFound = true;

                // A drive version of 0 leads to the reconfigure warning; any other value leads to
                // the plain upgrade notice.
                int driveversion = this.GetMerlinVersionInUSBKey();
                if (driveversion == 0)
                {
                    MessageBox.Show(USBImagingTool.Properties.Resources.ReConfigureKeyText, USBImagingTool.Properties.Resources.LblAppTitlePush, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                else
                {

                    MessageBox.Show(USBImagingTool.Properties.Resources.UpgradeFilesText, USBImagingTool.Properties.Resources.LblAppTitlePush, MessageBoxButtons.OK);
                }

            }
        }
        #endregion

        #region "GetMerlinVersionAsNumeric"
        /// <summary>
        /// Retrieves the version number for the Given initrd file and returns the version
        /// </summary>
        /// <param name="initrdInfo">file information of the initrd file</param>
        /// <returns>version number</returns>
        public int GetMerlinVersionAsNumeric(FileInfo initrdInfo)
        {
            // Returns -1 if the file is missing, cannot seek, or its length trailer does not parse
            // to a positive count. It returns 0 if the trailer parses but the version text does
            // not, because int.TryParse writes 0 on failure.
            int versionNumber = -1;
            byte[] readBytes = new byte[2];
            string strVersionNumber = string.Empty;
            if (initrdInfo != null && initrdInfo.Exists)
            {
                using (System.IO.FileStream fs = new FileStream(initrdInfo.FullName, FileMode.Open, FileAccess.Read))
                {
                    if (fs != null && fs.CanSeek)
                    {
                        // The file ends with a two-character ASCII count N, preceded by N
                        // characters of dotted version text. For example, a file ending in "6.5.0"
                        // followed by "05" gives a count of 5; the method reads "6.5.0", strips
                        // the dots to get "650" and returns 650.
                        int totalLength = (int)fs.Length;
                        int offset = totalLength - 2;
                        fs.Seek(offset, SeekOrigin.Begin);
                        fs.Read(readBytes, 0, 2);
                        char[] versionChars = System.Text.Encoding.UTF8.GetChars(readBytes);
                        string strReadBytes = new string(versionChars);
                        int readNumBytes = 0;
                        // A non-numeric trailer leaves readNumBytes at 0, which skips the second
                        // read.
                        int.TryParse(strReadBytes, out readNumBytes);
                        if (readNumBytes > 0)
                        {
                            readBytes = null;
                            readBytes = new byte[readNumBytes];
                            // Steps back N bytes from the start of the two-byte trailer, so the
                            // read ends exactly where the count begins.
                            offset = offset - readNumBytes;
                            fs.Seek(offset, SeekOrigin.Begin);
                            fs.Read(readBytes, 0, readNumBytes);
                            char[] verChars = System.Text.Encoding.UTF8.GetChars(readBytes);
                            if (verChars != null && verChars.Length > 0)
                            {
                                // Removing the dots lets versions compare as plain integers. This
                                // is only ordered correctly when versions have the same number of
                                // parts and each part has a single digit.
                                strVersionNumber = (new string(verChars)).Replace(".", string.Empty);
                                int.TryParse(strVersionNumber, out versionNumber);

                            }
                        }
                    }
                }
            }

            return versionNumber;
        }
        #endregion

        private void EnableCell(DataGridViewCell dc, bool enabled)
        {
            // A disabled cell becomes read-only and is greyed out. Enabling it restores the
            // column's default colours rather than any earlier per-cell colour.
            dc.ReadOnly = !enabled;
            if (enabled)
            {
                dc.Style.BackColor = dc.OwningColumn.DefaultCellStyle.BackColor;
                dc.Style.ForeColor = dc.OwningColumn.DefaultCellStyle.ForeColor;
            }
            else
            {
                dc.Style.BackColor = Color.LightGray;
                dc.Style.ForeColor = Color.DarkGray;
            }
        }
        /// <summary>
        /// Add Image information to Data Grid
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="image"></param>
        private void AddImageInfoToGrid(DataGridViewRow dr, TalnerelImageDetails image)
        {
            // Both the key and the whole file are read before dr is checked, so a missing or
            // unreadable file throws here even when dr is null. The add and update wrappers catch
            // and log that exception.
            string key = GetSecurityKey(image.FullPath);
            string Content = File.ReadAllText(image.FullPath);
            string filetype = "";
            // The match is case-sensitive and looks anywhere in the path, so ".RSP" is not
            // detected, while a folder name containing ".rsp" is.
            if (image.FullPath.Contains(".rsp"))
            {
                filetype = "RSP";
            }
            if (dr == null)
                throw new ArgumentNullException("Selected Row is null");
            lblOS.Visible = true;
            lblBIOS.Visible = true;
            dataGridViewImagesPush.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // Chooses the row icon. Windows-family names (those containing WIN, WES or WE8) get
            // the Windows icon, and WTOS, WTOSPCOIP and XENITH share one icon. Other non-Linux
            // types leave cell 0 unset.
            if (image.OsType.ToString().Contains("WIN") || image.OsType.ToString().Contains("WES") || image.OsType.ToString().Contains("WE8"))
            {
                dr.Cells[0].Value = USBImagingTool.Properties.Resources.ico_image_win;
            }
            else if (image.OsType == OSType.WTOS || image.OsType == OSType.WTOSPCOIP || image.OsType == OSType.XENITH)
            {
                dr.Cells[0].Value = USBImagingTool.Properties.Resources.torritix_32;
            }
            else if (image.OsType == OSType.LINUX)
            {
                // For Linux the first key marker always gives the ubuntu icon. An .rsp file with
                // the second marker is split by whether its text contains "TL2". A key with
                // neither marker gets suse, and the second marker on a non-.rsp file falls through
                // to ubuntu.
                if (key.Contains("010A0839"))
                {
                    dr.Cells[0].Value = USBImagingTool.Properties.Resources.ico_ubuntu;
                }
                else if (filetype == "RSP" && key.Contains("01090837"))
                {
                    if (Content.Contains("TL2"))
                        dr.Cells[0].Value = USBImagingTool.Properties.Resources.ico_ubuntu;
                    else if (!Content.Contains("TL2"))
                    { dr.Cells[0].Value = USBImagingTool.Properties.Resources.ico_image_suse; }
                }
                else if (!key.Contains("010A0839") && !key.Contains("01090837"))
                {
                    dr.Cells[0].Value = USBImagingTool.Properties.Resources.ico_image_suse;
                }
                else
                {
                    dr.Cells[0].Value = USBImagingTool.Properties.Resources.ico_ubuntu;
                }
            }
            string isBios = image.BIOS ? "BIOS" : "";
            // Cell 1 holds two lines, the image name and then the OS, architecture and an optional
            // "BIOS" tag. The wrap mode set above is what lets both lines show.
            dr.Cells[1].Value = image.ImageName + Environment.NewLine + image.OsType + "   " + image.GetImageArch() + ",   " + isBios;
            // Image.Size is in bytes and the test uses whole mebibytes. For example, 524,288,000
            // bytes is 500 MiB and shows as "500.00 MB", while 1,572,864,000 bytes is 1500 MiB and
            // shows as "1.46 GB".
            if (image.Size / (1024 * 1024) <= 1000)// KB > 1000 MB -> MB : value is in bytes
            {
                dr.Cells[4].Value = String.Format("{0:0.00}", (float)image.Size / (1024 * 1024)) + " MB";
            }
            else
            {
                dr.Cells[4].Value = String.Format("{0:0.00}", (float)image.Size / (1024 * 1024 * 1024)) + " GB";
            }
            // Images already on the key and WTOS images get both checkboxes locked. Otherwise each
            // checkbox is editable only when its flag is set, so a flag that starts false cannot
            // be turned on from the grid.
            if (image.ExistInDrive || image.OsType == OSType.WTOS)
            {
                EnableCell(dr.Cells[2], false);
                EnableCell(dr.Cells[3], false);
            }
            else
            {
                EnableCell(dr.Cells[2], image.OS);
                EnableCell(dr.Cells[3], image.BIOS);
                dr.Visible = true;
            }

            // The checkbox values are written whether or not the cells were locked, so they always
            // mirror the image flags.
            dr.Cells[2].Value = image.OS;
            dr.Cells[3].Value = image.BIOS;
            dr.Cells[5].Value = USBImagingTool.Properties.Resources.ico_remove;
            btnUpdateUSBKeyPush.Enabled = false;  //fix for 2123644 - Output dialog show wrong message when Wire Push pressed twice

            // Cell 6 shows where the image comes from. A local image gets the USB-location icon
            // with its source path as tooltip; one already on the key gets a check mark and the
            // tooltip "USB".
            if (!image.ExistInDrive)
            {
                dr.Cells[6].Value = USBImagingTool.Properties.Resources.ico_location_usb;
                dr.Cells[6].ToolTipText = image.FullPath;
            }
            else
            {
                dr.Cells[6].Value = USBImagingTool.Properties.Resources.ico_check;
                dr.Cells[6].ToolTipText = "USB";
            }
        }
       
        /// <summary>
        ///  Add Image information to Data Grid
        /// </summary>
        /// <param name="image"></param>
        private void AddImageInfoToGrid(TalnerelImageDetails image)
        {
            // Any failure, including the file read inside the row filler, is logged and swallowed,
            // so the caller never sees an exception. The push button is enabled first, but the row
            // filler switches it off again, so it stays disabled after every add.
            try
            {
                if (image != null)
                {
                    btnUpdateUSBKeyPush.Enabled = true;
                    // Rows.Add returns the index of the new row; that index is used to focus the
                    // new row once it is filled.
                    int idx = dataGridViewImagesPush.Rows.Count;
                    int retIdx = dataGridViewImagesPush.Rows.Add();
                    AddImageInfoToGrid(dataGridViewImagesPush.Rows[idx], image);
                    for (int i = 0; i < dataGridViewImagesPush.Rows.Count; i++)
                    {
                        // Cells 2 and 3 are repainted white on every row after each add, which
                        // replaces the grey that EnableCell gives locked cells.
                        dataGridViewImagesPush.Rows[i].Cells[2].Style.BackColor = Color.White;
                        dataGridViewImagesPush.Rows[i].Cells[3].Style.BackColor = Color.White;
                    } 
                    dataGridViewImagesPush.CurrentCell = dataGridViewImagesPush.Rows[retIdx].Cells[0];
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to add Image details to Data Grid.");
            }
        }
        private void UpdateImageInfoToGrid(TalnerelImageDetails image, int index)
        {
            try
            {
                // An out-of-range index or a null image is ignored silently rather than raised, so
                // a stale index from the caller simply does nothing.
                if (index < 0 || index >= dataGridViewImagesPush.Rows.Count)
                    return;
                if (image == null)
                    return;
                AddImageInfoToGrid(dataGridViewImagesPush.Rows[index], image);
                for (int i = 0; i < dataGridViewImagesPush.Rows.Count; i++)
                {
                    dataGridViewImagesPush.Rows[i].Cells[2].Style.BackColor = Color.White;
                    dataGridViewImagesPush.Rows[i].Cells[3].Style.BackColor = Color.White;
                }                            
            dataGridViewImagesPush.CurrentCell = dataGridViewImagesPush.Rows[index].Cells[0];

            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to add Image details to Data Grid.");
            }
        }
        /// <summary>
        /// Enable or disable Refresh button and Combobox
        /// </summary>
        /// <param name="isEnabled"></param>
        private void EnableRefreshControls(bool isEnabled)
        {
            // Both controls belong to MainForm; EnableControl is used to switch them.
            EnableControl(MainForm.TheMainForm.btnRefresh, isEnabled);
            EnableControl(MainForm.TheMainForm.cmbBoxUSB, isEnabled);
        }
        /// <summary>
        /// OnClick() implementation of Refresh button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnRefreshPush_Click(object sender, EventArgs e)
        {
            // ForceRefresh is set first, so the enumeration triggered by the RefreshRequired
            // assignment rereads the disks rather than using cached results.
            UtilityDisk.ForceRefresh = true;
            MainForm.TheMainForm.TheEvents.RefreshRequired = "From||FrmImagePush";
        }
        public void ExecuteRefresh()
        {
            // Posts itself to the UI thread with BeginInvoke, because the refresh event can be
            // raised from a worker thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ExecuteRefreshCallBack(ExecuteRefresh), new object[] { });
            }
            else
            {
                ExecuteRefreshImpl();
            }
        }
        private void ExecuteRefreshImpl()
        {
            // A refresh is dropped, not queued, while a task is running, so the drive list cannot
            // change under a push in progress.
            if (MainForm.TheMainForm.TaskInProgress)
            {
                return;
            }
            try
            {
                Utility.CursorWait();
                EnableRefreshControls(false);
                // Order matters: form data is reset first and m_DestDrive cleared, then drives are
                // listed. With m_DestDrive empty, LoadUSBDrives normally picks the first drive and
                // routes it through DestDrive, and only after that is the data reloaded for the
                // selection.
                this.InitialiseFormData();
                m_DestDrive = "";
                LoadUSBDrives();
                RefreshDataWithDriveSelection();
                EnableControl(MainForm.TheMainForm.btnRefresh, true);
                EnableControl(MainForm.TheMainForm.cmbBoxUSB, true);
                EnableRefreshControls(true);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and shown, the refresh controls are unlocked and
                // the wait cursor is restored before returning. The cursor is also reset on the
                // success path below.
                LogHandler.LogException(ex, "Failed to enumerate USB Drives connected to the system");
                LogHandler.ShowMessage("Failed to enumerate USB Drives connected to the system", MSGBOXTYPE.ERROR);
                EnableRefreshControls(true);
                Utility.CursorDefault();
                return;
            }
            Utility.CursorDefault();
        }
       /// <summary>
        /// List the USB drives available on the machine in the USB drive combo box
        /// </summary>
        public void LoadUSBDrives()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "List removable drives");
            try
            {
                // The combo box is rebuilt from scratch each time, from the removable drives
                // reported by Utility.
                MainForm.TheMainForm.cmbBoxUSB.Items.Clear();
                string[] usbList = Utility.GetRemovableDrives();
                foreach (string item in usbList)
                {
                    MainForm.TheMainForm.cmbBoxUSB.Items.Add(item);
                }
                if (MainForm.TheMainForm.cmbBoxUSB.Items != null && MainForm.TheMainForm.cmbBoxUSB.Items.Count > 0)
                {
                    // If the previous drive is still present it is reselected by index only;
                    // DestDrive is not reassigned on this path, so the cached drive details are
                    // not looked up again.
                    if (MainForm.TheMainForm.cmbBoxUSB.Items.Contains(m_DestDrive))
                    {
                        MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = MainForm.TheMainForm.cmbBoxUSB.Items.IndexOf(m_DestDrive);
                    }
                    else
                    {
                        // The handler is removed while index 0 is selected and DestDrive is set
                        // from the combo text, then added back. Because it is removed before being
                        // added, repeated calls here do not stack extra subscriptions.
                        MainForm.TheMainForm.cmbBoxUSB.SelectionChangeCommitted -= new EventHandler(cmbBoxUSB_SelectionChangeCommitted);
                        MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = 0;
                        this.DestDrive = MainForm.TheMainForm.cmbBoxUSB.Text;
                        MainForm.TheMainForm.cmbBoxUSB.SelectionChangeCommitted += new EventHandler(cmbBoxUSB_SelectionChangeCommitted);
                    }
                }
                // Without resolved drive details the architecture radios are left unchanged.
                if (m_imgDataDrvDest == null)
                    return;
                String usbImageDataPartition = ImgDataDrvDest.ImagePartitionDrive;
                // An EFI folder on the image partition selects x64. Every other case selects x86,
                // whether a grub2 folder, a grub folder or neither is present.
                DirectoryInfo efiFolder = new DirectoryInfo(usbImageDataPartition + "EFI");
                if (efiFolder.Exists)
                {
                    rdbtnx64.Checked = true;
                    rdbtnX86.Checked = false;
                }
                else if (Directory.Exists(usbImageDataPartition + "grub2"))
                {
                    rdbtnx64.Checked = false;
                    rdbtnX86.Checked = true;
                }
                else if (Directory.Exists(usbImageDataPartition + "grub"))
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
                LogHandler.LogException(ex, "List USB Drives - Failed");
                LogHandler.ShowMessage("Unable to load USB Drives.", MSGBOXTYPE.ERROR);
            }
        }
        #region --- Event Logging ---
        /// <summary>
        /// To set the progress bar value
        /// Thread Safe
        /// </summary>
        /// <param name="Value">Value to be set as progress bar value</param>
        public void SetProgressBarValue(int Value, string dispMsg)
        {
            try
            {
                // Negative targets are clamped to 0 before anything else is done.
                Value = (Value < 0 ? 0 : Value);

                // The absolute target is passed on as it is when marshalling, so the delta below is
                // computed once, on the UI thread, against the bar value at that moment.
                if (this.prgsBarCreateUSBKey.InvokeRequired)
                {
                    this.Invoke(new SetProgressbarCallback(SetProgressBarValue), new object[] { Value, dispMsg});
                }
                else
                {
                    // Converts the absolute target into a forward step from the current value, so
                    // the bar never moves backwards. For example, a target of 40 with the bar at
                    // 25 increments by 15, and a target of 20 with the bar at 25 increments by 0.
                    // The thread then pauses 200 ms before the increment.
                    Value = (Value > this.prgsBarCreateUSBKey.Value ? Value - this.prgsBarCreateUSBKey.Value : 0);
                    Thread.Sleep(200);
                    prgsBarCreateUSBKey.Increment(Value);
                    UpdateProgressText(dispMsg);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under the progress message that was being shown.
                LogHandler.LogException(ex, dispMsg); //No exceptions expected here
            }
        }
        public void OnSetProgressBar(object sender, ReportProgressEventArgs data)
        {
            // Compute end value and report
            int actValue = 0;
            // Maps a task's 0–100 percentage into this task's slice of the global bar using
            // integer arithmetic. For example, start 20, end 60 and 50% give 40 × 50 / 100 + 20 =
            // 40. If the end is not above the start, nothing is reported.
            int span = curTaskEndPos - curTaskStartPos;
            if (span > 0)
            {
                actValue = span * data.Percentage / 100;
                actValue = actValue + curTaskStartPos;

                this.SetProgressBarValue(actValue, data.Message);
            }
            else
            {
                // No range set for this task
                // not required. Just be safe.
            }
        }
        public void CancelProcessingNEW()
        {
            // Trailing backslashes are trimmed so that "\temp_data" is not doubled. An empty
            // setting falls back to the application's startup folder.
            string tempDt = Properties.Settings.Default.TempBackUpPath.TrimEnd('\\');
            if (!string.IsNullOrEmpty(tempDt))
                tempDt = tempDt + "\\temp_data";
            else
                tempDt = Application.StartupPath + "\\temp_data";

            // Space capture is Minimal, not important since this is cancel flow anyway.
            // Cleanup is a must & might save us if misused by some clueless user.
            try
            {
            // Deletes the temp folder, then the data-drive folder, then the image-partition
            // folder, each recursively. One try block covers all three, so the first failure skips
            // the remaining deletes. That includes ImgDataDrvDest throwing when no drive is
            // selected, and the exception is swallowed.
            if (Directory.Exists(tempDt))
                Directory.Delete(tempDt, true);
            // Most likely to fail , only if DataDrive is in use due to some other task which is not our problem.
            if (Directory.Exists(ImgDataDrvDest.TorritixTalnerelDataDrive))
                Directory.Delete(ImgDataDrvDest.TorritixTalnerelDataDrive, true); // delete data partition if any folders or files are created.
            if(Directory.Exists(ImgDataDrvDest.ImagePartitionDrive))
                Directory.Delete(ImgDataDrvDest.ImagePartitionDrive, true); // delete image partition if any folders or files are created.
            }//continue
            catch { }//continue
        }
        #endregion
        #endregion
    }
}
