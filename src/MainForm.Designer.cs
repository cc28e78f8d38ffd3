namespace USBImagingTool
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.m_panelMainTask = new System.Windows.Forms.Panel();
            this.btnShowDrivesPanel = new System.Windows.Forms.Button();
            this.icousbalert = new System.Windows.Forms.PictureBox();
            this.lblusbalert = new System.Windows.Forms.Label();
            this.picturelessspace = new System.Windows.Forms.PictureBox();
            this.lbllessspace = new System.Windows.Forms.Label();
            this.lblcircle = new System.Windows.Forms.Label();
            this.lblcircleused = new System.Windows.Forms.Label();
            this.lblmerlin = new System.Windows.Forms.Label();
            this.cmbBoxUSB = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.my_labelUSB = new System.Windows.Forms.Label();
            this.lbltotalspace = new System.Windows.Forms.Label();
            this.my_labelUsbCount = new System.Windows.Forms.Label();
            this.m_panelSep = new System.Windows.Forms.Panel();
            this.lblfreespace = new System.Windows.Forms.Label();
            this.lblUSBname = new System.Windows.Forms.Label();
            this.lblusdspc = new System.Windows.Forms.Label();
            this.lblusedspace = new System.Windows.Forms.Label();
            this.lblfreespc = new System.Windows.Forms.Label();
            this.icoused = new System.Windows.Forms.Label();
            this.icofree = new System.Windows.Forms.Label();
            this.lbltotlspc = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnPush = new System.Windows.Forms.Button();
            this.btnImagePull = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnImageClone = new System.Windows.Forms.Button();
            this.my_labelTorritixTitle = new System.Windows.Forms.Label();
            this.my_panelTorritixLogo = new System.Windows.Forms.Panel();
            this.MenuStripHelp = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Contents_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Content_About = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMinimize = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutTorritixTalnerelUSBImagingToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelmain = new System.Windows.Forms.Panel();
            this.btnpanel = new System.Windows.Forms.Panel();
            this.LineSettings = new System.Windows.Forms.Panel();
            this.LineClone = new System.Windows.Forms.Panel();
            this.LinePull = new System.Windows.Forms.Panel();
            this.LinePush = new System.Windows.Forms.Panel();
            this.m_panelDrives = new System.Windows.Forms.Panel();
            this.btnHome = new System.Windows.Forms.Button();
            this.my_panelDeviceDrives = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.disksizecircle = new CircularProgressBar();
            this.m_panelMainTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icousbalert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturelessspace)).BeginInit();
            this.my_panelTorritixLogo.SuspendLayout();
            this.MenuStripHelp.SuspendLayout();
            this.btnpanel.SuspendLayout();
            this.m_panelDrives.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelMainTask
            // 
            this.m_panelMainTask.BackColor = System.Drawing.Color.White;
            this.m_panelMainTask.Controls.Add(this.btnShowDrivesPanel);
            this.m_panelMainTask.Controls.Add(this.icousbalert);
            this.m_panelMainTask.Controls.Add(this.lblusbalert);
            this.m_panelMainTask.Controls.Add(this.picturelessspace);
            this.m_panelMainTask.Controls.Add(this.lbllessspace);
            this.m_panelMainTask.Controls.Add(this.lblcircle);
            this.m_panelMainTask.Controls.Add(this.lblcircleused);
            this.m_panelMainTask.Controls.Add(this.lblmerlin);
            this.m_panelMainTask.Controls.Add(this.disksizecircle);
            this.m_panelMainTask.Controls.Add(this.cmbBoxUSB);
            this.m_panelMainTask.Controls.Add(this.btnRefresh);
            this.m_panelMainTask.Controls.Add(this.my_labelUSB);
            this.m_panelMainTask.Controls.Add(this.lbltotalspace);
            this.m_panelMainTask.Controls.Add(this.my_labelUsbCount);
            this.m_panelMainTask.Controls.Add(this.m_panelSep);
            this.m_panelMainTask.Controls.Add(this.lblfreespace);
            this.m_panelMainTask.Controls.Add(this.lblUSBname);
            this.m_panelMainTask.Controls.Add(this.lblusdspc);
            this.m_panelMainTask.Controls.Add(this.lblusedspace);
            this.m_panelMainTask.Controls.Add(this.lblfreespc);
            this.m_panelMainTask.Controls.Add(this.icoused);
            this.m_panelMainTask.Controls.Add(this.icofree);
            this.m_panelMainTask.Controls.Add(this.lbltotlspc);
            this.m_panelMainTask.Location = new System.Drawing.Point(1, 51);
            this.m_panelMainTask.Name = "m_panelMainTask";
            this.m_panelMainTask.Size = new System.Drawing.Size(274, 653);
            this.m_panelMainTask.TabIndex = 11;
            // 
            // btnShowDrivesPanel
            // 
            this.btnShowDrivesPanel.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnShowDrivesPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowDrivesPanel.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowDrivesPanel.Location = new System.Drawing.Point(-2, 628);
            this.btnShowDrivesPanel.Name = "btnShowDrivesPanel";
            this.btnShowDrivesPanel.Size = new System.Drawing.Size(276, 27);
            this.btnShowDrivesPanel.TabIndex = 2;
            this.btnShowDrivesPanel.Text = "USB Drives";
            this.btnShowDrivesPanel.UseVisualStyleBackColor = true;
            this.btnShowDrivesPanel.Click += new System.EventHandler(this.btnShowDrivesPanel_Click);
            // 
            // icousbalert
            // 
            this.icousbalert.Image = ((System.Drawing.Image)(resources.GetObject("icousbalert.Image")));
            this.icousbalert.Location = new System.Drawing.Point(91, 184);
            this.icousbalert.Name = "icousbalert";
            this.icousbalert.Size = new System.Drawing.Size(105, 56);
            this.icousbalert.TabIndex = 22;
            this.icousbalert.TabStop = false;
            // 
            // lblusbalert
            // 
            this.lblusbalert.AutoSize = true;
            this.lblusbalert.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblusbalert.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblusbalert.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblusbalert.Location = new System.Drawing.Point(46, 261);
            this.lblusbalert.Name = "lblusbalert";
            this.lblusbalert.Size = new System.Drawing.Size(199, 42);
            this.lblusbalert.TabIndex = 23;
            this.lblusbalert.Text = "Prior to starting an operation, make\r\nsure that a USB Drive is detected by\r\n              the tool and selected";
            // 
            // picturelessspace
            // 
            this.picturelessspace.Image = ((System.Drawing.Image)(resources.GetObject("picturelessspace.Image")));
            this.picturelessspace.Location = new System.Drawing.Point(115, 502);
            this.picturelessspace.Name = "picturelessspace";
            this.picturelessspace.Size = new System.Drawing.Size(37, 37);
            this.picturelessspace.TabIndex = 28;
            this.picturelessspace.TabStop = false;
            // 
            // lbllessspace
            // 
            this.lbllessspace.AutoSize = true;
            this.lbllessspace.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbllessspace.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(100)))), ((int)(((byte)(17)))));
            this.lbllessspace.Location = new System.Drawing.Point(30, 554);
            this.lbllessspace.Name = "lbllessspace";
            this.lbllessspace.Size = new System.Drawing.Size(213, 38);
            this.lbllessspace.TabIndex = 27;
            this.lbllessspace.Text = "Flash/SATA drive Size is less\r\nthan the Image size";
            // 
            // lblcircle
            // 
            this.lblcircle.AutoSize = true;
            this.lblcircle.Font = new System.Drawing.Font("Roboto", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblcircle.ForeColor = System.Drawing.Color.Navy;
            this.lblcircle.Location = new System.Drawing.Point(95, 367);
            this.lblcircle.Name = "lblcircle";
            this.lblcircle.Size = new System.Drawing.Size(0, 33);
            this.lblcircle.TabIndex = 25;
            this.lblcircle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblcircleused
            // 
            this.lblcircleused.AutoSize = true;
            this.lblcircleused.Font = new System.Drawing.Font("Roboto", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblcircleused.ForeColor = System.Drawing.Color.Navy;
            this.lblcircleused.Location = new System.Drawing.Point(95, 394);
            this.lblcircleused.Name = "lblcircleused";
            this.lblcircleused.Size = new System.Drawing.Size(0, 33);
            this.lblcircleused.TabIndex = 26;
            this.lblcircleused.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblmerlin
            // 
            this.lblmerlin.AutoSize = true;
            this.lblmerlin.BackColor = System.Drawing.Color.Transparent;
            this.lblmerlin.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblmerlin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.lblmerlin.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblmerlin.Location = new System.Drawing.Point(79, 608);
            this.lblmerlin.Name = "lblmerlin";
            this.lblmerlin.Size = new System.Drawing.Size(0, 15);
            this.lblmerlin.TabIndex = 29;
            this.lblmerlin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbBoxUSB
            // 
            this.cmbBoxUSB.BackColor = System.Drawing.Color.White;
            this.cmbBoxUSB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxUSB.Font = new System.Drawing.Font("Roboto", 8.35F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbBoxUSB.FormattingEnabled = true;
            this.cmbBoxUSB.Items.AddRange(new object[] {
            "DELLWYSE(F:)"});
            this.cmbBoxUSB.Location = new System.Drawing.Point(158, 45);
            this.cmbBoxUSB.Name = "cmbBoxUSB";
            this.cmbBoxUSB.Size = new System.Drawing.Size(57, 21);
            this.cmbBoxUSB.Sorted = true;
            this.cmbBoxUSB.TabIndex = 7;
            this.toolTip1.SetToolTip(this.cmbBoxUSB, "USB Drive");
            this.cmbBoxUSB.SelectedIndexChanged += new System.EventHandler(this.cmbboxUSBchange);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.Location = new System.Drawing.Point(228, 41);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(26, 26);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTip1.SetToolTip(this.btnRefresh, "Refresh list of USB Drive attached to your computer");
            this.btnRefresh.UseCompatibleTextRendering = true;
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // my_labelUSB
            // 
            this.my_labelUSB.AutoSize = true;
            this.my_labelUSB.BackColor = System.Drawing.Color.Transparent;
            this.my_labelUSB.Font = new System.Drawing.Font("Roboto", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.my_labelUSB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(136)))));
            this.my_labelUSB.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.my_labelUSB.Location = new System.Drawing.Point(57, 31);
            this.my_labelUSB.Name = "my_labelUSB";
            this.my_labelUSB.Size = new System.Drawing.Size(95, 50);
            this.my_labelUSB.TabIndex = 15;
            this.my_labelUSB.Text = "Available\r\ndrive";
            this.my_labelUSB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbltotalspace
            // 
            this.lbltotalspace.AutoSize = true;
            this.lbltotalspace.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltotalspace.ForeColor = System.Drawing.Color.Black;
            this.lbltotalspace.Location = new System.Drawing.Point(178, 265);
            this.lbltotalspace.Name = "lbltotalspace";
            this.lbltotalspace.Size = new System.Drawing.Size(0, 18);
            this.lbltotalspace.TabIndex = 21;
            // 
            // my_labelUsbCount
            // 
            this.my_labelUsbCount.AutoSize = true;
            this.my_labelUsbCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.my_labelUsbCount.Font = new System.Drawing.Font("Roboto Light", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.my_labelUsbCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.my_labelUsbCount.Location = new System.Drawing.Point(-1, 18);
            this.my_labelUsbCount.Margin = new System.Windows.Forms.Padding(0);
            this.my_labelUsbCount.Name = "my_labelUsbCount";
            this.my_labelUsbCount.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.my_labelUsbCount.Size = new System.Drawing.Size(77, 84);
            this.my_labelUsbCount.TabIndex = 14;
            this.my_labelUsbCount.Text = "0";
            this.my_labelUsbCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_panelSep
            // 
            this.m_panelSep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.m_panelSep.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelSep.Location = new System.Drawing.Point(273, 0);
            this.m_panelSep.Name = "m_panelSep";
            this.m_panelSep.Size = new System.Drawing.Size(1, 653);
            this.m_panelSep.TabIndex = 7;
            // 
            // lblfreespace
            // 
            this.lblfreespace.AutoSize = true;
            this.lblfreespace.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblfreespace.ForeColor = System.Drawing.Color.Black;
            this.lblfreespace.Location = new System.Drawing.Point(178, 234);
            this.lblfreespace.Name = "lblfreespace";
            this.lblfreespace.Size = new System.Drawing.Size(0, 18);
            this.lblfreespace.TabIndex = 20;
            // 
            // lblUSBname
            // 
            this.lblUSBname.AutoSize = true;
            this.lblUSBname.Font = new System.Drawing.Font("Roboto", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUSBname.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblUSBname.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblUSBname.Location = new System.Drawing.Point(21, 123);
            this.lblUSBname.Name = "lblUSBname";
            this.lblUSBname.Size = new System.Drawing.Size(189, 25);
            this.lblUSBname.TabIndex = 0;
            this.lblUSBname.Text = "DELLWYSEIMG (F:)";
            // 
            // lblusdspc
            // 
            this.lblusdspc.AutoSize = true;
            this.lblusdspc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblusdspc.Font = new System.Drawing.Font("Roboto Light", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblusdspc.ForeColor = System.Drawing.Color.Gray;
            this.lblusdspc.Location = new System.Drawing.Point(44, 200);
            this.lblusdspc.Margin = new System.Windows.Forms.Padding(0);
            this.lblusdspc.Name = "lblusdspc";
            this.lblusdspc.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblusdspc.Size = new System.Drawing.Size(128, 28);
            this.lblusdspc.TabIndex = 16;
            this.lblusdspc.Text = "Used Space";
            this.lblusdspc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblusedspace
            // 
            this.lblusedspace.AutoSize = true;
            this.lblusedspace.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblusedspace.ForeColor = System.Drawing.Color.Black;
            this.lblusedspace.Location = new System.Drawing.Point(178, 205);
            this.lblusedspace.Name = "lblusedspace";
            this.lblusedspace.Size = new System.Drawing.Size(0, 18);
            this.lblusedspace.TabIndex = 19;
            // 
            // lblfreespc
            // 
            this.lblfreespc.AutoSize = true;
            this.lblfreespc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblfreespc.Font = new System.Drawing.Font("Roboto Light", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblfreespc.ForeColor = System.Drawing.Color.Gray;
            this.lblfreespc.Location = new System.Drawing.Point(44, 229);
            this.lblfreespc.Margin = new System.Windows.Forms.Padding(0);
            this.lblfreespc.Name = "lblfreespc";
            this.lblfreespc.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblfreespc.Size = new System.Drawing.Size(121, 28);
            this.lblfreespc.TabIndex = 17;
            this.lblfreespc.Text = "Free Space";
            this.lblfreespc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // icoused
            // 
            this.icoused.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.icoused.Location = new System.Drawing.Point(26, 208);
            this.icoused.Name = "icoused";
            this.icoused.Size = new System.Drawing.Size(13, 12);
            this.icoused.TabIndex = 1;
            // 
            // icofree
            // 
            this.icofree.BackColor = System.Drawing.Color.SlateGray;
            this.icofree.Location = new System.Drawing.Point(26, 235);
            this.icofree.Name = "icofree";
            this.icofree.Size = new System.Drawing.Size(13, 12);
            this.icofree.TabIndex = 2;
            // 
            // lbltotlspc
            // 
            this.lbltotlspc.AutoSize = true;
            this.lbltotlspc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbltotlspc.Font = new System.Drawing.Font("Roboto Light", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltotlspc.ForeColor = System.Drawing.Color.Gray;
            this.lbltotlspc.Location = new System.Drawing.Point(44, 260);
            this.lbltotlspc.Margin = new System.Windows.Forms.Padding(0);
            this.lbltotlspc.Name = "lbltotlspc";
            this.lbltotlspc.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lbltotlspc.Size = new System.Drawing.Size(126, 28);
            this.lbltotlspc.TabIndex = 18;
            this.lbltotlspc.Text = "Total Space";
            this.lbltotlspc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.OldLace;
            // 
            // btnPush
            // 
            this.btnPush.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnPush.FlatAppearance.BorderSize = 0;
            this.btnPush.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPush.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnPush.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPush.Font = new System.Drawing.Font("Roboto", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPush.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnPush.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPush.Location = new System.Drawing.Point(198, 31);
            this.btnPush.Name = "btnPush";
            this.btnPush.Size = new System.Drawing.Size(159, 38);
            this.btnPush.TabIndex = 64;
            this.btnPush.Text = "Image Push";
            this.toolTip1.SetToolTip(this.btnPush, "Configure the USB drive to push an image from the USB drive to a Torritix Talnerel thin client");
            this.btnPush.UseVisualStyleBackColor = true;
            this.btnPush.Click += new System.EventHandler(this.btnImagePush_Click);
            // 
            // btnImagePull
            // 
            this.btnImagePull.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnImagePull.FlatAppearance.BorderSize = 0;
            this.btnImagePull.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnImagePull.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnImagePull.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImagePull.Font = new System.Drawing.Font("Roboto", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImagePull.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnImagePull.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnImagePull.Location = new System.Drawing.Point(35, 31);
            this.btnImagePull.Name = "btnImagePull";
            this.btnImagePull.Size = new System.Drawing.Size(159, 38);
            this.btnImagePull.TabIndex = 63;
            this.btnImagePull.Text = "Image Pull";
            this.toolTip1.SetToolTip(this.btnImagePull, "Configure the USB drive for Pull the image (OS,CMOS, BIOS) from a Torritix Talnerel thin client");
            this.btnImagePull.UseVisualStyleBackColor = true;
            this.btnImagePull.Click += new System.EventHandler(this.btnImagePull_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.Font = new System.Drawing.Font("Roboto", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnSettings.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSettings.Location = new System.Drawing.Point(524, 31);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(159, 38);
            this.btnSettings.TabIndex = 66;
            this.btnSettings.Text = "Settings";
            this.toolTip1.SetToolTip(this.btnSettings, "Allow user to change the configurable application settings");
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.defaultSettingsButton_Click);
            // 
            // btnImageClone
            // 
            this.btnImageClone.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnImageClone.FlatAppearance.BorderSize = 0;
            this.btnImageClone.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnImageClone.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnImageClone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImageClone.Font = new System.Drawing.Font("Roboto", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImageClone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnImageClone.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnImageClone.Location = new System.Drawing.Point(363, 31);
            this.btnImageClone.Name = "btnImageClone";
            this.btnImageClone.Size = new System.Drawing.Size(159, 38);
            this.btnImageClone.TabIndex = 65;
            this.btnImageClone.Text = "Image Clone";
            this.toolTip1.SetToolTip(this.btnImageClone, "Create a bootable copy of an existing/pre-configured key");
            this.btnImageClone.UseVisualStyleBackColor = true;
            this.btnImageClone.Click += new System.EventHandler(this.btnCloneUSB_Click);
            // 
            // my_labelTorritixTitle
            // 
            this.my_labelTorritixTitle.AutoSize = true;
            this.my_labelTorritixTitle.Font = new System.Drawing.Font("Roboto", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.my_labelTorritixTitle.ForeColor = System.Drawing.Color.White;
            this.my_labelTorritixTitle.Location = new System.Drawing.Point(395, 15);
            this.my_labelTorritixTitle.Name = "my_labelTorritixTitle";
            this.my_labelTorritixTitle.Size = new System.Drawing.Size(249, 23);
            this.my_labelTorritixTitle.TabIndex = 0;
            this.my_labelTorritixTitle.Text = "Torritix Talnerel USB Imaging Tool";
            this.my_labelTorritixTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.my_labelTorritixTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMain_MouseDown);
            // 
            // my_panelTorritixLogo
            // 
            this.my_panelTorritixLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.my_panelTorritixLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.my_panelTorritixLogo.Controls.Add(this.MenuStripHelp);
            this.my_panelTorritixLogo.Controls.Add(this.my_labelTorritixTitle);
            this.my_panelTorritixLogo.Controls.Add(this.btnMinimize);
            this.my_panelTorritixLogo.Controls.Add(this.btnExit);
            this.my_panelTorritixLogo.Location = new System.Drawing.Point(0, -1);
            this.my_panelTorritixLogo.Name = "my_panelTorritixLogo";
            this.my_panelTorritixLogo.Size = new System.Drawing.Size(1024, 51);
            this.my_panelTorritixLogo.TabIndex = 15;
            this.my_panelTorritixLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainform_MouseDown);
            // 
            // MenuStripHelp
            // 
            this.MenuStripHelp.AutoSize = false;
            this.MenuStripHelp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.MenuStripHelp.Dock = System.Windows.Forms.DockStyle.None;
            this.MenuStripHelp.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MenuStripHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.MenuStripHelp.Location = new System.Drawing.Point(893, 9);
            this.MenuStripHelp.Name = "MenuStripHelp";
            this.MenuStripHelp.Size = new System.Drawing.Size(42, 37);
            this.MenuStripHelp.Stretch = false;
            this.MenuStripHelp.TabIndex = 15;
            this.MenuStripHelp.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Contents_Help,
            this.Content_About});
            this.toolStripMenuItem1.Font = new System.Drawing.Font("Roboto Black", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem1.ForeColor = System.Drawing.Color.White;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(34, 33);
            this.toolStripMenuItem1.Text = " ?";
            // 
            // Contents_Help
            // 
            this.Contents_Help.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Contents_Help.Name = "Contents_Help";
            this.Contents_Help.Size = new System.Drawing.Size(110, 22);
            this.Contents_Help.Text = "Help";
            this.Contents_Help.Click += new System.EventHandler(this.Contents_Help_Click);
            // 
            // Content_About
            // 
            this.Content_About.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Content_About.Name = "Content_About";
            this.Content_About.Size = new System.Drawing.Size(110, 22);
            this.Content_About.Text = "About";
            this.Content_About.Click += new System.EventHandler(this.Content_About_Click);
            // 
            // btnMinimize
            // 
            this.btnMinimize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimize.Font = new System.Drawing.Font("Roboto Condensed", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMinimize.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnMinimize.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMinimize.Location = new System.Drawing.Point(943, 1);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(40, 50);
            this.btnMinimize.TabIndex = 17;
            this.btnMinimize.Text = "-";
            this.btnMinimize.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMinimize.UseVisualStyleBackColor = false;
            this.btnMinimize.Click += new System.EventHandler(this.btnminimize_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnExit.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnExit.FlatAppearance.BorderSize = 0;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Font = new System.Drawing.Font("Roboto", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnExit.Location = new System.Drawing.Point(983, 1);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(40, 50);
            this.btnExit.TabIndex = 16;
            this.btnExit.Text = "X";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnexit_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(117)))), ((int)(((byte)(186)))));
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(12, 47);
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.contentsToolStripMenuItem.Text = "Help";
            // 
            // aboutTorritixTalnerelUSBImagingToolToolStripMenuItem
            // 
            this.aboutTorritixTalnerelUSBImagingToolToolStripMenuItem.Name = "aboutTorritixTalnerelUSBImagingToolToolStripMenuItem";
            this.aboutTorritixTalnerelUSBImagingToolToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aboutTorritixTalnerelUSBImagingToolToolStripMenuItem.Text = "About";
            // 
            // panelmain
            // 
            this.panelmain.BackColor = System.Drawing.Color.White;
            this.panelmain.Location = new System.Drawing.Point(275, 147);
            this.panelmain.Name = "panelmain";
            this.panelmain.Size = new System.Drawing.Size(748, 557);
            this.panelmain.TabIndex = 16;
            // 
            // btnpanel
            // 
            this.btnpanel.BackColor = System.Drawing.Color.White;
            this.btnpanel.Controls.Add(this.LineSettings);
            this.btnpanel.Controls.Add(this.btnImagePull);
            this.btnpanel.Controls.Add(this.btnSettings);
            this.btnpanel.Controls.Add(this.btnImageClone);
            this.btnpanel.Controls.Add(this.LineClone);
            this.btnpanel.Controls.Add(this.LinePull);
            this.btnpanel.Controls.Add(this.btnPush);
            this.btnpanel.Controls.Add(this.LinePush);
            this.btnpanel.Location = new System.Drawing.Point(275, 51);
            this.btnpanel.Name = "btnpanel";
            this.btnpanel.Size = new System.Drawing.Size(748, 96);
            this.btnpanel.TabIndex = 17;
            // 
            // LineSettings
            // 
            this.LineSettings.BackColor = System.Drawing.Color.LightGray;
            this.LineSettings.Location = new System.Drawing.Point(520, 72);
            this.LineSettings.Name = "LineSettings";
            this.LineSettings.Size = new System.Drawing.Size(162, 2);
            this.LineSettings.TabIndex = 64;
            // 
            // LineClone
            // 
            this.LineClone.BackColor = System.Drawing.Color.LightGray;
            this.LineClone.Location = new System.Drawing.Point(358, 72);
            this.LineClone.Name = "LineClone";
            this.LineClone.Size = new System.Drawing.Size(162, 2);
            this.LineClone.TabIndex = 64;
            // 
            // LinePull
            // 
            this.LinePull.BackColor = System.Drawing.Color.LightGray;
            this.LinePull.Location = new System.Drawing.Point(34, 72);
            this.LinePull.Name = "LinePull";
            this.LinePull.Size = new System.Drawing.Size(162, 2);
            this.LinePull.TabIndex = 63;
            // 
            // LinePush
            // 
            this.LinePush.BackColor = System.Drawing.Color.LightGray;
            this.LinePush.Location = new System.Drawing.Point(196, 72);
            this.LinePush.Name = "LinePush";
            this.LinePush.Size = new System.Drawing.Size(162, 2);
            this.LinePush.TabIndex = 64;
            // 
            // m_panelDrives
            // 
            this.m_panelDrives.BackColor = System.Drawing.Color.White;
            this.m_panelDrives.Controls.Add(this.label1);
            this.m_panelDrives.Controls.Add(this.btnHome);
            this.m_panelDrives.Controls.Add(this.my_panelDeviceDrives);
            this.m_panelDrives.Location = new System.Drawing.Point(1024, 51);
            this.m_panelDrives.Name = "m_panelDrives";
            this.m_panelDrives.Size = new System.Drawing.Size(274, 653);
            this.m_panelDrives.TabIndex = 18;
            // 
            // btnHome
            // 
            this.btnHome.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnHome.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHome.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHome.Location = new System.Drawing.Point(-2, 628);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(277, 27);
            this.btnHome.TabIndex = 0;
            this.btnHome.Text = "Home";
            this.btnHome.UseVisualStyleBackColor = true;
            this.btnHome.Click += new System.EventHandler(this.btnHome_Click);
            // 
            // my_panelDeviceDrives
            // 
            this.my_panelDeviceDrives.Location = new System.Drawing.Point(0, 45);
            this.my_panelDeviceDrives.Name = "my_panelDeviceDrives";
            this.my_panelDeviceDrives.Size = new System.Drawing.Size(274, 581);
            this.my_panelDeviceDrives.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Roboto", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.label1.Location = new System.Drawing.Point(6, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Available Drives";
            // 
            // disksizecircle
            // 
            this.disksizecircle.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.disksizecircle.ForeColor = System.Drawing.Color.DimGray;
            this.disksizecircle.LineColor = System.Drawing.Color.Silver;
            this.disksizecircle.Location = new System.Drawing.Point(36, 298);
            this.disksizecircle.Maximum = ((long)(100));
            this.disksizecircle.MinimumSize = new System.Drawing.Size(100, 100);
            this.disksizecircle.Name = "disksizecircle";
            this.disksizecircle.ProgressColor1 = System.Drawing.Color.DarkSlateBlue;
            this.disksizecircle.ProgressColor2 = System.Drawing.Color.DarkSlateBlue;
            this.disksizecircle.ProgressShape = CircularProgressBar._ProgressShape.Flat;
            this.disksizecircle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.disksizecircle.Size = new System.Drawing.Size(200, 200);
            this.disksizecircle.TabIndex = 24;
            this.disksizecircle.Value = ((long)(0));
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1024, 705);
            this.Controls.Add(this.m_panelDrives);
            this.Controls.Add(this.btnpanel);
            this.Controls.Add(this.panelmain);
            this.Controls.Add(this.m_panelMainTask);
            this.Controls.Add(this.my_panelTorritixLogo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.m_panelMainTask.ResumeLayout(false);
            this.m_panelMainTask.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icousbalert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picturelessspace)).EndInit();
            this.my_panelTorritixLogo.ResumeLayout(false);
            this.my_panelTorritixLogo.PerformLayout();
            this.MenuStripHelp.ResumeLayout(false);
            this.MenuStripHelp.PerformLayout();
            this.btnpanel.ResumeLayout(false);
            this.m_panelDrives.ResumeLayout(false);
            this.m_panelDrives.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_panelMainTask;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label my_labelTorritixTitle;
        private System.Windows.Forms.Panel my_panelTorritixLogo;
        private System.Windows.Forms.Panel m_panelSep;
        private System.Windows.Forms.Label my_labelUSB;
        private System.Windows.Forms.Label my_labelUsbCount;
        private System.Windows.Forms.Button btnMinimize;
        private System.Windows.Forms.Button btnExit;
        public System.Windows.Forms.ComboBox cmbBoxUSB;
        public System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lbltotalspace;
        public System.Windows.Forms.Label lblfreespace;
        private System.Windows.Forms.Label lblusedspace;
        private System.Windows.Forms.Label lbltotlspc;
        public System.Windows.Forms.Label lblfreespc;
        private System.Windows.Forms.Label lblusdspc;
        private System.Windows.Forms.Label icofree;
        private System.Windows.Forms.Label icoused;
        private System.Windows.Forms.Label lblUSBname;
        private System.Windows.Forms.Label lblusbalert;
        private System.Windows.Forms.PictureBox icousbalert;
        public CircularProgressBar disksizecircle;
        public System.Windows.Forms.Label lblcircle;
        public System.Windows.Forms.Label lblcircleused;
        private System.Windows.Forms.Panel panelmain;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnImageClone;
        private System.Windows.Forms.Button btnPush;
        private System.Windows.Forms.Button btnImagePull;
        private System.Windows.Forms.Panel btnpanel;
        private System.Windows.Forms.Panel LineSettings;
        private System.Windows.Forms.Panel LineClone;
        private System.Windows.Forms.Panel LinePush;
        private System.Windows.Forms.Panel LinePull;
        public System.Windows.Forms.PictureBox picturelessspace;
        public System.Windows.Forms.Label lbllessspace;
        private System.Windows.Forms.Label lblmerlin;
        private System.Windows.Forms.MenuStrip MenuStripHelp;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutTorritixTalnerelUSBImagingToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem Contents_Help;
        private System.Windows.Forms.ToolStripMenuItem Content_About;
        private System.Windows.Forms.Panel m_panelDrives;
        private System.Windows.Forms.Button btnShowDrivesPanel;
        private System.Windows.Forms.Button btnHome;
        private System.Windows.Forms.Panel my_panelDeviceDrives;
        private System.Windows.Forms.Label label1;
    }
}
