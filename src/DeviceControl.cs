/*
 * Draws one tile for a drive: an icon, a name, a free-space line and a usage bar. The DriveInfoEx
 * is kept in Tag, which is the tile's only link to its drive. SetProperties can be called from any
 * thread and funnels to SetPropertiesImpl on the UI thread, which refreshes the visual parts from
 * the drive's current sizes. Pressing on the tile opens the drive root in Explorer and turns it
 * light green. Hovering any child turns the whole tile light cyan, and leaving the tile's bounds
 * turns it white again.
 */
namespace USBImagingTool {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Security.Principal;

    /// <summary>
    /// Summary description for DeviceControl.
    /// </summary>
    public class DeviceControl : System.Windows.Forms.UserControl
    {
        #region "User Defined Variables"
        private Color[] m_Color = new Color[] { Color.Red, Color.Blue, Color.Green, Color.Purple, Color.Coral };
        #endregion
        #region "Built-in variables"
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region "Constructors"
        /// <summary>
        /// This constructor leaves Tag null, so GetName returns "(na)" and clicks do nothing until
        /// SetProperties supplies a drive.
        /// </summary>
        public DeviceControl() {
            InitializeComponent();
            Load += new EventHandler(DeviceControl_Load);
        }

        private void DeviceControl_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Unlike the parameterless constructor this one does not hook Load; it fills the tile
        /// straight away from the given drive.
        /// </summary>
        public DeviceControl(DriveInfoEx drv) {
            InitializeComponent();
            this.Tag = drv;
            SetPropertiesImpl(drv);
        }
        #endregion

        #region "User Functions"
        //https://msdn.microsoft.com/en-in/library/system.io.drivetype(v=vs.110).aspx
        public string GetName(DriveInfoEx drv) {
            // Drops the trailing backslash from the root name, e.g. "G:\" becomes "G:".
            string driveLetter = drv.Drive.Name.TrimEnd('\\');
            string drvName = "Unknown Disk (" + driveLetter + ")";
            if(drv.Drive.DriveType==DriveType.Fixed) drvName = "Fixed Disk (" + driveLetter + ")";
            if(drv.Drive.DriveType==DriveType.Removable) drvName = "Removable Disk (" + driveLetter + ")";
            // A non-empty volume label wins over the type-based name, so a removable drive
            // labelled BACKUP on G: shows "BACKUP (G:)"; an unlabelled drive that is neither fixed
            // nor removable keeps "Unknown Disk (G:)".
            if(string.IsNullOrEmpty(drv.Drive.VolumeLabel)==false) drvName = drv.Drive.VolumeLabel + " (" + driveLetter + ")";
            return drvName;
        }
        /// <summary>
        /// Reads the drive back from Tag and returns "(na)" when Tag is empty or holds something
        /// other than a DriveInfoEx.
        /// </summary>
        public string GetName() {
            if(Tag==null) return "(na)";
            DriveInfoEx drv = Tag as DriveInfoEx;
            if(null==drv) return "(na)";
            return GetName(drv);
        }
        public void SetProperties(DriveInfoEx drv) {
            // Invoke runs this same method again on the UI thread and blocks until it finishes, so
            // a caller on a worker thread sees the tile updated when the call returns.
            if(InvokeRequired) this.Invoke(new SetPropertiesDelegate(SetProperties), new object[] { drv });
            else SetPropertiesImpl(drv);
        }
        delegate void SetPropertiesDelegate(DriveInfoEx drv);
        private void SetPropertiesImpl(DriveInfoEx drv) {
            try {
                Tag = drv;
                // Clears the text and the bar before any check, so a null drive leaves a blank
                // tile rather than the previous drive's values.
                my_labelDiskName.Text = "";
                my_labelDiskUsage.Text = "";
                my_panelDiskUse.Width = 0;
                if(drv==null) return;

                string drive_id = drv.DiskId;
                string drv_name = GetName(drv);

                //https://msdn.microsoft.com/en-us/library/r8de608d(v=vs.110).aspx
                //https://msdn.microsoft.com/en-us/library/system.io.drivetype(v=vs.110).aspx
                string strUse = string.Format("{0} free of {1}",
                    UtilityHelper.SizeFormatKMGFull(drv.Drive.AvailableFreeSpace),
                    UtilityHelper.SizeFormatKMGFull(drv.Drive.TotalSize));
                // Fraction of the drive in use; e.g. 16.00 GB total with 7.65 GB free gives 8.35 /
                // 16 ≈ 0.52.
                double dblUse = (double)(drv.Drive.TotalSize - drv.Drive.AvailableFreeSpace) / (double)drv.Drive.TotalSize;

                //https://msdn.microsoft.com/en-us/library/system.io.driveinfo_members(v=vs.110).aspx
                if(drv.Drive.DriveType==DriveType.Fixed) my_pictureBoxDisk.Image = USBImagingTool.Properties.Resources.disk_fixed;
                else my_pictureBoxDisk.Image = USBImagingTool.Properties.Resources.disk_remove;
                m_DiskId.Text = drive_id;
                int color_id = 0;
                try {
                    color_id = Convert.ToInt32(drive_id);
                    color_id = (color_id - 1) % (m_Color.Length - 1);
                }
                catch {
                }

                my_labelDiskName.Text = drv_name;
                my_labelDiskUsage.Text = strUse;
                // Scales the bar to the back panel's inner width; with the designer width of 130
                // and 0.52 in use the bar is (130 - 4) * 0.52 ≈ 65 pixels.
                my_panelDiskUse.Width = (int)((double)(my_panelDiskUseBack.Width - 4) * dblUse);
                // Usage above 70 percent paints the bar red; anything else gets the same blue the
                // designer code sets.
                if(0.7<dblUse) my_panelDiskUse.BackColor = Color.Red;
                else my_panelDiskUse.BackColor = Color.FromArgb(0, 153, 204);
                // Update repaints at once instead of waiting for the next paint message.
                Update();
            }
            catch(Exception exception) {
                // Any failure while reading the drive is logged. The tile keeps whatever was set
                // before the exception, which is at least the cleared text and bar.
                LogHandler.LogException(exception, "[?]SetProperties");
            }
        }
        private void OpenUSBDrive(DriveInfoEx drv) {
            try {
                string exeName = "explorer.exe";
                // Disposing the Process object only releases the handle; the Explorer window it
                // started stays open.
                using(Process myProcess = new Process()) {
                    // Starts explorer.exe directly, not through the shell, with the drive root as
                    // its only argument.
                    myProcess.StartInfo.UseShellExecute = false;
                    myProcess.StartInfo.FileName = exeName;
                    myProcess.StartInfo.Arguments = drv.Drive.Name;
                    myProcess.StartInfo.CreateNoWindow = true;
                    myProcess.Start();
                }
            }
            catch(Exception exception) {
                // The log entry carries the drive root so the failing drive can be told apart.
                LogHandler.LogException(exception, "[?]OpenUSBDrive-" + drv.Drive.Name);
            }
        }

        #endregion

        #region "User Events"
        /// <summary>
        /// Wired to the tile and to every child except the disk id label, so a press almost
        /// anywhere opens the drive. Nothing happens while Tag holds no drive.
        /// </summary>
        private void DeviceControl_MouseDown(object sender, MouseEventArgs e) {
            DriveInfoEx drv = Tag as DriveInfoEx;
            if(drv==null) return;
            OpenUSBDrive(drv);
            BackColor = Color.LightGreen;
        }

        private void DeviceControl_MouseUp(object sender, MouseEventArgs e) {
        }
        protected override void OnMouseLeave(EventArgs e) {
            // The tile gets MouseLeave when the pointer moves onto one of its own children; this
            // check keeps the highlight while the pointer is still inside the tile's rectangle.
            // Returning early also skips base.OnMouseLeave, so the MouseLeave handler below runs
            // only when the pointer really exits.
            if(ClientRectangle.Contains(this.PointToClient(Control.MousePosition))) return;
            BackColor = Color.White;
            base.OnMouseLeave(e);
        }
        private void DeviceControl_MouseEnter(object sender, EventArgs e) {
        }
        private void DeviceControl_MouseLeave(object sender, EventArgs e) {
            BackColor = Color.White;
        }
        private void my_useAsSourceUSBDrive_Click(object sender, EventArgs e) {
        }

        private void my_useAsTargetUSBDrive_Click(object sender, EventArgs e) {
        }

        private void my_clearSourceAndTarget_Click(object sender, EventArgs e) {
        }
        #endregion
        #region "Inbuilt Events"
        /// <summary>
        /// The tile and each child forward their hover to the same color change, so the tile
        /// highlights whichever part the pointer rests on.
        /// </summary>
        private void DeviceControl_MouseHover(object sender, EventArgs e) {
            BackColor = Color.LightCyan;
        }

        private void my_labelDiskName_MouseHover(object sender, EventArgs e) {
            BackColor = Color.LightCyan;
        }

        private void my_labelDiskUsage_MouseHover(object sender, EventArgs e) {
            BackColor = Color.LightCyan;
        }

        private void my_pictureBoxDisk_MouseHover(object sender, EventArgs e) {
            BackColor = Color.LightCyan;
        }

        private void m_DiskId_MouseHover(object sender, EventArgs e) {
            BackColor = Color.LightCyan;
        }

        private void my_panelDiskUseBack_MouseHover(object sender, EventArgs e) {
            BackColor = Color.LightCyan;
        }

        private void my_panelDiskUse_MouseHover(object sender, EventArgs e) {
            BackColor = Color.LightCyan;
        }
        #endregion
        #region "Compiler Designer generated code"
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label my_labelDiskName;
        private System.Windows.Forms.PictureBox my_pictureBoxDisk;
        private System.Windows.Forms.Label my_labelDiskUsage;
        private System.Windows.Forms.Panel my_panelDiskUse;
        private System.Windows.Forms.Panel my_panelDiskUseBack;
        private System.Windows.Forms.ContextMenuStrip my_contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem my_useAsSourceUSBDrive;
        private System.Windows.Forms.ToolStripMenuItem my_useAsTargetUSBDrive;
        private System.Windows.Forms.ToolStripMenuItem my_clearSourceAndTarget;
        private System.Windows.Forms.Label m_DiskId;

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.my_labelDiskName = new System.Windows.Forms.Label();
            this.my_labelDiskUsage = new System.Windows.Forms.Label();
            this.my_panelDiskUse = new System.Windows.Forms.Panel();
            this.my_panelDiskUseBack = new System.Windows.Forms.Panel();
            this.my_pictureBoxDisk = new System.Windows.Forms.PictureBox();
            this.my_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.my_useAsSourceUSBDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.my_useAsTargetUSBDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.my_clearSourceAndTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DiskId = new System.Windows.Forms.Label();
            this.my_panelDiskUseBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxDisk)).BeginInit();
            this.my_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // my_labelDiskName
            // 
            this.my_labelDiskName.AutoSize = true;
            this.my_labelDiskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.my_labelDiskName.Location = new System.Drawing.Point(66, 4);
            this.my_labelDiskName.Name = "my_labelDiskName";
            this.my_labelDiskName.Size = new System.Drawing.Size(105, 13);
            this.my_labelDiskName.TabIndex = 0;
            this.my_labelDiskName.Text = "Removable Disk (G:)";
            this.my_labelDiskName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceControl_MouseDown);
            this.my_labelDiskName.MouseHover += new System.EventHandler(this.my_labelDiskName_MouseHover);
            // 
            // my_labelDiskUsage
            // 
            this.my_labelDiskUsage.AutoSize = true;
            this.my_labelDiskUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.my_labelDiskUsage.Location = new System.Drawing.Point(66, 41);
            this.my_labelDiskUsage.Name = "my_labelDiskUsage";
            this.my_labelDiskUsage.Size = new System.Drawing.Size(127, 13);
            this.my_labelDiskUsage.TabIndex = 0;
            this.my_labelDiskUsage.Text = "7.65 GB free of 16.00 GB";
            this.my_labelDiskUsage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceControl_MouseDown);
            this.my_labelDiskUsage.MouseHover += new System.EventHandler(this.my_labelDiskUsage_MouseHover);
            // 
            // my_panelDiskUse
            // 
            this.my_panelDiskUse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.my_panelDiskUse.Location = new System.Drawing.Point(0, 0);
            this.my_panelDiskUse.Name = "my_panelDiskUse";
            this.my_panelDiskUse.Size = new System.Drawing.Size(100, 10);
            this.my_panelDiskUse.TabIndex = 2;
            this.my_panelDiskUse.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceControl_MouseDown);
            this.my_panelDiskUse.MouseHover += new System.EventHandler(this.my_panelDiskUse_MouseHover);
            // 
            // my_panelDiskUseBack
            // 
            this.my_panelDiskUseBack.BackColor = System.Drawing.Color.White;
            this.my_panelDiskUseBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.my_panelDiskUseBack.Controls.Add(this.my_panelDiskUse);
            this.my_panelDiskUseBack.Location = new System.Drawing.Point(69, 22);
            this.my_panelDiskUseBack.Name = "my_panelDiskUseBack";
            this.my_panelDiskUseBack.Size = new System.Drawing.Size(130, 12);
            this.my_panelDiskUseBack.TabIndex = 2;
            this.my_panelDiskUseBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceControl_MouseDown);
            this.my_panelDiskUseBack.MouseHover += new System.EventHandler(this.my_panelDiskUseBack_MouseHover);
            // 
            // my_pictureBoxDisk
            // 
            this.my_pictureBoxDisk.Image = global::USBImagingTool.Properties.Resources.disk_fixed;
            this.my_pictureBoxDisk.Location = new System.Drawing.Point(20, 4);
            this.my_pictureBoxDisk.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.my_pictureBoxDisk.Name = "my_pictureBoxDisk";
            this.my_pictureBoxDisk.Size = new System.Drawing.Size(48, 48);
            this.my_pictureBoxDisk.TabIndex = 1;
            this.my_pictureBoxDisk.TabStop = false;
            this.my_pictureBoxDisk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceControl_MouseDown);
            this.my_pictureBoxDisk.MouseHover += new System.EventHandler(this.my_pictureBoxDisk_MouseHover);
            // 
            // my_contextMenuStrip
            // 
            this.my_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.my_useAsSourceUSBDrive,
            this.my_useAsTargetUSBDrive,
            this.my_clearSourceAndTarget});
            this.my_contextMenuStrip.Name = "my_contextMenuStrip";
            this.my_contextMenuStrip.Size = new System.Drawing.Size(203, 70);
            // 
            // my_useAsSourceUSBDrive
            // 
            this.my_useAsSourceUSBDrive.Name = "my_useAsSourceUSBDrive";
            this.my_useAsSourceUSBDrive.Size = new System.Drawing.Size(202, 22);
            this.my_useAsSourceUSBDrive.Text = "Use As Source USB Drive";
            this.my_useAsSourceUSBDrive.Click += new System.EventHandler(this.my_useAsSourceUSBDrive_Click);
            // 
            // my_useAsTargetUSBDrive
            // 
            this.my_useAsTargetUSBDrive.Name = "my_useAsTargetUSBDrive";
            this.my_useAsTargetUSBDrive.Size = new System.Drawing.Size(202, 22);
            this.my_useAsTargetUSBDrive.Text = "Use As Target USB Drive";
            this.my_useAsTargetUSBDrive.Click += new System.EventHandler(this.my_useAsTargetUSBDrive_Click);
            // 
            // my_clearSourceAndTarget
            // 
            this.my_clearSourceAndTarget.Name = "my_clearSourceAndTarget";
            this.my_clearSourceAndTarget.Size = new System.Drawing.Size(202, 22);
            this.my_clearSourceAndTarget.Text = "Clear Usage";
            this.my_clearSourceAndTarget.Click += new System.EventHandler(this.my_clearSourceAndTarget_Click);
            // 
            // m_DiskId
            // 
            this.m_DiskId.AutoSize = true;
            this.m_DiskId.BackColor = System.Drawing.Color.Transparent;
            this.m_DiskId.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_DiskId.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DiskId.ForeColor = System.Drawing.Color.Gray;
            this.m_DiskId.Location = new System.Drawing.Point(10, 20);
            this.m_DiskId.Margin = new System.Windows.Forms.Padding(0);
            this.m_DiskId.Name = "m_DiskId";
            this.m_DiskId.Size = new System.Drawing.Size(15, 16);
            this.m_DiskId.TabIndex = 3;
            this.m_DiskId.Text = "1";
            this.m_DiskId.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_DiskId.MouseHover += new System.EventHandler(this.m_DiskId_MouseHover);
            // 
            // DeviceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_DiskId);
            this.Controls.Add(this.my_labelDiskUsage);
            this.Controls.Add(this.my_labelDiskName);
            this.Controls.Add(this.my_panelDiskUseBack);
            this.Controls.Add(this.my_pictureBoxDisk);
            this.Name = "DeviceControl";
            this.Size = new System.Drawing.Size(235, 60);
            this.MouseLeave += new System.EventHandler(this.DeviceControl_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceControl_MouseDown);
            this.MouseHover += new System.EventHandler(this.DeviceControl_MouseHover);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DeviceControl_MouseUp);
            this.MouseEnter += new System.EventHandler(this.DeviceControl_MouseEnter);
            this.my_panelDiskUseBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxDisk)).EndInit();
            this.my_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
