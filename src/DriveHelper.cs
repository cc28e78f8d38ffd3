namespace USBImagingTool
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management;

    /// <summary>
    /// A simple helper class to get detailed drive informations of
    /// all connected system drives
    /// </summary>
    public class DriveHelper
    {
        /// <summary>
        /// it gets a List of DriveInfoEx which contains
        /// for every relevant drive its disk id and drive information,
        /// sorted by disk id
        /// </summary>
        /// <returns>a DriveInfoEx List of detected drive information</returns>
        public List<DriveInfoEx> GetSystemDrivesEx()
        {
            // Partial results stay here, so a failure partway through still returns the drives
            // collected before the exception, unsorted.
            List<DriveInfoEx> infos = new List<DriveInfoEx>();
            try
            {
                // get  all logical drives
                UtilityDisk d = new UtilityDisk();
                // GetDrives lists every logical drive; not-ready, network and optical drives are
                // dropped by IsValidDrive.
                System.IO.DriveInfo[] sysDrives = System.IO.DriveInfo.GetDrives();

                foreach (System.IO.DriveInfo info in (from system in sysDrives
                                                      where this.IsValidDrive(system)
                                                      select system))
                {
                    DriveInfoEx o = new DriveInfoEx(); // put informations into new class:
                    // The disk id is looked up by the drive root name such as "E:\".
                    o.DiskId = d.GetDiskId(info.Name);
                    o.Drive = info;
                    infos.Add(o);
                }

                // sort & return result list
                var sortList = infos.OrderBy(o => o.DiskId).ToList();

                // Sorting by disk id keeps partitions of the same physical disk next to each
                // other.
                return sortList;
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; callers get a possibly empty list, never an
                // exception.
                LogHandler.LogException(e, "[?]GetSystemDrives-Get drive informtion failed");
            }

            return infos;
        }

        /// <summary>
        /// it checks, if the actually selected drive is valid and ready
        /// and if it is a removable drive or a valid fixed drive
        /// </summary>
        /// <param name="drive">Drive Info</param>
        /// <returns>returns <c>true</c>  if it is a valid ready drive, else <c>false</c></returns>
        public bool IsValidDrive(System.IO.DriveInfo drive)
        {
            UtilityDisk d = new UtilityDisk();

            // IsReady is checked first, because reading details of a drive without media can
            // throw.
            if (drive.IsReady && (drive.DriveType == System.IO.DriveType.Removable))
            {
                return true;
            }

            // Fixed drives need the extra check, so a removable drive is accepted without it.
            if (drive.IsReady && (drive.DriveType == System.IO.DriveType.Fixed)
                              && d.IsValidFixedDrive(drive.Name))
            {
                return true;
            }

            return false;
        }
    }
}
