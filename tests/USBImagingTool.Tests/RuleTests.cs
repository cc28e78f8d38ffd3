/*
 * These tests run the tool's rules: loading the OS and platform lists, reading the version
 * trailer, parsing image files and checking their architecture, the push and pull forms, mapping
 * disk roles, detecting compression, and encryption. Much of what they touch is static, so each
 * test saves what it changes and restores it in a finally block: WithLists covers the OS and
 * platform lists, and the disk test covers the UtilityDisk maps. Form tests find the open
 * FrmImagePush or FrmImagePull through Ui.Run and Ui.All and reset the controls they change.
 * Temporary folders come from TempRoot inside using blocks, so they are disposed at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace USBImagingTool.Tests
{
    /// <summary>The rules the jobs rest on, through the program's own classes.</summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so Ui.Start runs before each test.
        /// </summary>
        public RuleTests() { Ui.Start(); }

        /// <summary>
        /// The field is reached by name through Priv.Get and cast to ArrayList, so WithLists can
        /// copy, clear and refill it like OSList.
        /// </summary>
        static ArrayList Platforms { get { return (ArrayList)Priv.Get(typeof(Utility), "PlatformList"); } }

        /// <summary>Runs a with extra OS_PLATFORM entries, then puts both lists back as they were.</summary>
        static void WithLists(Action a, params string[] osLines)
        {
            // ToArray copies the entries, so the Clear calls in the finally block cannot empty
            // these snapshots.
            var os = Utility.OSList.ToArray();
            var platforms = Platforms.ToArray();
            // The extra lines go after the shipped ones; since the last OS match wins, an added
            // entry can override a shipped code.
            try { Utility.OSList.AddRange(osLines); a(); }
            finally
            {
                Utility.OSList.Clear(); Utility.OSList.AddRange(os);
                Platforms.Clear(); Platforms.AddRange(platforms);
                // The config test points the current directory at a temp root, and LoadConfigFile
                // reads from there, so the directory is set back to Ui.Dir for the next test.
                Environment.CurrentDirectory = Ui.Dir;
            }
        }

        [Fact]
        public void OsPlatform_LoadsTheShippedListAndStopsAtABlankLine_AndTheLastOsMatchWins()
        {
            WithLists(() =>
            {
                Assert.True(Utility.LoadConfigFile());
                Assert.Contains("0x08 = LINUX", Utility.OSList.Cast<string>());
                // Platform codes are matched exactly: "3B" is valid but "3b" is not, and 35 is
                // absent from the shipped list.
                Assert.All(new[] { "33", "34", "36", "37", "39", "3B", "3C" }, p => Assert.True(Utility.IsValidPlatform(p), p));
                Assert.False(Utility.IsValidPlatform("35"));
                Assert.False(Utility.IsValidPlatform("3b"));
                Assert.Equal(OSType.LINUX, Utility.IsValidOS("08"));
                // An unknown OS code gives OSType.INVALID instead of throwing.
                Assert.Equal(OSType.INVALID, Utility.IsValidOS("99"));
                using (var dir = new TempRoot())
                {
                    // A version trailer must sit beside OS_PLATFORM; once it is deleted further
                    // down, LoadConfigFile returns false.
                    dir.Write("initrd/initrdx.pxe", "4.0.705");
                    // OS_PLATFORM is stored encrypted with salt "7". The blank line after 0x3D
                    // ends the read, so 0x3E is never loaded, as the check on 3E below shows.
                    dir.Write("OS_PLATFORM", new EncryptionHandler("7").Encrypt("[OS]\n0x0E = WE8S\n[PLATFORM]\n0x3D = d\n\n0x3E = cut\n"));
                    Environment.CurrentDirectory = dir.Path;
                    Assert.True(Utility.LoadConfigFile());
                    Assert.True(Utility.IsValidPlatform("3D"));
                    Assert.False(Utility.IsValidPlatform("3E"));
                    Assert.Equal(OSType.WE8S, Utility.IsValidOS("0E"));
                    // A second 0x08 entry added after the LINUX one makes lookups of "08" return
                    // WES7, so the last match wins.
                    Utility.OSList.Add("0x08 = WES7");
                    Assert.Equal(OSType.WES7, Utility.IsValidOS("08"));
                    // A trailing "0x" entry with no name turns the same lookup into INVALID, even
                    // though an earlier line matched.
                    Utility.OSList.Add("0x");
                    Assert.Equal(OSType.INVALID, Utility.IsValidOS("08"));
                    File.Delete(dir.Path + "initrd/initrdx.pxe");
                    Assert.False(Utility.LoadConfigFile());
                }
            });
        }

        [Fact]
        public void VersionTrailer_IsReadAsANumber_AndAnOlderOrUnreadableKeyNeedsAnUpgrade()
        {
            using (var key = new TempRoot())
            using (Ui.Stage("initrd"))
            {
                // A missing trailer gives -1, while a trailer with non-digit parts such as "6xx"
                // or "a" gives 0.
                Assert.Equal(-1, Utility.GetMerlinVersionAsNumeric(new FileInfo(key.Path + "none")));
                Assert.Equal(0, Utility.GetMerlinVersionAsNumeric(new FileInfo(key.Write("bad", "4.0.6xx"))));
                Assert.Equal(0, Utility.GetMerlinVersionAsNumeric(new FileInfo(key.Write("text", "4.a.605"))));
                Assert.Equal(406, Utility.GetMerlinVersionAsNumeric(new FileInfo(Path.Combine(Ui.Dir, "initrd/initrdx.pxe"))));
                // A key with no initrd folder needs no upgrade. An initrd folder without a trailer
                // does. Then a key at 4.0.605 needs none and one at 4.0.505 does.
                Assert.False(Utility.IsMerlinVersionUpgradeRequiredOnUSBKey(key.Path));
                Directory.CreateDirectory(key.Path + "initrd");
                Assert.True(Utility.IsMerlinVersionUpgradeRequiredOnUSBKey(key.Path));
                key.Write("initrd/initrdx.pxe", "4.0.605");
                Assert.False(Utility.IsMerlinVersionUpgradeRequiredOnUSBKey(key.Path));
                key.Write("initrd/initrdx.pxe", "4.0.505");
                Assert.True(Utility.IsMerlinVersionUpgradeRequiredOnUSBKey(key.Path));
            }
        }

        /// <summary>
        /// The architecture is set before parsing because the parsers compare the image against it.
        /// Files ending in .rsp go to ParseRspFile and all others to ParseCommandsXmlFile.
        /// </summary>
        static TalnerelImageDetails Parse(string file, EArchTypeSelected arch = EArchTypeSelected.None)
        {
            var image = new TalnerelImageDetails();
            image.SetImageArch(arch);
            if (file.EndsWith(".rsp")) image.ParseRspFile(file); else image.ParseCommandsXmlFile(file, false);
            return image;
        }

        /// <summary>
        /// Each file gets its own folder named from the key and the body length. For example, key
        /// "01010833" with body "&lt;drive/&gt;" (8 chars) is written to
        /// Img010108338/commandsXml.xml. A repeat with the same key and body length overwrites it.
        /// </summary>
        static string Xml(TempRoot dir, string key, string body = "")
        {
            return dir.Write("Img" + key + body.Length + "/commandsXml.xml", "<?xml version=\"1.0\"?>\n<commandSet>\n<masterKey>" + key + "</masterKey>" + body + "</commandSet>");
        }

        [Fact]
        public void ImageParsing_GivesTheErrorCodes_AndTheArchitectureChecks()
        {
            using (var dir = new TempRoot())
            {
                // In order: a .txt extension gives INVALID_FILE, a file without a commandSet root
                // fails to parse, and so does a six-digit key.
                Assert.Equal(ErrorCode.INVALID_FILE, Parse(dir.Write("Img/commandsXml.txt", "<commandSet/>")).LastErrorCode);
                Assert.Equal(ErrorCode.PARSE_FAILED, Parse(dir.Write("Bad/commandsXml.xml", "<masterKey>01010833</masterKey>")).LastErrorCode);
                Assert.Equal(ErrorCode.PARSE_FAILED, Parse(Xml(dir, "010108")).LastErrorCode);
                // In these keys the last two digits are the platform and the two before them are
                // the OS: 0835 fails on platform 35, and 7733 fails on OS 77.
                Assert.Equal(ErrorCode.INVALID_PLATFORM, Parse(Xml(dir, "01010835")).LastErrorCode);
                Assert.Equal(ErrorCode.INVALID_OS, Parse(Xml(dir, "01017733")).LastErrorCode);

                var linux = new TalnerelImageDetails();
                // The drive and bios tags set the disk, drive and BIOS flags; with no CMOS tag,
                // CMOS stays false.
                Assert.True(linux.ParsePushPullFile(Xml(dir, "01010833", "<drive/><bios/>"), true));
                Assert.True(linux.ExistInDrive && linux.DiskBased && linux.OS && linux.BIOS && !linux.CMOS);
                Assert.Equal(EFileType.XML, linux.Filetype);
                Assert.Equal(EArchTypeSelected.X86, linux.GetImageArch());
                // Keys whose second byte is 09 read as X64; the 01 keys read as X86.
                Assert.Equal(EArchTypeSelected.X64, Parse(Xml(dir, "01090837")).GetImageArch());
                // An image whose architecture differs from the selected one is refused with
                // OSARCH_MISMATCH in both directions.
                Assert.Equal(ErrorCode.OSARCH_MISMATCH, Parse(Xml(dir, "01090837"), EArchTypeSelected.X86).LastErrorCode);
                Assert.Equal(ErrorCode.OSARCH_MISMATCH, Parse(Xml(dir, "01010833", "<drive/>"), EArchTypeSelected.X64).LastErrorCode);
                Assert.True(Parse(Xml(dir, "01090837", "<drive/>"), EArchTypeSelected.X64).IsInitialised);
                Assert.True(Parse(Xml(dir, "010A083C", "<drive/>"), EArchTypeSelected.X64).IsInitialised);
                // The ARM download tags are checked as well: each tag variant on a LINUX key is
                // refused under X86 and under ARM.
                Assert.Equal(ErrorCode.OSARCH_MISMATCH, Parse(Xml(dir, "01010833", "<downloadARMImageFromServerEx/>"), EArchTypeSelected.X86).LastErrorCode);
                Assert.Equal(ErrorCode.OSARCH_MISMATCH, Parse(Xml(dir, "01010833", "<downloadARMImageFromServer/>"), EArchTypeSelected.ARM).LastErrorCode);
                // This block adds OS codes 0x0E, 0x14 and 0x12 only for its own duration;
                // WithLists removes them afterwards.
                WithLists(() =>
                {
                    Assert.Equal(ErrorCode.OSARCH_MISMATCH, Parse(Xml(dir, "01010E34"), EArchTypeSelected.X64).LastErrorCode);
                    Assert.Equal(ErrorCode.OSARCH_MISMATCH, Parse(Xml(dir, "01011433"), EArchTypeSelected.X86).LastErrorCode);
                    // With no architecture selected, the UBUNTU key plus one ARM download tag
                    // parses and sets ARMImage.
                    var ubuntu = Parse(Xml(dir, "01011433", "<downloadARMImageFromServer/>"));
                    Assert.True(ubuntu.IsInitialised && ubuntu.ARMImage);
                    Assert.Equal(EArchTypeSelected.ARM, ubuntu.GetImageArch());
                    // Two ARM download tags in one file make the parse fail.
                    Assert.Equal(ErrorCode.PARSE_FAILED, Parse(Xml(dir, "01011433", "<downloadARMImageFromServer/><downloadARMImageFromServer/>")).LastErrorCode);
                    Assert.Equal(ErrorCode.OSARCH_MISMATCH, Parse(Xml(dir, "010A1239"), EArchTypeSelected.X86).LastErrorCode);
                }, "0x0E = WES7", "0x14 = UBUNTU", "0x12 = WES7P");

                // An .rsp holding only XML, or an extension that merely contains ".xml", is
                // INVALID_FILE. An [I2D] version section gives its own code.
                Assert.Equal(ErrorCode.INVALID_FILE, Parse(dir.Write("R/Img.rsp", "<commandSet/>")).LastErrorCode);
                Assert.Equal(ErrorCode.INVALID_FILE, Parse(dir.Write("R/Img.xml.txt", "<commandSet/>"), EArchTypeSelected.X86).LastErrorCode);
                Assert.Equal(ErrorCode.I2DCONTENT_FOUND, Parse(dir.Write("R/I2d.rsp", "[Version]\nI2D"), EArchTypeSelected.X86).LastErrorCode);
                // An .rsp whose matching image folder does not exist fails to parse.
                Assert.Equal(ErrorCode.PARSE_FAILED, Parse(dir.Write("R/NoDir.rsp", "<commandSet><masterKey>01010833</masterKey></commandSet>"), EArchTypeSelected.X86).LastErrorCode);
                // The image folder holds 5 bytes and the common folder 3 bytes. CopyFrom=Common
                // adds the common folder, so Size is 5 + 3 = 8.
                dir.Write("R/Img/os.img", "12345");
                dir.Write("R/common/c.img", "123");
                // The commandSet sits inside a wdmMessage between the [Version] and [Script]
                // sections, with a CRLF inside it. ImageName is the file name without ".rsp".
                var rsp = Parse(dir.Write("R/Img.rsp", "[Version]\nCopyFrom=Common\n<wdmMessage><commandSet>\r\n<masterKey>01010833</masterKey><drive/></commandSet></wdmMessage>\n[Script]\nrun"), EArchTypeSelected.X86);
                Assert.True(rsp.IsInitialised, rsp.LastErrorCode.ToString());
                Assert.True(rsp.CommonImage && rsp.OS && rsp.Filetype == EFileType.RSP && rsp.ImageName == "Img");
                Assert.Equal(8, rsp.Size);
            }
        }

        [Fact]
        public void NetworkAddImage_RefusesAKeyOfTheOtherArchitecture()
        {
            var push = Ui.Run(() => Ui.All(Ui.Form).OfType<FrmImagePush>().First());
            var grid = (DataGridView)Priv.Get(push, "NetworkImagesGrid");
            int rows = Ui.Run(() => grid.Rows.Count);
            // Earlier dialogs are drained here, so the check below sees only those raised by this
            // login.
            Ui.TakeDialogs();
            // Each case pairs a key with the flag passed to Login and the bit count expected in
            // the refusal: an x64 key in one mode, an x86 key in the other.
            foreach (var c in new[] { Tuple.Create("010A0839", false, "32"), Tuple.Create("01010833", true, "64") })
                using (var server = new JobTests.Listing(c.Item1, "commandsXml.xml"))
                {
                    // The refusal adds nothing: ConfigUrl and the grid row count must both stay as
                    // they were.
                    string before = Ui.Run(() => string.Join(";", ((List<string>)Priv.Get(push, "ConfigUrl")).ToArray()));
                    Assert.Equal(before, JobTests.Login(push, server.Url, c.Item2));
                    Assert.Equal(rows, Ui.Run(() => grid.Rows.Count));
                    Assert.Contains(Ui.TakeDialogs(), d => d.Contains("The selected image is not compatible to " + c.Item3 + " bit architecture"));
                }
        }

        [Fact]
        public void PushArchitectureChoice_SetsTheBitModeThatPicksTheKeysLayout()
        {
            var push = Ui.Run(() => Ui.All(Ui.Form).OfType<FrmImagePush>().First());
            var x64 = (RadioButton)Priv.Get(push, "rdbtnx64");
            var x86 = (RadioButton)Priv.Get(push, "rdbtnX86");
            try
            {
                // BitMode follows the checked radio button. The finally block leaves x86 checked
                // so later tests start in 32-bit mode.
                Ui.Run(() => x64.Checked = true);
                Assert.Equal(64, Properties.Settings.Default.BitMode);
                Ui.Run(() => x86.Checked = true);
                Assert.Equal(32, Properties.Settings.Default.BitMode);
            }
            finally { Ui.Run(() => x86.Checked = true); }
        }

        [Fact]
        public void PushFormat_ChosenInTheDialogFormats_AndFailsWhereTheFormatCannotRun()
        {
            var push = Ui.Run(() => Ui.All(Ui.Form).OfType<FrmImagePush>().First());
            using (var key = new TempRoot())
            {
                Ui.Run(() =>
                {
                    // The worker method is called directly on the UI thread against a temp folder,
                    // which cannot be formatted, so the stored result must be FormatFailed.
                    Priv.Set(push, "m_imgDataDrvDest", key.Drive());
                    Priv.Call(push, "bgWorkerFormatDrive_DoWorkNEW", key.Path);
                });
                Assert.Equal(EBackupAndFormatResult.FormatFailed, Priv.Get(push, "backupAndFormatRes"));
            }
            // The refused format listens to USB events again.
            var now = DateTime.Now;
            // The log name is built from two-digit month, two-digit day and the year, in that
            // order, and sits next to the executable.
            string log = Application.StartupPath + "/USBImagingTool_" + now.Month.ToString("D2") + now.Day.ToString("D2") + now.Year + ".log";
            Assert.Contains("Started to listen", File.ReadAllLines(log).Last(l => l.Contains("to listen to USB events")));
        }

        [Fact]
        public void ProgressReports_AreMappedIntoTheCurrentTasksSpan_AndNeverMoveTheBarBack()
        {
            var pull = Ui.Run(() => Ui.All(Ui.Form).OfType<FrmImagePull>().First());
            var bar = (ProgressBar)Priv.Get(pull, "prgsBarCreateUSBKey");
            // Each report goes through OnSetProgressBar on the UI thread and returns the bar's
            // value afterwards.
            Func<int, int> report = p => Ui.Run(() => { pull.OnSetProgressBar(this, new ReportProgressEventArgs(p, "step")); return bar.Value; });
            try
            {
                // With a span of 20 to 60, a report of 50 maps to 20 + 50 × 40 / 100 = 40. A
                // report of 10 would map to 24, below 40, so the bar stays at 40. A report of 100
                // maps to 60.
                Ui.Run(() => { bar.Value = 0; Priv.Set(pull, "m_curTaskStartPos", 20); Priv.Set(pull, "m_curTaskEndPos", 60); });
                Assert.Equal(40, report(50));
                Assert.Equal(40, report(10));
                Assert.Equal(60, report(100));
                // A zero-width span at 0 cannot move the bar back from 60.
                Ui.Run(() => { Priv.Set(pull, "m_curTaskStartPos", 0); Priv.Set(pull, "m_curTaskEndPos", 0); });
                Assert.Equal(60, report(100));
            }
            finally { Ui.Run(() => bar.Value = 0); }

            // Push's report from a worker thread is marshalled to the UI thread: at 30, a target of 50 gives 50.
            var push = Ui.Run(() => Ui.All(Ui.Form).OfType<FrmImagePush>().First());
            var pushBar = (ProgressBar)Priv.Get(push, "prgsBarCreateUSBKey");
            // Reading Handle forces the bar's window to be created, so the call from the test
            // thread below can be marshalled onto the UI thread.
            Ui.Run(() => { pushBar.Handle.ToString(); pushBar.Value = 30; Priv.Set(push, "curTaskStartPos", 0); Priv.Set(push, "curTaskEndPos", 100); });
            try
            {
                push.OnSetProgressBar(this, new ReportProgressEventArgs(50, "step"));
                Assert.Equal(50, Ui.Run(() => pushBar.Value));
            }
            finally { Ui.Run(() => { pushBar.Value = 0; Priv.Set(push, "curTaskEndPos", 0); }); }
        }

        [Fact]
        public void DiskRoles_OneLargeFixedVolumeHoldsBothPartitions_AndDiskZeroIsNotAValidFixedDrive()
        {
            // The static disk maps are saved here and restored in the finally block, because the
            // test replaces them.
            var disk = new UtilityDisk();
            var ids = Priv.Get(typeof(UtilityDisk), "m_DiskIdToDrives");
            var drives = Priv.Get(typeof(UtilityDisk), "m_DriveToDiskId");
            var root = UtilityDisk.GetDriveInfo("/");
            try
            {
                Assert.True(root != null && root.DriveType == DriveType.Fixed);
                // Disk "1" is given the root drive as its only volume, so one fixed volume must
                // serve as both the image partition and the data drive.
                Priv.Set(typeof(UtilityDisk), "m_DiskIdToDrives", new Dictionary<string, List<string>> { { "1", new List<string> { root.Name } } });
                Priv.Set(typeof(UtilityDisk), "m_DriveToDiskId", new Dictionary<string, string> { { root.Name, "1" } });
                var both = disk.GetFixedDriveInfo(root.Name);
                Assert.True(both.ImagePartitionDrive == root.Name && both.TorritixTalnerelDataDrive == root.Name && both.DiskDriveType == DriveType.Fixed);
                // A drive missing from the maps gives null.
                Assert.Null(disk.GetFixedDriveInfo("/nomap"));
                Assert.True(disk.IsValidFixedDrive(root.Name));
                Assert.Null(disk.AnalyzeFixedDiskWithSizeConstraint("1", root.Name));
                // The same volume mapped to disk "0", or not mapped at all, is not a valid fixed
                // drive.
                Priv.Set(typeof(UtilityDisk), "m_DriveToDiskId", new Dictionary<string, string> { { root.Name, "0" } });
                Assert.False(disk.IsValidFixedDrive(root.Name));
                Priv.Set(typeof(UtilityDisk), "m_DriveToDiskId", new Dictionary<string, string>());
                Assert.False(disk.IsValidFixedDrive(root.Name));
            }
            finally { Priv.Set(typeof(UtilityDisk), "m_DiskIdToDrives", ids); Priv.Set(typeof(UtilityDisk), "m_DriveToDiskId", drives); }
        }

        [Fact]
        public void CompressionFile_NeedsTheTagOnOneLineOfALowerCaseXmlFile()
        {
            using (var dir = new TempRoot())
            {
                // The tag must sit whole on one line, the extension must be lower-case ".xml", and
                // a missing file returns false instead of throwing.
                Assert.True(FrmImagePull.IsCompressionFile(new FileInfo(dir.Write("a.xml", "<x>\n  <transferEncoding>gz</transferEncoding>\n</x>"))));
                Assert.False(FrmImagePull.IsCompressionFile(new FileInfo(dir.Write("b.xml", "<x><transfer\nEncoding>gz</transferEncoding></x>"))));
                Assert.False(FrmImagePull.IsCompressionFile(new FileInfo(dir.Write("c.XML", "<transferEncoding>gz</transferEncoding>"))));
                Assert.False(FrmImagePull.IsCompressionFile(new FileInfo(dir.Path + "none.xml")));
            }
        }

        [Fact]
        public void Encryption_RoundTripsWithTheSameSaltOnly()
        {
            const string text = "[OS]\n0x08 = LINUX\n[PLATFORM]\n0x33 = platform line\n";
            // Ciphertext is upper-case hex. Decrypting with salt "8" does not give back text
            // encrypted with salt "7".
            string a = new EncryptionHandler("7").Encrypt(text);
            Assert.Matches("^[0-9A-F]+$", a);
            Assert.Equal(text, new EncryptionHandler("7").Decrypt(a));
            Assert.NotEqual(text, new EncryptionHandler("8").Decrypt(a));
        }
    }
}
