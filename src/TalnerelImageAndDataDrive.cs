using System;
using System.IO;

namespace USBImagingTool
{
    /// <summary>
    /// Represents a Talnerel Disk with IMG and DATA Drives
    /// </summary>
    public class TalnerelImageAndDataDrive
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="diskId"></param>
        /// <param name="selectedDrv"></param>
        /// <param name="imgDrv"></param>
        /// <param name="dataDrv"></param>
        /// <param name="diskDriveType"></param>
        public TalnerelImageAndDataDrive(string diskId, string selectedDrv, string imgDrv, string dataDrv, DriveType diskDriveType)
        {
            DiskId = diskId;
            SelectedDrv = selectedDrv;
            ImagePartitionDrive = imgDrv;
            ValnoRixDataDrive = dataDrv;
            DiskDriveType = diskDriveType;
        }

        /// <summary>
        /// Force refresh analysis of the object
        /// </summary>
        public void Refresh()
        {
            // A refresh always reloads the latest information.
            UtilityDisk.ForceRefresh = true;

            // The forced flag makes the analysis reload instead of using cached data. The flag is
            // static, so it affects every UtilityDisk.
            TalnerelImageAndDataDrive talnerelDrive = new UtilityDisk().AnalyzeFixedDiskWithSizeConstraint(DiskId, SelectedDrv);

            if (null != talnerelDrive)
            {
                //If not equal, the drive letter has been updated..
                ImagePartitionDrive = talnerelDrive.ImagePartitionDrive;
                ValnoRixDataDrive = talnerelDrive.ValnoRixDataDrive;

                // After a refresh the data partition may have a new letter. The UI is told, and
                // SelectedDrv takes the new letter.
                if (SelectedDrv != talnerelDrive.ValnoRixDataDrive)
                {
                    string msg = "Drive has changed from " + SelectedDrv + " to " + talnerelDrive.ValnoRixDataDrive;
                    MainForm.TheMainForm.TheEvents.DriveLetterStatus = msg;
                    SelectedDrv = talnerelDrive.ValnoRixDataDrive;
                }
            }
            // A redraw is requested even when the analysis returned null.
            MainForm.TheMainForm.TheEvents.DeviceRedrawRequired = "YES";
        }


        /// <summary>
        /// Gets or Sets the DiskId
        /// </summary>
        public string DiskId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the Selected Drive
        /// </summary>
        public string SelectedDrv
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the ImagePartition Drive
        /// </summary>
        public string ImagePartitionDrive
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the ValnoRix Data Drive
        /// </summary>
        public string ValnoRixDataDrive
        {
            get;
            set;
        }

        /// <summary>
        /// The ValnoRix Data Drive, under the name most callers use
        /// </summary>
        public string TorritixTalnerelDataDrive
        {
            get { return ValnoRixDataDrive; }
            set { ValnoRixDataDrive = value; }
        }

        /// <summary>
        /// The ValnoRix Data Drive, under the name the clone view and image details read
        /// </summary>
        public string DellTalnerelDataDrive
        {
            get { return ValnoRixDataDrive; }
        }

        /// <summary>
        /// Drive Type
        /// </summary>
        public DriveType DiskDriveType { get; set; }

    }
}
