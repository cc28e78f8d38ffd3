/*
 * Runs the Push tab of the USB imaging tool. It adds an image file to the list for the selected
 * USB drive, keeps the drive's state in step when the drive selection changes, and holds the
 * backup, format and restore steps that the drive preparation uses. AddNewImage checks the drive,
 * the image's architecture, its name, its source drive and its size, and then adds a row to
 * dataGridViewImagesPush or updates one. The grid rows and m_imageNodeList share indexes, because
 * deleting only hides a row, and SizeofImages and AvailableFreeSpaceOnUsb move with each add and
 * delete. RefreshDataWithDriveSelection clears all of this through InitialiseFormData before it
 * reads a new drive. The worker bodies report through backupAndFormatRes, and the progress helpers
 * move their calls onto the UI thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Management;
using USBImagingTool.Properties;

namespace USBImagingTool
{
    public partial class FrmImagePush : UserControl
    {
		/// <summary>
		/// Returns true only when m_imageNodeList accepts the chosen file as an initialised entry
		/// and the grid shows it. Each refusal returns false after logging it, and most refusals
		/// also show the reason in the progress label or a message box. Any exception is logged and
		/// reported as a parse failure, and the method returns false.
		/// </summary>
		public bool AddNewImage()
        {
            // Stays None unless the overwrite question is asked. The re-add test further down
            // reads it, so a Yes answer is remembered after the dialog closes.
            DialogResult Overwrite_Image = DialogResult.None;
            // Set to false only for an image that was queued and then removed without being
            // written. That case skips the Yes/No question.
            bool dorecall = true;
            bool retVal = false;
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Adding new image");
            // Declared outside the try block so the catch block can put the chosen path in its
            // message. It stays empty if the failure happens before a file is picked.
            string addedimagepath = "";
            try
            {
                DriveInfo di = null;
                if(!Utility.IsSelectedDriveValid(DestDrive, out di))
                {
                    SetPgrsBarToStart("Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.", ERRTYPE.ERROR);
                    return retVal;
                }

                lblPrgsBarDisplayText.Text = "";
                using(OpenFileDialog OpenImageFile = new OpenFileDialog())
                {
                    OpenImageFile.Filter = "WDM RSP (*.rsp)|*.rsp|Command XML (*.xml)|*.xml";
                    OpenImageFile.Multiselect = false;
                    // The program reads .\initrd and .\OS_PLATFORM from its working folder, which the
                    // dialog would otherwise move to the chosen image's folder.
                    OpenImageFile.RestoreDirectory = true;
                    if(OpenImageFile.ShowDialog() == DialogResult.OK)
                    {
                        // The architecture check takes one of two routes. An image whose own
                        // folder (not its subfolders) holds initrd64.pxe, initrd.pxe or
                        // bootloader.img is checked by which initrd file is present. Any other
                        // image is checked by the security key in its commandsXml.xml.
                        bool hasBootFiles = false;
                        string fname = OpenImageFile.FileName;
                        string imageFolder = Path.GetDirectoryName(fname);
                        if(CheckIfFileExists("initrd64.pxe", imageFolder) || CheckIfFileExists("initrd.pxe", imageFolder) || CheckIfFileExists("bootloader.img", imageFolder))
                        {
                            hasBootFiles = true;
                        }

                        if(hasBootFiles)
                        {
                            // With 64-bit selected, only initrd64.pxe counts. For example, a
                            // folder holding only initrd.pxe is refused here, and so is a folder
                            // holding only bootloader.img. When neither radio button is checked,
                            // neither branch runs and the image passes this check.
                            if(rdbtnx64.Checked)
                            {
                                if(!CheckIfFileExists("initrd64.pxe", imageFolder))
                                {
                                    LogHandler.LogMessage(MSGTYPE.MSGERR, "The selected image is not compatible to 64 bit architecture");
                                    SetPgrsBarToStart("The selected image is not compatible to 64 bit architecture", ERRTYPE.ERROR);
                                    MessageBox.Show("The selected image is not compatible to 64 bit architecture", "Torritix Talnerel USB Imaging Tool - Push");
                                    return retVal;
                                }
                            }
                            else if(rdbtnX86.Checked)
                            {
                                if(!CheckIfFileExists("initrd.pxe", imageFolder))
                                {
                                    LogHandler.LogMessage(MSGTYPE.MSGERR, "The selected image is not compatible to 32 bit architecture");
                                    SetPgrsBarToStart("The selected image is not compatible to 32 bit architecture", ERRTYPE.ERROR);
                                    MessageBox.Show("The selected image is not compatible to 32 bit architecture", "Torritix Talnerel USB Imaging Tool - Push");
                                    return retVal;
                                }
                            }
                        }
                        else
                        {
                            if(rdbtnX86.Checked)
                            {
                                string Parent = string.Empty;
                                // Takes the first commandsXml.xml found anywhere below the image
                                // folder. If none is found, Parent stays empty and the path handed
                                // to GetSecurityKey is just "\commandsXml.xml".
                                string commandsXmlFile = Directory.GetFiles(imageFolder, "commandsXml.xml", SearchOption.AllDirectories).FirstOrDefault();
                                if(commandsXmlFile != null)
                                {
                                    Parent = Path.GetDirectoryName(commandsXmlFile);
                                }

                                string securityKey = GetSecurityKey(Parent + "\\commandsXml.xml");
                                // For 32-bit, the image is refused if the key contains any of
                                // the 64-bit codes.
                                if(TalnerelImageDetails.IsSecurityKeyArchMismatch(securityKey, false))
                                {
                                    LogHandler.LogMessage(MSGTYPE.MSGERR, "The selected image is not compatible to 32 bit architecture");
                                    SetPgrsBarToStart("The selected image is not compatible to 32 bit architecture", ERRTYPE.ERROR);
                                    MessageBox.Show("The selected image is not compatible to 32 bit architecture", "Torritix Talnerel USB Imaging tool - Push");
                                    return retVal;
                                }
                            }

                            if(rdbtnx64.Checked)
                            {
                                string Parent = string.Empty;
                                string commandsXmlFile = Directory.GetFiles(imageFolder, "commandsXml.xml", SearchOption.AllDirectories).FirstOrDefault();
                                if(commandsXmlFile != null)
                                {
                                    Parent = Path.GetDirectoryName(commandsXmlFile);
                                }

                                string securityKey = GetSecurityKey(Parent + "\\commandsXml.xml");
                                // For 64-bit, the key must contain one of the 64-bit codes or
                                // 01010E36, otherwise the image is refused.
                                if(TalnerelImageDetails.IsSecurityKeyArchMismatch(securityKey, true))
                                {
                                    LogHandler.LogMessage(MSGTYPE.MSGERR, "The selected image is not compatible to 64 bit architecture");
                                    SetPgrsBarToStart("The selected image is not compatible to 64 bit architecture", ERRTYPE.ERROR);
                                    MessageBox.Show("The selected image is not compatible to 64 bit architecture", "Torritix Talnerel USB Imaging tool - Push");
                                    return retVal;
                                }
                            }

                        }
                        // Checked only after the architecture tests, so an image with the wrong
                        // architecture reports the architecture error even if its name is also
                        // invalid.
                        if(!Utility.IsValidImageName(OpenImageFile.FileName))
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid image name- \"" + OpenImageFile.FileName + "\". Please select a valid image - Push");
                            SetPgrsBarToStart("Invalid image name - \"" + OpenImageFile.FileName + "\". Please select a valid image", ERRTYPE.ERROR);
                            return retVal;
                        }
                        TalnerelImageDetails newTalnerelImage = null;
                        addedimagepath = OpenImageFile.FileName;
                        FileInfo fi = new FileInfo(addedimagepath);
                        DirectoryInfo imageDirInfo = new DirectoryInfo(fi.DirectoryName);
                        // Root.FullName has the form "E:\". This compare is an exact string match,
                        // so it refuses the image only when DestDrive is written in that same
                        // form.
                        if(imageDirInfo.Root.FullName == DestDrive)
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGERR, "Root directory of the selected image file is same as the Selected Drive. Please select images from other drives");
                            LogHandler.ShowMessage("Root directory of the selected image file is same as the Selected Drive. Please select images from other drives", MSGBOXTYPE.ERROR);
                            return retVal;
                        }
                        // Clears the low-space warning left by an earlier attempt, so the warning
                        // shown afterwards reflects only this image.
                        if(MainForm.TheMainForm.lbllessspace.Visible)
                        {
                            MainForm.TheMainForm.lbllessspace.Visible = false;
                            MainForm.TheMainForm.picturelessspace.Visible = false;
                            MainForm.TheMainForm.lblfreespace.ForeColor = System.Drawing.Color.Black;
                        }

                        //Get image size in GigaBytes.
                        float fNewImgSize = GetImageDirSizeInGigaByte(addedimagepath);
                        // The free space left after this image, in GB. For example, 7.5 GB free
                        // minus a 7.45 GB image leaves 0.05, which is not above the 0.1 margin.
                        float fImgFreeSize = AvailableFreeSpaceOnUsb - (fNewImgSize);

                        if(fImgFreeSize <= 0.1)
                        {
                            // Separates an image bigger than the whole drive (less a 0.05 GB
                            // margin) from a drive that is just too full. With TotalSizeofUsb 8
                            // and a 7.97 GB image, 7.95 < 7.97 and the size message is shown. A 6
                            // GB image with only 5.95 GB free instead turns the free-space label
                            // orange, shows the warning icon and returns false without a dialog.
                            if(TotalSizeofUsb - 0.05 < fNewImgSize)
                            {
                                MessageBox.Show(USBImagingTool.Properties.Resources.UsbKeySizeLessThanImageSizeMessage, USBImagingTool.Properties.Resources.LblAppTitlePush, MessageBoxButtons.OK);
                                return retVal;
                            }
                            else
                            {
                                MainForm.TheMainForm.lblfreespace.ForeColor = System.Drawing.Color.DarkOrange;
                                MainForm.TheMainForm.lbllessspace.Visible = true;
                                MainForm.TheMainForm.picturelessspace.Visible = true;
                                return retVal;
                            }
                        }

                        if(fImgFreeSize > 0.1 || m_EbackupFormat == EBackupAndFormat.FormatOnly)
                        {
                            // A fresh object is kept here when no duplicate exists. The ImageName
                            // test after the add relies on this to choose between adding a new row
                            // and updating an existing one.
                            TalnerelImageDetails existingImage = new TalnerelImageDetails();
                            int nExistingImageIndex = -1;
                            // The returned index is both the m_imageNodeList position and the grid
                            // row of the duplicate, or -1 when there is none.
                            nExistingImageIndex = m_imageNodeList.ImageExistsInSelectedDrive(addedimagepath);
                            if(nExistingImageIndex != -1)
                            {
                                existingImage = m_imageNodeList[nExistingImageIndex];
                                Form frmRef = Program.GetMainForm();
                                string msgStr = string.Empty;
                                // Three cases. A written image that is marked for deletion, and a
                                // written image that is still kept, both ask before overwriting. A
                                // queued image that was removed is silently revived.
                                if(existingImage.ExistInDrive && existingImage.ToBeDeleted)
                                {
                                    msgStr = "Image with the same name exists is the USB Drive and is marked to be deleted. Do you wish to undo/overwrite the existing image?";
                                }
                                else if(existingImage.ToBeDeleted && !existingImage.ExistInDrive)
                                {
                                    // The image was only queued, never written, and then removed.
                                    // AddNewImage below puts the new entry in its old entry's place,
                                    // so rows and entries keep their indexes, and no question is asked.
                                    msgStr = "Image with the same name selected and removed once before preparing USB Drive.";
                                    dorecall = false;
                                    existingImage.ToBeDeleted = false;
                                }
                                else
                                {
                                    msgStr = "Image with the same name exists is the USB Drive. Do you wish to overwrite the existing image?";
                                }
                                LogHandler.LogMessage(MSGTYPE.MSGINFO, msgStr);
                                if(dorecall)
                                {
                                    // The message box is owned by the main form's window handle
                                    // through WindowWrapper. Answering No returns before anything
                                    // in the list or the grid has changed.
                                    Overwrite_Image = MessageBox.Show(new WindowWrapper(frmRef.Handle), msgStr, USBImagingTool.Properties.Resources.LblAppTitlePush, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if(Overwrite_Image == DialogResult.No)
                                    {
                                        LogHandler.LogMessage(MSGTYPE.MSGINFO, "User has cancelled image overwrtie request.");
                                        return retVal;
                                    }
                                }
                            }

                            // The architecture of the radio button is passed on, and the list may
                            // reject the image with OSARCH_MISMATCH.
                            if(rdbtnx64.Checked)
                                newTalnerelImage = m_imageNodeList.AddNewImage(addedimagepath, EArchTypeSelected.X64);
                            else
                                newTalnerelImage = m_imageNodeList.AddNewImage(addedimagepath, EArchTypeSelected.X86);

                            if(newTalnerelImage.IsInitialised)
                            {
                                // For a new row, AvailableFreeSpaceOnUsb drops by the image size.
                                // When an existing row is updated, this branch is skipped and the
                                // free-space value is left as it was.
                                if(string.IsNullOrEmpty(existingImage.ImageName))
                                {
                                    AddImageInfoToGrid(newTalnerelImage);

                                    AvailableFreeSpaceOnUsb = fImgFreeSize;
                                }
                                else
                                {
                                    // A re-added image (dorecall false) shows its hidden row again too.
                                    if(existingImage.ToBeDeleted || existingImage.ExistInDrive || Overwrite_Image == DialogResult.Yes || !dorecall)
                                    {
                                        // A hidden row's size was already taken off SizeofImages
                                        // when it was deleted, so the old size is subtracted only
                                        // for a visible row. For example, replacing a visible 2 GB
                                        // image with a 2.5 GB one takes off 2 and then adds 2.5
                                        // below, a net change of +0.5.
                                        if(dataGridViewImagesPush.Rows[nExistingImageIndex].Visible)
                                        {
                                            SizeofImages = SizeofImages - GetImageDirSizeInGigaByte(existingImage.FullPath);
                                        }
                                        dataGridViewImagesPush.Rows[nExistingImageIndex].Visible = true;
                                    }
                                    // The new entry reuses the duplicate's row index, which keeps
                                    // rows and list entries aligned.
                                    UpdateImageInfoToGrid(newTalnerelImage, nExistingImageIndex);
                                }
                                SizeofImages = SizeofImages + GetImageDirSizeInGigaByte(newTalnerelImage.FullPath);
                                LogHandler.LogMessage("Image {" + newTalnerelImage.ImageName + "} added to grid");
                                retVal = true;
                            }
                            else
                            {
                                // An error code not listed here gives no message, but the method
                                // still returns false.
                                switch(newTalnerelImage.LastErrorCode)
                                {
                                    case ErrorCode.INVALID_OS:
                                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Unsupported OS type.");
                                        LogHandler.ShowMessage("Failed to add image. Unsupported OS type detected.", MSGBOXTYPE.ERROR);
                                        break;
                                    case ErrorCode.INVALID_PLATFORM:
                                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Unsupported platform type" + addedimagepath);
                                        LogHandler.ShowMessage("Failed to add image. Unsupported platform type detected.", MSGBOXTYPE.ERROR);
                                        break;
                                    case ErrorCode.INVALID_FILE:
                                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid file : " + addedimagepath);
                                        LogHandler.ShowMessage("Failed to add image. Invalid file : " + addedimagepath, MSGBOXTYPE.ERROR);
                                        break;
                                    case ErrorCode.I2DCONTENT_FOUND:
                                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Unsupported i2d content found : " + addedimagepath);
                                        LogHandler.ShowMessage("Failed to add image. Unsupported I2D content is found in file : " + addedimagepath, MSGBOXTYPE.ERROR);
                                        break;
                                    case ErrorCode.PARSE_FAILED:
                                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to parse image file : " + addedimagepath);
                                        LogHandler.ShowMessage("Failed to add image. Unable to parse image file : " + addedimagepath, MSGBOXTYPE.ERROR);
                                        break;
                                    case ErrorCode.OSARCH_MISMATCH:
                                        LogHandler.LogMessage(MSGTYPE.MSGERR, "OS image does not match architecture selected : " + addedimagepath);
                                        LogHandler.ShowMessage("Failed to add image. OS image does not match architecture selected." + addedimagepath, MSGBOXTYPE.ERROR);
                                        break;
                                }
                                retVal = false;
                            }
                        }
                        else
                        {
                            LogHandler.LogMessage(MSGTYPE.MSGERR, "Size of image exceeds available USB Drive space. Cannot add the image : ");
                            LogHandler.ShowMessage("Size of image exceeds available USB Drive space. Cannot add the image.", MSGBOXTYPE.ERROR);
                            retVal = false;
                        }
                    }
                }//end of using

            }
            catch(Exception ex)
            {
                LogHandler.LogException(ex, "Failed to load new image");
                LogHandler.ShowMessage("Failed to parse image file : " + addedimagepath, MSGBOXTYPE.ERROR);
                retVal = false;
            }
            return retVal;
        }

        public void btn_AddNewImage_Click(object sender, EventArgs e)
        {
			// TaskComplete is compared as the string "true". After a finished run, adding stays
			// disabled until the tool is restarted.
			if (TaskComplete == "true")
			{
				MessageBox.Show("Please restart the USB tool before adding new Images.", "Torritix Talnerel USB Imaging Tool - Push");

                this.btn_AddNewImage.Enabled = false;
            }
			else
			{
                // A hidden image grid means the tab is in network-path mode. That mode opens the
                // login panel instead of the file dialog.
                if (!dataGridViewImagesPush.Visible)
                {
                   lblPath.Text = "";
                    this.lblHeader.Text = "Adding network Path";
                    //CheckFolderPresence.
                    if(!Directory.Exists(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles"))
                    {
                        Directory.CreateDirectory(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles");
                    }
                    if(!File.Exists(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt"))
                    {
                        // AppendText creates the file when it is missing, and Close releases the
                        // handle at once, leaving an empty file.
                        var FileStreamPath = File.AppendText(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt");
                        FileStreamPath.Close();
                    }
                    // Clears the login fields and the invalid-credentials label, so an earlier
                    // entry does not carry over. Update stays disabled while a path is being
                    // entered.
                    LoginPanel.Visible = true;
                    NetworkImagesDataGrid.Visible = false;
                    NetworkImagesGrid.Visible = false;
                    txtNetwork.Text = "";
                    txtUsername.Text = "";
                    txtPassword.Text = "";
                    lblinvalidcred.Visible = false;
                    btnUpdateUSBKeyPush.Enabled = false;
                }
                else
                {
                    if(AddNewImage())
                    {
                        // RowCount also counts hidden rows, so a grid whose rows are all deleted
                        // still gives true here.
                        btnUpdateUSBKeyPush.Enabled = (dataGridViewImagesPush.RowCount > 0);
                    }
                    // Runs whether the add worked or not. It replaces any error text that
                    // AddNewImage left in the progress label with an empty message.
                    SetPgrsBarToStart(string.Empty, ERRTYPE.INFORMATION);
                }
            }
        }

        /// <summary>
        /// The size is measured on the folder that has the image file's base name, next to the
        /// file. The last four characters of the name, such as ".rsp", are dropped to get it. If
        /// that folder is missing, the method climbs to the nearest parent that exists. For
        /// example, D:\imgs\abc.rsp measures D:\imgs\abc, or D:\imgs if abc is absent. A file name
        /// shorter than four characters makes Remove throw.
        /// </summary>
        private float GetImageDirSizeInGigaByte(string imageFullPath)
        {
            float imgSize = 0.0f;

            FileInfo fi = new FileInfo(imageFullPath);
            DirectoryInfo di = new DirectoryInfo(fi.DirectoryName + @"\" + fi.Name.Remove(fi.Name.Length - 4));
            do
            {
                if(di != null && di.Exists)
                    break;
                else
                    di = di.Parent;
            }
            while(di != null);

            // Divides bytes by 2^30. The result is 0 when no folder on the path exists.
            if(di != null && di.Exists)
                imgSize = (float)(Utility.DirectorySize(di) / 1073741824.0);

            return imgSize;
        }

        /// <summary>
        /// Returns true whenever m_imageNodeList has any entry, even one marked ToBeDeleted, so
        /// pending deletions can still be applied. Only with an empty list does it fall back to
        /// whether some grid row is visible.
        /// </summary>
        private bool IsUpdateUsbAllowed()
        {
            bool isValidtoProceed = false;
            if(dataGridViewImagesPush != null && null != dataGridViewImagesPush.Rows)
            {
                foreach(DataGridViewRow dataGridViewRow in dataGridViewImagesPush.Rows)
                {
                    if(dataGridViewRow != null && dataGridViewRow.Visible)
                    {
                        isValidtoProceed = true;
                        break;
                    }
                }
            }
            if(m_imageNodeList.Count > 0)
                return true;
            else
                return isValidtoProceed;
        }

        private void btn_DeleteImage_Click(object sender, EventArgs e)
        {
            // A click on the Remove column (5) marks the row's image. The row is only hidden, so
            // grid rows and m_imageNodeList keep the same indexes.
            DataGridViewCell cell = dataGridViewImagesPush.CurrentCell;
            // Ignores clicks outside column 5 and rows with no list entry. The check guards the
            // m_imageNodeList index below.
            if(cell == null || cell.ColumnIndex != 5 || !(m_imageNodeList.Count > cell.RowIndex))
                return;
            TalnerelImageDetails image = m_imageNodeList[cell.RowIndex];
            image.ToBeDeleted = true;
            // A hidden row is not counted in SizeofImages; see the re-add in AddNewImage.
            SizeofImages = SizeofImages - GetImageDirSizeInGigaByte(image.FullPath);
            dataGridViewImagesPush.Rows[cell.RowIndex].Visible = false;
            // Counts the rows hidden since the last reset. InitialiseFormData does not change this
            // counter.
            HiddenRows++;
            LogHandler.LogMessage("Deleting Image {" + image.ImageName + "} from the grid");
            lblHeader.Text = "Deleted:  ";
            lblPath.Text = image.ImageName;
            // Stays enabled while the list holds any entry. See IsUpdateUsbAllowed.
            btnUpdateUSBKeyPush.Enabled = IsUpdateUsbAllowed();
        }

        /// <summary>
        /// Copies a committed checkbox value from the current row into its list entry and marks the
        /// entry IsEdited. The commit in the dirty-state handler makes this fire on each click.
        /// </summary>
        private void dataGridViewImagesPush_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(dataGridViewImagesPush.CurrentCell == null)
                return;

            if(!(m_imageNodeList.Count > dataGridViewImagesPush.CurrentCell.RowIndex)) return;
            TalnerelImageDetails wyseimgdetls = m_imageNodeList[dataGridViewImagesPush.CurrentCell.RowIndex];
            if(wyseimgdetls == null)
                return;

            // When the row's entry is marked for deletion, the edit goes instead to an entry of
            // the same name that is neither marked nor on the drive, if ImageList has one.
            // Otherwise the marked entry itself is edited.
            if(wyseimgdetls != null && wyseimgdetls.ToBeDeleted)
            {
                if(null != m_imageNodeList.ImageList)
                {
                    foreach(TalnerelImageDetails imageDetail in m_imageNodeList.ImageList)
                    {
                        if(String.Compare(imageDetail.ImageName, wyseimgdetls.ImageName) == 0)
                        {
                            if(!imageDetail.ToBeDeleted && !imageDetail.ExistInDrive)
                            {
                                wyseimgdetls = imageDetail;
                                break;
                            }
                        }
                    }
                }
            }

            if(wyseimgdetls == null)
                return;

            switch(dataGridViewImagesPush.CurrentCell.ColumnIndex)
            {
                case 0:
                    break;
                // Columns 1 and 2 both write OS. For images that are not disk-based, a change in
                // column 1 enables column 2 to match OS, and a change in column 2 enables column 3
                // to match BIOS.
                case 1:
                    wyseimgdetls.OS = (bool)dataGridViewImagesPush.CurrentCell.Value;
                    if(!wyseimgdetls.DiskBased)
                        EnableCell(dataGridViewImagesPush.CurrentRow.Cells[2], wyseimgdetls.OS);
                    break;
                case 2:
                    wyseimgdetls.OS = (bool)dataGridViewImagesPush.CurrentCell.Value;
                    if(!wyseimgdetls.DiskBased)
                        EnableCell(dataGridViewImagesPush.CurrentRow.Cells[3], wyseimgdetls.BIOS);
                    break;
                case 3:
                    // BIOS and CMOS always take the same value from this column.
                    wyseimgdetls.BIOS = (bool)dataGridViewImagesPush.CurrentCell.Value;
                    wyseimgdetls.CMOS = (bool)dataGridViewImagesPush.CurrentCell.Value;
                    break;
                case 4:
                    break;
            }
            // Every column, including 0 and 4 which change no field, marks the entry as edited.
            wyseimgdetls.IsEdited = true;
            SetPgrsBarToStart(string.Empty, ERRTYPE.INFORMATION);
        }

        /// <summary>
        /// Keeps at least one of OS (cell 2) and BIOS (cell 3) ticked, and commits every other
        /// checkbox change at once. The two flags are the committed values from before this click.
        /// The column is found by its header text, not by its index.
        /// </summary>
        private void dataGridViewImagesPush_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell Dgvcell = this.dataGridViewImagesPush.CurrentCell;
            if(null == Dgvcell || Dgvcell.Value == null)
                return;

            bool isCellOSSelected = (bool)dataGridViewImagesPush.CurrentRow.Cells[2].Value;
            bool isCellBIOSSelected = (bool)dataGridViewImagesPush.CurrentRow.Cells[3].Value;

            if(0 == String.Compare("OS", Dgvcell.OwningColumn.HeaderText))
            {
                // On the OS column, OS ticked with BIOS unticked means this click would leave
                // neither ticked, so the edit is undone.
                if(true != isCellBIOSSelected && false != isCellOSSelected)
                {
                    if(dataGridViewImagesPush.IsCurrentCellDirty)
                    {
                        CancelCellEditAndShowMessage();
                    }
                    return;
                }
            }
            else if(0 == String.Compare("BIOS", Dgvcell.OwningColumn.HeaderText))
            {
                // This is the mirror case on the BIOS column: BIOS is the only ticked box.
                if(true == isCellBIOSSelected && false == isCellOSSelected)
                {
                    if(dataGridViewImagesPush.IsCurrentCellDirty)
                    {
                        CancelCellEditAndShowMessage();
                    }
                    return;
                }
            }
            if(null == Dgvcell)
                return;

            if(!Dgvcell.ReadOnly && dataGridViewImagesPush.IsCurrentCellDirty)
            {
                // Committing here makes the grid raise CellValueChanged straight away instead of
                // when the cell loses focus. A change also enables the Update button.
                dataGridViewImagesPush.CommitEdit(DataGridViewDataErrorContexts.Commit);
                this.btnUpdateUSBKeyPush.Enabled = true;
            }
        }

        private void RefreshDataWithDriveSelection()
        {
            // The combo box text becomes DestDrive before InitialiseFormData wipes the grid, the
            // list and the size totals. As a result, a drive that fails the checks below leaves an
            // empty tab.
            DestDrive = MainForm.TheMainForm.cmbBoxUSB.Text;
            InitialiseFormData();
            DriveInfo destDriveInfo = null;
            if(!Utility.IsSelectedDriveValid(DestDrive, out destDriveInfo))
            {
                SetPgrsBarToStart("Failed to read drive information. Verify if USB Drive is connected to the system and try again.", ERRTYPE.ERROR);
                LogHandler.LogMessage(MSGTYPE.MSGERR, DestDrive + " - Selected drive is not available.");
                return;
            }

            if(null == m_imgDataDrvDest)
                return;
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Selected Drive Letter : " + DestDrive + "  will work on " + m_imgDataDrvDest.ImagePartitionDrive + " and " + m_imgDataDrvDest.TorritixTalnerelDataDrive);
            // Drives under 1,024,000,000 bytes are refused. The selection and m_DestDrive are
            // cleared, so no later step works on that drive.
            if(destDriveInfo.TotalSize < 1024000000)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Image on the cannot be pushed as Size on USB Drive is less than 1GB.");
                SetPgrsBarToStart("Image on the cannot be pushed USB Drive with size less than 1GB", ERRTYPE.INFORMATION);
                MainForm.TheMainForm.cmbBoxUSB.Text = "";
                MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = -1;
                m_DestDrive = "";
                return;
            }

            string fileSystemRequired = null;
            string fileSystemMsg = null;
            EArchTypeSelected enumArchTypeSelected = EArchTypeSelected.None;
            enumArchTypeSelected = this.arch_Selected();

            // 34359738368 bytes is 32 GiB. A larger drive must be NTFS and a smaller one FAT32.
            // For example, a 64 GB FAT32 drive asks for NTFS, and a 16 GB NTFS drive asks for
            // FAT32. A drive of exactly 32 GiB matches neither test and is never asked about.
            if(destDriveInfo.IsReady && destDriveInfo.TotalSize > 34359738368 && destDriveInfo.DriveFormat != "NTFS" && (enumArchTypeSelected == EArchTypeSelected.X64 || enumArchTypeSelected == EArchTypeSelected.X86))
            {
                fileSystemRequired = "USB Drive is not in NTFS format";
                fileSystemMsg = "USB Drive is not in NTFS format. USB Drive needs formatting and all data will be erased. Do you want to continue preparing the USB Drive?";
            }
            else
            {
                if(destDriveInfo.IsReady && destDriveInfo.TotalSize < 34359738368 && destDriveInfo.DriveFormat != "FAT32")
                {
                    fileSystemRequired = "USB Drive is not in FAT32 format";
                    fileSystemMsg = "USB Drive is not in FAT32 format. USB Drive needs formatting and all data will be erased. Do you want to continue preparing the USB Drive?";
                }
            }
            if(fileSystemRequired != null)
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, fileSystemRequired);
                // Answering No clears the selection just as an undersized drive does. Answering
                // Yes only sets FormatSelectedDrive; the format itself runs later.
                if(MessageBox.Show(fileSystemMsg, Properties.Resources.LblAppTitlePush, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "User has cancelled fomatting of USB Drive.");
                    MainForm.TheMainForm.cmbBoxUSB.Text = "";
                    MainForm.TheMainForm.cmbBoxUSB.SelectedIndex = -1;
                    m_DestDrive = "";
                    return;
                }
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "USB Drive needs to be formatted.");
                FormatSelectedDrive = true;
            }
            ReadSelectedDrive(true);
            // EditOnEnter starts the edit on the first click, so one click toggles a checkbox and
            // raises the dirty-state event.
            dataGridViewImagesPush.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        private void cmbBoxUSB_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The drive refresh must come first, because the version check and the network listing
            // both depend on the drive state it rebuilds.
            this.RefreshDataWithDriveSelection();
            this.CheckIfVersionUpgradeRequiredOnUSBKey();
            ShowNetworkImagesPush();
        }

        /// <summary>
        /// Lists the network paths already configured on the selected USB Drive, one row for each
        /// line of networkconfigfiles\networkpath.txt.
        /// </summary>
        private void ShowNetworkImagesPush()
        {
            // Clearing first keeps rows from doubling when a drive is selected again. If the file
            // is missing, the grid is left empty and its visibility is not changed.
            NetworkImagesDataGrid.Rows.Clear();
            if(m_imgDataDrvDest == null || !File.Exists(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt"))
                return;
            string[] ImgPath = File.ReadAllLines(ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt");
            Bitmap Img = Resources.ico_location_Network;
            // Every line becomes a row, blank lines included, with the network icon, the path and
            // DeleteImage in the third column.
            for(int i = 0; i < ImgPath.Length; i++)
            {
                NetworkImagesDataGrid.Rows.Add(Img, ImgPath[i], DeleteImage);
            }
            NetworkImagesDataGrid.Visible = true;
        }

        /// <summary>
        /// Resets all per-drive state. The grid rows and m_imageNodeList are cleared together so
        /// their indexes stay aligned, and the image controls stay disabled until a drive is read.
        /// </summary>
        private void InitialiseFormData()
        {
            dataGridViewImagesPush.Rows.Clear();
            this.NetworkImagesGrid.Rows.Clear();
            lblHeader.Text = "";
            this.lblPath.Text = "";
            m_imageNodeList.Clear();
            SizeofImages = 0.0f;
            AvailableFreeSpaceOnUsb = 0.0f;
            TotalSizeofUsb = 0.0f;
            FormatSelectedDrive = false;
            backupAndFormatRes = EBackupAndFormatResult.None;
            lblOS.Visible = false;
            lblBIOS.Visible = false;
            prgsBarCreateUSBKey.Visible = false;
            lblPrgsBarDisplayText.Visible = false;
            lbl_OverAllProgress.Visible = false;
            btn_AddNewImage.Visible = true;
            lblAddImage.Visible = true;
            EnableControls(false);
            btnUpdateUSBKeyPush.Enabled = false;
            lbl_OverAllProgress.Visible = false;
        }

        public void EnableControl(Control ctrlObj, bool enable)
        {
            // Invoke runs the same method again on the control's owning thread and blocks the
            // caller until it returns, so worker threads can call this directly.
            if(ctrlObj.InvokeRequired)
            {
                ctrlObj.Invoke(new EnableControlCallback(EnableControl), new object[] { ctrlObj, enable });
            }
            else
                ctrlObj.Enabled = enable;
        }

        public void EnableControls(bool bEnable)
        {
            EnableControl(btn_AddNewImage, bEnable);
            EnableControl(dataGridViewImagesPush, bEnable);
            EnableControl(rdbtnX86, bEnable);
            EnableControl(rdbtnx64, bEnable);
        }

        /// <summary>
        /// Resets the bar to 0 in its normal state and shows status in the label: red for ERROR,
        /// blue otherwise. An exception is logged and not passed on.
        /// </summary>
        private void SetPgrsBarToStart(string status, ERRTYPE err)
        {
            try
            {
                if(prgsBarCreateUSBKey.InvokeRequired)
                {
                    this.Invoke(new SetPgrsBarToStartCallback(SetPgrsBarToStart), new object[] { status, err });
                }
                else
                {
                    // PBM_SETSTATE with PBST_NORMAL clears a red error state left on the native
                    // progress bar by SetPgrsBarToEnd.
                    Utility.SendMessage(prgsBarCreateUSBKey.Handle, Utility.PBM_SETSTATE, (IntPtr)Utility.PBST_NORMAL, IntPtr.Zero);
                    if(err == ERRTYPE.ERROR)
                        lblPrgsBarDisplayText.ForeColor = System.Drawing.Color.Red;
                    else
                        lblPrgsBarDisplayText.ForeColor = System.Drawing.Color.Blue;
                    prgsBarCreateUSBKey.SetNormal();
                    prgsBarCreateUSBKey.Value = 0;
                    // An empty status is not logged with the "Start" prefix, but
                    // UpdateProgressText still logs it and empties the label.
                    if(!string.IsNullOrEmpty(status))
                        LogHandler.LogMessage("Start : " + status);
                    UpdateProgressText(status);
                }
            }
            catch(Exception ex)
            {
                LogHandler.LogException(ex, "Failed to update ProgresBar");
            }
        }

        private void SetPgrsBarToEnd(bool IsSuccess, string status)
        {
            try
            {
                if(prgsBarCreateUSBKey.InvokeRequired)
                {
                    this.Invoke(new SetPgrsBarToEndCallback(SetPgrsBarToEnd), new object[] { IsSuccess, status });
                }
                else
                {
                    // A failure turns both the native bar and the label red before the bar is
                    // filled. A success leaves the bar's state as it was.
                    if(IsSuccess == false)
                    {
                        Utility.SendMessage(prgsBarCreateUSBKey.Handle, Utility.PBM_SETSTATE, (IntPtr)Utility.PBST_ERROR, IntPtr.Zero);
                        prgsBarCreateUSBKey.SetError();
                        lblPrgsBarDisplayText.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        lblPrgsBarDisplayText.ForeColor = System.Drawing.Color.Blue;
                    }
                    // ProgressBar.Increment stops at Maximum, so this loop always ends. For
                    // example, from 35 with Maximum 100 it steps 45, 55 … 95, then 100. The
                    // Increment after the loop then adds 0.
                    do
                    {
                        prgsBarCreateUSBKey.Increment(10);
                    }
                    while(prgsBarCreateUSBKey.Value != prgsBarCreateUSBKey.Maximum);

                    prgsBarCreateUSBKey.Increment(prgsBarCreateUSBKey.Maximum - prgsBarCreateUSBKey.Value);
                    UpdateProgressText(status);
                    LogHandler.LogMessage("End : " + status);
                }
            }
            catch(Exception ex)
            {
                LogHandler.LogException(ex, "Failed to update ProgresBar");
            }
        }

        private void UpdateOverAllProgressText(string dispText)
        {
            if(lbl_OverAllProgress.InvokeRequired)
            {
                this.Invoke(new UpdatePgrsDisplayTextCallback(UpdateOverAllProgressText), new object[] { dispText });
            }
            else
            {
                lbl_OverAllProgress.Text = dispText;
            }
        }

        /// <summary>
        /// Does not marshal to the UI thread itself. Its callers in this file reach it only after
        /// their own InvokeRequired check. Update repaints the label at once, so the text shows
        /// even while long work keeps the message loop busy.
        /// </summary>
        private void UpdateProgressText(string dispMsg)
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, dispMsg);
            lblPrgsBarDisplayText.Text = dispMsg;
            lblPrgsBarDisplayText.Update();
        }

        private void CancelCellEditAndShowMessage()
        {
            // CancelEdit drops the pending untick, and setting Value to true keeps the box visibly
            // ticked.
            dataGridViewImagesPush.CancelEdit();
            dataGridViewImagesPush.CurrentCell.Value = true;
            MessageBox.Show(this, "Either OS or BIOS must be selected", Properties.Resources.LblAppTitlePush, MessageBoxButtons.OK);
        }

        ///////////////////Following are the functions for the copying the drive's contents into the system/////////////////////
        private void bgWorkerCopyDrive_DoWorkNEW(string drive)
        {
            try
            {
                // The backup goes to TempBackUpPath\temp_data, without a doubled backslash, or to
                // temp_data beside the executable when the setting is empty. A folder left from an
                // earlier run is deleted first, so old and new files never mix.
                string dirname = USBImagingTool.Properties.Settings.Default.TempBackUpPath.TrimEnd('\\');
                if(!String.IsNullOrEmpty(dirname))
                {
                    dirname += "\\temp_data";
                }
                else
                {
                    dirname = Application.StartupPath + "\\temp_data";
                }
                if(Directory.Exists(dirname))
                {
                    Directory.Delete(dirname, true);
                }

                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copying USB contents to Tmp Folder - " + dirname);

                // If CopyDirectory returns false, backupAndFormatRes is left unchanged rather than
                // set to BackUpFailed.
                if(Utility.CopyDirectory(drive, dirname))
                {
                    //Delete Bootloader files from backup.
                    if(System.IO.Directory.Exists(dirname + "\\" + "grub"))
                        System.IO.Directory.Delete(dirname + "\\" + "grub", true);

                    if(System.IO.Directory.Exists(dirname + "\\" + "xmlfiles"))
                        System.IO.Directory.Delete(dirname + "\\" + "xmlfiles", true);

                    if(System.IO.Directory.Exists(dirname + "\\" + "initrd"))
                        System.IO.Directory.Delete(dirname + "\\" + "initrd", true);

                    if(System.IO.Directory.Exists(dirname + "\\" + "kernel"))
                        System.IO.Directory.Delete(dirname + "\\" + "kernel", true);

                    if(System.IO.Directory.Exists(dirname + "\\" + "EFI"))
                    {
                        System.IO.Directory.Delete(dirname + "\\" + "EFI", true);
                    }
                    if(System.IO.File.Exists(dirname + "\\" + "kernelmsg.log"))
                        System.IO.File.Delete(dirname + "\\" + "kernelmsg.log");

                    if(System.IO.File.Exists(dirname + "\\" + "wloader.cfg"))
                        System.IO.File.Delete(dirname + "\\" + "wloader.cfg");

                    if(System.IO.File.Exists(dirname + "\\" + "OS_PLATFORM"))
                    {
                        System.IO.File.Delete(dirname + "\\" + "OS_PLATFORM");
                    }


                    backupAndFormatRes = EBackupAndFormatResult.BackUpSuccessful;
                    // SizeofImages is reset once the drive's contents are safely copied.
                    SizeofImages = 0;
                }
            }
            catch(Exception ex)
            {
                LogHandler.LogException(ex, Properties.Resources.ErrBackupFailure);
                backupAndFormatRes = EBackupAndFormatResult.BackUpFailed;
            }
        }

        private void bgWorkerCopyDrive_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        ///////////////////Following are the functions for the copying the drive's contents from the system/////////////////////
        private void bgWorkerRestoreDrive_DoWorkNEW(string drive)
        {
            try
            {
                // Builds the same temp_data path as the backup, so both must see the same
                // TempBackUpPath setting.
                string dirname = USBImagingTool.Properties.Settings.Default.TempBackUpPath.TrimEnd('\\');
                if(!String.IsNullOrEmpty(dirname))
                    dirname += "\\temp_data";
                else
                    dirname = Application.StartupPath + "\\temp_data";

                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Restore USB contents from Temp Folder - " + dirname);
                DirectoryInfo di = new DirectoryInfo(dirname);

                // Root files are copied first. As with a folder below, a failure keeps the temp
                // folder.
                backupAndFormatRes = Utility.CopyFiles(dirname, m_imgDataDrvDest.TorritixTalnerelDataDrive) ? EBackupAndFormatResult.RestoreSuccessful : EBackupAndFormatResult.RestoreFailed;
                if(backupAndFormatRes != EBackupAndFormatResult.RestoreSuccessful)
                    return;

                // Each top-level folder is copied separately, and the first one that fails stops
                // the restore with RestoreFailed.
                if(di != null && di.Exists)
                {
                    DirectoryInfo[] dirs = di.GetDirectories();
                    foreach(DirectoryInfo dir in dirs)
                    {
                        // The target path is built by plain concatenation, so
                        // TorritixTalnerelDataDrive must end with "\".
                        backupAndFormatRes = Utility.CopyDirectory(dir.FullName, m_imgDataDrvDest.TorritixTalnerelDataDrive + dir.Name) ? EBackupAndFormatResult.RestoreSuccessful : EBackupAndFormatResult.RestoreFailed;
                        if(backupAndFormatRes != EBackupAndFormatResult.RestoreSuccessful)
                        {
                            return;
                        }
                    }
                }
                // The backup is deleted only after every copy has succeeded. After a failure it
                // stays in place for a later try.
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Deleting USB contents from Temp Folder...");
                if(System.IO.Directory.Exists(dirname))
                {
                    System.IO.Directory.Delete(dirname, true);
                }
            }
            catch(Exception ex)
            {
                LogHandler.LogException(ex, "Failed to restore USB Drive.");
                backupAndFormatRes = EBackupAndFormatResult.RestoreFailed;
            }
        }

        private bool bCheckFormatRequired(string drive, EArchTypeSelected archType)
        {
            // Push keeps the key's contents, so Pull's rule with contents preserved applies.
            return FrmImagePull.bCheckFormatRequired(drive, archType, true);
        }

        /// <summary>
        /// Formats through Utility.FormatUSBKey for the selected architecture and then checks the
        /// result with UtilityDisk.IsProperlyFormatted. backupAndFormatRes and the returned
        /// ExeResult both carry the outcome, and an exception counts as a failure. The drive
        /// argument is used only in the log line.
        /// </summary>
        private ExeResult bgWorkerFormatDrive_DoWorkNEW(string drive)
        {
            try
            {
                EArchTypeSelected archType = EArchTypeSelected.None;
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Push-Formatting USB Drive - " + drive);

                archType = arch_Selected();

                // Push has no preserve option: it is called once Format or Backup was chosen, so
                // it always formats.
                Utility.FormatUSBKey(ImgDataDrvDest, archType);
                bool bPartitionSuccess = UtilityDisk.IsProperlyFormatted(ImgDataDrvDest, archType);

                if (bPartitionSuccess)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Push-Formatting USB Drive successful");
                    backupAndFormatRes = EBackupAndFormatResult.FormatSuccessful;
                    return new ExeResult(ERRTYPE.SUCCESS, "Success");
                }

                backupAndFormatRes = EBackupAndFormatResult.FormatFailed;                
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Push-Formatting USB Drive failed. " + Resources.ErrFormatInstruct);
                return new ExeResult(ERRTYPE.FAILURE, "Failure");
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to format USB Drive.");
                backupAndFormatRes = EBackupAndFormatResult.FormatFailed;
            }
            return new ExeResult(ERRTYPE.FAILURE, "Failure");
        }

        private EArchTypeSelected arch_Selected()
        {
            // Falls back to X86 when neither radio button is checked, and logs the choice on each
            // call.
            EArchTypeSelected archSelected = EArchTypeSelected.X86;
            if (rdbtnx64.Checked)
            {
                archSelected = EArchTypeSelected.X64;
            }
            else if (rdbtnX86.Checked)
            {
                archSelected = EArchTypeSelected.X86;
            }
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "[$$$]PUSH-Using Architecture " + archSelected);
            return archSelected;
        }

        private void rdbtnx64_CheckedChanged(object sender, EventArgs e)
        {
            // Also raised when the key's EFI folder checks a radio button. BitMode decides the
            // grub2 or EFI layout and arch.txt written for the key.
            Utility.SetCurrentBitMode(rdbtnx64.Checked);
        }
    }
}
