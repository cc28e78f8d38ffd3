/*
 * Prepares the image partition of a destination drive by clearing old boot folders, copying boot
 * files and command XML files from the application folder, and optionally stripping commands out
 * of those XML files. Each public method returns a bool, logs failures through LogHandler instead
 * of throwing, and raises ReportProgress with a percentage and a message. The grub2 or EFI layout
 * and the architecture text depend on Properties.Settings.Default.BitMode. The OS, BIOS and
 * compression flags set in the constructor only affect CopyXMLFiles. Progress runs 10 to 55 for
 * the boot-file steps and 65 to 93 for the XML step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;
using System.Xml;

namespace USBImagingTool
{
    /// <summary>
    /// Holds one destination drive and the three XML options; every public method reads the drive's
    /// ImagePartitionDrive again on each call rather than caching it.
    /// </summary>
    class PrepareUSB
    {

        /// <summary>
        /// Checked non-null by both constructors. Its ImagePartitionDrive is joined directly to
        /// folder names such as "initrd", so it is expected to end with a path separator, e.g.
        /// "E:\\" + "initrd" gives "E:\\initrd".
        /// </summary>
        private TalnerelImageAndDataDrive m_imgDataDrvDest = null;


        public TalnerelImageAndDataDrive ImgDataDrvDest { get { return m_imgDataDrvDest; } }
        /// <summary>
        /// Raised only through OnReportProgress; handlers receive a percentage from 10 to 93 and a
        /// status text.
        /// </summary>
        public event ReportProgressHandler ReportProgress;

        /// <summary>
        /// When false, CopyXMLFiles removes the command envelopes holding partition or drive nodes
        /// and mbr nodes from every copied XML file.
        /// </summary>
        private bool ChkOS = true;
        /// <summary>
        /// When false, CopyXMLFiles removes the command envelopes holding bios and cmos nodes.
        /// </summary>
        private bool ChkBIOS = true;
        /// <summary>
        /// Chooses the "_comp" source XML files in CopyXMLFiles; the destination names are the same
        /// either way.
        /// </summary>
        private bool ChkCompressImage = false;

        /// <summary>
        /// Defaults keep both OS and BIOS commands and use the uncompressed XML sources. A null
        /// drive is logged and then raised as an exception, so no instance ever exists without a
        /// drive.
        /// </summary>
        public PrepareUSB(TalnerelImageAndDataDrive imgDrv)
        {
            m_imgDataDrvDest = imgDrv;

            if (m_imgDataDrvDest == null)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]" + USBImagingTool.Properties.Resources.ErrFormatNoOnline);
                throw new Exception(USBImagingTool.Properties.Resources.ErrFormatNoOnline);
            }
            ChkOS = true;
            ChkBIOS = true;
            ChkCompressImage = false;
        }

        /// <summary>
        /// Same null check as the other constructor, with the three XML options supplied by the
        /// caller.
        /// </summary>
        public PrepareUSB(TalnerelImageAndDataDrive imgDrv, bool chkOS, bool chkBIOS, bool chkCompressImage)
        {
            m_imgDataDrvDest = imgDrv;

            if (m_imgDataDrvDest == null)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "[?]" + USBImagingTool.Properties.Resources.ErrFormatNoOnline);
                throw new Exception(USBImagingTool.Properties.Resources.ErrFormatNoOnline);
            }
            ChkOS = chkOS;
            ChkBIOS = chkBIOS;
            ChkCompressImage = chkCompressImage;
        }

        /// <summary>
        /// With no subscribers the progress update is dropped and the operation carries on.
        /// </summary>
        private void OnReportProgress(object sender, ReportProgressEventArgs data)
        {
            if (ReportProgress != null)
                ReportProgress(sender, data);
        }

        /// <summary>
        /// Removes grub2, initrd, kernel, wloader.cfg, EFI and template from the drive root, each
        /// only if present, so a drive holding some or none of them needs no special handling. The
        /// first exception stops the sequence, keeps deletions already made, and makes the method
        /// return false.
        /// </summary>
        public bool DeleteMerlinContents()
        {
            bool retVal = true;
            string destDrive = ImgDataDrvDest.ImagePartitionDrive;
            // A null or empty drive path returns false before any progress is reported.
            if (string.IsNullOrEmpty(destDrive))
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "USB Drive to be finalised is not selected.");
                return false;
            }
            try
            {
                String initrdDir = destDrive + "initrd";
                String kernelDir = destDrive + "kernel";
                String wloaderCfgFile = destDrive + "wloader.cfg";
                String efiDir = destDrive + "EFI";
                String templateDir = destDrive + "template";
                String grubDir = destDrive + "grub2";

                // Each deletion reports its own percentage, from 10 for grub2 up to 55 for
                // template; absent items report nothing.
                if (Directory.Exists(grubDir))
                {
                    OnReportProgress(this, new ReportProgressEventArgs(10, "Deleting grub2 files..."));
                    Directory.Delete(grubDir, true);
                }

                if (Directory.Exists(initrdDir))
                {
                    OnReportProgress(this, new ReportProgressEventArgs(20, "Deleting Initrd files..."));
                    Directory.Delete(initrdDir, true);
                }

                if (Directory.Exists(kernelDir))
                {
                    OnReportProgress(this, new ReportProgressEventArgs(30, "Deleting kernel files..."));
                    Directory.Delete(kernelDir, true);
                }

                if (File.Exists(wloaderCfgFile))
                {
                    OnReportProgress(this, new ReportProgressEventArgs(40, "Deleting configuration file..."));
                    File.Delete(wloaderCfgFile);
                }

                if (Directory.Exists(efiDir))
                {
                    OnReportProgress(this, new ReportProgressEventArgs(50, "Deleting EFI files..."));
                    Directory.Delete(efiDir, true);
                }

                if (Directory.Exists(templateDir))
                {
                    OnReportProgress(this, new ReportProgressEventArgs(55, "Deleting template files..."));
                    Directory.Delete(templateDir, true);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                LogHandler.LogException(e, "Failed to delete older merlin contents.");
                retVal = false;
            }
            catch (Exception e)
            {
                LogHandler.LogException(e, "Failed to delete older merlin contents");
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Copies the boot layout for the current BitMode. With 32, grub2 is copied and can be
        /// installed; with 64, EFI is copied and grub folders are removed. Any other BitMode copies
        /// neither and writes "x86_64" to arch.txt. initrd, kernel and template are copied in every
        /// mode.
        /// </summary>
        public bool CopyFiles(bool isGrubInstallationRequired)
        {
            bool retVal = true;
            DriveInfo destDriveInfo = null;
            string cfgFile = ImgDataDrvDest.ImagePartitionDrive + "wloader.cfg";
            int driveSize = 0;

            string destDrive = ImgDataDrvDest.ImagePartitionDrive;
            if (string.IsNullOrEmpty(destDrive))
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "USB Drive to be finalised is not selected.");
                return false;
            }
            try
            {
                // When grub is required, wloader.cfg is deleted whatever the BitMode, but grub2 is
                // copied only for 32. Old grub and EFI folders are removed afterwards so that only
                // the grub2 layout remains.
                if (isGrubInstallationRequired)
                {
                    if (Properties.Settings.Default.BitMode == 32)
                    {
                        OnReportProgress(this, new ReportProgressEventArgs(15, "Copying grub2 files..."));
                        Utility.CopyDirectory(Application.StartupPath + "\\grub2", destDrive + "grub2");

                        if (Directory.Exists(destDrive + "grub"))
                        {
                            Directory.Delete(destDrive + "grub", true);
                        }
                        if (Directory.Exists(destDrive + "EFI"))
                        {
                            Directory.Delete(destDrive + "EFI", true);
                        }
                    }

                    if (File.Exists(cfgFile))
                    {
                        File.Delete(cfgFile);
                    }
                }

                OnReportProgress(this, new ReportProgressEventArgs(20, "Copying Initrd files..."));
                Utility.CopyDirectory(Application.StartupPath + "\\initrd", destDrive + "initrd");

                OnReportProgress(this, new ReportProgressEventArgs(30, "Copying kernel files..."));
                Utility.CopyDirectory(Application.StartupPath + "\\kernel", destDrive + "kernel");

                // This branch runs whether or not grub installation was requested, and leaves only
                // EFI by removing both grub and grub2.
                if (Properties.Settings.Default.BitMode == 64)
                {
                    OnReportProgress(this, new ReportProgressEventArgs(50, "Copying EFI files..."));
                    Utility.CopyDirectory(Application.StartupPath + "\\EFI", destDrive + "EFI");

                    if (Directory.Exists(destDrive + "grub"))
                    {
                        Directory.Delete(destDrive + "grub", true);
                    }
                    if (Directory.Exists(destDrive + "grub2"))
                    {
                        Directory.Delete(destDrive + "grub2", true);
                    }

                    //Clearing MBR irrespective of diskSize/ since efi bootloader needed on mbr even if disk size <32
                    Utility.ClearMBR(destDrive);
                }

                // Template is copied after the boot folders and before arch.txt is written.
                OnReportProgress(this, new ReportProgressEventArgs(55, "Copying template file..."));
                Utility.CopyDirectory(Application.StartupPath + "\\template", destDrive + "template");

                // arch.txt is written last, so its final content is "x86" for BitMode 32 and
                // "x86_64" for anything else, even if the copied template held one.
                if (Properties.Settings.Default.BitMode == 32)
                {
                    File.WriteAllText(destDrive + "\\template\\arch.txt", "x86");
                }
                else
                {
                    File.WriteAllText(destDrive + "\\template\\arch.txt", "x86_64");
                }

                // Grub is installed only for 32-bit builds. The mode passed depends on size and
                // type. Above 32 on a fixed drive gives Uefi. Below 32 on a removable drive gives
                // ForceBoth. Everything else, including exactly 32, gives Classic.
                if (Properties.Settings.Default.BitMode == 32)
                {
                    // With BitMode 32 but no grub request, nothing is installed and the copied
                    // files alone decide the result.
                    if (isGrubInstallationRequired)
                    {
                        OnReportProgress(this, new ReportProgressEventArgs(60, "Installing grub on the drive..."));

                        // Also supplies destDriveInfo for the type checks below. A false result
                        // returns at once, which skips the flag reset at the end of the method.
                        if (!Utility.IsSelectedDriveValid(destDrive, out destDriveInfo))
                        {
                            return false;
                        }

                        // Example: a value of 16 on a Fixed drive fails both tests, because the
                        // ForceBoth test also needs Removable, so it falls through to Classic.
                        driveSize = Utility.diskSize(destDrive);
                        if (driveSize > 32 && destDriveInfo.DriveType == DriveType.Fixed)
                        {
                            // InstallGrub2OnDrive signals failure only with -1. Failure is logged
                            // and sets the result to false without throwing, so the method still
                            // reaches its end.
                            if (Utility.InstallGrub2OnDrive(destDrive, ExecutableExecutionMode.Uefi) == -1)
                            {
                                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to install grub2 on USB Drive.");
                                retVal = false;
                            }
                            else
                            {
                                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Installed grub2 on USB Drive.");
                            }
                        }
                        else if (driveSize < 32 && destDriveInfo.DriveType == DriveType.Removable)
                        {
                            if (Utility.InstallGrub2OnDrive(destDrive, ExecutableExecutionMode.ForceBoth) == -1)
                            {
                                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to install grub2 on USB Drive.");
                                retVal = false;
                            }
                            else
                            {
                                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Installed grub2 on USB Drive.");
                            }
                        }
                        else
                        {
                            if (Utility.InstallGrub2OnDrive(destDrive, ExecutableExecutionMode.Classic) == -1)
                            {
                                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to install grub2 on USB Drive.");
                                retVal = false;
                            }
                            else
                            {
                                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Installed grub2 on USB Drive.");
                            }
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                LogHandler.LogException(e, "Failed to Install Grub on Drive");
                retVal = false;
            }
            catch (Exception e)
            {
                LogHandler.LogException(e, "Failed to Install Grub on Drive");
                retVal = false;
            }
            // MainForm.s_IsMerlinLowerVersionFound is cleared only when every step succeeded.
            if (retVal == true)
            {
                MainForm.s_IsMerlinLowerVersionFound = false;
            }
            return retVal;
        }

        /// <summary>
        /// Builds the wloader layout instead of the grub or EFI one. It removes grub, grub2 and
        /// EFI, then copies initrd, kernel, wloader.cfg (overwriting) and template. BitMode is not
        /// consulted and no arch.txt is written.
        /// </summary>
        public bool CopyWLoaderFiles()
        {
            String destDrive = ImgDataDrvDest.ImagePartitionDrive;
            bool retVal = true;
            string cfgFile = destDrive + "wloader.cfg";

            // A null or empty drive returns false before anything is deleted or copied.
            if (string.IsNullOrEmpty(destDrive))
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "USB Drive to be finalised is not selected.");
                return false;
            }

            try
            {
                // The boot-loader folders are removed before copying, so only the wloader files
                // remain.
                if (Directory.Exists(destDrive + "grub"))
                {
                    Directory.Delete(destDrive + "grub", true);
                }
                if (Directory.Exists(destDrive + "grub2"))
                {
                    Directory.Delete(destDrive + "grub2", true);
                }
                if (Directory.Exists(destDrive + "EFI"))
                {
                    Directory.Delete(destDrive + "EFI", true);
                }

                OnReportProgress(this, new ReportProgressEventArgs(20, "Copying Initrd files..."));
                Utility.CopyDirectory(Application.StartupPath + "\\initrd", destDrive + "initrd");

                OnReportProgress(this, new ReportProgressEventArgs(30, "Copying kernel files..."));
                Utility.CopyDirectory(Application.StartupPath + "\\kernel", destDrive + "kernel");

                OnReportProgress(this, new ReportProgressEventArgs(40, "Copying Configuration file..."));
                File.Copy(Application.StartupPath + "\\wloader.cfg", destDrive + "wloader.cfg", true);

                OnReportProgress(this, new ReportProgressEventArgs(55, "Copying template file..."));
                Utility.CopyDirectory(Application.StartupPath + "\\template", destDrive + "template");
            }
            catch (UnauthorizedAccessException e)
            {
                LogHandler.LogException(e, "Failed to copy wloader files on Drive");
                retVal = false;
            }
            catch (Exception e)
            {
                LogHandler.LogException(e, "Failed to copy wloader files on Drive");
                retVal = false;
            }
            // Success clears the same MainForm flag as CopyFiles does.
            if (retVal == true)
            {
                MainForm.s_IsMerlinLowerVersionFound = false;
            }
            return retVal;
        }

        /// <summary>
        /// Recreates xmlfiles on the drive from the application's xmlfiles folder, then, unless
        /// both OS and BIOS are kept, edits each copied file to drop the unwanted command
        /// envelopes. A failed copy or a bad file makes the result false, but the filtering step
        /// still runs on whatever was copied.
        /// </summary>
        public bool CopyXMLFiles()
        {
            // Starts false and becomes true only after every copy finishes, so an exception part
            // way leaves it false.
            bool retVal = false;

            LogHandler.LogMessage(MSGTYPE.MSGINFO, "OS : " + ChkOS.ToString());
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "BIOS : " + ChkBIOS.ToString());
            LogHandler.LogMessage(MSGTYPE.MSGINFO, "Compressed Image : " + ChkCompressImage.ToString());

            string destDrive = ImgDataDrvDest.ImagePartitionDrive;

            if (string.IsNullOrEmpty(destDrive))
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "USB Drive to be finalised is not selected.");
                return false;
            }

            // With neither OS nor BIOS kept no command would remain, so the drive is left
            // untouched and false is returned.
            if (!ChkOS && !ChkBIOS)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "OS and BIOS options are not checked. CommandsXml file cannot be generated.");
                return false;
            }

            try
            {
                // The folder is deleted and recreated so that only files copied in this call exist
                // when the folder is listed later.
                if (System.IO.Directory.Exists(destDrive + "xmlfiles"))
                {
                    Directory.Delete(destDrive + "xmlfiles", true);
                }

                System.IO.Directory.CreateDirectory(destDrive + "xmlfiles");

                // Both branches write the same twelve "_pushpull" destination names, so the
                // filtering below does not depend on this flag.
                if (ChkCompressImage == true)
                {
                    OnReportProgress(this, new ReportProgressEventArgs(65, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\xpe_comp.xml", destDrive + "xmlfiles\\" + "xpe_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(67, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wince_comp.xml", destDrive + "xmlfiles\\" + "wince_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(70, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wtos_comp.xml", destDrive + "xmlfiles\\" + "wtos_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(75, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\linux_comp.xml", destDrive + "xmlfiles\\" + "linux_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(77, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_recovery_comp.xml", destDrive + "xmlfiles\\" + "linux_ubuntu16_recovery_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(79, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_OS_comp.xml", destDrive + "xmlfiles\\" + "linux_ubuntu16_OS_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(80, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wes_comp.xml", destDrive + "xmlfiles\\" + "wes_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(85, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wes7_comp.xml", destDrive + "xmlfiles\\" + "wes7_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(87, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wes7p_comp.xml", destDrive + "xmlfiles\\" + "wes7p_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(89, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\we8sx_comp.xml", destDrive + "xmlfiles\\" + "we8sx_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(90, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\we8s_comp.xml", destDrive + "xmlfiles\\" + "we8s_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(91, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\xenith_comp.xml", destDrive + "xmlfiles\\" + "xenith_pushpull.xml", true);
                }
                else
                {
                    OnReportProgress(this, new ReportProgressEventArgs(65, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\xpe.xml", destDrive + "xmlfiles\\" + "xpe_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(67, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wince.xml", destDrive + "xmlfiles\\" + "wince_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(70, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wtos.xml", destDrive + "xmlfiles\\" + "wtos_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(75, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\linux.xml", destDrive + "xmlfiles\\" + "linux_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(77, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_recovery.xml", destDrive + "xmlfiles\\" + "linux_ubuntu16_recovery_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(80, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\linux_ubuntu16_OS.xml", destDrive + "xmlfiles\\" + "linux_ubuntu16_OS_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(82, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wes.xml", destDrive + "xmlfiles\\" + "wes_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(85, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wes7.xml", destDrive + "xmlfiles\\" + "wes7_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(87, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\wes7p.xml", destDrive + "xmlfiles\\" + "wes7p_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(89, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\we8sx.xml", destDrive + "xmlfiles\\" + "we8sx_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(90, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\we8s.xml", destDrive + "xmlfiles\\" + "we8s_pushpull.xml", true);
                    OnReportProgress(this, new ReportProgressEventArgs(91, "Copying XML files..."));
                    System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\xenith.xml", destDrive + "xmlfiles\\" + "xenith_pushpull.xml", true);
                }

                // These three files are copied in both modes, giving fifteen XML files in all.
                OnReportProgress(this, new ReportProgressEventArgs(91, "Copying janus ubuntu files..."));
                System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\Janus_ubuntu.xml", destDrive + "xmlfiles\\" + "Janus_ubuntu_pushpull.xml", true);
                OnReportProgress(this, new ReportProgressEventArgs(92, "Copying janus wtos files..."));
                System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\Janus_wtos.xml", destDrive + "xmlfiles\\" + "Janus_wtos_pushpull.xml", true);
                OnReportProgress(this, new ReportProgressEventArgs(93, "Copying ubuntu files..."));
                System.IO.File.Copy(Application.StartupPath + "\\xmlfiles\\ubuntu.xml", destDrive + "xmlfiles\\" + "ubuntu_pushpull.xml", true);

                // OS_PLATFORM is optional; when it is absent from the application folder, nothing
                // is copied and no error is raised.
                if (File.Exists(Application.StartupPath + "\\" + "OS_PLATFORM") && !string.IsNullOrEmpty(destDrive))
                {
                    File.Copy(Application.StartupPath + "\\" + "OS_PLATFORM", destDrive + "\\" + "OS_PLATFORM", true);
                }

                retVal = true;
            }
            catch (Exception e)
            {
                LogHandler.LogException(e, "Failed to copy xml files");
                retVal = false;
            }

            // With both options kept, the files stay exactly as copied.
            if (ChkOS && ChkBIOS)
                return retVal;

            // Delete some of XML Files

            string[] xmlFiles = Directory.GetFiles(destDrive + "xmlfiles", "*.xml");
            // An empty folder, for example after the first copy failed, returns false at once.
            if (xmlFiles.Length <= 0)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "No xml files are copied to folder : " + destDrive + "xmlfiles");
                return false;
            }
            foreach (string file in xmlFiles)
            {
                LogHandler.LogMessage(MSGTYPE.MSGINFO, file);
                // Each file has its own try block, so one bad file sets the result to false while
                // the others are still processed.
                try
                {
                    //get os type 
                    string osTypeName = file.Substring(0, file.IndexOf("_"));
                    // The OS type comes from the file name before its first underscore, taken from
                    // the full path. Example: "E:\\xmlfiles\\wes7_pushpull.xml" becomes
                    // "E:\\xmlfiles\\wes7", then "wes7". For "linux_ubuntu16_OS_pushpull.xml" the
                    // name is "linux".
                    osTypeName = osTypeName.Substring(osTypeName.LastIndexOf("\\") + 1);
                    // Parsing ignores case. A name with no matching OSType member throws, and the
                    // file is left unchanged because the exception comes before the rewrite.
                    OSType osType = (OSType)Enum.Parse(typeof(OSType), osTypeName, true);

                    LogHandler.LogMessage("OSType : " + osType.ToString());

                    String xmlText = File.ReadAllText(file);

                    XmlDocument doc = new XmlDocument();
                    // The wrapper gives files with several top-level elements a single root. A
                    // file starting with an XML declaration would put it inside the wrapper, so
                    // LoadXml throws and the file is logged as invalid.
                    doc.LoadXml("<commandsXml>" + xmlText + "</commandsXml>");

                    // Removal order is OS, BIOS, MBR, then CMOS. A missing tag only logs an error,
                    // so a file lacking, for example, cmos is still rewritten.
                    if (!ChkOS)
                        RemoveOS(osType, doc);

                    if (!ChkBIOS)
                        RemoveBIOS(osType, doc);

                    if (!ChkOS)
                        RemoveMBR(osType, doc);

                    if (!ChkBIOS)
                        RemoveCMOS(osType, doc);

                    if (File.Exists(file))
                        File.Delete(file);

                    // FirstChild is the commandsXml wrapper, so its InnerXml writes back the
                    // remaining content without the added root.
                    File.WriteAllText(file, doc.FirstChild.InnerXml);
                }
                catch (Exception e)
                {
                    LogHandler.LogException(e, "Invalid OS File : " + file);
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Every cmos element anywhere in the document causes its enclosing commandEnvelope to be
        /// removed. The matches are copied to a list first because the list from
        /// GetElementsByTagName changes as nodes are removed.
        /// </summary>
        private void RemoveCMOS(OSType osType, XmlDocument xmlDoc)
        {
            LogHandler.LogMessage("Removing CMOS Node...");

            XmlNodeList nodeList = null;

            nodeList = xmlDoc.GetElementsByTagName("cmos");
            // No matching node is logged as an error but does not fail the file.
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList.Cast<XmlNode>().ToList())
                {
                    DeleteNode(node);
                }
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for CMOS not available in xml file.");
            }

            nodeList = null;
        }

        /// <summary>
        /// Same procedure as RemoveCMOS, applied to bios elements.
        /// </summary>
        private void RemoveBIOS(OSType osType, XmlDocument xmlDoc)
        {
            LogHandler.LogMessage("Removing BIOS node.");

            XmlNodeList nodeList = null;

            nodeList = xmlDoc.GetElementsByTagName("bios");
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList.Cast<XmlNode>().ToList())
                {
                    DeleteNode(node);
                }
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for BIOS not available in XML file!!!");
            }

            nodeList = null;
        }

        /// <summary>
        /// Same procedure as RemoveCMOS, applied to mbr elements.
        /// </summary>
        private void RemoveMBR(OSType osType, XmlDocument xmlDoc)
        {
            LogHandler.LogMessage("Removing MBR node.");

            XmlNodeList nodeList = null;

            nodeList = xmlDoc.GetElementsByTagName("mbr");
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList.Cast<XmlNode>().ToList())
                {
                    DeleteNode(node);
                }
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for MBR not available in XML file!!!");
            }

            nodeList = null;
        }

        /// <summary>
        /// Removes every envelope holding an OS target node. The tag is "drive" for LINUX, WINCE,
        /// XENITH and WTOS, and "partition" for all other types.
        /// </summary>
        private void RemoveOS(OSType osType, XmlDocument xmlDoc)
        {
            LogHandler.LogMessage("Removing OS node.");

            XmlNodeList nodeList = null;

            string tagName = "";
            if (osType == OSType.LINUX || osType == OSType.WINCE || osType == OSType.XENITH || osType == OSType.WTOS)
                tagName = "drive";
            else
                tagName = "partition";

            nodeList = xmlDoc.GetElementsByTagName(tagName);

            if (nodeList != null && nodeList.Count > 0)
            {
                // Each pass removes the envelope around the first match and queries again, until
                // no match is left. A match that has no enclosing envelope makes DeleteNode throw,
                // which ends the loop through the caller's catch.
                do
                {
                    DeleteNode(nodeList[0]);
                    nodeList = xmlDoc.GetElementsByTagName(tagName);
                }
                while (nodeList != null && nodeList.Count > 0);
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for OS not available in xml file.");
            }
            nodeList = null;
        }

        /// <summary>
        /// The upward search starts at the node's parent, and the name comparison ignores case. If
        /// it passes the document node without finding a commandEnvelope, it throws, and the caller
        /// marks the file as invalid.
        /// </summary>
        private void DeleteNode(XmlNode xmlNode)
        {
            XmlNode tempNode = xmlNode;
            do
            {
                tempNode = tempNode.ParentNode;
                if (tempNode == null)
                    throw new Exception("Invalid node in pushpull xml file");
            } while (string.Compare(tempNode.Name, "commandEnvelope", true) != 0);

            // An envelope that an earlier match already detached has no parent, so a second match
            // inside the same envelope is passed over without error.
            if (tempNode.ParentNode != null)
            {
                tempNode.ParentNode.RemoveChild(tempNode);
            }

            tempNode = null;
        }

    }

}
