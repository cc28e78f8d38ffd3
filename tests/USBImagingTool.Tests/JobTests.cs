/*
 * Drives the USB imaging window through each of its jobs end to end: startup, exit, view
 * switching, drive details, pull, push from a local file and from a network listing, clone,
 * settings, help and logging. Each test works on the one shared form through Ui.Run, reaches
 * private members through Priv, and then checks controls, files on temporary roots or the captured
 * dialog text. Most tests put back what they change in finally blocks, such as the running-task
 * flag, combo items, settings and private fields, so that later tests start from the same state.
 * Listing serves an image listing over HTTP for the network push test, and Login fills in and
 * submits the push view's login fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace USBImagingTool.Tests
{
    /// <summary>One short test per job, through the program's own window and handlers.</summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit creates a new JobTests for every test, so Ui.Start is called before each one.
        /// </summary>
        public JobTests() { Ui.Start(); }

        /// <summary>
        /// Walks the form's control tree on the UI thread and returns the first control of type T;
        /// if there are several of that type, only the first is ever used.
        /// </summary>
        static T View<T>() where T : Control { return Ui.Run(() => Ui.All(Ui.Form).OfType<T>().First()); }
        /// <summary>
        /// Searches all child controls for the named button and raises its click the way a user's
        /// click would, so the view's own handler and its checks run; it throws if no control has
        /// that name.
        /// </summary>
        static void Click(string name) { Ui.Run(() => ((Button)Ui.Form.Controls.Find(name, true)[0]).PerformClick()); }

        [Fact]
        public void Start_OpensTheWindowInTheNoDriveState()
        {
            // Polls until the title label shows the blue title resource, because startup may set
            // it some time after the form opens.
            Assert.True(Ui.WaitFor(() => Ui.Find("my_labelTorritixTitle").Text == Properties.Resources.LblBlueTorritixLabel), "title not restored");
            // The version label is built from the static s_MerlinVersion, so it needs no drive.
            Assert.Equal("Merlin Version " + MainForm.s_MerlinVersion, Ui.Find("lblmerlin").Text);
            Assert.Equal("0", Ui.Find("my_labelUsbCount").Text);
            // With no drive, the USB alert icon is shown and the drive-name label stays hidden.
            Assert.True(Ui.Run(() => Ui.Find("icousbalert").Visible && !Ui.Find("lblUSBname").Visible));
            // No startup dialog may report that the configuration file is missing.
            Assert.DoesNotContain(Ui.Dialogs.ToArray(), d => d.Contains("Configuration file is not available"));
            // The title timer fires on a pool thread: the title is set on the UI thread, cross-thread checks stay on.
            Ui.Run(() => Ui.Find("my_labelTorritixTitle").Text = "Scanning");
            // With the cross-thread check on, any direct write to a control from TimerTick off the
            // UI thread would throw.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // Called on the test thread, which takes the place of the pool thread the timer
                // uses, with null sender and arguments.
                Priv.Call(Ui.Form, "TimerTick", null, null);
                // The handler must not turn the check off to get its work done.
                Assert.True(Control.CheckForIllegalCrossThreadCalls);
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
            // The tick replaces the "Scanning" text with the title resource.
            Assert.Equal(Properties.Resources.LblBlueTorritixLabel, Ui.Find("my_labelTorritixTitle").Text);
        }

        [Fact]
        public void Exit_AsksWhileATaskRuns_AndStaysOnNo()
        {
            // Drains dialogs left by earlier tests, so the assertion below sees only this test's
            // dialogs.
            Ui.TakeDialogs();
            // Marks a pull as running; exit then has to ask before it closes.
            Ui.Run(() => Ui.Form.OnImagingTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, true)));
            // The finally clears the running task even if the click throws, so the flag does not
            // leak into later tests.
            try { Click("btnexit"); }
            finally { Ui.Run(() => Ui.Form.OnImagingTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false))); }
            Assert.Contains(Ui.TakeDialogs(), d => d.Contains("Exiting now may result in loss of data."));
            // The form is still visible, so the answer to the prompt kept the program open.
            Assert.True(Ui.Run(() => Ui.Form.Visible));
        }

        [Fact]
        public void Views_SwitchThroughTheTabButtons_AndAreRefusedWhileATaskRuns()
        {
            Ui.Run(() => View<FrmImagePush>().TaskComplete = "");
            // Switching to Pull first makes the following Push click a real change of view.
            Click("btnImagePull");
            Click("btnPush");
            // Each tab shows its own view and hides the one shown before it.
            Assert.True(Ui.Run(() => View<FrmImagePush>().Visible && !View<FrmImagePull>().Visible));
            Click("btnImageClone");
            Assert.True(Ui.Run(() => View<FrmCloneUSBKey>().Visible && !View<FrmImagePush>().Visible));
            Click("btnSettings");
            Assert.True(Ui.Run(() => View<DefaultSettingUserControl>().Visible && !View<FrmCloneUSBKey>().Visible));
            // While a task runs, a tab click is refused and the current view stays.
            Ui.Run(() => Ui.Form.OnImagingTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, true)));
            try
            {
                Click("btnImagePull");
                Assert.True(Ui.Run(() => View<DefaultSettingUserControl>().Visible && !View<FrmImagePull>().Visible));
            }
            finally { Ui.Run(() => Ui.Form.OnImagingTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false))); }
            // Once the task is cleared, the same click switches the view.
            Click("btnImagePull");
            Assert.True(Ui.Run(() => View<FrmImagePull>().Visible && !View<DefaultSettingUserControl>().Visible));
        }

        [Fact]
        public void DriveDetails_ShowTheAlertWithoutADrive_AndTheSizesOfTheSelectedOne()
        {
            // Refreshing with an empty combo shows the alert and hides the free-space label.
            Ui.Run(() => Ui.Form.btnRefresh_Click(this, EventArgs.Empty));
            Assert.True(Ui.Run(() => Ui.Find("lblusbalert").Visible && !Ui.Find("lblfreespace").Visible));
            // The root of the test machine's file system serves as the selected drive.
            var root = new DriveInfo("/");
            // Selecting the item raises the selection change that fills the size and name labels.
            Ui.Run(() => { Ui.Form.cmbBoxUSB.Items.Add(root.Name); Ui.Form.cmbBoxUSB.SelectedIndex = 0; });
            try
            {
                // Bytes are divided by 1073741824 (1024 cubed) and shown with one decimal;
                // 53687091200 bytes gives "50.0 GB".
                Assert.Equal(string.Format("{0:0.0}", root.TotalSize / 1073741824.0) + " GB", Ui.Find("lbltotalspace").Text);
                // The volume label is followed by the root in brackets, with backslashes removed;
                // label "Data" and root "E:\" give "Data (E:)".
                Assert.Equal((root.VolumeLabel + " (" + root.Name + ")").Replace("\\", ""), Ui.Find("lblUSBname").Text);
                Assert.EndsWith(" %", Ui.Find("lblcircle").Text);
            }
            finally { Ui.Run(() => Ui.Form.cmbBoxUSB.Items.Clear()); }

            // A volume event comes on a WMI thread: its work runs on the UI thread and refreshes the clone view shown.
            var clone = View<FrmCloneUSBKey>();
            // Stays null unless the event fires, and Assert.True on a null bool? fails, so the
            // check also catches an event that never fires.
            bool? onUi = null;
            System.ComponentModel.PropertyChangedEventHandler seen = (s, e) => onUi = !Ui.Form.InvokeRequired;
            // A stale source letter on the clone view, which the refresh should clear.
            Ui.Run(() => Priv.Set(clone, "m_sourceDriveLetter", "stale"));
            Ui.Form.TheEvents.DriveLetterChangeEvent += seen;
            // Called on the test thread in place of the WMI thread.
            try { Priv.Call(Ui.Form, "watcher_EventArrived", null, null); }
            finally { Ui.Form.TheEvents.DriveLetterChangeEvent -= seen; Ui.Run(() => Ui.Find("panelmain").Enabled = true); }
            // The drive-letter event was raised on the UI thread.
            Assert.True(onUi);
            // The clone view's source letter was reset to empty.
            Assert.Equal("", Ui.Run(() => (string)Priv.Get(clone, "m_sourceDriveLetter")));
        }

        [Fact]
        public void DrivesPanel_OpensAndHomeCloses()
        {
            // Refresh first, so the drives panel opens from a known state.
            Ui.Run(() => Ui.Form.btnRefresh_Click(this, EventArgs.Empty));
            Click("btnShowDrivesPanel");
            // The drives panel replaces the main task panel; Home in the finally closes it even if
            // the assertion fails.
            try { Assert.True(Ui.Run(() => Ui.Find("m_panelDrives").Visible && !Ui.Find("m_panelMainTask").Visible)); }
            finally { Click("btnHome"); }
            Assert.True(Ui.Run(() => !Ui.Find("m_panelDrives").Visible && Ui.Find("m_panelMainTask").Visible));
        }

        [Fact]
        public void Pull_FileStepsOnAKeyFolder()
        {
            // key plays the USB key and backup plays the backup location; the two Ui.Stage scopes
            // end when the block ends.
            using (var key = new TempRoot())
            using (var backup = new TempRoot())
            using (Ui.Stage("xmlfiles"))
            using (Ui.Stage("OS_PLATFORM"))
            {
                // Program folders and wloader.cfg next to user data in data/keep.txt, which has to
                // survive the pull.
                foreach (var d in new[] { "grub2/a", "initrd/a", "kernel/a", "EFI/a", "template/a", "wloader.cfg", "data/keep.txt" })
                    key.Write(d, "x");
                // Backs up the whole key into temp_data before anything is deleted.
                Assert.True(Utility.CopyDirectory(key.Path, backup.Path + "temp_data"));
                var usb = new PrepareUSB(key.Drive(), true, true, true);
                // Deleting the program contents leaves only the data folder.
                Assert.True(usb.DeleteMerlinContents());
                Assert.Equal(new[] { "data" }, Directory.GetFileSystemEntries(key.Path).Select(Path.GetFileName));
                // Copies the xmlfiles folder, 15 files, and OS_PLATFORM onto the key.
                Assert.True(usb.CopyXMLFiles());
                var xml = new DirectoryInfo(key.Path + "xmlfiles").GetFiles();
                Assert.Equal(15, xml.Length);
                // Every copied file except the Janus and ubuntu ones counts as a compression file.
                Assert.True(xml.Where(f => !f.Name.StartsWith("Janus") && !f.Name.StartsWith("ubuntu")).All(FrmImagePull.IsCompressionFile));
                Assert.True(File.Exists(key.Path + "OS_PLATFORM"));
                // Copying the backup back restores the user file with its content.
                Assert.True(Utility.CopyDirectory(backup.Path + "temp_data", key.Path));
                Assert.Equal("x", File.ReadAllText(key.Path + "data/keep.txt"));

                // Choosing a drive in the combo checks its version: this key has no initrd.
                var pull = View<FrmImagePull>();
                Ui.TakeDialogs();
                Ui.Run(() =>
                {
                    // Points the pull view at the key. The flag is reset to false so that the
                    // assertion proves the version check set it.
                    Priv.Set(pull, "m_DestDrive", key.Path);
                    Priv.Set(pull, "m_imgDataDrvDest", key.Drive());
                    MainForm.s_IsMerlinLowerVersionFound = false;
                    // Raises the combo's commit as a user's choice would, which starts the version
                    // check.
                    Priv.Call(Ui.Form.cmbBoxUSB, "OnSelectionChangeCommitted", EventArgs.Empty);
                });
                Assert.True(MainForm.s_IsMerlinLowerVersionFound);
                // The captured dialog has the pull title between bars, which shows the pull view
                // raised it.
                Assert.Contains(Ui.TakeDialogs(), d => d.Contains("|" + Properties.Resources.LblAppTitlePull + "|"));
                // Puts back the pull view's drive fields and the version flag for later tests.
                Ui.Run(() => { Priv.Set(pull, "m_DestDrive", ""); Priv.Set(pull, "m_imgDataDrvDest", null); MainForm.s_IsMerlinLowerVersionFound = false; });

                // A restore that fails (a file on the key where the backup has a folder) keeps the backup.
                Directory.Delete(key.Path + "data", true);
                // A file named data now sits where the backup has a folder, so copying the backup
                // back cannot succeed.
                key.Write("data", "new");
                // The setting is saved so the finally can put it back.
                string oldBackup = Properties.Settings.Default.TempBackUpPath;
                var preserve = Ui.Run(() => (CheckBox)Priv.Get(pull, "chkPreserveKeyContents"));
                try
                {
                    Properties.Settings.Default.TempBackUpPath = backup.Path;
                    // Runs the restore worker body directly, with the key path as its argument.
                    Ui.Run(() => { Priv.Set(pull, "m_imgDataDrvDest", key.Drive()); Priv.Call(pull, "bgWorkerRestoreDrive_DoWorkNEW", key.Path); });
                    Assert.Equal(EBackupAndFormatResult.RestoreFailed, Priv.Get(pull, "backupAndFormatRes"));
                    // After the failed restore, the backup copy is still in place.
                    Assert.Equal("x", File.ReadAllText(backup.Path + "temp_data/data/keep.txt"));

                    // Configure with the backup folder on the chosen drive stops, and frees the task and the drive controls.
                    Ui.Run(() => { Priv.Set(pull, "m_DestDrive", "/"); preserve.Checked = true; pull.btnCreateUSBKey_Click(pull, EventArgs.Empty); });
                    // The refused configure leaves no task running and the refresh button and
                    // drive combo enabled.
                    Assert.True(Ui.Run(() => !Ui.Form.TaskInProgress && Ui.Form.btnRefresh.Enabled && Ui.Form.cmbBoxUSB.Enabled));
                }
                finally
                {
                    Properties.Settings.Default.TempBackUpPath = oldBackup;
                    // Unchecks preserve, clears the drive fields and ends the pull task for later
                    // tests.
                    Ui.Run(() => { preserve.Checked = false; Priv.Set(pull, "m_DestDrive", ""); Priv.Set(pull, "m_imgDataDrvDest", null); Ui.Form.OnImagingTaskStatusChanged(this, new ImagingTaskInProgress_EventArgs(EImagingTask.ImagePull, false)); });
                }
            }
        }

        [Fact]
        public void PushLocal_AddsAnImageAndWritesItToTheKey()
        {
            using (var src = new TempRoot())
            using (var key = new TempRoot())
            {
                // A minimal commandsXml with an image type and a master key, in a folder named
                // Img, which becomes the image name.
                string file = src.Write("Img/commandsXml.xml", "<?xml version=\"1.0\"?><imageType>x</imageType><commandSet><masterKey>01010833</masterKey></commandSet>");
                var list = new TalnerelImageDetailsList();
                // No listed image is named Img, so the parsed image is added at the end.
                var image = list.AddNewImage(file, EArchTypeSelected.X86);
                Assert.True(image.IsInitialised, image.LastErrorCode.ToString());
                Assert.Equal(1, list.Count);
                // Writing needs a ProgressBar, so it runs on the UI thread.
                bool added = Ui.Run(() => image.AddImageToUSBKey(key.Drive(), new ProgressBar()));
                Assert.True(added);
                // Single also proves that exactly one commandsXml was written to the key.
                string written = Directory.GetFiles(key.Path, "commandsXml.xml", SearchOption.AllDirectories).Single();
                Assert.Contains("<masterKey>01010833</masterKey>", File.ReadAllText(written));
                var onKey = new TalnerelImageDetailsList();
                // Reading the key back finds the image, marked as present on the drive and typed
                // LINUX.
                Assert.True(onKey.LoadImagesFromDrive(key.Path));
                Assert.True(onKey.Count == 1 && onKey[0].ExistInDrive && onKey[0].OsType == OSType.LINUX);

                // An image whose OS file is missing is not added, even with the bar left full by an earlier copy.
                var noOs = list.AddNewImage(src.Write("NoOs/commandsXml.xml", "<commandSet><masterKey>01010833</masterKey><c><source><location>os.img</location></source><a><b><d><drive/></d></b></a></c></commandSet>"), EArchTypeSelected.X86);
                // The file parses and is flagged as having an OS, even though os.img does not
                // exist.
                Assert.True(noOs.IsInitialised && noOs.OS);
                // The progress bar already at 100 must not make the add report success.
                Assert.False(Ui.Run(() => noOs.AddImageToUSBKey(key.Drive(), new ProgressBar { Value = 100 })));

                // Without its OS, the image loses the command envelope that writes mbr.img, not the first one.
                var doc = new System.Xml.XmlDocument();
                // Two envelopes: the first writes os.img, the second writes mbr.img to an mbr
                // element.
                doc.LoadXml("<commandsXml><commandSet><commandEnvelope><c><source><location>os.img</location></source></c></commandEnvelope><commandEnvelope><c><source><location>mbr.img</location></source><w><t><d><mbr/></d></t></w></c></commandEnvelope></commandSet></commandsXml>");
                // RemoveMBR runs for a WES7 image, with the key path and the document.
                Priv.Call(new TalnerelImageDetails { OsType = OSType.WES7, ImageName = "W" }, "RemoveMBR", key.Path, doc);
                Assert.True(doc.InnerXml.Contains("os.img") && !doc.InnerXml.Contains("mbr.img"), doc.InnerXml);

                // Remove: a click on the row's Remove cell marks the image and hides its row.
                var push = View<FrmImagePush>();
                // The grid is fetched once and then used only inside Ui.Run.
                var grid = Ui.Run(() => (DataGridView)Priv.Get(push, "dataGridViewImagesPush"));
                Ui.Run(() =>
                {
                    // Starts from an empty grid and no hidden rows, so the counts below come from
                    // this test alone.
                    grid.Rows.Clear();
                    push.HiddenRows = 0;
                    Priv.Set(push, "m_imageNodeList", onKey);
                    // GetMethod with an explicit parameter list selects the AddImageInfoToGrid
                    // overload that takes one TalnerelImageDetails.
                    typeof(FrmImagePush).GetMethod("AddImageInfoToGrid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(TalnerelImageDetails) }, null).Invoke(push, new object[] { onKey[0] });
                    // Disabled first, so the later check proves that the click enabled it.
                    push.btnUpdateUSBKeyPush.Enabled = false;
                    // Column 5 is the row's Remove cell.
                    grid.CurrentCell = grid.Rows[0].Cells[5];
                    Priv.Call(grid, "OnCellClick", new DataGridViewCellEventArgs(5, 0));
                });
                Assert.True(onKey[0].ToBeDeleted);
                // The row is hidden but not deleted, and HiddenRows counts it.
                Assert.True(Ui.Run(() => !grid.Rows[0].Visible && grid.Rows.Count == 1 && push.HiddenRows == 1));
                // The path label shows the name of the removed image.
                Assert.Equal(onKey[0].ImageName, Ui.Run(() => ((Label)Priv.Get(push, "lblPath")).Text));
                // The marked image is still listed, and Update carries out its removal from the key.
                Assert.True(Ui.Run(() => push.btnUpdateUSBKeyPush.Enabled));

                // Restore after the format: a root file that cannot be copied back fails it and keeps the backup.
                string old = Properties.Settings.Default.TempBackUpPath;
                try
                {
                    // The backup root is src, so the restore reads src/temp_data.
                    Properties.Settings.Default.TempBackUpPath = src.Path;
                    src.Write("temp_data/a.txt", "a");
                    src.Write("temp_data/Dir/b.txt", "b");
                    Directory.CreateDirectory(key.Path + "a.txt/a.txt"); // a folder where a.txt goes back (Mono copies into one level)
                    // The restore worker body runs directly against the key.
                    Ui.Run(() => { Priv.Set(push, "m_imgDataDrvDest", key.Drive()); Priv.Call(push, "bgWorkerRestoreDrive_DoWorkNEW", key.Path); });
                    Assert.Equal(EBackupAndFormatResult.RestoreFailed, Priv.Get(push, "backupAndFormatRes"));
                    // After the failed restore, the backed-up root file is still there.
                    Assert.True(File.Exists(src.Path + "temp_data/a.txt"));
                }
                finally { Properties.Settings.Default.TempBackUpPath = old; Ui.Run(() => Priv.Set(push, "m_imgDataDrvDest", null)); }
            }
        }

        /// <summary>Serves a directory listing and the image files on 127.0.0.1 until disposed.</summary>
        internal sealed class Listing : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;
            public Listing(string key, params string[] files)
            {
                // Binding a TcpListener to port 0 gets a free loopback port; it is stopped so that
                // HttpListener can take that port.
                int port = 0;
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
                // HttpListener prefixes must end with a slash.
                Url = "http://127.0.0.1:" + port + "/img/";
                listener.Prefixes.Add(Url);
                listener.Start();
                // A background thread answers requests. Closing the listener makes GetContext
                // throw, and the empty catch then ends the loop.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var c = listener.GetContext();
                            // Substring(5) strips "/img/", leaving the file name, or "" for the
                            // listing itself.
                            string name = c.Request.Url.AbsolutePath.Substring(5);
                            // The listing is a list of anchor links, and any file request gets a
                            // commandSet holding the given master key.
                            string body = name == "" ? string.Concat(files.Select(f => "<A HREF=\"/img/" + f + "\">" + f + "</A><br>")) : "<commandSet><masterKey>" + key + "</masterKey></commandSet>";
                            var bytes = Encoding.ASCII.GetBytes(body);
                            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            c.Response.Close();
                        }
                    }
                    catch { }
                }) { IsBackground = true }.Start();
            }
            /// <summary>
            /// Closing the listener also stops the serving thread.
            /// </summary>
            public void Dispose() { listener.Close(); }
        }

        /// <summary>
        /// Picks the architecture radio button, fills in the URL and credentials, clicks Login, and
        /// returns the view's ConfigUrl entries joined with ";".
        /// </summary>
        internal static string Login(FrmImagePush push, string url, bool x64)
        {
            return Ui.Run(() =>
            {
                ((RadioButton)Priv.Get(push, x64 ? "rdbtnx64" : "rdbtnX86")).Checked = true;
                ((TextBox)Priv.Get(push, "txtNetwork")).Text = url;
                ((TextBox)Priv.Get(push, "txtUsername")).Text = "user";
                ((TextBox)Priv.Get(push, "txtPassword")).Text = "pw";
                Priv.Call(push, "btnLogin_Click", push, EventArgs.Empty);
                return string.Join(";", ((System.Collections.Generic.List<string>)Priv.Get(push, "ConfigUrl")).ToArray());
            });
        }

        [Fact]
        public void PushNetwork_ListsTheServersImage_AndWritesTheKeysNetworkConfig()
        {
            var push = View<FrmImagePush>();
            using (var server = new Listing("01010833", "commandsXml.xml"))
            using (var key = new TempRoot())
            using (var data = new TempRoot())
            {
                key.Write("template/arch.txt", "");
                // One config entry: the image URL, user, password and COMMON=0, joined by ">>>".
                Assert.Equal(server.Url + "commandsXml.xml>>>user>>>pw>>>COMMON=0", Login(push, server.Url, false));
                Ui.Run(() =>
                {
                    // The image and data drive uses key for both of the first two paths and data
                    // for the data drive.
                    Priv.Set(push, "m_imgDataDrvDest", new TalnerelImageAndDataDrive("1", key.Path, key.Path, data.Path, DriveType.Fixed));
                    // CreatePath writes the network config to the key and to the data drive.
                    Priv.Call(push, "CreatePath");
                });
                // The key is the byte length of initrdx.pxe as a decimal string, which is how
                // ToolUtility.init sets Salt.
                string salt = new FileInfo(Path.Combine(Ui.Dir, "initrd/initrdx.pxe")).Length.ToString();
                string config = new EncryptionHandler(salt).Decrypt(File.ReadAllText(key.Path + "networkconfigfiles/networkconfig"));
                // Decrypted fields are separated by newlines and begin with server, user,
                // password, PULL and COMMON.
                Assert.StartsWith("SERVER=" + server.Url + "commandsXml.xml\nUSERNAME=user\nPASSWORD=pw\nPULL=0\nCOMMON=0\n", config);
                Assert.Equal(new[] { server.Url + "commandsXml.xml" }, File.ReadAllLines(key.Path + "networkconfigfiles/networkpath.txt"));
                // arch.txt records x86, because the 32-bit radio button was chosen at login.
                Assert.Equal("x86", File.ReadAllText(key.Path + "template/arch.txt"));
                Assert.True(File.Exists(data.Path + "networkconfigfiles/networkconfig"));

                // A 64-bit key with no network config yet, switched to 32 bit: its EFI folder goes.
                Directory.Delete(key.Path + "networkconfigfiles", true);
                key.Write("EFI/a", "x");
                // A Yes answer confirms the switch to 32 bit.
                Ui.Answer = DialogResult.Yes;
                // The reflection call wraps any exception; only the removal of EFI is checked.
                try { Ui.Run(() => Priv.Call(push, "Configure32Bit")); } catch (System.Reflection.TargetInvocationException) { }
                finally { Ui.Answer = DialogResult.None; }
                Assert.False(Directory.Exists(key.Path + "EFI"));

                // A network folder without its path list shows no network paths.
                Directory.CreateDirectory(key.Path + "networkconfigfiles");
                // The network folder has no networkpath.txt.
                Ui.Run(() => Priv.Call(push, "ShowNetworkImagesPush"));
                Assert.Equal(0, Ui.Run(() => ((DataGridView)Priv.Get(push, "NetworkImagesDataGrid")).Rows.Count));
            }
        }

        [Fact]
        public void Clone_OpensTheView_AndCopiesAnImageWithItsRsp()
        {
            Click("btnImageClone");
            Assert.True(Ui.Run(() => View<FrmCloneUSBKey>().Visible));
            Click("btnImagePull");
            using (var src = new TempRoot())
            using (var dst = new TempRoot())
            {
                // The rsp lies beside the image folder, one level above its commandsXml.
                src.Write("Img/Img/commandsXml.xml", "<commandSet/>");
                src.Write("Img/Img.rsp", "rsp");
                Assert.True(Utility.CopyDirectory(src.Path + "Img/Img", dst.Path + "Img/Img"));
                // Copies the rsp found next to the source folder to the same place next to the
                // destination folder.
                Assert.True(Utility.CopyRspUponInspection(src.Path + "Img/Img", dst.Path + "Img/Img", "Img"));
                Assert.Equal("rsp", File.ReadAllText(dst.Path + "Img/Img.rsp"));
                Assert.True(File.Exists(dst.Path + "Img/Img/commandsXml.xml"));

                // A source with a network folder but no path list shows no network paths.
                var clone = View<FrmCloneUSBKey>();
                var tabs = Ui.Run(() => (TabControl)Priv.Get(clone, "tabControlClone"));
                Directory.CreateDirectory(src.Path + "networkconfigfiles");
                // Selects src as the drive and the second tab, which the toggle then loads.
                Ui.Run(() => { Ui.Form.cmbBoxUSB.Items.Add(src.Path); Ui.Form.cmbBoxUSB.SelectedIndex = 0; tabs.SelectedIndex = 1; });
                try { Ui.Run(() => Priv.Call(clone, "CloneTabControl_Toggle", tabs, EventArgs.Empty)); }
                finally { Ui.Run(() => { Ui.Form.cmbBoxUSB.Items.Clear(); tabs.SelectedIndex = 0; }); }
                Assert.Equal(0, Ui.Run(() => ((DataGridView)Priv.Get(clone, "NetworkImagesGridClone")).Rows.Count));

                // A source refresh without a drive shows its error and leaves the drive list and refresh usable.
                Ui.Run(() => { Ui.Form.btnRefresh.Enabled = true; Ui.Form.cmbBoxUSB.Enabled = true; Priv.Call(clone, "ExecuteRefreshSource"); });
                // A refresh that fails leaves the drive list and the refresh button usable.
                Assert.True(Ui.Run(() => Ui.Form.btnRefresh.Enabled && Ui.Form.cmbBoxUSB.Enabled));

                // A clone whose work threw ends as a failure and enables the Clone button for a retry (the
                // task area is enabled as it is with a drive present).
                var cloner = Priv.Get(clone, "m_cloneUSBKey");
                var button = Ui.Run(() => (Button)Priv.Get(clone, "btnCloneUSBKey"));
                var panel = Ui.Find("panelmain");
                // The panel state is kept so the finally can put it back.
                bool panelWas = Ui.Run(() => panel.Enabled);
                // Marks the USB as configured, as it is when a drive is present.
                Utility.m_bIsUSBConfigured = true;
                try
                {
                    // Completes the clone with an IOException as its error.
                    Ui.Run(() => { panel.Enabled = true; Priv.Call(cloner, "BackgroundWorkerClone_RunWorkerCompleted", cloner, new System.ComponentModel.RunWorkerCompletedEventArgs(null, new IOException("copy failed"), false)); });
                    // The progress label shows the exception's message.
                    Assert.Equal("copy failed", Ui.Run(() => ((Label)Priv.Get(clone, "lblPrgsBarDisplayText")).Text));
                    // A control reads as disabled while its parent is disabled, so the panel is
                    // enabled again before the button's own state is read.
                    Assert.True(Ui.Run(() => { panel.Enabled = true; return button.Enabled; }));
                }
                finally { Utility.m_bIsUSBConfigured = false; Ui.Run(() => { button.Enabled = false; panel.Enabled = panelWas; }); }
            }
        }

        [Fact]
        public void Settings_BackupPathIsSavedAndReadBack()
        {
            string old = Properties.Settings.Default.TempBackUpPath;
            try
            {
                // The trailing backslash stays part of the saved path.
                Properties.Settings.Default.TempBackUpPath = "/tmp/backup\\";
                Properties.Settings.Default.Save();
                Properties.Settings.Default.Reload();
                Assert.Equal("/tmp/backup\\", Properties.Settings.Default.TempBackUpPath);
                // temp_data is appended directly to the setting, with no separator added.
                Assert.Equal("/tmp/backup\\temp_data", FrmImagePull.GetBackupPath());
                Properties.Settings.Default.TempBackUpPath = "";
                // An empty setting falls back to the program folder plus "\temp_data".
                Assert.Equal(Application.StartupPath + "\\temp_data", FrmImagePull.GetBackupPath());
                // The shipped default is a folder that exists, so the backup-space check runs to its answer.
                Properties.Settings.Default.TempBackUpPath = (string)Properties.Settings.Default.Properties["TempBackUpPath"].DefaultValue;
                var pull = View<FrmImagePull>();
                var root = new DriveInfo("/");
                Ui.Run(() => Priv.Set(pull, "m_DestDrive", "/"));
                // Expected true only when free space exceeds used space; with 100 GB total and 40
                // GB free, 40 > 60 is false.
                try { Assert.Equal(root.TotalFreeSpace > root.TotalSize - root.TotalFreeSpace, Ui.Run(() => (bool)Priv.Call(pull, "IsRequiredBackupSpaceAvailable"))); }
                finally { Ui.Run(() => Priv.Set(pull, "m_DestDrive", "")); }
            }
            finally { Properties.Settings.Default.TempBackUpPath = old; Properties.Settings.Default.Save(); }
        }

        [Fact]
        public void HelpAndAbout_OpenThePageOrSayWhy_AndShowTheAboutBox()
        {
            Ui.TakeDialogs();
            Ui.Run(() => ((ToolStripMenuItem)Priv.Get(Ui.Form, "Content_About")).PerformClick());
            // The About item opens a dialog captured as "AboutBox|".
            Assert.Contains(Ui.TakeDialogs(), d => d.StartsWith("AboutBox|"));
            Assert.True(File.Exists(Path.Combine(Ui.Dir, "help/index.html")));
            // While help is staged, any dialog raised by the help click has to mention an internet
            // browser.
            using (Ui.Stage("help"))
                Ui.Run(() => ((ToolStripMenuItem)Priv.Get(Ui.Form, "Contents_Help")).PerformClick());
            // Assert.All also passes with no dialogs, which is the case when the page opens.
            Assert.All(Ui.TakeDialogs(), d => Assert.Contains("internet browser", d));
        }

        [Fact]
        public void LogFile_IsWrittenBesideTheProgram()
        {
            var now = DateTime.Now;
            // The log is named USBImagingTool_ followed by the two-digit month, the two-digit day
            // and the year; month 3, day 5 gives "0305" before the year.
            string log = Application.StartupPath + "/USBImagingTool_" + now.Month.ToString("D2") + now.Day.ToString("D2") + now.Year + ".log";
            LogHandler.LogMessage(MSGTYPE.MSGERR, "log job check");
            var last = File.ReadAllLines(log).Last();
            // Time with milliseconds, a tab, the type as "1 ", a tab, then a space and the
            // message.
            Assert.Matches(@"^\d\d:\d\d:\d\d:\d{3}\t1 \t log job check$", last);
            // Some line of the log holds the version header.
            Assert.Contains(File.ReadAllLines(log), l => l.Contains("*** Version : "));
        }
    }
}
