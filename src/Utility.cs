using System;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;


namespace USBImagingTool
{
    /// <summary>
    /// Static helpers shared by the forms: drive discovery, copying, partitioning and formatting
    /// through DiskLibrary1.dll, reading the OS/platform list, and comparing the boot component
    /// version on a drive with the one shipped next to the executable.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// A ProgressBar has been customized in order to display the appropriate colors based on the state of operation supported by this utility
        /// </summary>
        public const int WM_USER = 0x400;
        /// <summary>
        /// PBM_SETSTATE is sent with SendMessage to a progress bar handle, and one of the PBST_*
        /// values goes in wParam to switch its colour between normal, error and paused.
        /// </summary>
        public const int PBM_SETSTATE = WM_USER + 16;
        public const int PBST_NORMAL = 0x0001;
        public const int PBST_ERROR = 0x0002;
        public const int PBST_PAUSED = 0x0003;

        /// <summary>
        /// Initrd processing for Merlin versions introduced custom encoding
        /// </summary>
        public const int MinimumSupportedMerlinVersion = 1;

        #region External DLLs referenced in Utility
        /// <summary>
        /// DiskLibrary1.dll - Custom Disk manipulation library based on C++
        /// </summary>
        /// <param name="Drive"></param>
        /// <returns></returns>
        [DllImport("DiskLibrary1.dll", EntryPoint = "FormatUSB")]
        private static extern bool FormatUSB([MarshalAs(UnmanagedType.LPWStr)] StringBuilder Drive);

        /// <summary>
        /// Every native entry point here takes only the first character of a drive string, so
        /// callers must pass a value that starts with the drive letter, such as "E:\\".
        /// </summary>
        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern bool CreateNewPartition(char Drive, int partCount);

        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern int diskSize(char Drive);

        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern bool DiskPart(System.SByte Drive, int partCount);

        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern bool EjectUSbDrive(char Drive);

        /// <summary>
        /// The letter is cast to sbyte on the way in, so it has to be an ASCII letter; a char above
        /// 127 would not survive the cast unchanged.
        /// </summary>
        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern int InstallGrubOnDrive(System.SByte DriveLetter);

        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern int InstallGrub2OnDrive(System.SByte DriveLetter, int part);

        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern int ClearMBR(System.SByte DriveLetter);
        #endregion

        /// <summary>
        /// The char arrays passed here are not null-terminated by the marshaller. The library has
        /// to cope with that, because the wrapper below builds them with ToCharArray.
        /// </summary>
        [DllImport("DiskLibrary1.dll", SetLastError = true)]
        private static extern int ConvertWZRDImgs(char[] i2dFilePath, char[] newRspFileName, char[] oldRspFileName, char[] ostype, int flag, int iRsprequired);

        /// <summary>
        /// [System Method]
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        #region Utility Methods
        /// <summary>
        /// Framework method to set the Cursor as Wait cursor
        /// </summary>
        public static void CursorWait()
        {
            // Cursor.Current only holds until the message loop next resets the cursor, so this is
            // meant for work that runs on the UI thread without returning to the loop.
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Framework method to set the Cursor as Default
        /// </summary>
        public static void CursorDefault()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Gets a list of removable drives
        /// </summary>
        /// <returns></returns>
        public static string[] GetRemovableDrives()
        {

            //Create an arraylist of removable drives
            ArrayList driveList = new ArrayList();

            // Any failure throws away the whole list, including drives already added, so callers
            // see either a complete scan or an empty array, never a partial one.
            try
            {

                // One UtilityDisk instance is reused for every fixed drive in the loop.
                UtilityDisk theUtilityDisk = new UtilityDisk();
                //Iterate through drives. If drive is "ready" and "removable", 
                //add name to arraylist of removable drives
                DriveInfo[] driveCollection = DriveInfo.GetDrives();
                foreach (DriveInfo driveInfo in driveCollection)
                {
                    // IsReady is tested before DriveType and TotalSize. TotalSize throws on a
                    // drive that is not ready, and that would empty the whole list through the
                    // catch.
                    if (driveInfo.IsReady && driveInfo.DriveType == DriveType.Removable)
                    {
                        driveList.Add(driveInfo.Name);
                    }
                    // start thin os
                    else if (driveInfo.IsReady && driveInfo.DriveType == DriveType.Fixed
                      && driveInfo.TotalSize > 367001600)
                    {
                        // Fixed drives larger than 367001600 bytes (350 MB, that is 350 * 1024 *
                        // 1024) are offered only if UtilityDisk also accepts them, which keeps
                        // internal disks out of the list.
                        if (theUtilityDisk.IsValidFixedDrive(driveInfo.Name))
                        {
                            driveList.Add(driveInfo.Name);
                        }
                    }

                    // end thin os     
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to get removable drives list.");

                // Do not return anything.. just return empty!!!
                driveList.Clear();
            }
            // Returns an empty array, not null, when nothing matches or the scan fails.
            return (string[])driveList.ToArray(typeof(string));
        }

        /// <summary>
        /// Gets the drive information of a given drive
        /// </summary>
        /// <param name="driveName"></param>
        /// <returns></returns>
        public static DriveInfo GetDriveInfo(string driveName)
        {
            DriveInfo selectedDrive = null;
            // Null or empty input returns null without enumerating drives.
            if (string.IsNullOrEmpty(driveName))
                return null;

            try
            {

                //Fetch all available drives and iterate..
                DriveInfo[] driveCollection = DriveInfo.GetDrives();

                //If drives are "Ready", "Removable" and the name matches, "return" the drive
                foreach (DriveInfo driveInfo in driveCollection)
                {
                    //Exception
                    if (driveInfo.Name.ToLower().Contains("c:"))
                        continue;
                    // The name must match exactly, including case and the trailing backslash that
                    // DriveInfo.Name carries, for example "E:\\". Any drive whose name contains
                    // "c:" is never returned.
                    if (
                                (driveInfo.DriveType == DriveType.Removable
                                || driveInfo.DriveType == DriveType.Fixed)
                        && driveInfo.IsReady
                        && (driveInfo.Name == driveName)
                        )
                    {
                        selectedDrive = driveInfo;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Get drive informtion failed : " + driveName);
                selectedDrive = null;
            }

            return selectedDrive;
        }

        /// <summary>
        /// Check is selected USB DRIVE is valid
        /// </summary>
        /// <param name="SelectedDriveLetter"></param>
        /// <param name="driveInfo"></param>
        /// <returns></returns>     
        public static bool IsSelectedDriveValid(string SelectedDriveLetter, out DriveInfo driveInfo)
        {
            if (string.IsNullOrEmpty(SelectedDriveLetter))
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Prior to starting an operation, make sure that a USB Drive is detected by the tool and selected.");
                driveInfo = null;
                return false;
            }

            // A null result covers three cases: no matching drive, a drive that is not ready, and
            // an enumeration that threw. All three produce the same message.
            driveInfo = GetDriveInfo(SelectedDriveLetter);
            if (driveInfo == null)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to read drive information. Verify if USB Drive is connected to the system and try again.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determine the size of all files in a directory
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static long DirectorySize(DirectoryInfo d)
        {
            // Recurses through every subdirectory with no guard against reparse points. An
            // access-denied folder throws to the caller and is not skipped.
            long size = 0;
            // Add file sizes.
            FileInfo[] fis = d.GetFiles();
            foreach (FileInfo fi in fis)
            {
                size += fi.Length;
            }
            // Add subdirectory sizes.
            DirectoryInfo[] dis = d.GetDirectories();
            foreach (DirectoryInfo di in dis)
            {
                size += DirectorySize(di);
            }
            return size;
        }

        private static CustomFileCopy fileCopy = null;
        //cancels copy..
        public static bool m_bIsUSBConfigured = false;
        /// <summary>
        /// Disposing the shared CustomFileCopy is how an active copy is cancelled. The return value
        /// is always false.
        /// </summary>
        public static bool CancelCopyAction()
        {
            bool bResult = false;
            if (null != fileCopy)
            {
                fileCopy.Dispose();
                fileCopy = null;
            }
            return bResult;
        }

        /// <summary>
        /// Copy files using File.Copy
        /// </summary>
        /// <param name="sourceDirectory"></param>
        /// <param name="destinationDirectory"></param>
        /// <returns></returns>
        public static bool CopyFiles(string sourceDirectory, string destinationDirectory)
        {
            // Copies only the top level of the source directory; subdirectories are ignored. A
            // missing source still returns true.
            bool result = true;
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copy files - src : "
                + sourceDirectory + " | dest : "
                + destinationDirectory);

            try
            {
                DirectoryInfo sourceDir = new DirectoryInfo(sourceDirectory);
                // Asterisks are removed from the destination path so that a wildcard-style path
                // can still be used as a directory name.
                DirectoryInfo destinationDir = new DirectoryInfo(destinationDirectory.Replace("*", ""));

                //If source directory is valid
                if (sourceDir.Exists)
                {
                    //Create the destination directory
                    if (!destinationDir.Exists)
                        destinationDir.Create();

                    //Copy files in the current directory..
                    foreach (FileInfo file in sourceDir.GetFiles())
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGINFO,
                        "Copy file : " + file.FullName);
                        // Existing files at the destination are overwritten.
                        file.CopyTo(Path.Combine(destinationDir.FullName, file.Name), true);
                    }



                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to copy files - src : " + sourceDirectory + " | dest : " + destinationDirectory);
                result = false;
            }
            return result;
        }

        /// <param name="srcDir"></param>
        /// <param name="destDir"></param>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public static bool CopyRspUponInspection(string srcDir, string destDir, string imageName)
        {
            // Looks for "<imageName>.rsp" in srcDir and then in each ancestor found by cutting the
            // path at the last occurrence of imageName. Each copy goes to the matching level under
            // destDir. Returns true if at least one copy succeeded.
            bool bRes = false;


            try
            {
                string sRspFileName = imageName + ".rsp"; //blah.wim.rsp
                string sSearchSrcDir = srcDir;
                string sSearchDestDir = destDir;

                // The loop ends when imageName no longer appears after position 0 or when either
                // truncated directory is missing. The path gets shorter on each pass, so the loop
                // cannot run forever.
                while (true)
                {

                    //Does everything exist
                    FileInfo rspFileInSrc = new FileInfo(Path.Combine(sSearchSrcDir, sRspFileName));
                    if (rspFileInSrc.Exists)
                    {
                        //Validate destination..
                        if (Directory.Exists(sSearchDestDir))
                        {
                            // A failed copy at one level is logged and the search moves on to the
                            // next level up.
                            try
                            {
                                String sDstPathFile = Path.Combine(sSearchDestDir, sRspFileName);
                                rspFileInSrc.CopyTo(sDstPathFile, true);
                                bRes = true;
                                LogHandler.LogMessage(MSGTYPE.MSGINFO,
                                "[$]Successfully copied .rsp file. From " + rspFileInSrc.FullName + " to " +
                                                                             sDstPathFile);
                            }
                            catch (Exception ex)
                            {
                                LogHandler.LogException(ex, "[?]CopyRspUponInspection-1");
                            }
                        }
                    }


                    //Pick last
                    int iPos = sSearchSrcDir.LastIndexOf(imageName);
                    if (0 < iPos)
                    {
                        //Ok..
                        sSearchSrcDir = sSearchSrcDir.Substring(0, iPos);
                        // The destination is cut at the last imageName in its own path, so
                        // "E:\\imgs\\x.wim\\" and "F:\\keys\\imgs\\x.wim\\" cut to
                        // "E:\\imgs\\" and "F:\\keys\\imgs\\".
                        sSearchDestDir = sSearchDestDir.Substring(0, sSearchDestDir.LastIndexOf(imageName));
                    }
                    else
                    {
                        break;
                    }

                    //Extra check for early exit
                    if (!Directory.Exists(sSearchSrcDir))
                    {
                        break;
                    }

                    //Extra..
                    if (!Directory.Exists(sSearchDestDir))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "[?]CopyRspUponInspection-2");

            }

            if (!bRes)
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO,
                               "[?]No rsp file was copied. Please investigate.");
            }
            return bRes;
        }


        /// <summary>
        /// Copy directory 
        /// </summary>
        /// <param name="srcDir"></param>
        /// <param name="destDir"></param>
        /// <returns></returns>
        public static bool CopyDirectory(string srcDir, string destDir)
        {
            // Copies the whole tree recursively and stops at the first subdirectory that fails.
            // Files copied before the failure stay at the destination.
            bool result = true;
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Copy directory - src : "
                + srcDir + " | dest : "
                + destDir);

            try
            {
                DirectoryInfo sourceDir = new DirectoryInfo(srcDir);
                DirectoryInfo destinationDir = new DirectoryInfo(destDir.Replace("*", ""));

                //Create the destination directory
                if (!destinationDir.Exists)
                    destinationDir.Create();

                //Copy files in the current directory..
                foreach (FileInfo file in sourceDir.GetFiles())
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO,
                                            "Copy file: " + file.FullName);
                    file.CopyTo(Path.Combine(destinationDir.FullName, file.Name), true);
                }

                //Do the same for each directory...
                foreach (DirectoryInfo subDirectory in sourceDir.GetDirectories())
                {
                    // Any path containing "System Volume Information" is skipped. Windows keeps
                    // that folder on every volume, and reading it normally fails with access
                    // denied.
                    if (subDirectory.FullName.Contains("System Volume Information"))
                    {
                    }
                    else
                    {
                        //Incase the directory was not created..
                        if (!subDirectory.Exists)
                            subDirectory.Create();

                        if (!CopyDirectory(subDirectory.FullName, Path.Combine(destinationDir.FullName, subDirectory.Name)))
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to copy directory - src : " + srcDir + " | dest : " + destDir);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// USB change notifications are stopped first so that the partition and format work does
        /// not trigger device-change handling halfway through. Every return and the throw restart
        /// them.
        /// </summary>
        public static bool FormatUSBKey(TalnerelImageAndDataDrive imgDataDrv, EArchTypeSelected archType)
        {
            MainForm.TheMainForm.StopListenUSBEvent();
            bool success = false;
            int partitionCount = 0;

            // The check runs after listening has already been stopped, so notifications are
            // restarted before the throw.
            if (string.IsNullOrEmpty(imgDataDrv.SelectedDrv))
            {
                MainForm.TheMainForm.StartListenUSBEvent();
                throw new ArgumentNullException("Drive letter is invalid.");
            }

            OperatingSystem operatingSystemInfo = Environment.OSVersion;
            //Get partition count

            partitionCount = GetPartitionCount(imgDataDrv.SelectedDrv, archType);
            // A count of zero means the drive is invalid or the combination of type, size and
            // architecture is not supported.
            if (partitionCount == 0)
            {
                MainForm.TheMainForm.StartListenUSBEvent();
                return false;
            }
            LogHandler.LogMessage("Formatting USB : Diskpart Command clean execution is starting");

            // Only removable disks are wiped with diskpart "clean" before partitioning. If the
            // DiskId does not parse as a number, only "exit" is sent and the disk is left as it
            // was.
            if (imgDataDrv.DiskDriveType == DriveType.Removable)
            {
                using (System.Diagnostics.Process DiskPartprocess = new System.Diagnostics.Process())
                {
                    try
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo
                        {
                            CreateNoWindow = true,
                            FileName = "C:\\Windows\\System32\\diskpart.exe",
                            RedirectStandardInput = true,
                            RedirectStandardOutput = true,
                            UseShellExecute = false,
                            WindowStyle = ProcessWindowStyle.Hidden
                        };
                        DiskPartprocess.StartInfo = startInfo;
                        DiskPartprocess.Start();

                        int diskNumber;
                        if (int.TryParse(imgDataDrv.DiskId, out diskNumber))
                        {
                            DiskPartprocess.StandardInput.WriteLine("select disk " + diskNumber);
                            DiskPartprocess.StandardInput.WriteLine("clean");
                        }
                        DiskPartprocess.StandardInput.WriteLine("exit");
                        // The output has to be read to the end before calling WaitForExit. If it
                        // is not, diskpart can block on a full output pipe and the wait would
                        // hang.
                        DiskPartprocess.StandardOutput.ReadToEnd();
                        DiskPartprocess.WaitForExit();
                    }

                    catch (Exception e)
                    {
                        LogHandler.LogException(e, "Formatting USB..Exception occured in cleaning the disk" + imgDataDrv.DiskId + ", Reason" + e.Message);
                    }
                }
            }

            // A failed CreateNewPartition restarts notifications and returns straight away,
            // before the disk refresh.
            success = CreateNewPartition(imgDataDrv.SelectedDrv[0], partitionCount);
            if (!success)
            {
                MainForm.TheMainForm.StartListenUSBEvent();
                return success;
            }
            else
            {
                //If Windows Version is greater than 7
                //if 7, then FORMAT USB is fine, if 6, then DiskPart has to be used..
                //by default DiskPart is used..

                if (operatingSystemInfo.Version.Major > 6 || (operatingSystemInfo.Version.Major == 6 && operatingSystemInfo.Version.Minor >= 1))
                {
                    LogHandler.LogMessage("Executing Utility.DiskPart()...");
                    success = DiskPart((sbyte)imgDataDrv.SelectedDrv[0], partitionCount);
                }
                else
                {
                    LogHandler.LogMessage("Executing Utility.FormatUSB()...");
                    StringBuilder szUSBName = new StringBuilder(imgDataDrv.SelectedDrv);
                    success = FormatUSB(szUSBName);
                }

                //Make Drive changes effective..
                UtilityDisk theUtilityDisk = new UtilityDisk();
                // The disk is forced online and rescanned so that new partitions get drive
                // letters. Refresh then picks up any letter that changed.
                theUtilityDisk.ForceDiskOnlineAndForceRefresh(imgDataDrv.DiskId);


                imgDataDrv.Refresh();


                MainForm.TheMainForm.StartListenUSBEvent();
                return success;
            }
        }

        /// <summary>
        /// UtilityDisk.PartitionCountForRemovableDevice() + UtilityDisk.PartitionCountForFixedDevice()
        /// </summary>
        /// <param name="drive"></param>
        /// <param name="archType"></param>
        /// <returns></returns>
        public static int GetPartitionCount(string drive, EArchTypeSelected archType)
        {
            // The return value is the number of partitions to create, or 0 if the drive is not
            // valid.
            DriveInfo driveInfo = null;
            int selDriveSize = 0;      //Total drive size in MB

            if (!IsSelectedDriveValid(drive, out driveInfo))
            {
                return 0;
            }
            // The size from diskSize is treated as a number compared with 32. A size of exactly 32
            // counts with the sizes below it.
            selDriveSize = diskSize(drive);

            // x86 uses 1 partition up to 32 and 2 above it on removable media. Fixed disks get 3
            // on x86 and x64. ARM always gets 1.
            if ((driveInfo.DriveType == DriveType.Removable) && (selDriveSize <= 32) && (archType == EArchTypeSelected.X86))
                return 1;
            else if ((driveInfo.DriveType == DriveType.Removable) && (selDriveSize > 32) && (archType == EArchTypeSelected.X86))
                return 2;
            else if ((driveInfo.DriveType == DriveType.Fixed) && (selDriveSize > 32) && (archType == EArchTypeSelected.X86))
                return 3;
            else if ((driveInfo.DriveType == DriveType.Fixed) && (selDriveSize <= 32) && (archType == EArchTypeSelected.X86))
                return 3;
            else if ((driveInfo.DriveType == DriveType.Removable) && (selDriveSize <= 32) && (archType == EArchTypeSelected.X64))
                return 1;
            else if ((driveInfo.DriveType == DriveType.Removable) && (selDriveSize > 32) && (archType == EArchTypeSelected.X64))
                return 1;
            else if ((driveInfo.DriveType == DriveType.Fixed) && (selDriveSize > 32) && (archType == EArchTypeSelected.X64))
                return 3;
            else if ((driveInfo.DriveType == DriveType.Fixed) && (selDriveSize <= 32) && (archType == EArchTypeSelected.X64))
                return 3;
            else if ((driveInfo.DriveType == DriveType.Removable) && (selDriveSize <= 32) && (archType == EArchTypeSelected.ARM))
                return 1;
            else if ((driveInfo.DriveType == DriveType.Removable) && (selDriveSize > 32) && (archType == EArchTypeSelected.ARM))
                return 1;
            else if ((driveInfo.DriveType == DriveType.Fixed) && (selDriveSize > 32) && (archType == EArchTypeSelected.ARM))
                return 1;
            else if ((driveInfo.DriveType == DriveType.Fixed) && (selDriveSize <= 32) && (archType == EArchTypeSelected.ARM))
            {
                return 1;
            }
            else
                return 0;
        }

        /// <summary>
        /// Falls back to the executable file name when there is no title attribute or the title is
        /// empty.
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// public static bool CreateNewPartition(string Drive, int partCount)
        /// </summary>
        /// <param name="Drive"></param>
        /// <param name="partCount"></param>
        /// <returns></returns>
        public static bool CreateNewPartition(string Drive, int partCount)
        {
            // Drive must be non-empty. An empty string throws IndexOutOfRangeException here and in
            // the wrappers below.
            return CreateNewPartition(Drive[0], partCount);
        }

        /// <summary>
        /// public static int diskSize(string Drive)
        /// </summary>
        /// <param name="Drive"></param>
        /// <returns></returns>
        public static int diskSize(string Drive)
        {
            return diskSize(Drive[0]);
        }

        /// <summary>
        /// public static bool EjectUSbDrive(string Drive)
        /// </summary>
        /// <param name="Drive"></param>
        /// <returns></returns>
        public static bool EjectUSbDrive(string Drive)
        {
            return EjectUSbDrive(Drive[0]);
        }

        /// <summary>
        /// public static int InstallGrubOnDrive(string Drive)
        /// </summary>
        /// <param name="Drive"></param>
        /// <returns></returns>
        public static int InstallGrubOnDrive(string Drive)
        {
            return InstallGrubOnDrive((sbyte)Drive[0]);
        }

        public static int InstallGrub2OnDrive(string Drive, int part)
        {
            return InstallGrub2OnDrive((sbyte)Drive[0], part);
        }

        /// <summary>
        /// public static int ClearMBR(string Drive)
        /// </summary>
        /// <param name="Drive"></param>
        /// <returns></returns>
        public static int ClearMBR(string Drive)
        {
            return ClearMBR((sbyte)Drive[0]);
        }


        /// <summary>
        /// Invokes the conversion of image headers
        /// </summary>
        /// <param name="i2dFilePath"></param>
        /// <param name="newRspFileName"></param>
        /// <param name="oldRspFileName"></param>
        /// <returns></returns>
        public static int ConvertWZRDImgs(string i2dFilePath, string newRspFileName, string oldRspFileName)
        {
            char[] tmpI2dFilePath = string.Copy(i2dFilePath).ToCharArray();
            char[] tmpNewRspFileName = string.Copy(newRspFileName).ToCharArray();
            char[] tmpOldRspFileName = string.Copy(oldRspFileName).ToCharArray();
            // A null OS type is passed with flag 1 and iRsprequired 1. The value returned by the
            // library is handed back to the caller unchanged.
            char[] tmpOSTYPE = null;
            return ConvertWZRDImgs(tmpI2dFilePath, tmpNewRspFileName, tmpOldRspFileName,
                                         tmpOSTYPE, 1, 1);
        }
        #endregion

        #region Read Settings file in Resources directory
        /// <summary>
        /// Both lists are filled only by LoadConfigFile and are never cleared, so loading twice
        /// adds duplicate entries.
        /// </summary>
        private static ArrayList PlatformList = new ArrayList();
        public static ArrayList OSList = new ArrayList();


        public static bool IsValidImageName(string imageName)
        {
            // These names are reserved top-level folders on the drive and cannot be used as image
            // names. The comparison ignores case.
            switch (imageName.ToUpper())
            {
                case "GRUB":
                case "INITRD":
                case "KERNEL":
                case "XMLFILES":
                case "TEMPLATE":
                case "EFI":
                    return false;
                default:
                    return true;
            }
        }
        public static bool IsValidPlatform(string platformId)
        {
            return PlatformList.Contains(platformId);
        }

        /// <summary>
        /// Each OS entry is expected to look like "xxID... = Name". Characters 2 and 3 are the id,
        /// and the text after " = " is an OSType name. When several entries match, the last one
        /// wins, and an entry that fails to parse resets the result to INVALID.
        /// </summary>
        public static OSType IsValidOS(string strOSId)
        {
            string strOSName = "";
            string strOSValue = "";
            OSType ostype = OSType.INVALID;
            foreach (string osinfo in OSList)
            {
                try
                {
                    strOSName = osinfo.Substring(osinfo.IndexOf(" = ", 0) + 3);
                    strOSValue = osinfo.Substring(2, 2);
                    if (strOSId == strOSValue)
                        ostype = (OSType)Enum.Parse(typeof(OSType), strOSName, true);
                }
                catch (Exception)
                {
                    ostype = OSType.INVALID;
                }
            }
            return ostype;
        }

        public static bool LoadConfigFile()
        {
            bool result = false;
            try
            {
                // Get the Size of initrdx.pxe for the encryption\decryption key
                FileInfo fileInfo = new FileInfo(".\\initrd\\initrdx.pxe");
                // The decryption key is the decimal byte length of initrdx.pxe. Replacing that
                // file with one of a different size makes OS_PLATFORM unreadable.
                string key = Convert.ToString(fileInfo.Length);
                // Read the OS_PLATFORM and agent file
                string oSPlatFile = File.ReadAllText(".\\OS_PLATFORM");

                // Decrypt the file
                EncryptionHandler encryptDecrypt = new EncryptionHandler(key);
                oSPlatFile = encryptDecrypt.Decrypt(oSPlatFile);

                using (MemoryStream ms = new MemoryStream(Encoding.ASCII.GetBytes(oSPlatFile)))
                {
                    using (StreamReader osplatformsr = new StreamReader(ms))
                    {
                        string configStr = "";
                        bool isPlatform = false;
                        bool isOs = false;
                        // Reading stops at the first empty line, so a blank line in the file cuts
                        // off everything after it.
                        while (string.IsNullOrEmpty(configStr = osplatformsr.ReadLine()) == false)
                        {
                            if (string.Compare(configStr, "[OS]", true) == 0)
                            {
                                isOs = true;
                                continue;
                            }

                            // Switching to [PLATFORM] turns off OS mode. Switching to [OS] does
                            // not turn off platform mode, but the OS check runs first, so lines
                            // still go to the OS list.
                            if (string.Compare(configStr, "[PLATFORM]", true) == 0)
                            {
                                isPlatform = true;
                                isOs = false;
                                continue;
                            }
                            if (isOs)
                            {
                                OSList.Add(configStr);
                                continue;
                            }
                            if (isPlatform)
                            {
                                // Only characters 2 and 3 of each platform line are kept as the
                                // id. A line shorter than 4 characters throws, and the whole load
                                // fails.
                                PlatformList.Add(configStr.Substring(2, 2));
                                continue;
                            }
                        }
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to open operating system configuration file.");
                result = false;
            }
            return result;
        }
        #endregion


        /// <summary>
        /// Remove all trailing characters defined by charAsString from inputString
        /// </summary>
        /// <param name="inputString"></param>
        /// <param name="charAsString"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static string TrimStringAtEnd(string inputString, string charAsString, CultureInfo culture)
        {
            // Removes repeated trailing copies, ignoring case under the given culture. For example
            // "a\\\\\\" with "\\" becomes "a".
            bool trimmed = false;
            if (string.IsNullOrEmpty(inputString) ||
                string.IsNullOrEmpty(charAsString))
            {
                // No trailing occurrences present.
                return inputString;
            }
            do
            {
                trimmed = inputString.EndsWith(charAsString, true, culture);
                if (trimmed)
                {
                    inputString =
                            inputString.Remove(inputString.Length - charAsString.Length);
                }
            } while (trimmed);
            return inputString;

        }

        public static void SetCurrentBitMode(bool isWE8SMode)
        {
            if (false == isWE8SMode)
            {
                // Stores 64 only when the flag is true, otherwise 32, and saves the setting at
                // once.
                Properties.Settings.Default.BitMode = 32;
            }
            else
            {
                Properties.Settings.Default.BitMode = 64;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Returns -1 if the file is missing and 0 if no version can be parsed. The file ends with
        /// the version text followed by two ASCII digits that give its length. For example, if the
        /// file ends with "1.0504" the length is 04, the text is "1.05", and the result is 105.
        /// </summary>
        public static int GetMerlinVersionAsNumeric(FileInfo initrdInfo)
        {
            // Locate the embedded encryption key of the initial=7 and the version string
            // In case the file does not exist, advice the caller accordingly
            int result = -1;
            byte[] fileReadBuffer = new byte[2]; //First determine the length of the encryption key which is available in the last two bytes of initrdx.pxe
            string strVersion = string.Empty;


            if (null != initrdInfo && initrdInfo.Exists)
            {
                // Open the file and read the last two chars
                result = 0;
                using (FileStream fileStream = new FileStream(initrdInfo.FullName, FileMode.Open, FileAccess.Read))
                {
                    if (null != fileStream && fileStream.CanSeek)
                    {
                        // The length is cast to int, so this method assumes the file is smaller
                        // than 2 GB.
                        int nFileLength = (int)fileStream.Length;
                        int nSeekTo = nFileLength - 2;

                        fileStream.Seek(nSeekTo, SeekOrigin.Begin);
                        fileStream.Read(fileReadBuffer, 0, 2);

                        char[] c = System.Text.Encoding.UTF8.GetChars(fileReadBuffer);
                        string strReadKeyLen = new string(c);
                        int keyLen = 0;

                        // If the last two bytes are not digits, the result stays at 0.
                        if (int.TryParse(strReadKeyLen, out keyLen))
                        {
                            if (keyLen > 0)
                            {
                                // Now read the key, and as per the key read the value at initialstart +7
                                // (where initialstart = nFileLength - keyLength - 2 bytes(for storing key length)
                                fileReadBuffer = new byte[keyLen];

                                nSeekTo = nFileLength - keyLen - 2;
                                fileStream.Seek(nSeekTo, SeekOrigin.Begin);
                                fileStream.Read(fileReadBuffer, 0, keyLen);

                                char[] cKey = System.Text.Encoding.UTF8.GetChars(fileReadBuffer);
                                if (null != cKey && cKey.Length > 0)
                                {
                                    strVersion = new string(cKey);
                                    strVersion = strVersion.Replace(".", string.Empty);

                                    int.TryParse(strVersion, out result);
                                }
                            }
                        }
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// An upgrade is needed when the drive holds a parseable version that is lower than the
        /// app's version. It is also needed when the drive has no readable initrd file but does
        /// have an initrd folder, which marks the older layout.
        /// </summary>
        public static bool IsMerlinVersionUpgradeRequiredOnUSBKey(string driveSelected)
        {
            // Validate if the Merlin version on the passed in drive is older than the one embedded within the app
            bool result = false;
            int latestMerlinVersion = 0; //Returned as Major.Minor Ver x.xx
            int actualMerlinVersion = -1; //Returned as Major.Minor Ver x.xx

            FileInfo initrdInfo = null; //From app the latest version
            string fileName = Properties.Resources.RelativePathOfInitrd;
            string encodedInitrdDir = null; //=> To determine if initrd is an older structure..
            // ExecutablePath is the exe file itself, so Parent is the folder that holds the
            // executable.
            DirectoryInfo di = new DirectoryInfo(Application.ExecutablePath);

            if (null != di && null != di.Parent)
            {
                initrdInfo = new FileInfo(di.Parent.FullName + fileName);
            }

            latestMerlinVersion = GetMerlinVersionAsNumeric(initrdInfo);
            initrdInfo = null;
            di = null;

            if (!string.IsNullOrEmpty(driveSelected) && driveSelected.Length > 0)
            {
                // From USB key
                char[] separator = { '\\' };
                if (driveSelected.EndsWith("\\"))
                {
                    // The trimmed fileName is never used; the drive path below uses the resource
                    // value as it is. A drive like "E:\\" followed by a path that begins with "\\"
                    // therefore gives a double separator.
                    fileName = fileName.TrimStart(separator); //app exe is being run..
                }
                initrdInfo = new FileInfo(driveSelected + Properties.Resources.RelativePathOfInitrd);
                actualMerlinVersion = GetMerlinVersionAsNumeric(initrdInfo);
            }

            // A drive name that ends in "\\" gives "E:\\\\initrd" here. Windows treats that the
            // same as a single separator.
            encodedInitrdDir = driveSelected + "\\initrd";
            if (actualMerlinVersion >= 0 && actualMerlinVersion < latestMerlinVersion
              || (actualMerlinVersion < 0 && Directory.Exists(encodedInitrdDir)))
            {
                //Either initrd is an older structure, or initrdx.pxe's version is older..
                result = true;
            }
            return result;
        }
    }

}
