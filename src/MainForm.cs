/*
 * Hosts the imaging tool's main window, which shows one of four views (pull, push, clone,
 * settings) inside panelmain and a left-hand panel with details of the selected drive. The views
 * are built once with the form, and the tab buttons switch between them by changing visibility and
 * z-order. Each view reports task progress through TaskStatusChanged, which sets TaskInProgress.
 * While a task runs, tab switches, control enabling and WMI volume events are all ignored. The
 * drive list is rebuilt at load, on WMI arrival or removal events and on refresh; methods that may
 * be called off the UI thread re-invoke themselves on it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;
using System.Security.Principal;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Reflection;

namespace USBImagingTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Shared event hub: this form sets its RefreshRequired and DriveLetterStatus properties,
        /// and its DeviceRedrawRequiredEvent triggers the tile rebuild. Other code reaches it
        /// through TheMainForm.
        /// </summary>
        public ModelViewUxEvents TheEvents = new ModelViewUxEvents();
        /// <summary>
        /// Windows message for a left-button press in the non-client area; sent with HTCAPTION from
        /// the mouse-down handlers so the borderless form can be dragged by its header.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;    //161
        /// <summary>
        /// Hit-test code passed as wParam with WM_NCLBUTTONDOWN, so the press is handled as a caption (title
        /// bar) press.
        /// </summary>
        public const int HTCAPTION = 0x2;
        internal static bool s_IsMerlinLowerVersionFound = false;
        /// <summary>
        /// Shown on load in lblmerlin after the text "Merlin Version ".
        /// </summary>
        internal static string s_MerlinVersion = "4.0.6";
        /// <summary>
        /// Set at the end of the constructor; LaunchUXUpdate reaches TheEvents through it, and it
        /// is already set by the time Load starts that thread.
        /// </summary>
        public static MainForm TheMainForm = null;
        /// <summary>
        /// The views are created once per form and reused, so their state persists across tab
        /// switches; the constructor places them in panelmain.
        /// </summary>
        FrmImagePull imagePull = new FrmImagePull();
        FrmImagePush imagePush = new FrmImagePush();
        FrmCloneUSBKey cloneUSBKey = new FrmCloneUSBKey();
        CloneUSBKey USBClone = new CloneUSBKey();
        DefaultSettingUserControl settingsUserControl = new DefaultSettingUserControl();
        string strFormTitle = Utility.AssemblyTitle + " (" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")";
        /// <summary>
        /// Written only by OnImagingTaskStatusChanged; while it is true, the tab buttons,
        /// EnableControl and WMI events do nothing, and the exit button asks for confirmation.
        /// </summary>
        public bool TaskInProgress = false;
        /// <summary>
        /// Records which task sent the latest status report.
        /// </summary>
        EImagingTask ImageTask = EImagingTask.ImagePull;
        /// <summary>
        /// Set on load when the configuration file fails to load; the push tab then shows a warning
        /// instead of its view for the rest of the session.
        /// </summary>
        bool DisableImagePush = false;
        /// <summary>
        /// Created in Load only when null, so a repeated Load does not start a second timer.
        /// </summary>
        System.Timers.Timer timer1 = null;
        /// <summary>
        /// Makes the first successful drive population select and focus the pull view once.
        /// </summary>
        bool m_HasbeenLoaded = false;
        /// <summary>
        /// Gets its query and handler in ListenToUsbEventInitiate; stopped and disposed by the exit
        /// button.
        /// </summary>
        System.Management.ManagementEventWatcher m_watcher = new System.Management.ManagementEventWatcher();
        
        /// <summary>
        /// InitializeComponent must run first so that panelmain exists. Only the settings view is
        /// hidden here; Load and the first population bring the pull view to the front. All three
        /// task views share one status handler, so TaskInProgress reflects whichever view reported
        /// last.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            panelmain.Controls.Add(cloneUSBKey);
            panelmain.Controls.Add(imagePush);
            panelmain.Controls.Add(imagePull);
            panelmain.Controls.Add(settingsUserControl);
            settingsUserControl.Visible = false;
            imagePull.TaskStatusChanged += new ImagingTaskInProgress_Handler(OnImagingTaskStatusChanged);
            imagePush.TaskStatusChanged += new ImagingTaskInProgress_Handler(OnImagingTaskStatusChanged);
            cloneUSBKey.TaskStatusChanged += new ImagingTaskInProgress_Handler(OnImagingTaskStatusChanged);
            TheMainForm = this;
        }

        private void MainForm_Load(object sender, EventArgs e) // Loads main form (MainForm.cs)
        {
            // The drives panel is designed off-screen at x 1024; moving it to 0 puts it exactly
            // over the main task panel, hidden, so the two buttons can swap them in place.
            m_panelDrives.Left = 0;
            m_panelDrives.Visible = false;

            // The count label still holds its designer text "0" here, so the drive details start
            // hidden and the USB alert starts shown until drives are counted.
            UsbUpdate(); // Tells what to have visible
            lbllessspace.Visible = false; // Makes disk size warning invisible
            picturelessspace.Visible = false; // Makes disk size warning invisible
            LinePull.BackColor = Color.Black; // Changes color of 'image pull' line to black
            lblmerlin.Text = "Merlin Version " + s_MerlinVersion; // Sets merlin version text
            my_labelTorritixTitle.Text = "Scanning for USB disks... (please wait)"; // Shows scanning message until the timer resets the title
            // Has no effect if a task is already marked in progress, because EnableControl returns
            // early.
            EnableMainControls(true); // Enables buttons
            // Fires once, about 1000 ms later, on a thread-pool thread; TimerTick then replaces
            // the scanning text with the normal title.
            if (null == timer1)
            {
                timer1 = new System.Timers.Timer();
                timer1.Interval = 1000;
                timer1.Start();
                timer1.Elapsed += new ElapsedEventHandler(TimerTick);
                timer1.AutoReset = false;
            }
            // Caps the width at 220 with height 0 (no height limit), so with AutoSize a long
            // volume name wraps onto more lines instead of widening the label.
            lblUSBname.MaximumSize = new Size(220, 0);
            // container auto-size will definitely scale along with its text content without you having to do anything extra.
            lblUSBname.AutoSize = true;

            LogHandler.LogMessage("*** Version : " + Application.ProductVersion + " ***");
            imagePull.BringToFront();

            // A missing configuration only blocks image push; pull, clone and settings stay
            // usable.
            if (!Utility.LoadConfigFile())
            {
                DisableImagePush = true;
                LogHandler.ShowMessage("Configuration file is not available. Image push operation cannot be performed.", MSGBOXTYPE.WARNING);
            }

            // Attached before the watcher and the background scan start, so the handler is in
            // place before either runs.
            TheEvents.DeviceRedrawRequiredEvent += new PropertyChangedEventHandler(TheEvents_DeviceRedrawRequiredEvent);
            ListenToUsbEventInitiate();

            // Reading disk information on a background thread keeps the form responsive;
            // IsBackground lets the process end without waiting for it.
            Thread t = new Thread(LaunchUXUpdate);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Runs on the background thread from Load and touches no controls; it builds disk
        /// information, then sets RefreshRequired with a "From|MainForm" tag, so it needs no
        /// Invoke.
        /// </summary>
        private void LaunchUXUpdate()
        {
            new UtilityDisk().ConstructDiskInformation();
            TheMainForm.TheEvents.RefreshRequired = "From|MainForm";
        }

        /// <summary>
        /// Replaces the "Scanning..." text with the normal title. It runs only once because the
        /// timer does not auto-reset. Called on a thread-pool thread, it re-invokes itself on the
        /// form's thread.
        /// </summary>
        private void TimerTick(object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ElapsedEventHandler(TimerTick), new object[] { sender, e });
                return;
            }
            if (my_labelTorritixTitle.Text != USBImagingTool.Properties.Resources.LblBlueTorritixLabel)
            {
                my_labelTorritixTitle.Text = USBImagingTool.Properties.Resources.LblBlueTorritixLabel;
            }
        }

        /// <summary>
        /// Can be raised on any thread; PopulateAvailableUsbDrives marshals itself to the UI
        /// thread.
        /// </summary>
        void TheEvents_DeviceRedrawRequiredEvent(object sender, PropertyChangedEventArgs e)
        {
            PopulateAvailableUsbDrives();
        }

        /// <summary>
        /// While a task runs, every call is dropped, so controls keep the state they had when the
        /// task started. Off the UI thread, it re-invokes itself on the control's thread, and
        /// TaskInProgress is checked again there.
        /// </summary>
        public void EnableControl(Control ctrlObj, bool enable)
        {
            if (TaskInProgress)
                return;

            if (ctrlObj.InvokeRequired)
            {
                EnableControlCallback EDelegate = new EnableControlCallback(EnableControl);
                ctrlObj.Invoke(EDelegate, new object[] { ctrlObj, enable });
            }
            else
            {
                ctrlObj.Enabled = enable;
            }
        }

        /// <summary>
        /// Not marshalled: the handler only copies two values from the event arguments, so the
        /// latest report from any view wins.
        /// </summary>
        public void OnImagingTaskStatusChanged(object sender, ImagingTaskInProgress_EventArgs e)
        {
            ImageTask = e.ImageTask;
            TaskInProgress = e.InProgress;
        }

        
        /// <summary>
        /// Compares the count label's text, not a number: any text other than exactly "0" (for
        /// example "2") shows the details, and "0" shows the alert instead.
        /// </summary>
        public void UsbUpdate() // Shows or hides the drive details depending on the drive count
        {
            if(my_labelUsbCount.Text != "0")
            {
                icousbalert.Visible = false;
                lblusbalert.Visible = false;
                lblUSBname.Visible = true;
                icofree.Visible = true;
                icoused.Visible = true;
                lblfreespc.Visible = true;
                lbltotlspc.Visible = true;
                lblusdspc.Visible = true;
                disksizecircle.Visible = true; // x100 progress bar
                lblcircle.Visible = true; // x100 progress bar label
                lblcircleused.Visible = true; // x100 progress bar label
                lblfreespace.Visible = true; // free space label
                lblusedspace.Visible = true; // used space label
                lbltotalspace.Visible = true; // total space label
            }
            else
            {
                lblfreespace.Visible = false; // free space label
                lblusedspace.Visible = false; // used space label
                lbltotalspace.Visible = false; // total space label
                icofree.Visible = false;
                icoused.Visible = false;
                lblfreespc.Visible = false;
                lbltotlspc.Visible = false;
                lblusdspc.Visible = false;
                disksizecircle.Visible = false; // x100 progress bar
                lblcircle.Visible = false; // x100 progress bar label
                lblcircleused.Visible = false; // x100 progress bar label
                lblUSBname.Visible = false;
                icousbalert.Visible = true;
                lblusbalert.Visible = true;
            }
        }
        

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        
        /// <summary>
        /// Each tab button does nothing while a task runs or while any view reports its completion
        /// string as "true". Otherwise it darkens its own underline, greys the other three, and
        /// shows its view.
        /// </summary>
        private void btnImagePull_Click(object sender, EventArgs e)
        {
            if (TaskInProgress || imagePush.TaskComplete == "true" || imagePull.PullTaskComplete == "true" || cloneUSBKey.CloneTaskComplete == "true")
            {
                return;
            }
            
            LinePull.BackColor = Color.Black;
            LinePush.BackColor = Color.LightGray;
            LineSettings.BackColor = Color.LightGray;
            LineClone.BackColor = Color.LightGray;

            LogHandler.LogMessage("__________________________________________________________" + "Image Pull");
            imagePull.Visible = true;
            imagePush.Visible = false;
            cloneUSBKey.Visible = false;
            settingsUserControl.Visible = false;
            my_labelTorritixTitle.Text = USBImagingTool.Properties.Resources.LblBlueTorritixLabel;
            imagePull.BringToFront();
            // Copies the pull view's trimmed Text into the form's Text.
            this.Text = imagePull.Text.Trim();

        }

        private void btnImagePush_Click(object sender, EventArgs e)
        {
            if (TaskInProgress || imagePush.TaskComplete == "true" || imagePull.PullTaskComplete == "true" || cloneUSBKey.CloneTaskComplete == "true")
            {
                return;
            }

            // The underline moves before the DisableImagePush check, so when push is blocked its
            // tab is marked while the view shown earlier stays visible.
            LinePull.BackColor = Color.LightGray;
            LinePush.BackColor = Color.Black;
            LineSettings.BackColor = Color.LightGray;
            LineClone.BackColor = Color.LightGray;

            if(DisableImagePush)
            {
                LogHandler.LogMessage("Image push cannot be performed.");
                LogHandler.ShowMessage("Configuration file is not available. Image push operation cannot be performed.", MSGBOXTYPE.WARNING);
                return;
            }

            LogHandler.LogMessage("__________________________________________________________" + "Image Push");
            imagePull.Visible = false;
            cloneUSBKey.Visible = false;
            settingsUserControl.Visible = false;
            imagePush.BringToFront();
            imagePush.HiddenRows = 0;
            imagePush.Visible = true;
        }

        private void btnCloneUSB_Click(object sender, EventArgs e)
        {
            if (TaskInProgress || imagePush.TaskComplete == "true" || imagePull.PullTaskComplete == "true" || cloneUSBKey.CloneTaskComplete == "true")
            {
                return;
            }

            LineClone.BackColor = Color.Black;
            LinePull.BackColor = Color.LightGray;
            LinePush.BackColor = Color.LightGray;
            LineSettings.BackColor = Color.LightGray;

            LogHandler.LogMessage("__________________________________________________________" + "Image Clone");
            imagePull.Visible = false;
            imagePush.Visible = false;
            settingsUserControl.Visible = false;
            my_labelTorritixTitle.Text = USBImagingTool.Properties.Resources.LblBlueTorritixLabel;
            cloneUSBKey.BringToFront();
            // Source drive data is reloaded before the clone view is shown, so it reflects the
            // drives present at the moment the tab opens.
            cloneUSBKey.LoadSourceDriveDataInfo();
            cloneUSBKey.Visible = true;
        }

        private void defaultSettingsButton_Click(object sender, EventArgs e)
        {
            if (TaskInProgress || imagePush.TaskComplete == "true" || imagePull.PullTaskComplete == "true" || cloneUSBKey.CloneTaskComplete == "true")
            {
                return;
            }

            LineSettings.BackColor = Color.Black;
            LineClone.BackColor = Color.LightGray;
            LinePull.BackColor = Color.LightGray;
            LinePush.BackColor = Color.LightGray;

            LogHandler.LogMessage("__________________________________________________________" + "Settings");
            imagePull.Visible = false;
            imagePush.Visible = false;
            cloneUSBKey.Visible = false;
            settingsUserControl.Visible = true;
            my_labelTorritixTitle.Text = USBImagingTool.Properties.Resources.LblBlueTorritixLabel;
            settingsUserControl.BringToFront();
        }

        /// <summary>
        /// Application.Exit ends the message loop; any exception it throws is ignored.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Application.Exit();
            }
            catch { }
		}
            
        /// <summary>
        /// KeyPreview is on, so the form sees keys before the focused control. Alt shortcuts go
        /// only to the visible view, and the create, update and clone shortcuts also need their
        /// button enabled, so a shortcut never does what the disabled button would refuse. Alt+R
        /// and Alt+C exist in more than one view; visibility decides which one acts.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if(imagePush.Visible)
            {
                if (e.Alt && e.KeyValue == (int)'N') imagePush.btn_AddNewImage_Click(sender, e);
                if (e.Alt && e.KeyValue == (int)'U' && imagePush.btnUpdateUSBKeyPush.Enabled) imagePush.btnUpdateUSBKeyPush_Click(sender, e);
                if (e.Alt && e.KeyValue == (int)'R') imagePush.btnRefreshPush_Click(sender, e);
            }
            if(imagePull.Visible)
            {
                if (e.Alt && e.KeyValue == (int)'R') imagePull.btnRefresh_Click(sender, e);
                if (e.Alt && e.KeyValue == (int)'C' && imagePull.btnCreateUSBKey.Enabled) imagePull.btnCreateUSBKey_Click(sender, e);
            }
            if (cloneUSBKey.Visible)
            {
                if (e.Alt && e.KeyValue == (int)'E') cloneUSBKey.btnRefreshDestination_Click(sender, e);
                if (e.Alt && e.KeyValue == (int)'C' && cloneUSBKey.btnCloneUSBKey.Enabled) cloneUSBKey.btnCloneUSBKey_Click(sender, e);
            }
        }

        public string AssemblyVersion { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        /// <summary>
        /// From another thread, it re-invokes itself through the form's Invoke and returns the view
        /// that the UI thread gets.
        /// </summary>
        public FrmImagePush GetImagePushForm()
        {
            if (imagePush.InvokeRequired)
            {
                GetImagePushFormCallback GIPDelegate = new GetImagePushFormCallback(GetImagePushForm);
                return (FrmImagePush)this.Invoke(GIPDelegate);
            }
            else
            {
                return imagePush;
            }
        }

        /// <summary>
        /// Reads Handle on the UI thread; called from another thread, it blocks until the form's
        /// thread returns the value.
        /// </summary>
        public IntPtr GetHandle()
        {
            if (this.InvokeRequired)
            {
                GetHandleCallback GHDelegate = new GetHandleCallback(GetHandle);
                return (IntPtr)this.Invoke(GHDelegate);
            }
            else
            {
                return this.Handle;
            }
        }

        /// <summary>
        /// Goes through EnableControl, so both controls keep their state while a task is running.
        /// </summary>
        private void EnableMainControls(bool bEnable)
        {
            EnableControl(btnRefresh, bEnable);
            EnableControl(cmbBoxUSB, bEnable);
        }

        /// <summary>
        /// Lets other threads bring the form forward: the call is marshalled, then Form.Activate
        /// runs on the UI thread.
        /// </summary>
        public void Activate()
        {
            if (this.InvokeRequired)
            {
                ActivateCallback ADelegate = new ActivateCallback(Activate);
                this.Invoke(ADelegate);
            }
            else
            {
                base.Activate();
            }
        }
		
        /// <summary>
        /// F1 opens help\index.html under the startup folder with the shell's default handler and
        /// returns true, so the key counts as handled; other keys get default processing.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            String filename;
            switch (keyData)
            {
                case Keys.F1:
                    {
                        filename = System.Windows.Forms.Application.StartupPath + "\\help\\index.html";
                        System.Diagnostics.Process.Start(filename);
                        return true;
                    }
            }

            return base.ProcessDialogKey(keyData);
        }

        private void aboutTorritixTalnerelUSBImagingToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutBox dlg = new AboutBox())
            {
                dlg.ShowDialog(this);
            }
        }

        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// To get list of removable drives from the connected to PC.
        /// This method used for both refresh button and watch events.
        /// </summary>
        private void PopulateAvailableUsbDrives()
        {
            // Invoke blocks the calling thread (the WMI thread or the event raiser) until the
            // rebuild on the UI thread has finished.
            if (this.InvokeRequired)
                this.Invoke(new PopulateDrivesCallback(PopulateAvailableUsbDrives));
            else
                PopulateAvailableUsbDrivesImpl();
        }

        private void PopulateAvailableUsbDrivesImpl()
        {
            try
            {
                DriveHelper driveHelper = new DriveHelper();
                // Tiles come from DriveHelper, while the count label below uses
                // Utility.GetRemovableDrives; the two lists come from different sources and can
                // differ in length.
                List<DriveInfoEx> drives = driveHelper.GetSystemDrivesEx();
                // The old tiles are disposed, which frees their handles, before the list is cleared.
                foreach (Control tile in my_panelDeviceDrives.Controls.Cast<Control>().ToArray())
                    tile.Dispose();
                // Disposing each tile removes it from the panel; Clear then makes sure the panel
                // is empty before AddDiskToView lays out the new tiles from the first position.
                my_panelDeviceDrives.Controls.Clear();
                foreach (var drv in drives)
                {
                    DeviceControl dvc = new DeviceControl(drv);
                    AddDiskToView(dvc);
                }

                // Setting the count text before UsbUpdate is what lets UsbUpdate show or hide the
                // details for the new count.
                my_labelUsbCount.Text = Utility.GetRemovableDrives().Count().ToString();
                UsbUpdate(); // Shows or hides the drive details depending on the drive count
                // Singular for zero or one tile, plural from two: 0 or 1 gives "drive", 3 gives
                // "drives".
                my_labelUSB.Text = drives.Count <= 1 ? "Available \n drive" : "Available \n drives";
                // Depends on the combo, which LoadSourceUSBDrives fills and this method does not,
                // so panelmain reflects the combo's most recent fill.
                if (cmbBoxUSB.Items.Count == 0)
                {
                    panelmain.Enabled = false;
                }
                else
                {
                    panelmain.Enabled = true;
                }

                // Only on the first successful run: raises the pull view's Click event and gives
                // it focus.
                if (!m_HasbeenLoaded)
                {
                    this.InvokeOnClick(imagePull, null);
                    imagePull.Select();
                    imagePull.Focus();
                    m_HasbeenLoaded = true;
                }

                // Clips the count label to the ellipse inscribed in its bounds; this is redone on
                // every run because AutoSize can change the label's size along with its text.
                GraphicsPath gp = new GraphicsPath();
                try
                {
                    gp.AddEllipse(0, 0, my_labelUsbCount.Width, my_labelUsbCount.Height);
                    my_labelUsbCount.Region = new Region(gp);
                }
                finally
                {
                    if (gp != null)
                        gp.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the tiles and labels may be left partly
                // rebuilt.
                LogHandler.LogException(ex, "Failed to populate the drive list.");
            }
        }

        private void ListenToUsbEventInitiate()
        {
            // Win32_VolumeChangeEvent types 2 and 3 are volume arrival and removal; only these two
            // trigger the handler.
            WqlEventQuery query =
               new WqlEventQuery("SELECT * FROM Win32_VolumeChangeEvent WHERE EventType = 2 OR EventType = 3");

            // The handler is attached once here; StartListenUSBEvent and StopListenUSBEvent later
            // restart and pause the same watcher without attaching it again.
            m_watcher.EventArrived += new EventArrivedEventHandler(watcher_EventArrived);
            m_watcher.Query = query;
            m_watcher.Start();
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "[+]Initialized to listen to USB events...");
        }

        public void StartListenUSBEvent()
        {
            try
            {
                // Errors are ignored, and the success message is logged only when Start returns
                // normally.
                m_watcher.Start();
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "[+]Started to listen to USB events.");
            }
            catch { }
        }

        public void StopListenUSBEvent()
        {
            try
            {
                m_watcher.Stop();
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "[+]Stopped to listen to USB events.");
            }
            catch { }
        }

        /// <summary>
        /// Raised on a WMI thread, it re-invokes itself on the form's thread, which owns the drive
        /// lists. Events are ignored while a task runs, so the drive lists are not rebuilt under an
        /// active operation.
        /// </summary>
        private void watcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            if (TaskInProgress)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new EventArrivedEventHandler(watcher_EventArrived), new object[] { sender, e });
                return;
            }

            try
            {
                // Set before the rebuild, as btnRefresh_Click does, so both refresh paths prepare
                // UtilityDisk in the same way.
                UtilityDisk.ForceRefresh = true;
                this.PopulateAvailableUsbDrives();
                TheEvents.DriveLetterStatus = "Disk mapping changed. Please refresh.";
                // Refilling the combo selects its first item, which raises SelectedIndexChanged
                // and updates the drive details through UsbDetails.
                LoadSourceUSBDrives();

                // The clone view's destination list is refreshed by calling its click handler
                // directly with the WMI event arguments.
                cloneUSBKey.btnRefreshDestination_Click(sender, e);
            }
            finally
            {
            }
        }

        private void my_labelUsbCount_MouseEnter(object sender, EventArgs e)
        {
            my_labelUsbCount.BackColor = Color.WhiteSmoke;
        }

        private void my_labelUsbCount_MouseLeave(object sender, EventArgs e)
        {
            my_labelUsbCount.BackColor = Color.White;
        }

        private void my_labelUsbCount_MouseDown(object sender, MouseEventArgs e)
        {
            my_labelUsbCount.BackColor = Color.Azure;
        }

        /// <summary>
        /// Public and called directly as well as by the button; it marks a refresh as required with
        /// a "From|FrmImagePull" tag. UsbUpdate here uses the count text already on screen. The
        /// low-space warning is hidden and the free-space text is set back to black.
        /// </summary>
        public void btnRefresh_Click(object sender, EventArgs e) // When the refresh button on the usb drive is pressed
        {
            UtilityDisk.ForceRefresh = true;
            TheMainForm.TheEvents.RefreshRequired = "From|FrmImagePull";
            UsbUpdate(); // Tells what to have visible
            cloneUSBKey.LoadSourceDriveDataInfo(); // Loads clone USB tab
            if (lbllessspace.Visible) // If disk size bar is visible
            {
                lbllessspace.Visible = false; // Disk size bar is not visible
                picturelessspace.Visible = false; // Disk size bar is not visible
                lblfreespace.ForeColor = Color.Black; // Makes free space text black
            }
        }

        public void cmbboxUSBchange(object sender, EventArgs e) // When the usb drive letter selection is changed
        {
            UsbDetails(); // Change label information to match with new selection
        }

        /// <summary>
        /// Finds the drive whose Name, such as "F:\", matches the selected combo text
        /// case-insensitively; only removable and fixed drives are checked. With no selection,
        /// SelectedItem is null, the exception is caught, and the labels keep their old values.
        /// </summary>
        public void UsbDetails() // Changes the information on the usb drive label
        {
            try
            {
                String usbname = cmbBoxUSB.SelectedItem.ToString(); // Makes string 'usbname', used for the selected drive letter
                DriveInfo[] allDrives = DriveInfo.GetDrives(); // Makes array of drive information
                foreach (DriveInfo dInfo in allDrives) // For each drive
                {
                    if (dInfo.DriveType == DriveType.Removable || dInfo.DriveType == DriveType.Fixed) // If drive is a removable or fixed type.
                    {
                        if (usbname.ToLower() == dInfo.Name.ToLower()) // If the selected drive letter is the same as the drive's name in the directory
                        {
                            // Sets free space text in GB
                            double freespace = dInfo.AvailableFreeSpace / 1073741824.0; // Drive information of free space
                            // Free bytes divided by 2^30 give GB, shown with one decimal:
                            // 8,589,934,592 bytes gives "8.0 GB".
                            lblfreespace.Text = String.Format("{0:0.0}", double.Parse(freespace.ToString())) + " GB";

                            // Sets total space text in GB
                            double totalspace = dInfo.TotalSize / 1073741824.0; // Drive information of total space
                            lbltotalspace.Text = String.Format("{0:0.0}", double.Parse(totalspace.ToString())) + " GB";

                            // Sets used space text in either MB/GB, depending on how much space
                            double usesp = (totalspace - freespace);
                            // When less than 1 GB is used, the used size is computed again in
                            // bytes from TotalFreeSpace and shown in MB (bytes / 2^20):
                            // 268,435,456 bytes gives "256.0 MB".
                            if (usesp < 1) 
                            {
                                var di = new DriveInfo(usbname); 
                                var driveInfoCaption = new DriveInfo(di.Name);
                                usesp = driveInfoCaption.TotalSize - driveInfoCaption.TotalFreeSpace;

                                var MBsize = usesp / 1048576.0;
                                lblusedspace.Text = String.Format("{0:0.0}", double.Parse(MBsize.ToString())) + " MB";
                            }
                            else
                            {
                                double usedspace = (totalspace - freespace);
                                lblusedspace.Text = String.Format("{0:0.0}", double.Parse(usedspace.ToString())) + " GB";
                            }

                            // Sets the label to the drive name and letter
                            string nameAndLetter = dInfo.VolumeLabel + " (" + dInfo.Name + ")";
                            // Strips the backslash from the root: "DATA (F:\)" becomes "DATA
                            // (F:)".
                            lblUSBname.Text = nameAndLetter.Replace("\\", string.Empty);

                            // Sets main progress bar to match the % where the hard drive is currently at (with 0 being empty and 100 being full)
                            disksizecircle.Value = (long)((1-(freespace / totalspace)) * 100);

                            
                            // Sets the bar label to hard drive progress percent % (with 0 being empty and 100 being full)
                            double barlabel = (1 - (freespace / totalspace)) * 100;
                            // Both values come from the used fraction: 2 GB free of 8 GB gives
                            // 75.0 %. The circle's value is cast to long and truncates (74.96
                            // becomes 74), while this label rounds to one decimal (75.0 %).
                            lblcircle.Text = String.Format("{0:0.0}", double.Parse(barlabel.ToString())) + " %";
                            lblcircleused.Text = "Used";
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnexit_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = DialogResult.None;
                string appExitMsg = "Exiting now may result in loss of data. Do you want to exit?";
                // The exit is confirmed only while a task runs. Environment.Exit, after the exit
                // is logged and the watcher stopped, ends the process at once, without
                // FormClosing or FormClosed.
                if (TaskInProgress)
                {
                    result = MessageBox.Show(appExitMsg, USBImagingTool.Properties.Resources.LblAppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }
                }
                
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "__________________________________________________________" + "EXITED SUCCESSFULLY");
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "");
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "");
            }
            catch { }

            try
            {
                // The watcher is stopped and disposed before the process ends; failures are
                // ignored so the exit still happens.
                m_watcher.Stop();
                m_watcher.Dispose();
            }
            catch { }
            Environment.Exit(0);
        }

        private void btnminimize_Click(object sender, EventArgs e)
        {
            WindowState = System.Windows.Forms.FormWindowState.Minimized; // Minimizes window
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        private void mainform_MouseDown(object sender, MouseEventArgs e)
        {
            // Used to be able to drag Main Form around screen through clicking and dragging label
            ReleaseCapture();
            // Releasing mouse capture and then sending a caption press makes Windows run its
            // normal window-drag loop, so the borderless form moves with the mouse.
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
        }

        // Gets the list of USB devices attached to the system
        public void LoadSourceUSBDrives()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "List USB Drives.");
            try
            {
                // Cleared first, so the combo lists only the drives present now.
                cmbBoxUSB.Items.Clear();

                foreach (string sd in Utility.GetRemovableDrives())
                    cmbBoxUSB.Items.Add(sd);

                // The combo is Sorted, so index 0 is the first drive in sort order; selecting it
                // raises SelectedIndexChanged and updates the details. With no drives, this
                // throws, the catch leaves the combo empty with nothing selected, and the details
                // keep their old text.
                cmbBoxUSB.SelectedIndex = 0;
            }
            catch { }
        }

        /// <summary>
        /// Wired to the title label, which sits on the header panel and would otherwise take the
        /// press; it drags the form just as a press on the panel does.
        /// </summary>
        private void lblMain_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture(); // Used to be able to drag Main Form around screen through clicking and dragging label
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
        }

        private void Contents_Help_Click(object sender, EventArgs e)
        {
            try
            {
                String filename;
                filename = System.Windows.Forms.Application.StartupPath + "\\help\\index.html";
                // If the help file cannot be started, the catch shows a message box instead of
                // letting the exception escape the menu click.
                System.Diagnostics.Process.Start(filename);
            }
            catch(Exception)
            {
                MessageBox.Show("Please check if there is an error installing internet browser application.","Error opening internet browser",MessageBoxButtons.OK);
            }
        }

        private void Content_About_Click(object sender, EventArgs e)
        {
            using (AboutBox dlg = new AboutBox())
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Flow layout: the first tile keeps its own position. Each later tile goes 10 px right of
        /// the last one if it fits, otherwise to a new row at the left, 10 px below. For example,
        /// with tiles 120 wide: the second tile is placed at Left 130, since 120+120+10 = 250 &lt;
        /// 274; the third does not fit (250+120+10 = 380), so it wraps. If the last child is not a
        /// DeviceControl, the new tile is not added.
        /// </summary>
        private void AddDiskToView(DeviceControl dvc)
        {
            if(my_panelDeviceDrives.Controls.Count == 0)
            {
                my_panelDeviceDrives.Controls.Add(dvc);
                return;
            }

            int lastIndexOfdvc = my_panelDeviceDrives.Controls.Count - 1;
            DeviceControl lastdvc = (my_panelDeviceDrives.Controls[lastIndexOfdvc] as DeviceControl);
            if (null == lastdvc)
                return;

            if(lastdvc.Right + dvc.Width + 10 < my_panelDeviceDrives.Right)
            {
                dvc.Left = lastdvc.Right + 10;
                dvc.Top = lastdvc.Top;
            }
            else
            {
                dvc.Left = 0;
                dvc.Top = lastdvc.Bottom + 10;
            }
            my_panelDeviceDrives.Controls.Add(dvc);
        }

        /// <summary>
        /// The two panels occupy the same area, so showing one and hiding the other swaps the left
        /// column between drive details and the tile list.
        /// </summary>
        private void btnShowDrivesPanel_Click(object sender, EventArgs e)
        {
            m_panelMainTask.Visible = false;
            m_panelDrives.Visible = true;
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            m_panelMainTask.Visible = true;
            m_panelDrives.Visible = false;
        }

        /// <summary>
        /// Delegate types that let the methods above pass themselves to Invoke when called off the
        /// UI thread.
        /// </summary>
        private delegate void ActivateCallback();
        private delegate IntPtr GetHandleCallback();
        private delegate FrmImagePush GetImagePushFormCallback();
        private delegate void PopulateDrivesCallback();
    }
}
