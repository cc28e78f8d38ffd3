namespace USBImagingTool
{
    partial class FrmCloneUSBKey
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCloneUSBKey = new System.Windows.Forms.Button();
            this.cmbBoxDestinationUSB = new System.Windows.Forms.ComboBox();
            this.lblOverAllProgress = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnRefreshDestination = new System.Windows.Forms.Button();
            this.prgrssBarCloneUSBKey = new USBImagingTool.ProgressBarEx();
            this.backgroundWorkerProgressDisplayLbl = new System.ComponentModel.BackgroundWorker();
            this.lblPrgsBarDisplayText = new System.Windows.Forms.Label();
            this.my_pictureBoxCircle = new System.Windows.Forms.PictureBox();
            this.dataGridViewImages = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvColImageName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblNoImage = new System.Windows.Forms.Label();
            this.picNoImage = new System.Windows.Forms.PictureBox();
            this.lblSameUsb = new System.Windows.Forms.Label();
            this.tabControlClone = new System.Windows.Forms.TabControl();
            this.tablocal = new System.Windows.Forms.TabPage();
            this.tabnetwork = new System.Windows.Forms.TabPage();
            this.pic_NoNetoworkImage = new System.Windows.Forms.PictureBox();
            this.lbl_NoNetworkImage = new System.Windows.Forms.Label();
            this.NetworkImagesGridClone = new System.Windows.Forms.DataGridView();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxCircle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNoImage)).BeginInit();
            this.tabControlClone.SuspendLayout();
            this.tablocal.SuspendLayout();
            this.tabnetwork.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_NoNetoworkImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetworkImagesGridClone)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCloneUSBKey
            // 
            this.btnCloneUSBKey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnCloneUSBKey.Enabled = false;
            this.btnCloneUSBKey.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnCloneUSBKey.FlatAppearance.BorderSize = 0;
            this.btnCloneUSBKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloneUSBKey.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloneUSBKey.ForeColor = System.Drawing.Color.White;
            this.btnCloneUSBKey.Location = new System.Drawing.Point(591, 519);
            this.btnCloneUSBKey.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCloneUSBKey.Name = "btnCloneUSBKey";
            this.btnCloneUSBKey.Size = new System.Drawing.Size(150, 32);
            this.btnCloneUSBKey.TabIndex = 6;
            this.btnCloneUSBKey.Text = "&Configure USB Drive";
            this.toolTip1.SetToolTip(this.btnCloneUSBKey, "Create a bootable copy of an existing/pre-configured key\r\n");
            this.btnCloneUSBKey.UseVisualStyleBackColor = false;
            this.btnCloneUSBKey.EnabledChanged += new System.EventHandler(this.btnCloneUSBKey_EnabledChanged);
            this.btnCloneUSBKey.Click += new System.EventHandler(this.btnCloneUSBKey_Click);
            // 
            // cmbBoxDestinationUSB
            // 
            this.cmbBoxDestinationUSB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxDestinationUSB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbBoxDestinationUSB.Font = new System.Drawing.Font("Roboto", 8.35F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbBoxDestinationUSB.FormattingEnabled = true;
            this.cmbBoxDestinationUSB.Location = new System.Drawing.Point(32, 92);
            this.cmbBoxDestinationUSB.Name = "cmbBoxDestinationUSB";
            this.cmbBoxDestinationUSB.Size = new System.Drawing.Size(225, 21);
            this.cmbBoxDestinationUSB.Sorted = true;
            this.cmbBoxDestinationUSB.TabIndex = 4;
            this.cmbBoxDestinationUSB.SelectedIndexChanged += new System.EventHandler(this.cmbBoxDestinationUSB_SelectedIndexChanged);
            // 
            // lblOverAllProgress
            // 
            this.lblOverAllProgress.AutoSize = true;
            this.lblOverAllProgress.BackColor = System.Drawing.SystemColors.Window;
            this.lblOverAllProgress.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverAllProgress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblOverAllProgress.Location = new System.Drawing.Point(29, 453);
            this.lblOverAllProgress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOverAllProgress.Name = "lblOverAllProgress";
            this.lblOverAllProgress.Size = new System.Drawing.Size(94, 14);
            this.lblOverAllProgress.TabIndex = 33;
            this.lblOverAllProgress.Text = "Overall progress";
            // 
            // btnRefreshDestination
            // 
            this.btnRefreshDestination.BackColor = System.Drawing.Color.White;
            this.btnRefreshDestination.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRefreshDestination.FlatAppearance.BorderSize = 0;
            this.btnRefreshDestination.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshDestination.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshDestination.ForeColor = System.Drawing.Color.Black;
            this.btnRefreshDestination.Image = global::USBImagingTool.Properties.Resources.reload;
            this.btnRefreshDestination.Location = new System.Drawing.Point(270, 90);
            this.btnRefreshDestination.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnRefreshDestination.Name = "btnRefreshDestination";
            this.btnRefreshDestination.Size = new System.Drawing.Size(26, 26);
            this.btnRefreshDestination.TabIndex = 5;
            this.toolTip1.SetToolTip(this.btnRefreshDestination, "Refresh list of USB Drives attached to your computer");
            this.btnRefreshDestination.UseVisualStyleBackColor = false;
            this.btnRefreshDestination.Click += new System.EventHandler(this.btnRefreshDestination_Click);
            // 
            // prgrssBarCloneUSBKey
            // 
            this.prgrssBarCloneUSBKey.BackColor = System.Drawing.SystemColors.Control;
            this.prgrssBarCloneUSBKey.Location = new System.Drawing.Point(32, 471);
            this.prgrssBarCloneUSBKey.Name = "prgrssBarCloneUSBKey";
            this.prgrssBarCloneUSBKey.Size = new System.Drawing.Size(669, 18);
            this.prgrssBarCloneUSBKey.TabIndex = 19;
            this.toolTip1.SetToolTip(this.prgrssBarCloneUSBKey, "Overall progress");
            // 
            // lblPrgsBarDisplayText
            // 
            this.lblPrgsBarDisplayText.AutoSize = true;
            this.lblPrgsBarDisplayText.BackColor = System.Drawing.SystemColors.Window;
            this.lblPrgsBarDisplayText.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrgsBarDisplayText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPrgsBarDisplayText.Location = new System.Drawing.Point(29, 492);
            this.lblPrgsBarDisplayText.Name = "lblPrgsBarDisplayText";
            this.lblPrgsBarDisplayText.Size = new System.Drawing.Size(123, 13);
            this.lblPrgsBarDisplayText.TabIndex = 41;
            this.lblPrgsBarDisplayText.Text = "Progress Clone images";
            this.lblPrgsBarDisplayText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // my_pictureBoxCircle
            // 
            this.my_pictureBoxCircle.InitialImage = null;
            this.my_pictureBoxCircle.Location = new System.Drawing.Point(553, 519);
            this.my_pictureBoxCircle.Margin = new System.Windows.Forms.Padding(2);
            this.my_pictureBoxCircle.Name = "my_pictureBoxCircle";
            this.my_pictureBoxCircle.Size = new System.Drawing.Size(32, 32);
            this.my_pictureBoxCircle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.my_pictureBoxCircle.TabIndex = 46;
            this.my_pictureBoxCircle.TabStop = false;
            // 
            // dataGridViewImages
            // 
            this.dataGridViewImages.AllowUserToAddRows = false;
            this.dataGridViewImages.AllowUserToResizeColumns = false;
            this.dataGridViewImages.AllowUserToResizeRows = false;
            this.dataGridViewImages.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewImages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewImages.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewImages.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewImages.ColumnHeadersHeight = 20;
            this.dataGridViewImages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewImages.ColumnHeadersVisible = false;
            this.dataGridViewImages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.dgvColImageName,
            this.dgvColSize});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightCyan;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImages.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewImages.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dataGridViewImages.Location = new System.Drawing.Point(-3, 1);
            this.dataGridViewImages.MultiSelect = false;
            this.dataGridViewImages.Name = "dataGridViewImages";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImages.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewImages.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewImages.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewImages.RowTemplate.DividerHeight = 1;
            this.dataGridViewImages.RowTemplate.Height = 24;
            this.dataGridViewImages.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewImages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewImages.Size = new System.Drawing.Size(666, 225);
            this.dataGridViewImages.TabIndex = 47;
            // 
            // Column1
            // 
            this.Column1.FillWeight = 91.37056F;
            this.Column1.HeaderText = "image";
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column1.Width = 52;
            // 
            // dgvColImageName
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            this.dgvColImageName.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgvColImageName.FillWeight = 104.3147F;
            this.dgvColImageName.HeaderText = "Image Name";
            this.dgvColImageName.MaxInputLength = 20;
            this.dgvColImageName.Name = "dgvColImageName";
            this.dgvColImageName.ReadOnly = true;
            this.dgvColImageName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvColImageName.Width = 550;
            // 
            // dgvColSize
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Lavender;
            this.dgvColSize.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgvColSize.FillWeight = 104.3147F;
            this.dgvColSize.HeaderText = "Size (MB)";
            this.dgvColSize.Name = "dgvColSize";
            this.dgvColSize.ReadOnly = true;
            this.dgvColSize.Width = 60;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.label1.Location = new System.Drawing.Point(25, 143);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(283, 35);
            this.label1.TabIndex = 55;
            this.label1.Text = "Images on USB Drive";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.label2.Location = new System.Drawing.Point(27, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(294, 35);
            this.label2.TabIndex = 56;
            this.label2.Text = "Destination USB Drive";
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Location = new System.Drawing.Point(10, 509);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(731, 1);
            this.label3.TabIndex = 59;
            // 
            // lblNoImage
            // 
            this.lblNoImage.AutoSize = true;
            this.lblNoImage.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lblNoImage.Location = new System.Drawing.Point(46, 15);
            this.lblNoImage.Name = "lblNoImage";
            this.lblNoImage.Size = new System.Drawing.Size(347, 19);
            this.lblNoImage.TabIndex = 60;
            this.lblNoImage.Text = "No images are available in the source USB Drive";
            // 
            // picNoImage
            // 
            this.picNoImage.Image = global::USBImagingTool.Properties.Resources.ico_alert;
            this.picNoImage.Location = new System.Drawing.Point(3, 6);
            this.picNoImage.Name = "picNoImage";
            this.picNoImage.Size = new System.Drawing.Size(38, 39);
            this.picNoImage.TabIndex = 61;
            this.picNoImage.TabStop = false;
            // 
            // lblSameUsb
            // 
            this.lblSameUsb.AutoSize = true;
            this.lblSameUsb.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSameUsb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lblSameUsb.Location = new System.Drawing.Point(28, 118);
            this.lblSameUsb.Name = "lblSameUsb";
            this.lblSameUsb.Size = new System.Drawing.Size(232, 15);
            this.lblSameUsb.TabIndex = 62;
            this.lblSameUsb.Text = "Source and Destination drives are same";
            // 
            // tabControlClone
            // 
            this.tabControlClone.Controls.Add(this.tablocal);
            this.tabControlClone.Controls.Add(this.tabnetwork);
            this.tabControlClone.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlClone.Location = new System.Drawing.Point(32, 192);
            this.tabControlClone.Name = "tabControlClone";
            this.tabControlClone.SelectedIndex = 0;
            this.tabControlClone.Size = new System.Drawing.Size(669, 256);
            this.tabControlClone.TabIndex = 63;
            this.tabControlClone.Click += new System.EventHandler(this.CloneTabControl_Toggle);
            // 
            // tablocal
            // 
            this.tablocal.BackColor = System.Drawing.Color.White;
            this.tablocal.Controls.Add(this.picNoImage);
            this.tablocal.Controls.Add(this.lblNoImage);
            this.tablocal.Controls.Add(this.dataGridViewImages);
            this.tablocal.Location = new System.Drawing.Point(4, 27);
            this.tablocal.Name = "tablocal";
            this.tablocal.Padding = new System.Windows.Forms.Padding(3);
            this.tablocal.Size = new System.Drawing.Size(661, 225);
            this.tablocal.TabIndex = 0;
            this.tablocal.Text = "Local";
            // 
            // tabnetwork
            // 
            this.tabnetwork.BackColor = System.Drawing.Color.White;
            this.tabnetwork.Controls.Add(this.pic_NoNetoworkImage);
            this.tabnetwork.Controls.Add(this.lbl_NoNetworkImage);
            this.tabnetwork.Controls.Add(this.NetworkImagesGridClone);
            this.tabnetwork.Location = new System.Drawing.Point(4, 27);
            this.tabnetwork.Name = "tabnetwork";
            this.tabnetwork.Padding = new System.Windows.Forms.Padding(3);
            this.tabnetwork.Size = new System.Drawing.Size(661, 225);
            this.tabnetwork.TabIndex = 1;
            this.tabnetwork.Text = "Network";
            // 
            // pic_NoNetoworkImage
            // 
            this.pic_NoNetoworkImage.Image = global::USBImagingTool.Properties.Resources.ico_alert;
            this.pic_NoNetoworkImage.Location = new System.Drawing.Point(3, 6);
            this.pic_NoNetoworkImage.Name = "pic_NoNetoworkImage";
            this.pic_NoNetoworkImage.Size = new System.Drawing.Size(38, 39);
            this.pic_NoNetoworkImage.TabIndex = 63;
            this.pic_NoNetoworkImage.TabStop = false;
            // 
            // lbl_NoNetworkImage
            // 
            this.lbl_NoNetworkImage.AutoSize = true;
            this.lbl_NoNetworkImage.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NoNetworkImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lbl_NoNetworkImage.Location = new System.Drawing.Point(46, 15);
            this.lbl_NoNetworkImage.Name = "lbl_NoNetworkImage";
            this.lbl_NoNetworkImage.Size = new System.Drawing.Size(409, 19);
            this.lbl_NoNetworkImage.TabIndex = 62;
            this.lbl_NoNetworkImage.Text = "No Network images are available in the source USB Drive";
            // 
            // NetworkImagesGridClone
            // 
            this.NetworkImagesGridClone.AllowUserToAddRows = false;
            this.NetworkImagesGridClone.AllowUserToResizeColumns = false;
            this.NetworkImagesGridClone.AllowUserToResizeRows = false;
            this.NetworkImagesGridClone.BackgroundColor = System.Drawing.Color.White;
            this.NetworkImagesGridClone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NetworkImagesGridClone.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.NetworkImagesGridClone.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NetworkImagesGridClone.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.NetworkImagesGridClone.ColumnHeadersHeight = 20;
            this.NetworkImagesGridClone.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.NetworkImagesGridClone.ColumnHeadersVisible = false;
            this.NetworkImagesGridClone.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn2,
            this.dataGridViewTextBoxColumn3});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.LightCyan;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.NetworkImagesGridClone.DefaultCellStyle = dataGridViewCellStyle8;
            this.NetworkImagesGridClone.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.NetworkImagesGridClone.GridColor = System.Drawing.Color.White;
            this.NetworkImagesGridClone.Location = new System.Drawing.Point(-3, 0);
            this.NetworkImagesGridClone.MultiSelect = false;
            this.NetworkImagesGridClone.Name = "NetworkImagesGridClone";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Roboto", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NetworkImagesGridClone.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.NetworkImagesGridClone.RowHeadersVisible = false;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.Color.Black;
            this.NetworkImagesGridClone.RowsDefaultCellStyle = dataGridViewCellStyle10;
            this.NetworkImagesGridClone.RowTemplate.DividerHeight = 1;
            this.NetworkImagesGridClone.RowTemplate.Height = 24;
            this.NetworkImagesGridClone.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.NetworkImagesGridClone.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.NetworkImagesGridClone.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.NetworkImagesGridClone.Size = new System.Drawing.Size(664, 226);
            this.NetworkImagesGridClone.TabIndex = 61;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.FillWeight = 91.37056F;
            this.dataGridViewImageColumn2.HeaderText = "image";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn2.Width = 52;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.White;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn3.FillWeight = 104.3147F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Image Name";
            this.dataGridViewTextBoxColumn3.MaxInputLength = 20;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 620;
            // 
            // FrmCloneUSBKey
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tabControlClone);
            this.Controls.Add(this.lblSameUsb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.my_pictureBoxCircle);
            this.Controls.Add(this.lblPrgsBarDisplayText);
            this.Controls.Add(this.lblOverAllProgress);
            this.Controls.Add(this.prgrssBarCloneUSBKey);
            this.Controls.Add(this.cmbBoxDestinationUSB);
            this.Controls.Add(this.btnCloneUSBKey);
            this.Controls.Add(this.btnRefreshDestination);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FrmCloneUSBKey";
            this.Size = new System.Drawing.Size(748, 557);
            this.Load += new System.EventHandler(this.FrmCloneUSBKey_Load);
            this.VisibleChanged += new System.EventHandler(this.FrmCloneUSBKey_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxCircle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNoImage)).EndInit();
            this.tabControlClone.ResumeLayout(false);
            this.tablocal.ResumeLayout(false);
            this.tablocal.PerformLayout();
            this.tabnetwork.ResumeLayout(false);
            this.tabnetwork.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_NoNetoworkImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NetworkImagesGridClone)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.Button btnCloneUSBKey;
        public System.Windows.Forms.ComboBox cmbBoxDestinationUSB;
        private USBImagingTool.ProgressBarEx prgrssBarCloneUSBKey;
        private System.Windows.Forms.Label lblOverAllProgress;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerProgressDisplayLbl;
        private System.Windows.Forms.Button btnRefreshDestination;
        private System.Windows.Forms.Label lblPrgsBarDisplayText;
        private System.Windows.Forms.PictureBox my_pictureBoxCircle;
        public System.Windows.Forms.DataGridView dataGridViewImages;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColImageName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColSize;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label lblNoImage;
        public System.Windows.Forms.PictureBox picNoImage;
        public System.Windows.Forms.Label lblSameUsb;
        private System.Windows.Forms.TabControl tabControlClone;
        private System.Windows.Forms.TabPage tablocal;
        private System.Windows.Forms.TabPage tabnetwork;
        public System.Windows.Forms.DataGridView NetworkImagesGridClone;
        public System.Windows.Forms.PictureBox pic_NoNetoworkImage;
        public System.Windows.Forms.Label lbl_NoNetworkImage;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    }
}
