/*
 * Shows and edits the backup folder kept in the application's TempBackUpPath setting, and opens
 * the application's folder on request. The constructor fills the text box from the saved setting.
 * The Change button lets the user pick a folder in a folder browser; on OK it writes the choice to
 * both the box and the setting and saves at once.
 */
namespace USBImagingTool
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class DefaultSettingUserControl : UserControl
    {
        #region "User Defined Variables"
        #endregion
        #region "Built-in variables"
        private System.Windows.Forms.ToolTip toolTip1;

        private IContainer components = null;
        #endregion
        #region "Constructors"
        /// <summary>
        /// InitializeComponent must run first because it creates backupPathTextBox; the gray fore
        /// color set after it replaces the ControlText color the designer code assigns.
        /// </summary>
        public DefaultSettingUserControl()
        {
            InitializeComponent();
            backupPathTextBox.Enabled = true;
            backupPathTextBox.Text = Properties.Settings.Default.TempBackUpPath;
            backupPathTextBox.ForeColor = System.Drawing.Color.Gray;
        }
        #endregion
        #region "Constant Variable"
        #endregion
        #region "User Defined Functions"

        #endregion

        #region "User Events"
        private void changeBackupPathButton_Click(object sender, EventArgs e)
        {
            using (var fbd = new FolderBrowserDialog())
            {
                // Starts the dialog at the path shown in the box, so reopening it shows the folder
                // last chosen.
                fbd.SelectedPath = backupPathTextBox.Text;
                DialogResult result = fbd.ShowDialog();

                // Cancel or closing the dialog leaves both the box and the stored setting
                // unchanged.
                if (result == DialogResult.OK)
                {
                    backupPathTextBox.Text = fbd.SelectedPath;
                    Properties.Settings.Default.TempBackUpPath = backupPathTextBox.Text;
                    // Save persists the new path immediately, so the constructor reads it back the
                    // next time this control is created.
                    Properties.Settings.Default.Save();
                }
            }
        }

        private void lblOpenLogs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the application's base directory to the shell, which opens that folder.
            System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory);
        }
        #endregion

        #region "Inbuilt events"
        #endregion

        #region "Component Designer generated code"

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

        private System.Windows.Forms.TextBox backupPathTextBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblDestinationUSB;

        /// <summary>
        /// Builds the child controls and wires the Change button's Click and the link's LinkClicked
        /// to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backupPathTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblDestinationUSB = new System.Windows.Forms.Label();
            this.changeBackupPathButton = new System.Windows.Forms.Button();
            this.lblOpenLogs = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // backupPathTextBox
            // 
            this.backupPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backupPathTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.backupPathTextBox.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backupPathTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.backupPathTextBox.Location = new System.Drawing.Point(89, 110);
            this.backupPathTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.backupPathTextBox.Multiline = true;
            this.backupPathTextBox.Name = "backupPathTextBox";
            this.backupPathTextBox.Size = new System.Drawing.Size(522, 35);
            this.backupPathTextBox.TabIndex = 13;
            this.backupPathTextBox.Tag = "aa";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::USBImagingTool.Properties.Resources.ico_open_path;
            this.pictureBox1.Location = new System.Drawing.Point(36, 105);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 37);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // lblDestinationUSB
            // 
            this.lblDestinationUSB.AutoSize = true;
            this.lblDestinationUSB.BackColor = System.Drawing.SystemColors.Window;
            this.lblDestinationUSB.Font = new System.Drawing.Font("Roboto", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestinationUSB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblDestinationUSB.Location = new System.Drawing.Point(27, 20);
            this.lblDestinationUSB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDestinationUSB.Name = "lblDestinationUSB";
            this.lblDestinationUSB.Size = new System.Drawing.Size(177, 35);
            this.lblDestinationUSB.TabIndex = 15;
            this.lblDestinationUSB.Text = "Backup Path";
            this.lblDestinationUSB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // changeBackupPathButton
            // 
            this.changeBackupPathButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(125)))), ((int)(((byte)(184)))));
            this.changeBackupPathButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.changeBackupPathButton.FlatAppearance.BorderSize = 0;
            this.changeBackupPathButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.changeBackupPathButton.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.changeBackupPathButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.changeBackupPathButton.Location = new System.Drawing.Point(633, 110);
            this.changeBackupPathButton.Name = "changeBackupPathButton";
            this.changeBackupPathButton.Size = new System.Drawing.Size(65, 35);
            this.changeBackupPathButton.TabIndex = 16;
            this.changeBackupPathButton.Text = "Change";
            this.changeBackupPathButton.UseVisualStyleBackColor = false;
            this.changeBackupPathButton.Click += new System.EventHandler(this.changeBackupPathButton_Click);
            // 
            // lblOpenLogs
            // 
            this.lblOpenLogs.AutoSize = true;
            this.lblOpenLogs.Font = new System.Drawing.Font("Roboto", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOpenLogs.Location = new System.Drawing.Point(86, 155);
            this.lblOpenLogs.Name = "lblOpenLogs";
            this.lblOpenLogs.Size = new System.Drawing.Size(68, 15);
            this.lblOpenLogs.TabIndex = 17;
            this.lblOpenLogs.TabStop = true;
            this.lblOpenLogs.Text = "Open Logs";
            this.lblOpenLogs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblOpenLogs_LinkClicked);
            // 
            // DefaultSettingUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblOpenLogs);
            this.Controls.Add(this.changeBackupPathButton);
            this.Controls.Add(this.lblDestinationUSB);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.backupPathTextBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DefaultSettingUserControl";
            this.Size = new System.Drawing.Size(748, 558);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private System.Windows.Forms.Button changeBackupPathButton;
        private LinkLabel lblOpenLogs;
        #endregion
    }
}
