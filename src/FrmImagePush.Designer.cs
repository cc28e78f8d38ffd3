namespace USBImagingTool
{
    using System.Windows.Forms;
    
    public partial class FrmImagePush : UserControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnUpdateUSBKeyPush = new System.Windows.Forms.Button();
            this.lblPrgsBarDisplayText = new System.Windows.Forms.Label();
            this.prgsBarCreateUSBKey = new USBImagingTool.ProgressBarEx();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_AddNewImage = new System.Windows.Forms.Button();
            this.lbl_OverAllProgress = new System.Windows.Forms.Label();
            this.rdbtnx64 = new System.Windows.Forms.RadioButton();
            this.rdbtnX86 = new System.Windows.Forms.RadioButton();
            this.my_pictureBoxCircle = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAddImage = new System.Windows.Forms.Label();
            this.tabcontrolpush = new System.Windows.Forms.TabControl();
            this.tablocal = new System.Windows.Forms.TabPage();
            this.lblOS = new System.Windows.Forms.Label();
            this.lblBIOS = new System.Windows.Forms.Label();
            this.dataGridViewImagesPush = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvColImageName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OS = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.BIOS = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvColSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Option = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.tabnetwork = new System.Windows.Forms.TabPage();
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtNetwork = new System.Windows.Forms.TextBox();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.lblinvalidcred = new System.Windows.Forms.Label();
            this.NetworkImagesDataGrid = new System.Windows.Forms.DataGridView();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.NetworkImagesGrid = new System.Windows.Forms.DataGridView();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.del = new System.Windows.Forms.DataGridViewImageColumn();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxCircle)).BeginInit();
            this.tabcontrolpush.SuspendLayout();
            this.tablocal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewImagesPush)).BeginInit();
            this.tabnetwork.SuspendLayout();
            this.LoginPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NetworkImagesDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetworkImagesGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnUpdateUSBKeyPush
            // 
            this.btnUpdateUSBKeyPush.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnUpdateUSBKeyPush.Enabled = false;
            this.btnUpdateUSBKeyPush.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnUpdateUSBKeyPush.FlatAppearance.BorderSize = 0;
            this.btnUpdateUSBKeyPush.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnUpdateUSBKeyPush.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdateUSBKeyPush.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateUSBKeyPush.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnUpdateUSBKeyPush.Location = new System.Drawing.Point(591, 519);
            this.btnUpdateUSBKeyPush.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnUpdateUSBKeyPush.Name = "btnUpdateUSBKeyPush";
            this.btnUpdateUSBKeyPush.Size = new System.Drawing.Size(150, 32);
            this.btnUpdateUSBKeyPush.TabIndex = 9;
            this.btnUpdateUSBKeyPush.Text = "&Update USB Drive";
            this.toolTip1.SetToolTip(this.btnUpdateUSBKeyPush, "Configure the USB Drive to push the listed images to a Torritix Talnerel thin client");
            this.btnUpdateUSBKeyPush.UseVisualStyleBackColor = false;
            this.btnUpdateUSBKeyPush.Click += new System.EventHandler(this.btnUpdateUSBKeyPush_Click);
            // 
            // lblPrgsBarDisplayText
            // 
            this.lblPrgsBarDisplayText.AutoSize = true;
            this.lblPrgsBarDisplayText.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrgsBarDisplayText.Location = new System.Drawing.Point(29, 484);
            this.lblPrgsBarDisplayText.Name = "lblPrgsBarDisplayText";
            this.lblPrgsBarDisplayText.Size = new System.Drawing.Size(119, 13);
            this.lblPrgsBarDisplayText.TabIndex = 15;
            this.lblPrgsBarDisplayText.Text = "Progress Push images";
            // 
            // prgsBarCreateUSBKey
            // 
            this.prgsBarCreateUSBKey.BackColor = System.Drawing.SystemColors.Control;
            this.prgsBarCreateUSBKey.ForeColor = System.Drawing.Color.LimeGreen;
            this.prgsBarCreateUSBKey.Location = new System.Drawing.Point(32, 462);
            this.prgsBarCreateUSBKey.MarqueeAnimationSpeed = 0;
            this.prgsBarCreateUSBKey.Name = "prgsBarCreateUSBKey";
            this.prgsBarCreateUSBKey.Size = new System.Drawing.Size(669, 18);
            this.prgsBarCreateUSBKey.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgsBarCreateUSBKey.TabIndex = 13;
            this.toolTip1.SetToolTip(this.prgsBarCreateUSBKey, "Overall progress");
            // 
            // btn_AddNewImage
            // 
            this.btn_AddNewImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btn_AddNewImage.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btn_AddNewImage.FlatAppearance.BorderSize = 0;
            this.btn_AddNewImage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btn_AddNewImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AddNewImage.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddNewImage.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btn_AddNewImage.Location = new System.Drawing.Point(32, 519);
            this.btn_AddNewImage.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_AddNewImage.Name = "btn_AddNewImage";
            this.btn_AddNewImage.Size = new System.Drawing.Size(150, 32);
            this.btn_AddNewImage.TabIndex = 8;
            this.btn_AddNewImage.Text = "Add &New Image";
            this.toolTip1.SetToolTip(this.btn_AddNewImage, "Add an image (.rsp or commandsXml.xml) or, on the Network tab, a network path");
            this.btn_AddNewImage.UseVisualStyleBackColor = false;
            this.btn_AddNewImage.Click += new System.EventHandler(this.btn_AddNewImage_Click);
            // 
            // lbl_OverAllProgress
            // 
            this.lbl_OverAllProgress.AutoSize = true;
            this.lbl_OverAllProgress.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_OverAllProgress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_OverAllProgress.Location = new System.Drawing.Point(29, 444);
            this.lbl_OverAllProgress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_OverAllProgress.Name = "lbl_OverAllProgress";
            this.lbl_OverAllProgress.Size = new System.Drawing.Size(94, 14);
            this.lbl_OverAllProgress.TabIndex = 32;
            this.lbl_OverAllProgress.Text = "Overall progress";
            // 
            // rdbtnx64
            // 
            this.rdbtnx64.AutoSize = true;
            this.rdbtnx64.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbtnx64.Location = new System.Drawing.Point(260, 66);
            this.rdbtnx64.Name = "rdbtnx64";
            this.rdbtnx64.Size = new System.Drawing.Size(53, 17);
            this.rdbtnx64.TabIndex = 1;
            this.rdbtnx64.Text = "64 bit";
            this.toolTip1.SetToolTip(this.rdbtnx64, "Select this option for 64 bit images");
            this.rdbtnx64.UseVisualStyleBackColor = true;
            this.rdbtnx64.CheckedChanged += new System.EventHandler(this.rdbtnx64_CheckedChanged);
            // 
            // rdbtnX86
            // 
            this.rdbtnX86.AutoSize = true;
            this.rdbtnX86.Checked = true;
            this.rdbtnX86.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbtnX86.Location = new System.Drawing.Point(180, 66);
            this.rdbtnX86.Name = "rdbtnX86";
            this.rdbtnX86.Size = new System.Drawing.Size(53, 17);
            this.rdbtnX86.TabIndex = 0;
            this.rdbtnX86.TabStop = true;
            this.rdbtnX86.Text = "32 bit";
            this.toolTip1.SetToolTip(this.rdbtnX86, "Select this option for 32 bit images");
            this.rdbtnX86.UseVisualStyleBackColor = true;
            // 
            // my_pictureBoxCircle
            // 
            this.my_pictureBoxCircle.InitialImage = null;
            this.my_pictureBoxCircle.Location = new System.Drawing.Point(554, 518);
            this.my_pictureBoxCircle.Margin = new System.Windows.Forms.Padding(2);
            this.my_pictureBoxCircle.Name = "my_pictureBoxCircle";
            this.my_pictureBoxCircle.Size = new System.Drawing.Size(32, 32);
            this.my_pictureBoxCircle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.my_pictureBoxCircle.TabIndex = 44;
            this.my_pictureBoxCircle.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.label1.Location = new System.Drawing.Point(29, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 14);
            this.label1.TabIndex = 46;
            this.label1.Text = "Select OS architecture";
            // 
            // lblAddImage
            // 
            this.lblAddImage.AutoSize = true;
            this.lblAddImage.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblAddImage.Location = new System.Drawing.Point(190, 528);
            this.lblAddImage.Name = "lblAddImage";
            this.lblAddImage.Size = new System.Drawing.Size(190, 14);
            this.lblAddImage.TabIndex = 47;
            this.lblAddImage.Text = "Add the images to push to the USB Drive";
            // 
            // tabcontrolpush
            // 
            this.tabcontrolpush.Controls.Add(this.tablocal);
            this.tabcontrolpush.Controls.Add(this.tabnetwork);
            this.tabcontrolpush.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabcontrolpush.Location = new System.Drawing.Point(32, 120);
            this.tabcontrolpush.Name = "tabcontrolpush";
            this.tabcontrolpush.SelectedIndex = 0;
            this.tabcontrolpush.Size = new System.Drawing.Size(669, 318);
            this.tabcontrolpush.TabIndex = 2;
            // 
            // tablocal
            // 
            this.tablocal.BackColor = System.Drawing.Color.White;
            this.tablocal.Controls.Add(this.lblOS);
            this.tablocal.Controls.Add(this.lblBIOS);
            this.tablocal.Controls.Add(this.dataGridViewImagesPush);
            this.tablocal.Location = new System.Drawing.Point(4, 27);
            this.tablocal.Name = "tablocal";
            this.tablocal.Padding = new System.Windows.Forms.Padding(3);
            this.tablocal.Size = new System.Drawing.Size(661, 287);
            this.tablocal.TabIndex = 0;
            this.tablocal.Text = "Local";
            // 
            // lblOS
            // 
            this.lblOS.AutoSize = true;
            this.lblOS.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblOS.Location = new System.Drawing.Point(396, 3);
            this.lblOS.Name = "lblOS";
            this.lblOS.Size = new System.Drawing.Size(22, 14);
            this.lblOS.TabIndex = 1;
            this.lblOS.Text = "OS";
            this.lblOS.Visible = false;
            // 
            // lblBIOS
            // 
            this.lblBIOS.AutoSize = true;
            this.lblBIOS.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBIOS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblBIOS.Location = new System.Drawing.Point(441, 3);
            this.lblBIOS.Name = "lblBIOS";
            this.lblBIOS.Size = new System.Drawing.Size(32, 14);
            this.lblBIOS.TabIndex = 2;
            this.lblBIOS.Text = "BIOS";
            this.lblBIOS.Visible = false;
            // 
            // dataGridViewImagesPush
            // 
            this.dataGridViewImagesPush.AllowUserToAddRows = false;
            this.dataGridViewImagesPush.AllowUserToDeleteRows = false;
            this.dataGridViewImagesPush.AllowUserToResizeColumns = false;
            this.dataGridViewImagesPush.AllowUserToResizeRows = false;
            this.dataGridViewImagesPush.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewImagesPush.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewImagesPush.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewImagesPush.ColumnHeadersVisible = false;
            this.dataGridViewImagesPush.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.dgvColImageName,
            this.OS,
            this.BIOS,
            this.dgvColSize,
            this.Option,
            this.Column4});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImagesPush.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewImagesPush.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewImagesPush.GridColor = System.Drawing.Color.White;
            this.dataGridViewImagesPush.Location = new System.Drawing.Point(0, 20);
            this.dataGridViewImagesPush.MultiSelect = false;
            this.dataGridViewImagesPush.Name = "dataGridViewImagesPush";
            this.dataGridViewImagesPush.RowHeadersVisible = false;
            this.dataGridViewImagesPush.RowTemplate.DividerHeight = 1;
            this.dataGridViewImagesPush.RowTemplate.Height = 60;
            this.dataGridViewImagesPush.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImagesPush.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewImagesPush.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewImagesPush.Size = new System.Drawing.Size(661, 267);
            this.dataGridViewImagesPush.TabIndex = 0;
            this.dataGridViewImagesPush.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.btn_DeleteImage_Click);
            this.dataGridViewImagesPush.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewImagesPush_CellValueChanged);
            this.dataGridViewImagesPush.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewImagesPush_CurrentCellDirtyStateChanged);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "image";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 52;
            // 
            // dgvColImageName
            // 
            this.dgvColImageName.HeaderText = "Image Name";
            this.dgvColImageName.Name = "dgvColImageName";
            this.dgvColImageName.ReadOnly = true;
            this.dgvColImageName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvColImageName.Width = 330;
            // 
            // OS
            // 
            this.OS.HeaderText = "OS";
            this.OS.Name = "OS";
            this.OS.Width = 50;
            // 
            // BIOS
            // 
            this.BIOS.HeaderText = "BIOS";
            this.BIOS.Name = "BIOS";
            this.BIOS.Width = 50;
            // 
            // dgvColSize
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Silver;
            this.dgvColSize.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvColSize.HeaderText = "Size";
            this.dgvColSize.Name = "dgvColSize";
            this.dgvColSize.ReadOnly = true;
            this.dgvColSize.Width = 80;
            // 
            // Option
            // 
            this.Option.HeaderText = "Remove";
            this.Option.Name = "Option";
            this.Option.ReadOnly = true;
            this.Option.Width = 40;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Location";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 40;
            // 
            // tabnetwork
            // 
            this.tabnetwork.BackColor = System.Drawing.Color.White;
            this.tabnetwork.Controls.Add(this.LoginPanel);
            this.tabnetwork.Controls.Add(this.NetworkImagesDataGrid);
            this.tabnetwork.Controls.Add(this.NetworkImagesGrid);
            this.tabnetwork.Location = new System.Drawing.Point(4, 27);
            this.tabnetwork.Name = "tabnetwork";
            this.tabnetwork.Padding = new System.Windows.Forms.Padding(3);
            this.tabnetwork.Size = new System.Drawing.Size(661, 287);
            this.tabnetwork.TabIndex = 1;
            this.tabnetwork.Text = "Network";
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = System.Drawing.Color.White;
            this.LoginPanel.Controls.Add(this.label3);
            this.LoginPanel.Controls.Add(this.label5);
            this.LoginPanel.Controls.Add(this.label6);
            this.LoginPanel.Controls.Add(this.txtNetwork);
            this.LoginPanel.Controls.Add(this.txtUsername);
            this.LoginPanel.Controls.Add(this.txtPassword);
            this.LoginPanel.Controls.Add(this.btnLogin);
            this.LoginPanel.Controls.Add(this.lblinvalidcred);
            this.LoginPanel.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LoginPanel.Location = new System.Drawing.Point(0, 0);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(661, 287);
            this.LoginPanel.TabIndex = 0;
            this.LoginPanel.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "Network path";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 14);
            this.label5.TabIndex = 2;
            this.label5.Text = "Username";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 93);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 14);
            this.label6.TabIndex = 4;
            this.label6.Text = "Password";
            // 
            // txtNetwork
            // 
            this.txtNetwork.Location = new System.Drawing.Point(120, 20);
            this.txtNetwork.Name = "txtNetwork";
            this.txtNetwork.Size = new System.Drawing.Size(420, 22);
            this.txtNetwork.TabIndex = 1;
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(120, 55);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(200, 22);
            this.txtUsername.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(120, 90);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(200, 22);
            this.txtPassword.TabIndex = 5;
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnLogin.Location = new System.Drawing.Point(120, 127);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(100, 30);
            this.btnLogin.TabIndex = 6;
            this.btnLogin.Text = "Login";
            this.toolTip1.SetToolTip(this.btnLogin, "List the images on the server");
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lblinvalidcred
            // 
            this.lblinvalidcred.AutoSize = true;
            this.lblinvalidcred.ForeColor = System.Drawing.Color.Red;
            this.lblinvalidcred.Location = new System.Drawing.Point(230, 135);
            this.lblinvalidcred.Name = "lblinvalidcred";
            this.lblinvalidcred.Size = new System.Drawing.Size(214, 14);
            this.lblinvalidcred.TabIndex = 7;
            this.lblinvalidcred.Text = "Invalid credentials or network path";
            this.lblinvalidcred.Visible = false;
            // 
            // NetworkImagesDataGrid
            // 
            this.NetworkImagesDataGrid.AllowUserToAddRows = false;
            this.NetworkImagesDataGrid.AllowUserToDeleteRows = false;
            this.NetworkImagesDataGrid.AllowUserToResizeColumns = false;
            this.NetworkImagesDataGrid.AllowUserToResizeRows = false;
            this.NetworkImagesDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.NetworkImagesDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NetworkImagesDataGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.NetworkImagesDataGrid.ColumnHeadersVisible = false;
            this.NetworkImagesDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn1,
            this.dataGridViewTextBoxColumn1,
            this.Column2});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.NetworkImagesDataGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.NetworkImagesDataGrid.GridColor = System.Drawing.Color.White;
            this.NetworkImagesDataGrid.Location = new System.Drawing.Point(0, 0);
            this.NetworkImagesDataGrid.MultiSelect = false;
            this.NetworkImagesDataGrid.Name = "NetworkImagesDataGrid";
            this.NetworkImagesDataGrid.ReadOnly = true;
            this.NetworkImagesDataGrid.RowHeadersVisible = false;
            this.NetworkImagesDataGrid.RowTemplate.DividerHeight = 1;
            this.NetworkImagesDataGrid.RowTemplate.Height = 45;
            this.NetworkImagesDataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.NetworkImagesDataGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.NetworkImagesDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.NetworkImagesDataGrid.Size = new System.Drawing.Size(661, 110);
            this.NetworkImagesDataGrid.TabIndex = 1;
            this.NetworkImagesDataGrid.Visible = false;
            this.NetworkImagesDataGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.NetworkImagesDataGrid_CellClick);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "image";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Width = 52;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Network Path";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 550;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Remove";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 40;
            // 
            // NetworkImagesGrid
            // 
            this.NetworkImagesGrid.AllowUserToAddRows = false;
            this.NetworkImagesGrid.AllowUserToDeleteRows = false;
            this.NetworkImagesGrid.AllowUserToResizeColumns = false;
            this.NetworkImagesGrid.AllowUserToResizeRows = false;
            this.NetworkImagesGrid.BackgroundColor = System.Drawing.Color.White;
            this.NetworkImagesGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NetworkImagesGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.NetworkImagesGrid.ColumnHeadersVisible = false;
            this.NetworkImagesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.del});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NetworkImagesGrid.DefaultCellStyle = dataGridViewCellStyle4;
            this.NetworkImagesGrid.GridColor = System.Drawing.Color.White;
            this.NetworkImagesGrid.Location = new System.Drawing.Point(0, 115);
            this.NetworkImagesGrid.MultiSelect = false;
            this.NetworkImagesGrid.Name = "NetworkImagesGrid";
            this.NetworkImagesGrid.ReadOnly = true;
            this.NetworkImagesGrid.RowHeadersVisible = false;
            this.NetworkImagesGrid.RowTemplate.DividerHeight = 1;
            this.NetworkImagesGrid.RowTemplate.Height = 45;
            this.NetworkImagesGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.NetworkImagesGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.NetworkImagesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.NetworkImagesGrid.Size = new System.Drawing.Size(661, 172);
            this.NetworkImagesGrid.TabIndex = 2;
            this.NetworkImagesGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.NetworkImagesGrid_CellClick);
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.HeaderText = "image";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Width = 52;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Image Name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 220;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Silver;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn4.HeaderText = "Network Path";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 330;
            // 
            // del
            // 
            this.del.HeaderText = "Remove";
            this.del.Name = "del";
            this.del.ReadOnly = true;
            this.del.Width = 40;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblHeader.Location = new System.Drawing.Point(29, 97);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(0, 14);
            this.lblHeader.TabIndex = 48;
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.lblPath.Location = new System.Drawing.Point(170, 97);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(0, 14);
            this.lblPath.TabIndex = 49;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.label4.Location = new System.Drawing.Point(27, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(455, 35);
            this.label4.TabIndex = 50;
            this.label4.Text = "Pushing image from USB drive to device...";
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label8.Location = new System.Drawing.Point(10, 509);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(729, 1);
            this.label8.TabIndex = 53;
            this.label8.Text = "label8";
            // 
            // FrmImagePush
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnUpdateUSBKeyPush);
            this.Controls.Add(this.btn_AddNewImage);
            this.Controls.Add(this.lblAddImage);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.my_pictureBoxCircle);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.tabcontrolpush);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdbtnX86);
            this.Controls.Add(this.rdbtnx64);
            this.Controls.Add(this.lbl_OverAllProgress);
            this.Controls.Add(this.lblPrgsBarDisplayText);
            this.Controls.Add(this.prgsBarCreateUSBKey);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FrmImagePush";
            this.Size = new System.Drawing.Size(748, 557);
            this.Load += new System.EventHandler(this.FrmImagePush_Load);
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxCircle)).EndInit();
            this.tabcontrolpush.ResumeLayout(false);
            this.tablocal.ResumeLayout(false);
            this.tablocal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewImagesPush)).EndInit();
            this.tabnetwork.ResumeLayout(false);
            this.LoginPanel.ResumeLayout(false);
            this.LoginPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NetworkImagesDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetworkImagesGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
