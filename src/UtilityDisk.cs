/*
 * Maps Windows volumes to physical disk numbers through WMI (Win32_DiskDrive, then its partitions
 * and logical disks) and picks which volumes of a disk act as the image partition and the data
 * partition. ConstructDiskInformation fills two static maps shared by all instances. Lookup
 * methods rebuild them when either map is null or ForceRefresh is set, and
 * ForceDiskOnlineAndForceRefresh sets that flag after running diskpart. GetFixedDriveInfo
 * classifies volumes from the cached maps by size alone, whereas GetFixedDriveInfoEx re-queries
 * WMI and also weighs volume labels. IsProperlyFormatted checks labels and sizes against the
 * cached map, and the remaining methods build text dumps of disk properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace USBImagingTool
{
    /// <summary>
    /// Instance state is only m_count; the disk layout lives in static fields, so a new instance
    /// sees maps that another instance built.
    /// </summary>
    public class UtilityDisk
    {
        /// <summary>
        /// Set true to make the next lookup rebuild both maps; ConstructDiskInformation clears it
        /// again when a build finishes, so one request triggers one rebuild.
        /// </summary>
        public static bool ForceRefresh = false;
        /// <summary>
        /// Disk number (the digits of the WMI DeviceID, or "X" when none could be read) to the
        /// DriveInfo.Name values, such as "E:\", of its ready removable or fixed volumes; a disk
        /// with no such volume has no entry.
        /// </summary>
        static Dictionary<string, List<string>> m_DiskIdToDrives = null;
        /// <summary>
        /// Reverse of the map above, keyed by volume name in DriveInfo.Name form; a lookup with a
        /// bare "E:" misses, so callers must pass the trailing-backslash form or normalise through
        /// GetDriveInfo first.
        /// </summary>
        static Dictionary<string, string> m_DriveToDiskId = null;
        /// <summary>
        /// Size boundary in bytes between image and data volumes: 358400 × 1024 = 367,001,600. A
        /// volume of exactly this size is neither smaller nor larger, so the size tests below give
        /// it no role.
        /// </summary>
        public static long IMGPARTSIZE = (358400 * 1024);
        /// <summary>
        /// Compared against TotalSize / 1024, so the effective byte threshold is 31744 × 1024 ×
        /// 1024 = 33,285,996,544; a 64,000,000,000-byte volume (62,500,000 after division) passes,
        /// a 32,000,000,000-byte one (31,250,000) does not.
        /// </summary>
        public static long ARMDELLDATA = (31744 * 1024);
        /// <summary>
        /// Volume labels are compared to these with ==, so a match is exact and case-sensitive.
        /// </summary>
        public static string IMGSYSPART = "IMGSYSPART";
        public static string DELLWYSEIMG = "DELLWYSEIMG";
        /// <summary>
        /// Running number for GetDiskLabel headers; GetDriveLetterInfo resets it to 1 so numbering
        /// restarts with each dump.
        /// </summary>
        int m_count = 1;

        public UtilityDisk()
        {
        }

        /// <summary>
        /// Returns true only for a ready fixed volume that is mapped to a disk other than disk 0.
        /// </summary>
        public bool IsValidFixedDrive(string selectedDrive)
        {
            // Builds the shared maps on first use, or again after ForceRefresh was set.
            if (m_DiskIdToDrives == null || m_DriveToDiskId == null || ForceRefresh)
                ConstructDiskInformation();

            // Normalises the input, so "E:" and "E:\" both resolve to the volume whose Name is the
            // map key.
            DriveInfo driveInfo = GetDriveInfo(selectedDrive);
            if (driveInfo != null && driveInfo.DriveType == DriveType.Fixed)
            {
                // A volume not mapped when the maps were last built is not valid.
                if (m_DriveToDiskId != null && m_DriveToDiskId.ContainsKey(driveInfo.Name) && m_DriveToDiskId[driveInfo.Name] != "0")
                    return true;
            }
            return false;
        }

        static int counter = 0; //Useful for debug to see number of run instances 

        /// <summary>
        /// Replaces both maps with empty ones before querying, so a build that throws leaves empty
        /// maps rather than stale entries; the exception reaches the caller and ForceRefresh stays
        /// set.
        /// </summary>
        public void ConstructDiskInformation()
        {
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "[+]Constructing disk information...(" + counter++ + ")");
            m_DiskIdToDrives = new Dictionary<string, List<string>>();
            m_DriveToDiskId = new Dictionary<string, string>();

            //Get the collection of physical drives on the system
            ManagementObjectCollection disks = null;
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_DiskDrive"))
            {
                disks = searcher.Get();
            }

            //List each physical hard disk and its MountedVolumes
            foreach (ManagementObject disk in disks)
            {
                //Get the disk drive letter
                List<string> driveLetters = GetDriveLettersFromDisk(disk);

                //Get DiskID from the DeviceID like "..... \\PHYSICALDRIVE0" or "..... \\PHYSICALDRIVE2" etc...
                string diskID = GetDiskID(disk);

                // Keeps only letters that GetDriveInfo resolves to a ready removable or fixed
                // volume, stored as DriveInfo.Name ("E:\") rather than the WMI name ("E:"), which
                // is the form every later map lookup uses.
                List<string> retainValidDriveLetters = new List<string>();
                foreach (var dl in driveLetters)
                {
                    DriveInfo driveInfo = GetDriveInfo(dl);
                    if (driveInfo != null)
                        retainValidDriveLetters.Add(driveInfo.Name);
                }

                // A disk with no usable volume gets no entry in either map, so later lookups for
                // it fail.
                if (0 == retainValidDriveLetters.Count)
                    continue;

                // The first disk wins on a repeated id; when GetDiskID yields "X" for several
                // disks, only the first one's volumes are listed under "X", while the reverse map
                // below still records each of their volumes as "X".
                if (!m_DiskIdToDrives.Keys.Contains(diskID))
                    m_DiskIdToDrives.Add(diskID, retainValidDriveLetters);

                foreach (var dl in retainValidDriveLetters)
                {
                    // A volume already mapped keeps its first disk.
                    if (!m_DriveToDiskId.Keys.Contains(dl))
                        m_DriveToDiskId.Add(dl, diskID);
                }
            }
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "[+]Construction complete.");
            // Cleared only after a complete build, so a build that throws leaves the flag set and
            // the next call retries.
            ForceRefresh = false;
        }

        /// <summary>
        /// Walks disk → partitions → logical disks and collects each logical disk's WMI Name, e.g.
        /// "E:"; partitions with no related logical disk add nothing. On a WMI error it logs and
        /// returns the names gathered so far, possibly none.
        /// </summary>
        private List<string> GetDriveLettersFromDisk(ManagementObject disk)
        {
            List<string> driveLetters = new List<string>();

            try
            {
                //Loop through each partition on each physical disk
                foreach (ManagementObject partition in disk.GetRelated("Win32_DiskPartition"))
                {
                    //Loop through each logical disk on the physical disk
                    foreach (ManagementObject logical in partition.GetRelated("Win32_LogicalDisk"))
                    {
                        driveLetters.Add(logical["Name"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]GetDriveLettters-" + ex.Message);
            }
            return driveLetters;
        }

        /// <summary>
        /// Re-queries WMI for one disk by number instead of reading the cached map, so the result
        /// reflects the current layout. An id that is empty or not all digits, including "X",
        /// returns an empty list before the id is placed in the query text.
        /// </summary>
        private List<string> GetDriveLettersFromDisk(string diskId)
        {
            List<string> driveLetters = new List<string>();

            try
            {
                if (string.IsNullOrEmpty(diskId) || !diskId.All(char.IsDigit))
                    return driveLetters;

                ManagementObjectCollection disks = null;
                // The pattern anchors the number at the end of DeviceID: '%PHYSICALDRIVE1' matches
                // "\\.\PHYSICALDRIVE1" but not "\\.\PHYSICALDRIVE11".
                string qryStr = @"select * from Win32_DiskDrive Where DeviceID Like '%PHYSICALDRIVE" + diskId + "'";
                using (var searcher = new ManagementObjectSearcher(qryStr))
                {
                    disks = searcher.Get();
                }

                foreach (ManagementObject disk in disks)
                {
                    // Rechecks the number through GetDiskID; if several disks match, the last
                    // one's letters are kept.
                    if (GetDiskID(disk) == diskId)
                        driveLetters = GetDriveLettersFromDisk(disk);
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]GetDriveLettters-" + ex.Message);
            }
            return driveLetters;
        }

        /// <summary>
        /// Returns the first ready removable or fixed volume whose Name contains driveName or lies
        /// inside it, so "E:", "E:\" and "E:\folder" all find E:\. Other drive types and drives
        /// that are not ready never match; null or empty input, no match, or an error while
        /// enumerating drives gives null.
        /// </summary>
        public static DriveInfo GetDriveInfo(string driveName)
        {
            if (string.IsNullOrEmpty(driveName))
                return null;

            try
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    // Requiring IsReady matters because callers go on to read TotalSize and
                    // VolumeLabel, which throw on a drive that is not ready.
                    if (
                    ((drive.DriveType == DriveType.Removable) || (drive.DriveType == DriveType.Fixed))
                    &&
                    (drive.IsReady)
                    &&
                    (drive.Name.Contains(driveName) || driveName.Contains(drive.Name)
                    )
                    )
                    {
                        return drive;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]GetDriveInfo-" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns the DeviceID text from its first digit onward, e.g. "\\.\PHYSICALDRIVE12" gives
        /// "12". Gives "X" when DeviceID is missing, has no digit, starts with a digit (i == 0), or
        /// reading it throws; ConstructDiskInformation stores "X" as an ordinary key, while the
        /// digit checks elsewhere reject it.
        /// </summary>
        private string GetDiskID(ManagementObject device)
        {
            try
            {
                //e.g. DeviceID of Disk 1 is  "\\\\.\\PHYSICALDRIVE1"
                string DeviceID = device.GetPropertyValue("DeviceID") as string;

                if (null != DeviceID)
                {
                    int strLen = DeviceID.Length;
                    int i = 0;

                    for (i = 0; i < strLen; i++)
                    {
                        if ('0' <= DeviceID[i] && DeviceID[i] <= '9')
                            break;
                    }
                    if (0 < i && i < strLen)
                        return (DeviceID.Substring(i));
                }
            }
            catch
            {
            }

            return "X";
        }

        /// <summary>
        /// True when the physical disk owning the volume named by driveLabel reports a PNPDeviceID
        /// containing "USBSTOR"; a label that matches no volume gives false.
        /// </summary>
        public bool IsOfStorageType(string driveLabel)
        {
            return IsUsbStorageDisk(driveLabel);
        }

        /// <summary>
        /// The owning disk is found by a fresh WMI walk, not the cached maps, so this works whether
        /// or not ConstructDiskInformation has run.
        /// </summary>
        private bool IsUsbStorageDisk(string label)
        {
            ManagementObject oDisk = GetManagementObjectByLabel(label);
            if (null == oDisk)
                return false;

            try
            {
                // do a get instance on oDisk using PNPDeviceID
                string actualPropertyAsString = oDisk.GetPropertyValue("PNPDeviceID") as string;

                // Check whether the property contains the value
                if (!String.IsNullOrEmpty(actualPropertyAsString) && actualPropertyAsString.Contains("USBSTOR"))
                {
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Uses the same lookup as the USB check; true only when the owning disk's DeviceID exists
        /// and lacks "PHYSICALDRIVE0", so an unmatched label gives false.
        /// </summary>
        private bool IsNotPhysicalDrive0(string label)
        {
            ManagementObject oDisk = GetManagementObjectByLabel(label);
            if (null == oDisk)
                return false;

            try
            {
                // do a get instance on oDisk using DeviceID
                string actualPropertyAsString = oDisk.GetPropertyValue("DeviceID") as string;

                // Check whether the property contains the value
                if (!String.IsNullOrEmpty(actualPropertyAsString) && !actualPropertyAsString.Contains("PHYSICALDRIVE0"))
                {
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns the first disk that has a logical disk whose Name contains label or lies inside
        /// it, so "E:\" finds the disk of "E:". Errors during the walk show a message box and give
        /// null.
        /// </summary>
        private ManagementObject GetManagementObjectByLabel(string label)
        {
            ManagementObjectCollection disks = null;
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_DiskDrive"))
            {
                disks = searcher.Get();
            }
            try
            {
                //List each physical hard disk and its MountedVolumes
                foreach (ManagementObject oDisk in disks)
                {
                    foreach (ManagementObject partition in oDisk.GetRelated("Win32_DiskPartition"))
                    {
                        foreach (ManagementObject logical in partition.GetRelated("Win32_LogicalDisk"))
                        {
                            string driveLabel = logical["Name"].ToString();
                            if (driveLabel.Contains(label) || label.Contains(driveLabel))
                            {
                                return oDisk;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("[?]GetManagementObjectByLabel-" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Classifies from the cached maps by size only; see GetImagePartitionOrDataPartition.
        /// </summary>
        public TalnerelImageAndDataDrive GetFixedDriveInfo(string selectedDrive)
        {
            return GetSavedInfo(selectedDrive);
        }

        /// <summary>
        /// Classifies from a fresh WMI query using size and label rules; see
        /// AnalyzeFixedDiskWithSizeConstraint.
        /// </summary>
        public TalnerelImageAndDataDrive GetFixedDriveInfoEx(string selectedDrive)
        {
            return GetCurrentInfo(selectedDrive);
        }

        /// <summary>
        /// selectedDrive is used unchanged as the map key, so it must be in DriveInfo.Name form
        /// such as "E:\"; otherwise the lookup throws KeyNotFoundException, which is logged and
        /// turns into null. A ready removable volume is returned as its own image and data drive
        /// without size checks.
        /// </summary>
        private TalnerelImageAndDataDrive GetSavedInfo(string selectedDrive)
        {
            try
            {
                if (m_DiskIdToDrives == null || m_DriveToDiskId == null || ForceRefresh)
                    ConstructDiskInformation();

                if (null == m_DriveToDiskId)
                    return null;
                string diskId = m_DriveToDiskId[selectedDrive];
                DriveInfo driveInfo = GetDriveInfo(selectedDrive);

                if (driveInfo != null && driveInfo.DriveType == DriveType.Removable)
                    return new TalnerelImageAndDataDrive(diskId, selectedDrive, selectedDrive, selectedDrive, DriveType.Removable);

                // Only the two role names are taken from the helper; diskId and selectedDrive are
                // attached again and the type is set to Fixed even when the helper left a role
                // empty.
                TalnerelImageAndDataDrive imgDataDrv = GetImagePartitionOrDataPartition(diskId);
                return new TalnerelImageAndDataDrive(diskId, selectedDrive, imgDataDrv.ImagePartitionDrive, imgDataDrv.TorritixTalnerelDataDrive, DriveType.Fixed);
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]GetFixedDriveImageAndDataDrvLetters-" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Same key rule for selectedDrive as GetSavedInfo; the map supplies only the disk number,
        /// and the volumes themselves are read again from WMI.
        /// </summary>
        private TalnerelImageAndDataDrive GetCurrentInfo(string selectedDrive)
        {
            try
            {
                if (m_DiskIdToDrives == null || m_DriveToDiskId == null || ForceRefresh)
                    ConstructDiskInformation();

                if (null == m_DriveToDiskId)
                    return null;
                string diskId = m_DriveToDiskId[selectedDrive];
                return AnalyzeFixedDiskWithSizeConstraint(diskId, selectedDrive);
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]GetFixedDriveImageAndDataDrvLetters-" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Assigns each cached volume of the disk by size alone: below IMGPARTSIZE it becomes the
        /// image drive, above it the data drive, and a later volume of the same kind overwrites an
        /// earlier one. Always returns an object, never null; an unknown diskId is logged and
        /// leaves both roles empty.
        /// </summary>
        private TalnerelImageAndDataDrive GetImagePartitionOrDataPartition(string diskId)
        {
            TalnerelImageAndDataDrive imgdataDrv = new TalnerelImageAndDataDrive(diskId, "", "", "", DriveType.Unknown);
            try
            {
                var driveLetters = m_DiskIdToDrives[diskId];
                foreach (var dl in driveLetters)
                {
                    DriveInfo dlinfo = GetDriveInfo(dl);
                    if (null == dlinfo)
                        continue;

                    //If the drive is smaller than the image partition size
                    if (dlinfo.TotalSize < IMGPARTSIZE)
                    {
                        imgdataDrv.ImagePartitionDrive = dlinfo.Name;
                    }
                    //If the drive is larger than the image partition size
                    if (dlinfo.TotalSize > IMGPARTSIZE)
                    {
                        imgdataDrv.TorritixTalnerelDataDrive = dlinfo.Name;
                    }
                    // With a single volume the image role copies the data role: one 8 GB volume
                    // F:\ fills both roles, while one 200 MB volume ends with both empty because
                    // the copy overwrites the image name with the empty data name.
                    if (driveLetters.Count == 1)
                    {
                        imgdataDrv.ImagePartitionDrive = imgdataDrv.TorritixTalnerelDataDrive;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]GetImagePartitionDrv-" + ex.Message);
            }

            // Missing roles are only logged; the caller still receives the partial result.
            if (String.IsNullOrEmpty(imgdataDrv.ImagePartitionDrive) || String.IsNullOrEmpty(imgdataDrv.TorritixTalnerelDataDrive))
            {
                string mesg = "";
                try
                {
                    mesg = "{" + imgdataDrv.ImagePartitionDrive + "}{" + imgdataDrv.TorritixTalnerelDataDrive + "}";
                }
                catch { }

                LogHandler.LogMessage(MSGTYPE.MSGERR, "One of the two partitions was found uninitialize. This is not generally a good state. If it is ARM case, this message can be ignored. " + mesg);
            }
            return imgdataDrv;
        }

        /// <summary>
        /// Reads the disk's current volumes from WMI and picks roles in order: a removable first
        /// volume makes selectedDrive fill every role; a fixed first volume that is the only one,
        /// or is over the ARMDELLDATA threshold and labelled DELLWYSEIMG, takes both roles;
        /// otherwise the size and label loop decides. Returns null when the disk has no usable
        /// volume or a role stays empty.
        /// </summary>
        public TalnerelImageAndDataDrive AnalyzeFixedDiskWithSizeConstraint(string diskId, string selectedDrive)
        {
            try
            {
                if (m_DiskIdToDrives == null || m_DriveToDiskId == null || ForceRefresh)
                    ConstructDiskInformation();

                // The first volume in the order WMI returns decides the removable and
                // single-volume branches below.
                List<string> driveLetters = GetDriveLettersFromDisk(diskId);
                List<DriveInfo> listDriveInfo = new List<DriveInfo>();

                foreach (var dl in driveLetters)
                {
                    DriveInfo dlinfo = GetDriveInfo(dl);
                    if (null != dlinfo)
                        listDriveInfo.Add(dlinfo);
                }
                if (0 == listDriveInfo.Count)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "[?1]FixedDisk " + diskId + " has reported that no mapped drive belongs to it. It was very unexpected.");
                    return null;
                }

                DriveInfo dlinfo0 = listDriveInfo[0];
                if (dlinfo0.DriveType == DriveType.Removable)
                    return new TalnerelImageAndDataDrive(diskId, selectedDrive, selectedDrive, selectedDrive, DriveType.Removable);

                //Under existing condition. dataPartitionDrive alone will be available
                if ((listDriveInfo[0].DriveType == DriveType.Fixed) && ((listDriveInfo.Count == 1) || ((dlinfo0.TotalSize / 1024) > ARMDELLDATA) && (dlinfo0.VolumeLabel == DELLWYSEIMG)))
                {
                    // && binds tighter than ||, so the test above reads: fixed and (one volume, or
                    // over the threshold and labelled DELLWYSEIMG). For example, a 40 GB
                    // DELLWYSEIMG volume listed ahead of a 200 MB one gives the 40 GB volume both
                    // roles, and the second volume is never examined.
                    return new TalnerelImageAndDataDrive(diskId, selectedDrive, dlinfo0.Name, dlinfo0.Name, DriveType.Fixed);
                }

                //If more than one partition available
                if ((listDriveInfo[0].DriveType == DriveType.Fixed) && (2 <= listDriveInfo.Count))
                {
                    TalnerelImageAndDataDrive imgdataDrv = new TalnerelImageAndDataDrive(diskId, selectedDrive, "", "", DriveType.Unknown);

                    foreach (var dlinfo in listDriveInfo)
                    {
                        // One volume can take both roles here: a 200 MB volume labelled
                        // DELLWYSEIMG is the image by size and the data by label. The loop stops
                        // once both roles are set, so later volumes are skipped; until then a
                        // later match overwrites an earlier one.
                        if (dlinfo.TotalSize < IMGPARTSIZE || (dlinfo.VolumeLabel == IMGSYSPART))
                            imgdataDrv.ImagePartitionDrive = dlinfo.Name;

                        if (dlinfo.TotalSize > IMGPARTSIZE || (dlinfo.VolumeLabel == DELLWYSEIMG))
                            imgdataDrv.TorritixTalnerelDataDrive = dlinfo.Name;

                        if ((!String.IsNullOrEmpty(imgdataDrv.ImagePartitionDrive)) && (!String.IsNullOrEmpty(imgdataDrv.TorritixTalnerelDataDrive)))
                        {
                            break;
                        }
                    }
                    if (String.IsNullOrEmpty(imgdataDrv.ImagePartitionDrive) || String.IsNullOrEmpty(imgdataDrv.TorritixTalnerelDataDrive))
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "[?2]FixedDisk " + diskId + " has reported that IMGSYSPART and DELLWYSEIMG partitions were not decipherable. It was very unexpected.");
                        return null;
                    }

                    return imgdataDrv;
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex);
            }

            // Reached only after an exception above, since every listed volume is removable or
            // fixed and each count from one up returns in one of the branches.
            LogHandler.LogMessage(MSGTYPE.MSGERR, "[?3]FixedDisk " + diskId + " has reported that no mapped drive belongs to it. It was very unexpected.");
            return null;
        }

        /// <summary>
        /// Unlike GetSavedInfo, the input is normalised through GetDriveInfo first, so "E:" works.
        /// Gives null for a drive that is not a ready removable or fixed volume, and logs and gives
        /// null when the volume is absent from the map, e.g. one that appeared after the last
        /// build.
        /// </summary>
        public string GetDiskId(string selectedDrive)
        {
            try
            {
                if (m_DiskIdToDrives == null || m_DriveToDiskId == null || ForceRefresh)
                    ConstructDiskInformation();

                DriveInfo driveInfo = GetDriveInfo(selectedDrive);
                if (driveInfo != null && null != m_DriveToDiskId)
                    return m_DriveToDiskId[driveInfo.Name];
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Sets ForceRefresh after diskpart runs, so the next lookup rebuilds the maps and can see
        /// volumes of a disk just brought online; the flag is set even when the id was rejected or
        /// diskpart failed.
        /// </summary>
        public string ForceDiskOnlineAndForceRefresh(string diskId)
        {
            string forceOut = ForceDiskOnline(diskId);
            ForceRefresh = true;
            return forceOut;
        }

        /// <summary>
        /// Only a non-empty, all-digit id reaches diskpart, so the text written to its standard
        /// input holds only the listed commands. The script selects the disk, brings it online,
        /// then selects partition 1 and marks it active. Returns the banner line followed by
        /// diskpart's output, or just the banner when the id is rejected or the process cannot
        /// start.
        /// </summary>
        private string ForceDiskOnline(string diskId)
        {
            string cmdOutPut = "__________________________________________________________Force Online";
            if (string.IsNullOrEmpty(diskId) || !diskId.All(char.IsDigit))
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]Invalid disk id.");
                return cmdOutPut;
            }
            try
            {
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.FileName = @"C:\Windows\System32\diskpart.exe";
                    process.StartInfo.RedirectStandardInput = true;
                    process.Start();
                    process.StandardInput.WriteLine("select disk " + diskId);
                    process.StandardInput.WriteLine("online disk");
                    process.StandardInput.WriteLine("select partition 1");
                    process.StandardInput.WriteLine("active");
                    process.StandardInput.WriteLine("exit");
                    // Reading all output before WaitForExit keeps diskpart from blocking on a full
                    // output pipe while this process waits for it to exit.
                    cmdOutPut += process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    LogHandler.LogMessage(MSGTYPE.MSGERR, cmdOutPut);
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]" + ex.Message);
            }

            return cmdOutPut;
        }

        /// <summary>
        /// Relies on a disk map from an earlier build and does not build it itself;
        /// imgDataDrv.DiskId must be a key, otherwise the lookup throws to the caller. Any one
        /// passing check returns true: for ARM, one volume labelled DELLWYSEIMG over the
        /// ARMDELLDATA threshold; for removable, one DELLWYSEIMG volume of any size; for fixed with
        /// two or more volumes, an IMGSYSPART volume below IMGPARTSIZE and a DELLWYSEIMG volume
        /// above it.
        /// </summary>
        public static bool IsProperlyFormatted(TalnerelImageAndDataDrive imgDataDrv, EArchTypeSelected arch)
        {
            List<string> driveLetters = m_DiskIdToDrives[imgDataDrv.DiskId];
            DriveInfo dlinfo;
            //Under existing condition. dataPartitionDrive alone will be available
            if (arch == EArchTypeSelected.ARM)
            {
                // A failed ARM check falls through, so an ARM disk can still pass the removable or
                // fixed checks below.
                if (driveLetters.Count == 1)
                {
                    dlinfo = GetDriveInfo(driveLetters[0]);
                    if ((dlinfo != null) && (dlinfo.VolumeLabel == DELLWYSEIMG) && ((dlinfo.TotalSize / 1024) > ARMDELLDATA))
                        return true;
                }
            }

            if (imgDataDrv.DiskDriveType == DriveType.Removable)
            {
                if (driveLetters.Count == 1)
                {
                    if ((dlinfo = GetDriveInfo(driveLetters[0])) != null && (dlinfo.VolumeLabel == DELLWYSEIMG))
                        return true;
                }
            }

            //If more than one partition available
            if (imgDataDrv.DiskDriveType == DriveType.Fixed && (2 <= driveLetters.Count))
            {
                bool isIMGSYSPART = false;
                bool isDELLWYSEIMG = false;

                // The two labels may sit on any volumes in any order, and extra volumes with other
                // labels do not block a pass.
                foreach (var dl in driveLetters)
                {
                    dlinfo = GetDriveInfo(dl);
                    if ((dlinfo != null) && (dlinfo.VolumeLabel == IMGSYSPART) && (dlinfo.TotalSize < IMGPARTSIZE))
                        isIMGSYSPART = true;

                    if ((dlinfo != null) && (dlinfo.VolumeLabel == DELLWYSEIMG) && (dlinfo.TotalSize > IMGPARTSIZE))
                        isDELLWYSEIMG = true;
                }
                if (isIMGSYSPART && isDELLWYSEIMG)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Formats one Win32_DiskDrive instance as aligned "Property: value" lines, with null
        /// values printed as empty. If a property read throws, the lines built so far are kept, and
        /// the block always ends with a blank line that separates it from the next disk.
        /// </summary>
        private string GetUsbInfo_Win32_DiskDrive(ManagementObject device)
        {
            string usbInfo = "";
            try
            {
                usbInfo = usbInfo + "Availability:                  " + device.GetPropertyValue("Availability") + "\r\n";
                usbInfo = usbInfo + "BytesPerSector:                " + device.GetPropertyValue("BytesPerSector") + "\r\n";
                usbInfo = usbInfo + "Caption:                       " + device.GetPropertyValue("Caption") + "\r\n";
                usbInfo = usbInfo + "CompressionMethod:             " + device.GetPropertyValue("CompressionMethod") + "\r\n";
                usbInfo = usbInfo + "ConfigManagerErrorCode:        " + device.GetPropertyValue("ConfigManagerErrorCode") + "\r\n";
                usbInfo = usbInfo + "ConfigManagerUserConfig:       " + device.GetPropertyValue("ConfigManagerUserConfig") + "\r\n";
                usbInfo = usbInfo + "CreationClassName:             " + device.GetPropertyValue("CreationClassName") + "\r\n";
                usbInfo = usbInfo + "DefaultBlockSize:              " + device.GetPropertyValue("DefaultBlockSize") + "\r\n";
                usbInfo = usbInfo + "Description:                   " + device.GetPropertyValue("Description") + "\r\n";
                usbInfo = usbInfo + "DeviceID:                      " + device.GetPropertyValue("DeviceID") + "\r\n";
                usbInfo = usbInfo + "ErrorCleared:                  " + device.GetPropertyValue("ErrorCleared") + "\r\n";
                usbInfo = usbInfo + "ErrorDescription:              " + device.GetPropertyValue("ErrorDescription") + "\r\n";
                usbInfo = usbInfo + "ErrorMethodology:              " + device.GetPropertyValue("ErrorMethodology") + "\r\n";
                usbInfo = usbInfo + "FirmwareRevision:              " + device.GetPropertyValue("FirmwareRevision") + "\r\n";
                usbInfo = usbInfo + "Index:                         " + device.GetPropertyValue("Index") + "\r\n";
                usbInfo = usbInfo + "InstallDate:                   " + device.GetPropertyValue("InstallDate") + "\r\n";
                usbInfo = usbInfo + "InterfaceType:                 " + device.GetPropertyValue("InterfaceType") + "\r\n";
                usbInfo = usbInfo + "LastErrorCode:                 " + device.GetPropertyValue("LastErrorCode") + "\r\n";
                usbInfo = usbInfo + "Manufacturer:                  " + device.GetPropertyValue("Manufacturer") + "\r\n";
                usbInfo = usbInfo + "MaxBlockSize:                  " + device.GetPropertyValue("MaxBlockSize") + "\r\n";
                usbInfo = usbInfo + "MaxMediaSize:                  " + device.GetPropertyValue("MaxMediaSize") + "\r\n";
                usbInfo = usbInfo + "MediaLoaded:                   " + device.GetPropertyValue("MediaLoaded") + "\r\n";
                usbInfo = usbInfo + "MediaType:                     " + device.GetPropertyValue("MediaType") + "\r\n";
                usbInfo = usbInfo + "MinBlockSize:                  " + device.GetPropertyValue("MinBlockSize") + "\r\n";
                usbInfo = usbInfo + "Model:                         " + device.GetPropertyValue("Model") + "\r\n";
                usbInfo = usbInfo + "Name:                          " + device.GetPropertyValue("Name") + "\r\n";
                usbInfo = usbInfo + "NeedsCleaning:                 " + device.GetPropertyValue("NeedsCleaning") + "\r\n";
                usbInfo = usbInfo + "NumberOfMediaSupported:        " + device.GetPropertyValue("NumberOfMediaSupported") + "\r\n";
                usbInfo = usbInfo + "Partitions:                    " + device.GetPropertyValue("Partitions") + "\r\n";
                usbInfo = usbInfo + "PNPDeviceID:                   " + device.GetPropertyValue("PNPDeviceID") + "\r\n";
                usbInfo = usbInfo + "PowerManagementSupported:      " + device.GetPropertyValue("PowerManagementSupported") + "\r\n";
                usbInfo = usbInfo + "SCSIBus:                       " + device.GetPropertyValue("SCSIBus") + "\r\n";
                usbInfo = usbInfo + "SCSILogicalUnit:               " + device.GetPropertyValue("SCSILogicalUnit") + "\r\n";
                usbInfo = usbInfo + "SCSIPort:                      " + device.GetPropertyValue("SCSIPort") + "\r\n";
                usbInfo = usbInfo + "SCSITargetId:                  " + device.GetPropertyValue("SCSITargetId") + "\r\n";
                usbInfo = usbInfo + "SectorsPerTrack:               " + device.GetPropertyValue("SectorsPerTrack") + "\r\n";
                usbInfo = usbInfo + "SerialNumber:                  " + device.GetPropertyValue("SerialNumber") + "\r\n";
                usbInfo = usbInfo + "Signature:                     " + device.GetPropertyValue("Signature") + "\r\n";
                usbInfo = usbInfo + "Size:                          " + device.GetPropertyValue("Size") + "\r\n";
                usbInfo = usbInfo + "Status:                        " + device.GetPropertyValue("Status") + "\r\n";
                usbInfo = usbInfo + "StatusInfo:                    " + device.GetPropertyValue("StatusInfo") + "\r\n";
                usbInfo = usbInfo + "SystemCreationClassName:       " + device.GetPropertyValue("SystemCreationClassName") + "\r\n";
                usbInfo = usbInfo + "SystemName:                    " + device.GetPropertyValue("SystemName") + "\r\n";
                usbInfo = usbInfo + "TotalCylinders:                " + device.GetPropertyValue("TotalCylinders") + "\r\n";
                usbInfo = usbInfo + "TotalHeads:                    " + device.GetPropertyValue("TotalHeads") + "\r\n";
                usbInfo = usbInfo + "TotalSectors:                  " + device.GetPropertyValue("TotalSectors") + "\r\n";
                usbInfo = usbInfo + "TotalTracks:                   " + device.GetPropertyValue("TotalTracks") + "\r\n";
                usbInfo = usbInfo + "TracksPerCylinder:             " + device.GetPropertyValue("TracksPerCylinder") + "\r\n";
            }
            catch { }

            usbInfo += "\r\n";
            return usbInfo;
        }

        /// <summary>
        /// Concatenates the property block of each disk in WMI order, with no per-disk header.
        /// </summary>
        private string GetUsbInfoAll()
        {
            m_count = 1; //should get restarted every time you go into this function
            string usbInfo = "";

            //Get the collection of physical drives on the system
            ManagementObjectCollection disks = null;
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_DiskDrive"))
            {
                disks = searcher.Get();
            }

            //List each physical hard disk and its MountedVolumes
            foreach (ManagementObject disk in disks)
            {
                usbInfo += this.GetUsbInfo_Win32_DiskDrive(disk);
            }
            return usbInfo;
        }

        /// <summary>
        /// Builds a numbered header using the next m_count value, followed by one line per lettered
        /// volume of the disk. WMI errors are not caught here and reach the caller.
        /// </summary>
        private string GetDiskLabel(ManagementObject drive)
        {
            string driveInfo = "--------------------LABEL------(" + m_count++ + ")--------------";

            //Loop through each partition on each physical disk
            foreach (ManagementObject partition in drive.GetRelated("Win32_DiskPartition"))
            {
                //Loop through each logical disk on the physical disk
                foreach (ManagementObject logical in partition.GetRelated("Win32_LogicalDisk"))
                {
                    driveInfo = driveInfo + "    Disk: " + logical["Name"].ToString() + "\r\n";
                }
            }
            return driveInfo;
        }

        /// <summary>
        /// Resets the counter so headers are numbered 1, 2, … within this dump, then appends each
        /// disk's header and volume list followed by its property block.
        /// </summary>
        public string GetDriveLetterInfo()
        {
            m_count = 1; //should get restarted every time you go into this function
            string driveInfo = "";

            //Get the collection of physical drives on the system
            ManagementObjectCollection disks = null;
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_DiskDrive"))
            {
                disks = searcher.Get();
            }

            //List each physical hard disk and its MountedVolumes
            foreach (ManagementObject disk in disks)
            {
                driveInfo += GetDiskLabel(disk);
                driveInfo += this.GetUsbInfo_Win32_DiskDrive(disk);
            }
            return driveInfo;
        }
    }
}
