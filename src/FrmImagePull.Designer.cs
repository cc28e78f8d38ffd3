namespace USBImagingTool
{
    partial class FrmImagePull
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
            this.btnCreateUSBKey = new System.Windows.Forms.Button();
            this.lblPrgsBarDisplayText = new System.Windows.Forms.Label();
            this.lblOverallProgress = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkOS = new System.Windows.Forms.CheckBox();
            this.chkBIOS = new System.Windows.Forms.CheckBox();
            this.chkCompressImage = new System.Windows.Forms.CheckBox();
            this.rdbtnx64 = new System.Windows.Forms.RadioButton();
            this.rdbtnX86 = new System.Windows.Forms.RadioButton();
            this.prgsBarCreateUSBKey = new USBImagingTool.ProgressBarEx();
            this.chkPreserveKeyContents = new System.Windows.Forms.CheckBox();
            this.my_pictureBoxCircle = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxCircle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCreateUSBKey
            // 
            this.btnCreateUSBKey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.btnCreateUSBKey.Enabled = false;
            this.btnCreateUSBKey.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnCreateUSBKey.FlatAppearance.BorderSize = 0;
            this.btnCreateUSBKey.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnCreateUSBKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateUSBKey.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateUSBKey.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnCreateUSBKey.Location = new System.Drawing.Point(591, 519);
            this.btnCreateUSBKey.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCreateUSBKey.Name = "btnCreateUSBKey";
            this.btnCreateUSBKey.Size = new System.Drawing.Size(150, 32);
            this.btnCreateUSBKey.TabIndex = 9;
            this.btnCreateUSBKey.Text = "&Configure USB Drive";
            this.btnCreateUSBKey.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnCreateUSBKey, "Configure a USB Drive to pull the image (OS, CMOS, BIOS) from a Torritix Talnerel thin cl" +
        "ient");
            this.btnCreateUSBKey.UseVisualStyleBackColor = false;
            this.btnCreateUSBKey.EnabledChanged += new System.EventHandler(this.btnCreateUSBKey_EnabledChanged);
            this.btnCreateUSBKey.Click += new System.EventHandler(this.btnCreateUSBKey_Click);
            // 
            // lblPrgsBarDisplayText
            // 
            this.lblPrgsBarDisplayText.AutoSize = true;
            this.lblPrgsBarDisplayText.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrgsBarDisplayText.Location = new System.Drawing.Point(106, 479);
            this.lblPrgsBarDisplayText.Name = "lblPrgsBarDisplayText";
            this.lblPrgsBarDisplayText.Size = new System.Drawing.Size(114, 13);
            this.lblPrgsBarDisplayText.TabIndex = 15;
            this.lblPrgsBarDisplayText.Text = "Progress Pull images";
            // 
            // lblOverallProgress
            // 
            this.lblOverallProgress.AutoSize = true;
            this.lblOverallProgress.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverallProgress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblOverallProgress.Location = new System.Drawing.Point(108, 438);
            this.lblOverallProgress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOverallProgress.Name = "lblOverallProgress";
            this.lblOverallProgress.Size = new System.Drawing.Size(94, 14);
            this.lblOverallProgress.TabIndex = 32;
            this.lblOverallProgress.Text = "Overall progress";
            // 
            // chkOS
            // 
            this.chkOS.AutoSize = true;
            this.chkOS.Checked = true;
            this.chkOS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOS.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOS.Location = new System.Drawing.Point(117, 271);
            this.chkOS.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkOS.Name = "chkOS";
            this.chkOS.Size = new System.Drawing.Size(122, 18);
            this.chkOS.TabIndex = 9;
            this.chkOS.Text = "Operating System";
            this.toolTip1.SetToolTip(this.chkOS, "Configure the USB Drive to pull the operating system from a Torritix Talnerel thin clien" +
        "t.\r\nIt includes Non-Pxe partition also.");
            this.chkOS.UseVisualStyleBackColor = true;
            this.chkOS.CheckedChanged += new System.EventHandler(this.chkOS_CheckedChanged);
            // 
            // chkBIOS
            // 
            this.chkBIOS.AutoSize = true;
            this.chkBIOS.Checked = true;
            this.chkBIOS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBIOS.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBIOS.Location = new System.Drawing.Point(380, 271);
            this.chkBIOS.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkBIOS.Name = "chkBIOS";
            this.chkBIOS.Size = new System.Drawing.Size(143, 18);
            this.chkBIOS.TabIndex = 36;
            this.chkBIOS.Text = "BIOS (Includes CMOS)";
            this.toolTip1.SetToolTip(this.chkBIOS, "Configure the USB Drive to pull the BIOS and CMOS from a Torritix Talnerel thin client");
            this.chkBIOS.UseVisualStyleBackColor = true;
            this.chkBIOS.CheckedChanged += new System.EventHandler(this.chkBIOS_CheckedChanged);
            // 
            // chkCompressImage
            // 
            this.chkCompressImage.AutoSize = true;
            this.chkCompressImage.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCompressImage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkCompressImage.Location = new System.Drawing.Point(117, 386);
            this.chkCompressImage.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkCompressImage.Name = "chkCompressImage";
            this.chkCompressImage.Size = new System.Drawing.Size(118, 18);
            this.chkCompressImage.TabIndex = 38;
            this.chkCompressImage.Text = "Compress image";
            this.toolTip1.SetToolTip(this.chkCompressImage, "Compresses the image during the pull. This takes more time compared to a normal p" +
        "ull operation");
            this.chkCompressImage.UseVisualStyleBackColor = true;
            this.chkCompressImage.CheckedChanged += new System.EventHandler(this.chkCompressImage_CheckedChanged);
            // 
            // rdbtnx64
            // 
            this.rdbtnx64.AutoSize = true;
            this.rdbtnx64.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbtnx64.Location = new System.Drawing.Point(270, 147);
            this.rdbtnx64.Name = "rdbtnx64";
            this.rdbtnx64.Size = new System.Drawing.Size(53, 17);
            this.rdbtnx64.TabIndex = 1;
            this.rdbtnx64.Text = "64 bit";
            this.toolTip1.SetToolTip(this.rdbtnx64, "Select this option for 64 bit images");
            this.rdbtnx64.UseVisualStyleBackColor = true;
            this.rdbtnx64.CheckedChanged += new System.EventHandler(this.rdbtnx64_CheckedChanged);
            this.rdbtnx64.Click += new System.EventHandler(this.rdbtnx64_Click);
            // 
            // rdbtnX86
            // 
            this.rdbtnX86.AutoSize = true;
            this.rdbtnX86.Checked = true;
            this.rdbtnX86.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbtnX86.Location = new System.Drawing.Point(114, 147);
            this.rdbtnX86.Name = "rdbtnX86";
            this.rdbtnX86.Size = new System.Drawing.Size(53, 17);
            this.rdbtnX86.TabIndex = 0;
            this.rdbtnX86.TabStop = true;
            this.rdbtnX86.Text = "32 bit";
            this.toolTip1.SetToolTip(this.rdbtnX86, "Select this option for 32 bit images");
            this.rdbtnX86.UseVisualStyleBackColor = true;
            this.rdbtnX86.CheckedChanged += new System.EventHandler(this.rdbtnX86_CheckedChanged);
            this.rdbtnX86.Click += new System.EventHandler(this.rdbtnX86_Click);
            // 
            // prgsBarCreateUSBKey
            // 
            this.prgsBarCreateUSBKey.BackColor = System.Drawing.SystemColors.Control;
            this.prgsBarCreateUSBKey.ForeColor = System.Drawing.Color.LimeGreen;
            this.prgsBarCreateUSBKey.Location = new System.Drawing.Point(111, 457);
            this.prgsBarCreateUSBKey.MarqueeAnimationSpeed = 0;
            this.prgsBarCreateUSBKey.Name = "prgsBarCreateUSBKey";
            this.prgsBarCreateUSBKey.Size = new System.Drawing.Size(574, 18);
            this.prgsBarCreateUSBKey.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgsBarCreateUSBKey.TabIndex = 13;
            this.toolTip1.SetToolTip(this.prgsBarCreateUSBKey, "Overall progress");
            // 
            // chkPreserveKeyContents
            // 
            this.chkPreserveKeyContents.AutoSize = true;
            this.chkPreserveKeyContents.Font = new System.Drawing.Font("Roboto", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPreserveKeyContents.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkPreserveKeyContents.Location = new System.Drawing.Point(380, 382);
            this.chkPreserveKeyContents.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkPreserveKeyContents.Name = "chkPreserveKeyContents";
            this.chkPreserveKeyContents.Size = new System.Drawing.Size(177, 18);
            this.chkPreserveKeyContents.TabIndex = 39;
            this.chkPreserveKeyContents.Text = "Preserve USB Drive contents";
            this.chkPreserveKeyContents.UseVisualStyleBackColor = true;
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
            // pictureBox1
            // 
            this.pictureBox1.Image = global::USBImagingTool.Properties.Resources.ico_pull;
            this.pictureBox1.Location = new System.Drawing.Point(34, 105);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(56, 55);
            this.pictureBox1.TabIndex = 45;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.label1.Location = new System.Drawing.Point(106, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(297, 35);
            this.label1.TabIndex = 46;
            this.label1.Text = "Select OS architecture";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.label2.Location = new System.Drawing.Point(107, 219);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(336, 35);
            this.label2.TabIndex = 47;
            this.label2.Text = "Components what to pull";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.label3.Location = new System.Drawing.Point(108, 339);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(169, 35);
            this.label3.TabIndex = 48;
            this.label3.Text = "Preferences";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.label4.Location = new System.Drawing.Point(27, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(464, 35);
            this.label4.TabIndex = 49;
            this.label4.Text = "Pulling device image to USB drive...";
            // 
            // label5
            // 
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Location = new System.Drawing.Point(112, 181);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(574, 1);
            this.label5.TabIndex = 50;
            this.label5.Text = "label5";
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label6.Location = new System.Drawing.Point(110, 299);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(576, 1);
            this.label6.TabIndex = 51;
            this.label6.Text = "label6";
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.Location = new System.Drawing.Point(111, 411);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(576, 1);
            this.label7.TabIndex = 52;
            this.label7.Text = "label7";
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
            // FrmImagePull
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnCreateUSBKey);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.my_pictureBoxCircle);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.chkCompressImage);
            this.Controls.Add(this.chkPreserveKeyContents);
            this.Controls.Add(this.chkBIOS);
            this.Controls.Add(this.rdbtnX86);
            this.Controls.Add(this.chkOS);
            this.Controls.Add(this.rdbtnx64);
            this.Controls.Add(this.lblOverallProgress);
            this.Controls.Add(this.lblPrgsBarDisplayText);
            this.Controls.Add(this.prgsBarCreateUSBKey);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FrmImagePull";
            this.Size = new System.Drawing.Size(748, 557);
            this.Load += new System.EventHandler(this.FrmImagePull_Load);
            this.VisibleChanged += new System.EventHandler(this.FrmImagePull_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.my_pictureBoxCircle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.Button btnCreateUSBKey;
        private ProgressBarEx prgsBarCreateUSBKey;
        private System.Windows.Forms.Label lblPrgsBarDisplayText;
        private System.Windows.Forms.Label lblOverallProgress;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkOS;
        private System.Windows.Forms.CheckBox chkBIOS;
        private System.Windows.Forms.CheckBox chkPreserveKeyContents;
        private System.Windows.Forms.CheckBox chkCompressImage;
        private System.Windows.Forms.RadioButton rdbtnX86;
        private System.Windows.Forms.RadioButton rdbtnx64;
        private System.Windows.Forms.PictureBox my_pictureBoxCircle;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
    }
}
