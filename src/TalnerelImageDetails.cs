/*
 * Describes one imaging package and moves it onto, or removes it from, a USB drive. ParseRspFile
 * or ParseCommandsXmlFile loads the package's command XML. ParseCommandsXml then checks the
 * masterKey's platform code, OS code and architecture and sets the OS, BIOS, CMOS, data-partition
 * and disk flags. IsInitialised becomes true only after a successful parse, and the public add,
 * update and delete methods fail without it. AddImageToUSBKey copies the chosen parts, running the
 * OS copy on a BackgroundWorker while the calling thread pumps messages, and strips unchosen parts
 * from the XML before writing it to the drive. UpdateImageOnUSBKey strips parts from an image
 * already on the drive, and DeleteImageInUSBKey removes its folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
namespace USBImagingTool
{
    /// <summary>
    /// Each instance holds one image. Its public fields are read and written by the caller as well
    /// as by the parse and copy methods. The OS copy keeps per-call state in the fields
    /// progressBar, resetEvent and osCopied rather than in locals, because the worker handlers and
    /// progress callbacks must reach them.
    /// </summary>
    public class TalnerelImageDetails
    {
        private delegate void ProgressBarUpdateDelegate(OSCopyParam copyParam);

        /// <summary>
        /// Set by the parse methods, either from the rsp file name without its extension or from
        /// the name of the folder holding the commands XML. The add, update and delete paths build
        /// the image folder on the drive as the drive root plus this name.
        /// </summary>
        public string ImageName = "";
        /// <summary>
        /// After parsing this is the path of the source rsp or commands XML. AddImageToUSBKey
        /// repoints it at the commandsXml.xml written on the drive, and UpdateImageOnUSBKey may
        /// rebase it onto another drive letter when the file is not found.
        /// </summary>
        public string FullPath = "";
        /// <summary>
        /// Kind of file that was parsed, RSP or XML here. AddImageToUSBKey chooses its source and
        /// destination folder layout by this value.
        /// </summary>
        public EFileType Filetype = EFileType.INVALID;
        /// <summary>
        /// XML when the package carries exactly one CommandInterim element or came through
        /// ParseRspFile, otherwise I2D. After a successful add, the source folder of an I2D image
        /// is deleted.
        /// </summary>
        public EImageType ImageType = EImageType.INVALID;
        /// <summary>
        /// Set by GetOSType from two characters of the masterKey. It drives the architecture
        /// checks, the disk-based decision, which XML tag holds the OS data, and which OS types
        /// skip the MBR steps.
        /// </summary>
        public OSType OsType = OSType.INVALID;
        /// <summary>
        /// Architecture chosen by the caller through SetImageArch. When it is None,
        /// ParseCommandsXml infers a value and stores it here, so later parses on the same object
        /// use the inferred value. ParseRspFile refuses to run while it is None.
        /// </summary>
        private EArchTypeSelected m_objEImageArch = EArchTypeSelected.None;

        /// <summary>
        /// True for the disk-based OS types listed in ParseCommandsXml. The OS is then read from
        /// drive elements instead of partition elements, and UpdateDataPartition returns without
        /// changing the XML.
        /// </summary>
        public bool DiskBased = false;
        public long Size = 0;
        /// <summary>
        /// The OS, BIOS and CMOS flags start from what ParseCommandsXml finds in the package. The
        /// add and update paths copy a part whose flag is true and remove it from the XML and drive
        /// when it is false, so a caller clearing a flag drops that part.
        /// </summary>
        public bool OS = false;
        public bool BIOS = false;
        public bool CMOS = false;
        /// <summary>
        /// Data-partition mode read by GetPartitionData from the preserve and create tags. The ARM
        /// and download-from-server branches of ParseCommandsXml set it to PreserveExisting.
        /// </summary>
        public EDataPartition DataPartition = EDataPartition.PreserveExisting;
        /// <summary>
        /// True for packages accepted by the ARM branches of ParseCommandsXml. AddImageToUSBKey
        /// then copies the whole source folder tree instead of copying BIOS, CMOS and OS one by
        /// one.
        /// </summary>
        public bool ARMImage = false;
        /// <summary>
        /// Set when the rsp text holds CopyFrom=Common. The OS and BIOS files then come from a
        /// common folder beside the rsp, and the destination gains an extra nested folder level.
        /// </summary>
        public bool CommonImage = false;

        //GUI Related
        public bool ExistInDrive = false;
        public bool ToBeDeleted = false;
        public bool IsEdited = false;

        /// <summary>
        /// Reset to false at the start of each parse and set true only when parsing succeeds. The
        /// add, update and delete methods throw into their own catch when it is false, so they
        /// return false.
        /// </summary>
        public bool IsInitialised = false;

        private FrmI2DConvertProgress frmI2DConvert = null;
        private BackgroundWorker bgWorkerConvertI2DFile = null;

        /// <summary>
        /// Records the reason for the latest parse failure. A successful parse does not reset it.
        /// </summary>
        public ErrorCode LastErrorCode = ErrorCode.NO_ERROR;

        /// <summary>
        /// The 64-bit security keys that the push view's network login refuses for 32 bit. With
        /// 01010E36, they are the keys accepted for 64 bit.
        /// </summary>
        internal static readonly string[] SecurityKeys64Bit = { "01090737", "01090837", "01091237", "010A0839", "010A0739", "010A1239", "01011536", "010A073B", "010A153B", "010A123B", "010A073C", "010A153C", "010A123C", "010A083C" };

        /// <summary>
        /// True when an image whose security key holds this text does not suit the chosen bit
        /// mode: a 64-bit key at 32 bit, or at 64 bit a key with neither a 64-bit key nor 01010E36.
        /// </summary>
        internal static bool IsSecurityKeyArchMismatch(string securityKey, bool is64Bit)
        {
            // Matching is by substring, so a longer key that embeds a listed value counts as
            // listed. For example, X01090737Y is a 64-bit key here, while the X64 check in
            // ParseCommandsXml compares whole keys only.
            bool listed = SecurityKeys64Bit.Any(key => securityKey.Contains(key));
            // Worked cases: a listed key at 32 bit gives true. At 64 bit, a key holding 01010E36
            // but none of the listed values gives !false && !true, which is false, so it is
            // accepted.
            return is64Bit ? !listed && !securityKey.Contains("01010E36") : listed;
        }

        #region TalnerelImageDetails constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TalnerelImageDetails()
        {
            // The worker is created once per object. AddImageToUSBKey attaches its handlers before
            // each run and OnFileCopyWorkCompleted detaches them again, so repeated adds on one
            // object do not stack handlers.
            _fileCopyWorker = new BackgroundWorker();
            
            // OnCustomCopyProgressChanged passes this delegate to BeginInvoke, so progress
            // reported on the copy thread reaches HandleOnProgressChanged on the progress bar's
            // own thread.
            this.OnProgressChanged += this.HandleOnProgressChanged;
        }
        #endregion
        #region SetImageArch

        /// <summary>
        /// Must be given a value other than None before ParseRspFile is called; otherwise that call
        /// fails with INVALID_FILE.
        /// </summary>
        public void SetImageArch(EArchTypeSelected imageArch)
        {
            m_objEImageArch = imageArch;
        }

        #endregion

        #region GetImageArch

        /// <summary>
        /// Returns the architecture chosen by the caller, or the one inferred by ParseCommandsXml
        /// when the choice was None.
        /// </summary>
        public EArchTypeSelected GetImageArch()
        {
            return m_objEImageArch;
        }

        #endregion

        #region File Copy Work
        /// <summary>
        /// Async Work completion call back
        /// </summary>
        /// <param name="sender">worker instance</param>
        /// <param name="e">Arguments informing about work completion</param>

        private void OnFileCopyWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // AddImageToUSBKey judges the OS copy by this result.
            this.osCopied = e.Result != null && (bool)e.Result;
            // The result is null when DoFileCopyWork got no argument. Nothing is logged in that
            // case, and osCopied was already set to false above.
            if (e.Result != null)
            {
                bool bRes = (bool)e.Result;
                if (!bRes)
                {
                    LogHandler.LogMessage("Failed to copy OS");
                }
                else
                {
                    LogHandler.LogMessage("Copied OS");
                }
            }

            // Detaching all three handlers here lets the next AddImageToUSBKey attach them again
            // without each event firing twice.
            this._fileCopyWorker.DoWork -= this.DoFileCopyWork;
            this._fileCopyWorker.ProgressChanged -= this._fileCopyWorker_ProgressChanged;
            this._fileCopyWorker.RunWorkerCompleted -= this.OnFileCopyWorkCompleted;

            // Setting the event ends the polling loop in AddImageToUSBKey. When the worker is
            // started from the UI thread, this completion handler is posted back to that thread,
            // so it can only run because that loop pumps messages with Application.DoEvents
            // instead of blocking.
            if (this.resetEvent != null)
                this.resetEvent.Set();
        }

        /// <summary>
        /// This can be used to provide progress feedback of the operation 
        /// being done in the worker thread where the status of Image download will be informed.
        /// </summary>
        /// <param name="sender">worker instance</param>
        /// <param name="e">Amount of progress made. ProgressEventArgs</param>
        private void _fileCopyWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Bound to HandleOnProgressChanged in the constructor and posted through BeginInvoke by
        /// OnCustomCopyProgressChanged.
        /// </summary>
        private ProgressChangeDelegate OnProgressChanged;
        private BackgroundWorker _fileCopyWorker;
        /// <summary>
        /// Set from the copy parameter by CopyFileToTarget just before each file copy, because the
        /// progress callbacks receive only a percentage and a cancel flag and must find the bar
        /// here.
        /// </summary>
        private ProgressBar progressBar;
        /// <summary>
        /// Created fresh for each OS copy in AddImageToUSBKey, set by OnFileCopyWorkCompleted, and
        /// disposed after the wait loop ends.
        /// </summary>
        private AutoResetEvent resetEvent;
        /// <summary>
        /// Written by OnFileCopyWorkCompleted and read by AddImageToUSBKey after the wait, to
        /// decide whether the add carries on to the MBR and the XML writes.
        /// </summary>
        private bool osCopied;

        private void HandleOnProgressChanged(double percentage, ref bool cancel)
        {
            // Acts only on the bar's own thread (InvokeRequired false) and only when no cancel was
            // requested. Calls from other threads are ignored here.
            if (this.progressBar != null && this.progressBar.InvokeRequired == false && cancel == false)
            {
                // The percentage is truncated and then capped at Maximum. For example, 104.7 with
                // Maximum 100 becomes 104 and then 100, so setting Value cannot exceed the bar's
                // range at the top.
                int p = (int)percentage;
                if (p > this.progressBar.Maximum)
                {
                    p = this.progressBar.Maximum;
                }
                    this.progressBar.Value = p;
            }
        }       

        /// <summary>
        /// Copies OS from source dir to destination dir.
        /// </summary>
        /// <param name="sender">worker instance</param>
        /// <param name="e">Argument informing info for source, destination and source folders.</param>
        private void DoFileCopyWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The copy result is stored both in e.Result, which
            // OnFileCopyWorkCompleted reads, and in copyParam.Res. With no argument, neither is
            // set.
            if (e != null && e.Argument != null)
            {
                OSCopyParam copyParam = (OSCopyParam)e.Argument;
                if (!CopyOS(copyParam))
                {
                    e.Result = false;
                    copyParam.Res = false;
                    return;
                }
                else
                {
                    e.Result = true;
                    copyParam.Res = true;
                    return;
                }
            }
        }
        #endregion
        #region RemoveBIOS

        private void RemoveBIOS(string selectedDrive, XmlDocument xmlDoc)
        {
            // The selected drive is split on backslashes and only the first piece is used. For
            // example, G:\ gives G:, so the image folder becomes G:\ImageName\.
            char[] splitter = {'\\'};
            string[] drives = selectedDrive.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            XmlNodeList nodeList = null;
            // Only the first bios element is handled. Its file name is read from source/location
            // under the element's grandparent.
            nodeList = xmlDoc.GetElementsByTagName("bios");
            if (nodeList != null && nodeList.Count > 0)
            {
                string biosPath = drives[0] + "\\" + this.ImageName + "\\";

                XmlNode nameNode = nodeList[0].SelectSingleNode("../../source/location");
                if (nameNode != null)
                {
                    // GetPathInsideDirectory throws if the location leads outside the image
                    // folder. A missing file is skipped, so only the XML entry is removed.
                    biosPath = GetPathInsideDirectory(biosPath, nameNode.InnerText);
                    if (File.Exists(biosPath))
                        File.Delete(biosPath);
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "BIOS name not available in XML file.");
                }
                nameNode = null;

                // Removing the element three levels above the bios tag drops the whole entry that
                // holds it, together with its source. This runs even when the location node was
                // missing, so the XML never keeps a BIOS entry after this call.
                XmlNode node = nodeList[0].ParentNode.ParentNode.ParentNode;
                node.ParentNode.RemoveChild(node);
                node = null;
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for BIOS not available in XML file.");
            }
            nodeList = null;
        }

        #endregion
        #region RemoveCMOS

        private void RemoveCMOS(string selectedDrive, XmlDocument xmlDoc)
        {
            char[] splitter ={ '\\' };
            string[] drives = selectedDrive.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            XmlNodeList nodeList = null;
            nodeList = xmlDoc.GetElementsByTagName("cmos");
            if (nodeList != null && nodeList.Count > 0)
            {
                // Same path rule as RemoveBIOS: the first segment of the selected drive, plus
                // ImageName, forms the folder in which the CMOS file named by the first cmos
                // element's source location is looked for.
                string cmosPath = drives[0] + "\\" + this.ImageName + "\\";

                XmlNode nameNode = nodeList[0].SelectSingleNode("../../source/location");
                if (nameNode != null)
                {
                    cmosPath = GetPathInsideDirectory(cmosPath, nameNode.InnerText);
                    if (File.Exists(cmosPath))
                        File.Delete(cmosPath);
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "CMOS name not available in XML file.");
                }
                nameNode = null;

                // As with BIOS, the entry three levels above the cmos tag is removed whether or
                // not its file was found.
                XmlNode node = nodeList[0].ParentNode.ParentNode.ParentNode;
                node.ParentNode.RemoveChild(node);
                node = null;
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for CMOS not available in XML file.");
            }
            nodeList = null;
        }
        #endregion
        #region RemoveOS

        private void RemoveOS(string selectedDrive, XmlDocument xmlDoc)
        {
            char[] splitter = {'\\'};
            string[] drives = selectedDrive.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            XmlNodeList nodeList = null;

            string nodeName = "";
            // Linux images keep their OS data in drive elements and all other types in partition
            // elements. In both cases the source location sits four levels above each element.
            if(this.OsType  == OSType.LINUX)
                nodeName = "drive";
            else 
                nodeName = "partition";

            nodeList = xmlDoc.GetElementsByTagName(nodeName);
            if (nodeList != null && nodeList.Count > 0)
            {
                // Every matching element's file is deleted in this first pass, before any XML
                // entry is removed below, while each element can still reach its location through
                // its ancestors.
                string rootPath = drives[0] + "\\" + this.ImageName + "\\";
                string path = "";
                foreach (XmlNode nodeItem in nodeList)
                {
                    XmlNode nameNode = nodeItem.SelectSingleNode("../../../../source/location");
                    if (nameNode != null)
                    {
                        // A location that resolves outside the image folder throws here, and the
                        // exception leaves this method.
                        path = GetPathInsideDirectory(rootPath, nameNode.InnerText);
                        if (File.Exists(path))
                            File.Delete(path);
                    }
                    else
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Partition/Drive info not available in XML file.");
                    }
                    nameNode = null;
                    path = "";
                }
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for Partition/Drive not available in XML file.");
            }

            // Each pass removes the entry five levels above one OS element and then queries again,
            // ending when none are left. For a Linux image with exactly two drive elements, pass
            // one removes nodeList[1]'s entry, the re-query finds one element, pass two removes
            // it, and pass three finds none and breaks.
            do
            {
                if (nodeList != null && nodeList.Count > 0)
                {
                    XmlNode node;
                    // The second element is taken first only in the two-element Linux case. Every
                    // other case removes from the first element.
                    if (nodeList.Count == 2 && this.OsType == OSType.LINUX)
                    {
                        node = nodeList[1].ParentNode.ParentNode.ParentNode.ParentNode.ParentNode;
                        node.ParentNode.RemoveChild(node);
                        node = null;
                        nodeList = null;
                    }
                    else
                    {
                        node = nodeList[0].ParentNode.ParentNode.ParentNode.ParentNode.ParentNode;
                        node.ParentNode.RemoveChild(node);
                        node = null;
                        nodeList = null;
                    }
                }
                else
                {
                    break;
                }

                nodeList = xmlDoc.GetElementsByTagName(nodeName);
            } while (nodeList != null);
            nodeList = null;
        }
        #endregion
        #region RemoveMBR

        private void RemoveMBR(string selectedDrive, XmlDocument xmlDoc)
        {
            char[] splitter ={ '\\' };
            string[] drives = selectedDrive.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            // For Linux, Ubuntu and WTOS images the method returns before touching any file or XML
            // node.
            if (OsType == OSType.LINUX || OsType == OSType.UBUNTU || OsType == OSType.WTOS)
                return;

            XmlNodeList nodeList = null;
            nodeList = xmlDoc.GetElementsByTagName("mbr");
            if (nodeList != null && nodeList.Count > 0)
            {
                string rootPath = drives[0] + "\\" + this.ImageName + "\\";

                // The MBR location sits four levels above the mbr tag, while BIOS and CMOS use two
                // levels.
                XmlNode nameNode = nodeList[0].SelectSingleNode("../../../../source/location");
                if (nameNode != null)
                {
                    rootPath = GetPathInsideDirectory(rootPath, nameNode.InnerText);
                    if (File.Exists(rootPath))
                        File.Delete(rootPath);
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "MBR info not available in XML file.");
                }
                nameNode = null;

                // The entry three levels above the mbr tag is removed first. Below, a separate
                // commandEnvelope whose source/location reads exactly mbr.img (compared
                // case-sensitively) is also removed. Only the first such envelope found is
                // removed.
                XmlNode node = nodeList[0].ParentNode.ParentNode.ParentNode;
                node.ParentNode.RemoveChild(node);
                node = null;

                XmlNodeList envelopes = xmlDoc.SelectNodes("//commandEnvelope");
                if (null == envelopes)
                    return;
                XmlNode mbrEnvelope = null;

                foreach (XmlNode envelope in envelopes)
                {
                    XmlNode valueNode = envelope.SelectSingleNode(".//source/location");
                    if (valueNode != null && !string.IsNullOrEmpty(valueNode.InnerText))
                    {
                        // string.Compare returns 0 only for an exact match, so a location such as
                        // MBR.IMG or a path ending in mbr.img is not removed.
                        if (0 == string.Compare(valueNode.InnerText, "mbr.img"))
                        {
                            mbrEnvelope = envelope;
                            break;
                        }
                    }
                }

                if (null == mbrEnvelope)
                    return;

                //remove parent node containing mbr.img as write value.
                mbrEnvelope.ParentNode.RemoveChild(mbrEnvelope);

            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Node for MBR not available in XML file.");
            }
            nodeList = null;
        }
        #endregion
        #region UpdateDataPartition

        private void UpdateDataPartition(XmlDocument xmlDoc, EDataPartition partitionValue)
        {
            // Disk-based images keep their data-partition settings exactly as they are.
            if (this.DiskBased == true)
                return;

            XmlNodeList nodeList = null;
            nodeList = xmlDoc.GetElementsByTagName("dataPartition");
            // When there is no dataPartition element, a full configuration block is appended to
            // the wrapper root. The block sets preserve to Yes, create to No, offset to 4 and
            // format to msdos, and also adds activateBaPartition No and xmlValidation Yes.
            if (nodeList != null)
            {
                if (nodeList.Count == 0)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Creating new data partition info in xml file");
                    XmlDocumentFragment xmlDocFragment = xmlDoc.CreateDocumentFragment();
                    string value = "<configuration><dataPartition><preserveDataPartition>";
                    string ending = "</preserveDataPartition>";
                    string createOrNot = "<createDataPartition><createPartition>";
                    string ending2 = "</createPartition><partitionOffset>4</partitionOffset></createDataPartition><formatDataPartition><formatDrive>Yes</formatDrive><formatType>msdos</formatType></formatDataPartition></dataPartition><activateBaPartition>No</activateBaPartition><xmlValidation>Yes</xmlValidation></configuration>";
                    xmlDocFragment.InnerXml = value + "Yes" + ending + createOrNot + "No" + ending2;

                    // FirstChild is the commandsXml wrapper element that both callers put around
                    // the extracted XML, so the block lands beside the commandSet and is written
                    // out with it.
                    xmlDoc.FirstChild.AppendChild(xmlDocFragment);
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Updating data partition info in xml file");
                    // With an existing element, only the first preserve and the first create tag
                    // are changed, to Yes and No. If either tag is missing, nothing is changed and
                    // an error is logged.
                    XmlNodeList preserveNodes = xmlDoc.GetElementsByTagName("preserveDataPartition");
                    XmlNodeList createNodes = xmlDoc.GetElementsByTagName("createPartition");
                    if (preserveNodes != null && preserveNodes.Count > 0 && createNodes != null && createNodes.Count > 0)
                    {
                        preserveNodes[0].InnerText = "Yes";
                        createNodes[0].InnerText = "No";
                    }
                    else
                    {
                        LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid data partition node found in commands.xml.");
                    }
                    preserveNodes = null;
                    createNodes = null;
                }
                nodeList = null;
            }
            else
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Failed to create data partition node in commands.xml.");
            }

            int partitionOffsetVal = -1;
            // Offset per OS type: WIN10 gets 32, the listed Windows embedded types get 16, and any
            // other type keeps -1. With -1 the offset is not touched, so for example the 4 of a
            // newly appended block stays.
            switch (this.OsType)
            {
                case OSType.WIN10:
                    partitionOffsetVal = 32;
                    break;
                case OSType.WES7P:
                case OSType.WE8Sx:
                case OSType.WE8S:
                    partitionOffsetVal = 16;
                    break;
                case OSType.WINCE:
                case OSType.XPE:
                case OSType.WES:
                case OSType.WES7:
                    partitionOffsetVal = 16;
                    break;
            }
            if (partitionOffsetVal > 0)
            {
                XmlNode dataPartitionNode = xmlDoc.SelectSingleNode("//dataPartition");
                if (null != dataPartitionNode)
                {
                    // The // path searches the whole document from its root, not just under
                    // dataPartitionNode, so the first partitionOffset anywhere is the one updated.
                    // A new element is appended under dataPartition only when no partitionOffset
                    // exists at all.
                    XmlNode partitionOffsetNode = dataPartitionNode.SelectSingleNode("//partitionOffset");
                    if (null != partitionOffsetNode)
                    {
                        partitionOffsetNode.InnerText = partitionOffsetVal.ToString();
                    }
                    else
                    {
                        // The new element is parsed from text into a fragment so it can be
                        // appended as a child node of dataPartition.
                        XmlDocumentFragment newFragment = xmlDoc.CreateDocumentFragment();
                        newFragment.InnerXml = "<partitionOffset>" + partitionOffsetVal.ToString() + "</partitionOffset>";
                        dataPartitionNode.AppendChild(newFragment);
                    }
                }
            }
        }
        #endregion

        #region UpdateImageOnUSBKey
        /// <summary>
        /// Edits an image already on the drive. It removes the BIOS, CMOS or OS parts whose flags
        /// are false, deleting their files and XML entries, and then rewrites the commands file in
        /// place.
        /// </summary>
        public bool UpdateImageOnUSBKey(string selectedDrive)
        {
            // The push form shows progress at fixed percentages as the steps go by. It is fetched
            // before the try block, so a failure to fetch it is not caught here.
            FrmImagePush pushForm = Program.GetMainForm().GetImagePushForm();
            bool bRes = false;
            string tempFullPath = null;

            try
            {
                // An uninitialised object throws into the catch below, which also clears
                // ExistInDrive. An image not on the drive returns false without throwing.
                if (this.IsInitialised == false)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Object Not Initialised");
                    throw new InvalidDataException("Object Not Initialised");
                }
                if (this.ExistInDrive == false)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Image does not exist in the selected drive {" + selectedDrive + "}");
                    return bRes;
                }

                // When the stored path is missing, its first three characters (a drive root such
                // as F:\) are swapped for selectedDrive. For example, F:\Img\commandsXml.xml with
                // G:\ becomes G:\Img\commandsXml.xml. FullPath keeps the new value afterwards.
                if (File.Exists(FullPath) == false)
                {
                    tempFullPath = selectedDrive;
                    tempFullPath += FullPath.Substring(3);
                    FullPath = tempFullPath;
                }
               
                pushForm.SetProgressBarValue(10, "Initialising the image information....");
                string xmlContent = File.ReadAllText(FullPath);
                // The parsed range starts at <imageType>, or at <commandSet> when there is no
                // imageType tag.
                int start = xmlContent.IndexOf("<imageType>");
                if(start == -1)
                    start = xmlContent.IndexOf("<commandSet>");

                // end is the start of the last closing tag, so the substring leaves that tag out.
                // It is added back, followed by the wrapper's own closing tag, so the text loads
                // as one document.
                int end = xmlContent.LastIndexOf("</commandSet>");
                string xmlDocString = "<commandsXml>";
                xmlDocString += xmlContent.Substring(start, end - start);
                xmlDocString += "</commandSet></commandsXml>";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlDocString);

                // Each unchosen part is removed both from the drive and from the in-memory XML.
                // Removing the OS also removes the MBR entries.
                if (this.BIOS == false)
                {
                    pushForm.SetProgressBarValue(20, "Removing BOIS from image....");
                    RemoveBIOS(selectedDrive, xmlDoc);
                }
                if (this.CMOS == false)
                {
                    pushForm.SetProgressBarValue(20, "Removing CMOS from image....");
                    RemoveCMOS(selectedDrive, xmlDoc);
                }
                if (this.OS == false)
                {
                    pushForm.SetProgressBarValue(30, "Removing OS from image....");
                    RemoveOS(selectedDrive, xmlDoc);
                    RemoveMBR(selectedDrive, xmlDoc);
                }

                // Runs on every update, so a dataPartition block is added or reset even when no
                // part was removed, except for disk-based images.
                UpdateDataPartition(xmlDoc, this.DataPartition);

                pushForm.SetProgressBarValue(85, "Updating the image file....");
                // Only the wrapper's inner XML is written. The file therefore holds the extracted
                // range with the changes, and any text outside that range in the old file is not
                // kept.
                File.Delete(FullPath);
                File.WriteAllText(FullPath, xmlDoc.FirstChild.InnerXml);

                pushForm.SetProgressBarValue(90, "Updating the image information....");
                LogHandler.LogMessage(MSGTYPE.MSGINFO, "Sucessfully updated the image : " + this.ImageName);
                bRes = true;
            }
            catch (Exception ex)
            {
                // Any failure marks the image as not on the drive. A later update then returns
                // false, and a later add is allowed again.
                LogHandler.LogException(ex, "Failed to update the image : " + this.ImageName);
                this.ExistInDrive = false;
                bRes = false;
            }
            return bRes;
        }
        #endregion
        #region DeleteImageInUSBKey
        public bool DeleteImageInUSBKey(string selectedDrive)
        {
            FrmImagePush pushForm = Program.GetMainForm().GetImagePushForm();
            bool bRes = false;
            try
            {
                if (this.IsInitialised == false)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Object Not Initialised");
                    throw new InvalidDataException("Object Not Initialised");
                }
                pushForm.SetProgressBarValue(10, "Deleting the image files....");
                
                // Only an image recorded as on the drive, whose file still exists, is deleted.
                // Otherwise the call logs and still returns true.
                if (this.ExistInDrive)
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(FullPath);
                    if(file.Exists)
                    {
                       System.IO.DirectoryInfo directory = file.Directory;
                       if ((null != directory) && directory.Exists)
                       {
                           // The folder deleted is the drive root plus ImageName, not the file's
                           // own folder. For G:\Img\sub\commandsXml.xml with ImageName Img, G:\Img
                           // and everything below it are deleted.
                           string imageDirPath = directory.Root.Name;

                           if (!imageDirPath.EndsWith(@"\"))
                           {
                               imageDirPath += @"\";
                           }
                           imageDirPath += ImageName;
                           System.IO.Directory.Delete(imageDirPath, true);
                       }
                    }
                }
                else
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Image does not exist in the USB Drive.");
                }

                pushForm.SetProgressBarValue(90, "Deleting image information....");
               
                bRes = true;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to deleted the image : " + this.ImageName);
                bRes = false;
            }
            return bRes;
        }
        #endregion

        #region CopyBIOS

        /// <summary>
        /// Copies the file named by the first bios element's source location from srcDir to
        /// destDir, overwriting any copy already there. Returns true only when a location was found
        /// and the copy succeeded. Any exception, including a location that leads outside either
        /// folder, gives false.
        /// </summary>
        private bool CopyBIOS(XmlDocument xmlDoc, string srcDir, string destDir)
        {
            bool bRes = false;
            try
            {
                XmlNodeList nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("bios");
                if (nodeList != null && nodeList.Count > 0)
                {
                    XmlNode node = nodeList[0].SelectSingleNode("../../source/location");
                    if (node != null)
                    {
                        // The same relative name is resolved under both folders, and each is
                        // checked separately against leaving its base folder.
                        string srcFile = GetPathInsideDirectory(srcDir, node.InnerText);
                        string destFile = GetPathInsideDirectory(destDir, node.InnerText);

                        File.Copy(srcFile, destFile, true);
                        bRes = true;
                    }
                    node = null;
                }
                nodeList = null;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to Copy BIOS File");
                bRes = false;
            }
            return bRes;
        }
        #endregion
        #region CopyCMOS

        /// <summary>
        /// CMOS counterpart of CopyBIOS, with the same lookup, overwrite and failure rules applied
        /// to the first cmos element.
        /// </summary>
        private bool CopyCMOS(XmlDocument xmlDoc, string srcDir, string destDir)
        {
            bool bRes = false;
            try
            {
                XmlNodeList nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("cmos");
                if (nodeList != null && nodeList.Count > 0)
                {
                    XmlNode node = nodeList[0].SelectSingleNode("../../source/location");
                    if (node != null)
                    {
                        string srcFile = GetPathInsideDirectory(srcDir, node.InnerText);
                        string destFile = GetPathInsideDirectory(destDir, node.InnerText);

                        File.Copy(srcFile, destFile, true);
                        bRes = true;
                    }
                    node = null;
                }
                nodeList = null;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to Copy CMOS File");
                bRes = false;
            }
            return bRes;
        }
        #endregion
        #region CopyOS

        private bool CopyOS(OSCopyParam copyParam)
        {
            bool bres = true;
            try
            {
                XmlNodeList nodeList = null;

                string nodeName = "";
                // Disk-based images look for drive elements, but any partition element in the
                // document makes partition the tag used regardless of DiskBased.
                if (this.DiskBased == true)
                    nodeName = "drive";
                else
                    nodeName = "partition";
                XmlNodeList partitionNodeList = copyParam.XmlDoc.GetElementsByTagName("partition");

                if (partitionNodeList.Count != 0)
                {
                    nodeName = "partition";
                }
                nodeList = copyParam.XmlDoc.GetElementsByTagName(nodeName);
                
                if (nodeList != null && nodeList.Count > 0)
                {
                    // Each OS element names either one file at source/location four levels up or,
                    // when that is missing, a list of split parts that are copied in order. An
                    // element with neither leaves the result unchanged, and with no elements at
                    // all the method returns true.
                    foreach (XmlNode nodeItem in nodeList)
                    {
                        XmlNode node = nodeItem.SelectSingleNode("../../../../source/location");
                        if (null != node)
                        {

                            bres = CopyFileToTarget(node, copyParam);
                        }
                        else
                        {
                            XmlNodeList list = nodeItem.SelectNodes("../../../../source/SplitFile/splitPart/fileName");
                            if (null != list &&  list.Count>0 )
                            {
                                foreach (XmlNode partNode in list)
                                {
                                    // A failed part keeps bres false, and the parts after it are
                                    // not copied.
                                    bres = bres && CopyFileToTarget(partNode, copyParam);
                                }
                            }
                        }
                        node = null;
                        // The first failed element stops the loop, so later OS files are not
                        // copied and false is returned.
                        if (!bres)
                        {
                            break;
                        }
                    }
                }
                nodeList = null;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to Copy OS File");
                bres = false;
            }
            return bres;
        }

        /// <summary>
        /// Looks the file up among the top-level files of SourceDir and copies it with
        /// CustomFileCopy to the same relative name under DestinationDir. Returns false when the
        /// node is null, the folder is missing or no file matches. A name that leads outside
        /// DestinationDir makes GetPathInsideDirectory throw, which CopyOS catches and turns into
        /// false.
        /// </summary>
        private bool CopyFileToTarget(XmlNode fileNode, OSCopyParam copyParameter)
        {
            bool ret=false;
            if (null != fileNode)
            {
                LogHandler.LogMessage("OS File : " + fileNode.InnerText);
                string srcFile = copyParameter.SourceDir + "\\" + fileNode.InnerText;

                // Only the files directly in SourceDir are listed; subfolders are not searched.
                DirectoryInfo osDirInfo = new DirectoryInfo(copyParameter.SourceDir);
                if (osDirInfo.Exists)
                {

                    FileInfo[] sourceFileInfos = osDirInfo.GetFiles();
                    FileInfo sourceFile = null;
                    if (null != sourceFileInfos && sourceFileInfos.Length > 0)
                    {
                        foreach (FileInfo fileInfo in sourceFileInfos)
                        {
                            // The match compares full paths ignoring case, as the file system
                            // does, so a name written in another case is still found.
                            if (string.Compare(fileInfo.FullName, srcFile, true) == 0)
                            {
                                sourceFile = fileInfo;
                                break;
                            }
                        }
                        // The source is used by the FullName found in the listing, so the path
                        // handed to the copier has the case as stored on disk.
                        if (null != sourceFile && sourceFile.Exists)
                        {

                            // Stored in the shared field so that OnCustomCopyProgressChanged,
                            // which gets only a percentage and a cancel flag, can reach the bar.
                            this.progressBar = copyParameter.ProgressBar;

                            using (CustomFileCopy copy = new CustomFileCopy(sourceFile.FullName, GetPathInsideDirectory(copyParameter.DestinationDir, fileNode.InnerText)))
                            {
                                // Progress from the copier runs on the worker thread and is
                                // forwarded through this handler.
                                copy.OnProgressChanged += this.OnCustomCopyProgressChanged;

                                // The result of Copy becomes the result of this method. The using
                                // block disposes the copier whether Copy succeeds, fails or
                                // throws.
                                ret = copy.Copy();
                            }
                        }
                    }
                }
            }
            return ret;
        }

        private void OnCustomCopyProgressChanged(double percentage, ref bool cancel)
        {
            if (null != this.progressBar)
            {
                // Progress arrives on the copy thread, so it is forwarded only when the bar needs
                // marshalling. BeginInvoke queues HandleOnProgressChanged without waiting, so the
                // copy is not held up. Calls that are already on the bar's thread are dropped
                // here.
                if (this.progressBar.InvokeRequired)
                {
                    this.progressBar.BeginInvoke(this.OnProgressChanged,percentage,cancel);
                }
            }
        }
        #endregion
        #region CopyMBR

        /// <summary>
        /// Copies mbr.img from srcDir to destDir when the source commandsXml.xml mentions MBR.IMG
        /// in any letter case. When it does not, nothing is copied and true is returned.
        /// </summary>
        private bool CopyMBR(XmlDocument xmlDoc, string srcDir, string destDir)
        {
            bool bRes = false;

            // These OS types return true at once, without reading any file.
            if (OsType == OSType.WTOSPCOIP || OsType == OSType.XENITH || OsType == OSType.UBUNTU || OsType==OSType.WTOS)
                return true;

            try
            {
                // A missing commandsXml.xml in srcDir throws, which is caught here and gives
                // false. AddImageToUSBKey turns that false into a failed add.
                string cmdXmlPath = srcDir + "\\commandsXml.xml";

                using (StreamReader sr = new StreamReader(cmdXmlPath))
                {
                    string xmlContent = sr.ReadToEnd();

                    // The whole file is upper-cased before the search, so mbr.img, MBR.img and
                    // MBR.IMG all trigger the copy.
                    if (xmlContent.ToUpper().Contains("MBR.IMG"))
                    {
                        File.Copy(srcDir + "\\mbr.img", destDir + "\\mbr.img", true);
                    }
                }

                bRes = true;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to Copy CMOS File");
                bRes = false;
            }
            return bRes;
        }
        #endregion
        #region AddImageToUSBKey

        /// <summary>
        /// Copies a parsed image onto the drive. In order, it resolves the source and destination
        /// folders, extracts and wraps the command XML and creates the destination. It then copies
        /// or removes BIOS, CMOS and OS (with MBR), updates the data partition, rewrites the rsp
        /// for rsp images, writes commandsXml.xml and marks the image as on the drive. Returns
        /// false when the object is uninitialised, the image is already present, or any step fails.
        /// </summary>
        public bool AddImageToUSBKey(TalnerelImageAndDataDrive imgDataDrv, ProgressBar progressBar)
        {
            FrmImagePush pushForm = Program.GetMainForm().GetImagePushForm();
            bool bRes = true;
            bool bCommon = false;

            try
            {
                if (this.IsInitialised == false)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Object Not Initialised");
                    throw new InvalidDataException("Object Not Initialised");
                }
                // An image already on the drive returns false without throwing, so ExistInDrive
                // stays true.
                if (ExistInDrive)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGINFO, "Image already exists in USB Drive.");
                    return false;
                }

                pushForm.SetProgressBarValue(10, "Initialising the image information....");
                string parentSrcDir;
                string srcDir;
                string parentSourceDirectory = new FileInfo(FullPath).DirectoryName;
                // The data-drive path is joined to ImageName with no separator. For G:\ and Img
                // the result is G:\Img; without a trailing separator the name would be appended to
                // the last folder name.
                string destDir = imgDataDrv.DellTalnerelDataDrive + this.ImageName;
              
                srcDir = "";
                parentSrcDir = "";

                
                // Common image, for example parent C:\pkg and ImageName Img: the BIOS and OS come
                // from C:\pkg\common, the CMOS from C:\pkg\Img\Img, and everything goes three Img
                // levels deep under the data drive.
                if (CommonImage == true)
                {
                    parentSrcDir = parentSourceDirectory + @"\" + this.ImageName + @"\" + this.ImageName;
                    srcDir = parentSourceDirectory + @"\common";
                    destDir = imgDataDrv.DellTalnerelDataDrive + @"\" + this.ImageName + @"\" + this.ImageName + @"\" + this.ImageName;
                    bCommon = true;
                }
                else
                {
                    // For non-common images, I2D and XML files are read from the folder holding
                    // FullPath and written to the data drive plus ImageName.
                    switch (this.Filetype)
                    {
                        case EFileType.I2D: parentSrcDir = parentSourceDirectory;
                            srcDir = parentSourceDirectory;
                            break;
                        case EFileType.XML: parentSrcDir = parentSourceDirectory;
                            srcDir = parentSourceDirectory;
                            break;
                        case EFileType.RSP:
                            if (this.ImageType == EImageType.I2D)
                            {
                                parentSrcDir = parentSourceDirectory + @"\" + this.ImageName;
                                srcDir = parentSourceDirectory + @"\" + this.ImageName;
                                destDir = destDir + @"\" + this.ImageName;
                            }
                            else if (this.ImageType == EImageType.XML)
                            {
                                // For an rsp XML image the rsp file name is used twice. For
                                // example, C:\pkg\Img.rsp reads from C:\pkg\Img\Img and writes to
                                // G:\Img\Img\Img. An rsp I2D image instead reads from
                                // parent\ImageName and adds one ImageName level to the
                                // destination.
                                string rspName = Path.GetFileNameWithoutExtension(new FileInfo(FullPath).Name);
                            
                                parentSrcDir = parentSourceDirectory + @"\" + rspName + @"\" + rspName;
                                srcDir = parentSourceDirectory + @"\" + rspName + @"\" + rspName;
                                destDir = destDir + @"\" + rspName + @"\" + rspName;
                            }
                            break;
                    }
                }
               
                string imgContent = System.IO.File.ReadAllText(FullPath);
                int start = imgContent.IndexOf("<imageType>");
                if (-1 == start)
                    start = imgContent.IndexOf("<commandSet>");
                // 13 is the length of </commandSet>, so end points just past the last closing tag.
                // headerContent and footerContent are the rsp text before and after this range,
                // and they are put back when the rsp is rewritten.
                int end = imgContent.LastIndexOf("</commandSet>") + 13;
                string headerContent = imgContent.Substring(0, start);
                string footerContent = imgContent.Substring(end);

                string xmlDocString = "<commandsXml>";
                // With nothing after the closing tag, the text is taken from start to its end,
                // which covers the same range.
                if(footerContent == "")
                    xmlDocString += imgContent.Substring(start); 
                else
                {
                    xmlDocString += imgContent.Substring(start, end - start);
                } 
  
                xmlDocString += "</commandsXml>";
                XmlDocument xmlDoc = new XmlDocument();
                // Unlike in UpdateImageOnUSBKey, the closing tag is already inside the range here,
                // so only the wrapper's closing tag is added.
                xmlDoc.LoadXml(xmlDocString);
               
                if (!System.IO.Directory.Exists(destDir))
                {
                    pushForm.SetProgressBarValue(20, "Creating Image Directory....");
                    System.IO.Directory.CreateDirectory(destDir);
                }

                // Ubuntu and ARM images are copied as whole folder trees. For rsp images, the rsp
                // file itself is first copied into the drive root's ImageName folder.
                if (OsType == OSType.UBUNTU || ARMImage)
                {
                    pushForm.SetProgressBarValue(23, "Copying image contents....");
                    if (Filetype == EFileType.RSP)
                    {
                        // The rsp copy happens only when the destination folder exists, which it
                        // does after the create step above.
                        DirectoryInfo destDirInfo = new DirectoryInfo(destDir);
                        if (destDirInfo.Exists)
                        {
                            System.Text.StringBuilder stdDestDir = new System.Text.StringBuilder(destDirInfo.Root.Name);
                            if (!stdDestDir.ToString().EndsWith(@"\"))
                            {
                                stdDestDir.Append(@"\");
                            }
                            stdDestDir.Append(this.ImageName);
                            FileInfo imageFile = new FileInfo(this.FullPath);
                            imageFile.CopyTo(stdDestDir + @"\" + imageFile.Name, true);
                        }
                    }

                    // A false from CopyDirectory is turned into an exception, so the outer catch
                    // logs it and marks the image as not on the drive.
                    if (!Utility.CopyDirectory(srcDir, destDir + @"\"))
                        throw new Exception("Path does not exist. Please check the package directory and try again.");
                }
                else
                {
                    // BIOS and CMOS are each either copied or stripped from the XML. The remove
                    // methods use the data-drive path only for its first segment, and they delete
                    // files there only if those files exist.
                    if (this.BIOS)
                    {
                        pushForm.SetProgressBarValue(25, "Copying BIOS....");
                        
                        // Common images take the BIOS from the common folder, and all others take
                        // it from parentSrcDir. A failed BIOS copy throws and fails the whole add.
                        if (!bCommon)
                        {
                            if (CopyBIOS(xmlDoc, parentSrcDir, destDir))
                            {
                                LogHandler.LogMessage("Copied BIOS");
                            }
                            else
                            {
                                throw new Exception("Failed to copy BIOS.");
                            }
                        }
                        else
                        {
                            if (CopyBIOS(xmlDoc, srcDir, destDir))
                            {
                                LogHandler.LogMessage("Copied BIOS");
                            }
                            else
                            {
                                throw new Exception("Failed to copy BIOS.");
                            }
                        }
                    }
                    else
                    {
                        RemoveBIOS(imgDataDrv.DellTalnerelDataDrive , xmlDoc);
                    }
                   
                    // A failed CMOS copy only skips the log line; unlike BIOS, it does not stop
                    // the add.
                    if (this.CMOS)
                    {
                        pushForm.SetProgressBarValue(30, "Copying CMOS.");
                        
                        if (CopyCMOS(xmlDoc, parentSrcDir, destDir))
                        {
                            LogHandler.LogMessage("Copied CMOS");
                        }
                    }
                    else
                    {
                        RemoveCMOS(imgDataDrv.DellTalnerelDataDrive, xmlDoc);
                    }
                  
                    if (this.OS)
                    {
                        pushForm.SetProgressBarValue(35, "Copying OS.");

                        // The constructor always creates the worker, so this branch always runs.
                        // The handlers attached here are detached again by
                        // OnFileCopyWorkCompleted.
                        if (null != this._fileCopyWorker)
                        {
                            this._fileCopyWorker.WorkerSupportsCancellation = true;
                            this._fileCopyWorker.WorkerReportsProgress = true;
                            this._fileCopyWorker.DoWork += this.DoFileCopyWork;
                            this._fileCopyWorker.ProgressChanged += this._fileCopyWorker_ProgressChanged;
                            this._fileCopyWorker.RunWorkerCompleted += this.OnFileCopyWorkCompleted;
                            // The event starts unset, so the loop below waits until the completion
                            // handler sets it.
                            this.resetEvent = new AutoResetEvent(false);
                            OSCopyParam osCopyParam = new OSCopyParam();
                            osCopyParam.ProgressBar = progressBar;
                            osCopyParam.XmlDoc = xmlDoc;
                            osCopyParam.SourceDir = srcDir;
                            osCopyParam.DestinationDir = destDir;
                            this._fileCopyWorker.WorkerReportsProgress =true;
                            this._fileCopyWorker.RunWorkerAsync(osCopyParam);
                            // The calling thread polls instead of blocking. Each round waits up to
                            // 3 ms on the event, pumps window messages so the UI and the worker's
                            // completion handler can run, and then sleeps 15 ms.
                            bool done = false;
                            while (!done)
                            {

                                done = resetEvent.WaitOne(3);
                                Application.DoEvents();
                                Thread.Sleep(15);
                            }

                            // Success of the add then depends on osCopied, which the completion
                            // handler set before releasing the event.
                            this.resetEvent.Dispose();

                            // Success of the OS copy is the worker's own result.
                            if (!this.osCopied)
                                bRes = false;
                        }

                        // A failed OS copy returns false at once without throwing. ExistInDrive
                        // stays false, and the MBR copy and all XML writes are skipped.
                        if (bRes == false)
                        {
                            pushForm.SetProgressBarValue(90, "Failed to copy image to the USB Drive.");
                            return bRes;
                        }

                        // The MBR is copied only after the OS copy has succeeded. A false from
                        // CopyMBR throws and fails the add.
                        bRes = CopyMBR(xmlDoc, srcDir, destDir);
                        if (bRes)
                        {
                            LogHandler.LogMessage("Copied MBR");
                        }
                        else
                        {
                            throw new Exception("Failed to copy MBR.");
                        }
                    }
                    else
                    {
                        // Without the OS, both the OS entries and the MBR entries are removed from
                        // the XML.
                        RemoveOS(imgDataDrv.DellTalnerelDataDrive, xmlDoc);
                        RemoveMBR(imgDataDrv.DellTalnerelDataDrive, xmlDoc);
                    }

                    // Runs after the parts are settled, so the written XML carries the
                    // data-partition block. Disk-based images are left unchanged inside the call.
                    UpdateDataPartition(xmlDoc, this.DataPartition);

                    if (Filetype == EFileType.RSP)
                    {
                        // The rsp text is rebuilt by cutting out the original XML range and
                        // inserting the edited contents at the same offset. With header H, range R
                        // and footer F, the result is H + edited R + F.
                        string xmlString = imgContent.Remove(start, end - start);

                        // InnerXml leaves out the wrapper tags, so only the command sets and
                        // configuration go back into the rsp.
                        XmlNode node = xmlDoc.SelectSingleNode("commandsXml");
                        if (null != node)
                        {
                            xmlString = xmlString.Insert(start, node.InnerXml );                                                       
                        }

                        // Both branches write root\ImageName\ImageName.rsp on the destination
                        // drive, deleting any older file first.
                        DirectoryInfo destDirInfo = new DirectoryInfo(destDir);
                        if (destDirInfo.Exists)
                        {
                            if (this.CommonImage == false)
                            {
                                System.Text.StringBuilder stdDestDir = new System.Text.StringBuilder(destDirInfo.Root.Name);
                                if (!stdDestDir.ToString().EndsWith(@"\"))
                                {
                                    stdDestDir.Append(@"\");
                                }
                                // The rsp always goes to the first folder level under the drive
                                // root, whatever the depth of destDir. For example, destDir
                                // G:\Img\Img\Img gives G:\Img\Img.rsp.
                                stdDestDir.AppendFormat(@"{0}\{1}", this.ImageName, this.ImageName + ".rsp");
                                if (File.Exists(stdDestDir.ToString()))
                                {
                                    File.Delete(stdDestDir.ToString());
                                }
                                if(!bCommon)
                                    File.WriteAllText(stdDestDir.ToString(), xmlString);
                            }
                            else
                            {
                                System.Text.StringBuilder stdDestDir = new System.Text.StringBuilder(destDirInfo.Root.Name);
                                if (!stdDestDir.ToString().EndsWith(@"\"))
                                {
                                    stdDestDir.Append(@"\");
                                }
                                stdDestDir.AppendFormat(@"{0}\{1}", this.ImageName, this.ImageName + ".rsp");
                                if (File.Exists(stdDestDir.ToString()))
                                {
                                    File.Delete(stdDestDir.ToString());
                                }
                                    File.WriteAllText(stdDestDir.ToString(), xmlString);
                                
                            }
                       

                        }// end if
                    }
                }
                pushForm.SetProgressBarValue(85, "Updating the image file.");
                // An existing commandsXml.xml anywhere under destDir becomes the target, such as
                // one brought over by a folder-tree copy. Otherwise destDir\commandsXml.xml is
                // used.
                string ImgFullPath = GetCommandXmlFullPath(destDir);
                if (string.IsNullOrEmpty(ImgFullPath))
                {
                    ImgFullPath = destDir + @"\commandsXml.xml";
                }
                if (System.IO.File.Exists(ImgFullPath))
                    File.Delete(ImgFullPath);
                // Only the wrapper's inner XML is written, so the drive file holds the command
                // sets without the commandsXml element.
                System.IO.File.WriteAllText(ImgFullPath, xmlDoc.FirstChild.InnerXml);
                FullPath = ImgFullPath;
                // From here on FullPath names the drive copy, and ExistInDrive allows update and
                // delete while blocking a second add.
                ExistInDrive = true;

                pushForm.SetProgressBarValue(90, "Updating the image information....");
                try
                {
                    //Clear conversion temp folder. Else the size of partition table will be too big after nth number of conversions
                    if (ImageType == EImageType.I2D)
                    {
                        // ImageType is I2D whenever no single CommandInterim element was parsed,
                        // and for such images the whole folder holding the source file is deleted
                        // after the copy. A failure here is only logged, and the add still
                        // succeeds.
                        LogHandler.LogMessage(MSGTYPE.MSGINFO, @"Clearing folder : " + parentSourceDirectory);
                        System.IO.Directory.Delete(parentSourceDirectory, true);
                    }
                }
                catch (Exception ex)
                {
                    LogHandler.LogException(ex, "Failed to delete converted image folder : " + this.ImageName);
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to add the image : " + this.ImageName);
                this.ExistInDrive = false;
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Checks destDir\commandsXml.xml first, then searches all subfolders and takes the first
        /// match. Returns an empty string when destDir is missing, nothing is found, or the search
        /// throws.
        /// </summary>
        private string GetCommandXmlFullPath(string destDir)
        {
            try
            {
                string commandsXmlFullPath = string.Empty;
                System.IO.DirectoryInfo destDirectory = new System.IO.DirectoryInfo(destDir);
                string commandsXmlFileName = "commandsXml.xml";
                if (destDirectory.Exists)
                {
                    FileInfo file = new FileInfo(destDirectory.FullName + @"\" + commandsXmlFileName);
                    if (file.Exists)
                    {
                        return file.FullName;
                    } 

                    // The search pattern already limits the results to this name. The compare
                    // below then takes the first entry in the order the search returns.
                    FileInfo[] fileInfos = destDirectory.GetFiles(commandsXmlFileName, SearchOption.AllDirectories);
                    if (null != fileInfos)
                    {
                        foreach (FileInfo fileInfo in fileInfos)
                        {
                            if (string.Compare(fileInfo.Name, commandsXmlFileName, true) == 0)
                            {
                                commandsXmlFullPath = fileInfo.FullName;
                                break;
                            }
                        }
                    }
                }
                return commandsXmlFullPath;
            }
            catch (Exception ex)
            {
                LogHandler.LogMessage("[?]GetCommandXmlFullPath - " + ex.Message);
            }
            return "";
        }
        #endregion

        #region ParseCommandsXml
        /// <summary>
        /// Validation runs in a fixed order: platform code, then OS code and key, then
        /// architecture. Each failure records its own LastErrorCode and returns false before the
        /// image flags are set.
        /// </summary>
        private bool ParseCommandsXml(XmlDocument xmlDoc)
        {
            bool bRes = false;
            if (false == this.IsValidPlatform(xmlDoc))
            {
                this.LastErrorCode = ErrorCode.INVALID_PLATFORM;
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid Platform Type");
                return bRes;
            }
            // The key is the full masterKey text. GetOSType reads two characters of that same
            // text.
            string secKey = GetSecurityKey(xmlDoc);
            
            if (secKey == null || this.GetOSType(xmlDoc) == false)
            {
                this.LastErrorCode = ErrorCode.INVALID_OS;
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid OS Type");
                return bRes;
            }


            // Both ARM download tags are collected once and reused by the ARM and X86 checks
            // below.
            XmlNodeList nodeList = null;
            XmlNodeList nodeListEx = null;
            nodeList = xmlDoc.GetElementsByTagName("downloadARMImageFromServer");
            nodeListEx = xmlDoc.GetElementsByTagName("downloadARMImageFromServerEx");
            //Arch Checks
            if (m_objEImageArch == EArchTypeSelected.ARM)
            {
                // ARM requires an Ubuntu, WTOS or Xenith image. It is also refused when both ARM
                // download tags are absent, so at least one of them must be present.
                if ((OsType != OSType.UBUNTU && OsType != OSType.WTOS && OsType != OSType.XENITH) || (nodeList != null && nodeList.Count == 0 && nodeListEx != null && nodeListEx.Count == 0))
                {
                    this.LastErrorCode = ErrorCode.OSARCH_MISMATCH;
                    return false;
                }
            }
            else if (m_objEImageArch == EArchTypeSelected.X64)
            {
                // An OS other than these needs one of the 64-bit keys, the same ones the push view
                // accepts for 64 bit.
                if ((OsType != OSType.WE8S && OsType != OSType.WIN10 && OsType != OSType.WES7P)
                    && !secKey.Equals("01010E36", StringComparison.Ordinal) && !SecurityKeys64Bit.Contains(secKey))
                {
                    this.LastErrorCode = ErrorCode.OSARCH_MISMATCH;
                    return false;
                }
                // 01010E34 is refused for X64 even when the OS type alone would have passed the
                // check above.
                if (secKey.Equals("01010E34",StringComparison.Ordinal))
                {
                    this.LastErrorCode = ErrorCode.OSARCH_MISMATCH;
                    return false;
                }
            }
            else if (m_objEImageArch == EArchTypeSelected.X86)
            {
                // X86 refuses WE8S, WIN10 and Ubuntu images, and any image carrying either ARM
                // download tag.
                if ((OsType == OSType.WE8S || OsType == OSType.WIN10 || OsType == OSType.UBUNTU) || (nodeList != null && nodeList.Count > 0) || (nodeListEx != null && nodeListEx.Count > 0))
                {
                    this.LastErrorCode = ErrorCode.OSARCH_MISMATCH;
                    return false;
                }
                // These keys are compared whole, so a key that merely contains one of them is not
                // refused by this test.
                if (secKey.Equals("01010E36", StringComparison.Ordinal) ||
                    secKey.Equals("01090E33", StringComparison.Ordinal) ||
                    secKey.Equals("01090837", StringComparison.Ordinal) ||
                    secKey.Equals("01090737", StringComparison.Ordinal) ||
                    secKey.Equals("010A0839", StringComparison.Ordinal) ||
                    secKey.Equals("010A0739", StringComparison.Ordinal)
                    || secKey.Equals("010A1239", StringComparison.Ordinal)
                    || secKey.Equals("01011536", StringComparison.Ordinal)
                    )
                {
                    this.LastErrorCode = ErrorCode.OSARCH_MISMATCH;
                    return false;
                }
            }
            else
            {
                // With no architecture chosen, one is inferred. WE8S, WIN10 or a key containing
                // any of the five values gives X64, Ubuntu gives ARM, and anything else gives X86.
                // Matching here is by substring, while the X64 and X86 checks above compare whole
                // keys.
                if ( OsType == OSType.WE8S || OsType == OSType.WIN10 
                    || secKey.Contains("010A0839") 
                    || secKey.Contains("010A0739") 
                    || secKey.Contains("010A1239") 
                    || secKey.Contains("01090837") 
                    || secKey.Contains("01090737") )
                {
                    m_objEImageArch = EArchTypeSelected.X64;
                }
                else if (OsType == OSType.UBUNTU)
                    m_objEImageArch = EArchTypeSelected.ARM;
                else
                    m_objEImageArch = EArchTypeSelected.X86;
            }

            // These OS types are disk based. DiskBased is set to true only here and is never
            // cleared in this class.
            if (this.OsType == OSType.LINUX || this.OsType == OSType.WTOS
                || this.OsType == OSType.WINCE || OsType == OSType.UBUNTU
                || OsType == OSType.XENITH || this.OsType == OSType.WTOSPCOIP)
            {
                this.DiskBased = true;
            }

            // Ubuntu needs exactly one downloadARMImageFromServer element. Every part is then
            // marked and the data partition preserved. Zero or several such elements give
            // PARSE_FAILED.
            if (this.OsType == OSType.UBUNTU)
            {
                nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("downloadARMImageFromServer");
                if (nodeList != null && nodeList.Count == 1)
                {
                    this.ARMImage = true;
                    this.OS = true;
                    this.BIOS = true;
                    this.CMOS = true;
                    this.DataPartition = EDataPartition.PreserveExisting;
                    return true;
                }
                else
                {
                    this.LastErrorCode = ErrorCode.PARSE_FAILED;
                    return false;
                }
            }
            else if (this.OsType == OSType.WTOS && m_objEImageArch == EArchTypeSelected.ARM)
            {
                // WTOS with ARM chosen is accepted without any tag check.
                this.ARMImage = true;
                this.OS = true;
                this.BIOS = true;
                this.CMOS = true;
                this.DataPartition = EDataPartition.PreserveExisting;
                return true;
            }
            else if (this.OsType == OSType.XENITH || this.OsType == OSType.WTOS || this.OsType == OSType.WTOSPCOIP)
            {
                nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("downloadARMImageFromServerEx");
                if (nodeList != null && nodeList.Count > 0)
                {
                    this.ARMImage = true;
                    this.OS = true;
                    this.BIOS = true;
                    this.CMOS = true;
                    this.DataPartition = EDataPartition.PreserveExisting;
                    return true;
                }
                else
                {
                    if (this.OsType == OSType.XENITH || this.OsType == OSType.WTOS || this.OsType == OSType.WTOSPCOIP)
                    {
                        nodeList = null;
                        nodeList = xmlDoc.GetElementsByTagName("downloadImageFromServer");

                        if (nodeList != null && nodeList.Count > 0)
                        {
                            this.ARMImage = false;
                            this.OS = true;
                            nodeList = null;
                            nodeList = xmlDoc.GetElementsByTagName("bios");
                            // For the download-from-server case, the BIOS flag follows the
                            // presence of a bios tag, while CMOS is always marked.
                            this.BIOS = nodeList != null && nodeList.Count > 0;
                            this.CMOS = true;
                            this.DataPartition = EDataPartition.PreserveExisting;
                            return true;
                        }
                        else
                        {
                            this.LastErrorCode = ErrorCode.PARSE_FAILED;
                            return false;
                        }
                    }

                    this.LastErrorCode = ErrorCode.PARSE_FAILED;
                    return false;
                }
            }
            else
            {
                // Other OS types are read part by part: the data-partition mode, then the image
                // type, then BIOS and CMOS by tag presence.
                this.GetPartitionData(xmlDoc);

                nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("CommandInterim");
                // Exactly one CommandInterim element gives XML; none or several give I2D.
                this.ImageType = (nodeList != null && nodeList.Count == 1) ? EImageType.XML : EImageType.I2D;

                nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("bios");
                this.BIOS = nodeList != null && nodeList.Count > 0;

                nodeList = xmlDoc.GetElementsByTagName("cmos");
                this.CMOS = nodeList != null && nodeList.Count > 0;

                // For disk-based images, the OS flag is set from the presence of drive elements.
                if (this.DiskBased)
                {
                    nodeList = xmlDoc.GetElementsByTagName("drive");

                    this.OS = nodeList != null && nodeList.Count > 0;
                }
                else
                {
                    // Otherwise any partition whose number is not 0 sets the OS flag. Partitions
                    // numbered 0 and 2 set it, while a lone partition 0 does not.
                    nodeList = xmlDoc.GetElementsByTagName("partition");
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        foreach (XmlNode tempNode in nodeList)
                        {
                            XmlNode value = tempNode.SelectSingleNode("./number");
                            if (value != null && value.InnerText != "0")
                            {
                                this.OS = true;
                            }
                        }
                    }
                }
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// Defaults to preserve. Only a single preserveDataPartition or createPartition element is
        /// read, compared with yes ignoring case. Preserve wins over create: preserve No with
        /// create YES gives CreateNew, and both No gives OSPartitionOnly.
        /// </summary>
        private void GetPartitionData(XmlDocument xmlDoc)
        {
            bool preserveData = true;
            bool createNewData = false;

            try
            {
                XmlNodeList nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("preserveDataPartition");
                if (nodeList != null && nodeList.Count == 1)
                {
                    preserveData = string.Compare(nodeList[0].InnerText, "yes", true) == 0;
                }
                nodeList = null;
                nodeList = xmlDoc.GetElementsByTagName("createPartition");
                if (nodeList != null && nodeList.Count == 1)
                {
                    createNewData = string.Compare(nodeList[0].InnerText, "yes", true) == 0;
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to read DataPartition Value");
                LogHandler.LogException(ex, "Using Default DataPartition Value");
                preserveData = true;
                createNewData = false;
            }

            if (preserveData)
            {
                this.DataPartition = EDataPartition.PreserveExisting;
            }
            else
            {
                if (createNewData)
                {
                    this.DataPartition = EDataPartition.CreateNew;
                }
                else
                {
                    this.DataPartition = EDataPartition.OSPartitionOnly;
                }
            }
        }
        #endregion
        #region ConvertI2DFile
        private void ConvertI2DFile(Object i2dFileName)
        {
            string imageName = i2dFileName.ToString();
            LogHandler.LogMessage("Converting I2D File : " + imageName);
            if (File.Exists(imageName) == false)
                throw new ArgumentException("invalid i2d filename : " + imageName);

            if (Path.GetExtension(imageName) != ".i2d")
                throw new ArgumentException("invalid i2d filename : " + imageName);
            try
            {
                string unzipCommandXmlPath = imageName.Replace(".i2d", "") + @"\commandXml.xml";
                Utility.ConvertWZRDImgs(imageName, unzipCommandXmlPath, imageName);
                LogHandler.LogMessage("Successfully converted I2D File : " + imageName);
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Error in converting Image : " + imageName);
                LogHandler.ShowMessage("Error in converting Image : " + imageName, MSGBOXTYPE.ERROR);
            }
        }

        #endregion
        #region ParsePushPullFile

        /// <summary>
        /// Forwards to ParseCommandsXmlFile. existInDrive tells whether the file already sits on
        /// the drive.
        /// </summary>
        public bool ParsePushPullFile(string xmlFile, bool existInDrive)
        {
            return this.ParseCommandsXmlFile(xmlFile, existInDrive);
        }


        /// <summary>
        /// Parses RSP file into TalnerelImage object and loads all required 
        /// portion of information for usage by Image Push.
        /// </summary>
        /// <param name="rspFile">RSP file</param>
        /// <returns>True if the file was parsed successfully</returns>
        public bool ParseRspFile(string rspFile)
        {
            // An architecture must be chosen first, so the inference branch of ParseCommandsXml
            // never runs through this method.
            IsInitialised = false;
            bool bHasCommon = false;
            if (m_objEImageArch == EArchTypeSelected.None)
            {
                LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid Architecture : " + rspFile);
                this.LastErrorCode = ErrorCode.INVALID_FILE;
                IsInitialised = false;
                return false;
            }
            LogHandler.LogMessage("Parsing file : " + rspFile);
            try
            {
                //Check for file
                if (string.Compare(Path.GetExtension(rspFile), ".rsp", true) != 0)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid file : " + rspFile);
                    this.LastErrorCode = ErrorCode.INVALID_FILE;
                    IsInitialised = false;
                    return (this.IsInitialised);
                }

                string xmlContent = File.ReadAllText(rspFile);
                // CopyFrom=Common anywhere in the text makes this a common image. That changes the
                // size calculation here and the folder layout in AddImageToUSBKey.
                bHasCommon = xmlContent.Contains("CopyFrom=Common");
                //Check for i2d content

                if (xmlContent.Contains("<commandSet>"))
                {
                    FileInfo fi = new FileInfo(rspFile);

                    //Remove Carriage returns and new lines
                    xmlContent = xmlContent.Replace("\r", "").Replace("\n", "");

                    // wdmStr keeps the text from <wdmMessage> up to <commandSet>. The content is
                    // then cut at </wdmMessage>, so the message's closing tag and anything after
                    // it are dropped, and the closing tag is added back once the wrapper is in
                    // place.
                    string wdmStr = string.Empty;

                    if (xmlContent.Contains("<wdmMessage>"))
                    {
                        // Removed WDMMessage to avoid WDM Parser errors. WIll be added back at a later point in time.
                        wdmStr = xmlContent.Substring(xmlContent.IndexOf("<wdmMessage>", StringComparison.OrdinalIgnoreCase), xmlContent.IndexOf("<commandSet>", StringComparison.OrdinalIgnoreCase) - xmlContent.IndexOf("<wdmMessage>", StringComparison.OrdinalIgnoreCase));
                        
                        int wdmend = xmlContent.IndexOf("</wdmMessage>", StringComparison.OrdinalIgnoreCase);
                        xmlContent = xmlContent.Remove(wdmend, xmlContent.Length - wdmend);
                    }

                    //Extract only desired portion of data omitting application description
                    int xmlStart = xmlContent.IndexOf("<commandSet>", StringComparison.OrdinalIgnoreCase);
                    // Everything before the first <commandSet> is dropped, so wdmStr is the only
                    // part of the header kept.
                    xmlContent = xmlContent.Remove(0, xmlStart);

                    // Every </commandSet> is removed and one is put back before <configuration>,
                    // so the configuration ends up beside the command set instead of inside it.
                    if (xmlContent.Contains("<configuration>"))
                    {
                        xmlContent = xmlContent.Replace("</commandSet>", string.Empty);
                        xmlContent = xmlContent.Replace("<configuration>", "</commandSet><configuration>");
                    }

                    if (xmlContent.Contains("[Script]"))
                    {
                        // [Script] and everything after it are cut off before the text is loaded.
                        int scriptStart = xmlContent.IndexOf("[Script]", StringComparison.OrdinalIgnoreCase);
                        int xmlLength = (xmlContent.Length) - scriptStart;
                        xmlContent = xmlContent.Remove(scriptStart, xmlLength);
                    }

                    // An ARM download command set left without its closing tag after the cuts gets
                    // one appended.
                    if (xmlContent.StartsWith("<commandSet>") && !xmlContent.EndsWith("</commandSet>") && xmlContent.Contains("<downloadARMImageFromServer>"))
                    {
                        xmlContent += "</commandSet>";
                    }

                    //Add required begin and end nodes
                    xmlContent = "<commandsXml>" + xmlContent + "</commandsXml>";

                    //Add wdm message back to parsed content
                    if (!(string.IsNullOrEmpty(wdmStr)) && wdmStr.Length > 0)
                    {
                        //This will put back the wdm message properly as it was 
                        //in the orginal file        
                        xmlContent = wdmStr + xmlContent + "</wdmMessage>";
                    }

                    // Example of the whole reshaping:
                    // <wdmMessage><x/><commandSet>A<configuration>B</configuration></commandSet></wdmMessage>
                    // becomes
                    // <wdmMessage><x/><commandsXml><commandSet>A</commandSet><configuration>B</configuration></commandsXml></wdmMessage>
                    // before it is loaded.
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xmlContent);
                    if (ParseCommandsXml(xmlDoc))
                    {
                        FullPath = fi.FullName;
                        ImageName = Path.GetFileNameWithoutExtension(fi.Name);
                        if (bHasCommon)
                        {
                            // A common image's size is its own folder plus the common folder
                            // beside the rsp. Otherwise only the folder named after the rsp is
                            // counted.
                            Size = Utility.DirectorySize(new DirectoryInfo(fi.DirectoryName + @"\" + Path.GetFileNameWithoutExtension(fi.Name)));
                            Size += Utility.DirectorySize(new DirectoryInfo(fi.DirectoryName + @"\common"));
                        }
                        else
                        {
                            Size = Utility.DirectorySize(new DirectoryInfo(fi.Directory + @"\" + Path.GetFileNameWithoutExtension(fi.Name)));
                        }
                        this.Filetype = EFileType.RSP;
                        // ImageType is set to XML after parsing, so AddImageToUSBKey never deletes
                        // the source folder of an image parsed here.
                        this.ImageType = EImageType.XML;
                        this.CommonImage = bHasCommon;
                        IsInitialised = true;
                    }
                    else
                    {
                        IsInitialised = false;
                    }
                    xmlDoc = null;
                }
                else
                {
                    // An rsp file without <commandSet> is refused with I2DCONTENT_FOUND.
                    LastErrorCode = ErrorCode.I2DCONTENT_FOUND;
                    IsInitialised = false;
                    return this.IsInitialised;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including malformed XML after the reshaping, ends as PARSE_FAILED
                // with IsInitialised false.
                LogHandler.LogException(ex, "Failed to Process RSP File : " + rspFile);
                LastErrorCode = ErrorCode.PARSE_FAILED;
                IsInitialised = false;
            }
            return this.IsInitialised;
        }

        /// <summary>
        /// Parses xml file into TalnerelImage object and loads all required 
        /// portion of information for usage by Image Push.
        /// </summary>
        /// <param name="xmlFile">Xml(commandsxml.xml) file</param>
        /// <param name="existInDrive">If true, the image already exist in drive</param>
        /// <returns>True if the file was parsed successfully</returns>
        public bool ParseCommandsXmlFile(string xmlFile, bool existInDrive)
        {
            // Every call starts uninitialised, so an object that failed to parse cannot be added,
            // updated or deleted.
            IsInitialised = false;
            LogHandler.LogMessage("Parsing file : " + xmlFile);
            try
            {
                //Check for file
                if (string.Compare(Path.GetExtension(xmlFile), ".xml", true) != 0)
                {
                    LogHandler.LogMessage(MSGTYPE.MSGERR, "Invalid file : " + xmlFile);
                    this.LastErrorCode = ErrorCode.INVALID_FILE;
                    IsInitialised = false;
                    return (this.IsInitialised);
                }

                FileInfo fi = new FileInfo(xmlFile);

                string xmlContent = File.ReadAllText(xmlFile);

                
                //Remove Carriage returns and new lines
                xmlContent = xmlContent.Replace("\r", "").Replace("\n", "");

                // Added because of a specific commands.xml containing special characters like "||" 
                xmlContent = xmlContent.Replace("|", string.Empty);

                //Extract only desired portion of data omitting application description
                int xmlStart = xmlContent.IndexOf("<commandSet>", StringComparison.OrdinalIgnoreCase);
                // Text before the first <commandSet> is dropped and every </commandSet> is
                // removed. Closing tags are put back as below.
                xmlContent = xmlContent.Remove(0, xmlStart);
                xmlContent = xmlContent.Replace("</commandSet>", string.Empty);
                
                // Without a configuration, a single closing tag goes at the end.
                if (!xmlContent.Contains("<configuration>"))
                {
                     xmlContent = xmlContent + "</commandSet>";
                }
                else
                {
                    // A second command set that opens straight into <configuration> is closed off
                    // before it, and the whole text is closed at the end. For example,
                    // <commandSet>A</commandSet><commandSet><configuration>B</configuration></commandSet>
                    // comes back unchanged after the removal and re-insertion. In every other
                    // case, a closing tag goes just before <configuration>.
                    if (xmlContent.Contains("<commandSet><configuration>") && xmlContent.StartsWith("<commandSet>"))
                    {
                        xmlContent = xmlContent.Replace("<commandSet><configuration>", "</commandSet><commandSet><configuration>");
                        xmlContent = xmlContent + "</commandSet>";
                    }
                    else if (xmlContent.Contains("<configuration>"))
                    {
                         xmlContent = xmlContent.Replace("<configuration>", "</commandSet><configuration>");
                    }
                }
                

                //Add required begin and end nodes
                xmlContent = "<commandsXml>" + xmlContent + "</commandsXml>";
                // The wrapper gives the text a single root, so several command sets and a
                // configuration can be loaded together.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlContent);

                if (ParseCommandsXml(xmlDoc))
                {
                    FullPath = fi.FullName;
                    Filetype = EFileType.XML;
                    DirectoryInfo xmlDir = new DirectoryInfo(fi.DirectoryName);
                    // ImageName is the last folder of the file's directory, so
                    // G:\Img\commandsXml.xml gives Img. Size is the size of that whole folder.
                    ImageName = fi.DirectoryName;
                    ImageName = ImageName.Substring(ImageName.LastIndexOf('\\') + 1);
                    Size = Utility.DirectorySize(xmlDir);
                    ExistInDrive = existInDrive;
                    IsInitialised = true;
                }
                else
                {
                    IsInitialised = false;
                }
                xmlDoc = null;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to parse CommandsXml file : " + xmlFile);
                LastErrorCode = ErrorCode.PARSE_FAILED;
                IsInitialised = false;
            }
            return this.IsInitialised;
        }
        #endregion

        #region Get Image Contents
        private bool GetOSType(XmlDocument xmlDoc)
        {
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("masterKey");
            bool bRes = false;
            if (nodeList != null)
            {
                // Reads the two characters at index 4 of the first masterKey and maps them through
                // Utility.IsValidOS. For example, ABCDEFGH gives EF. OsType is stored even when
                // the result is INVALID.
                string os = nodeList[0].InnerText.Substring(4,2);
                this.OsType = Utility.IsValidOS(os);
                if (this.OsType == OSType.INVALID)
                {
                    LogHandler.LogMessage("OS code {0x" + os + "} not supported.");
                    return false;
                }
                bRes = true;
            }
            return bRes;
        }
        /// <summary>
        /// Reads the same key at index 6, so ABCDEFGH gives GH, and checks that code with
        /// Utility.IsValidPlatform. With no masterKey element, the result is false.
        /// </summary>
        private bool IsValidPlatform(XmlDocument xmlDoc)
        {
            bool bRes = false;
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("masterKey");
            if (nodeList != null && nodeList.Count >0)
            {
                string platform = nodeList[0].InnerText.Substring(6, 2);
                bRes =  Utility.IsValidPlatform(platform);
                if (!bRes)
                {
                    LogHandler.LogMessage("Platform code {0x" + platform + "} not supported.");                  
                }
            }
            return bRes;
        }
        /// <summary>
        /// Calculates the size of image in the specified Talnerel I2D image file
        /// </summary>
        /// <param name="imageFile">Talnerel I2D image file</param>
        /// <returns>Size of image in bytes</returns>
        public static long GetImageSize(string imageFile)
        {
            long tempSize = 0;
            FileInfo fileInfo = new FileInfo(imageFile);
            string strPath = "";
            // The extension match is exact and case-sensitive. xml and i2d count the whole
            // containing folder. An rsp with CopyFrom=Common counts the folder named after it plus
            // Common, and any other rsp counts its containing folder. Any other extension throws.
            switch (Path.GetExtension(imageFile))
            {
                case ".xml":
                     tempSize = Utility.DirectorySize(fileInfo.Directory);
                    break;
                case ".i2d":
                    tempSize = Utility.DirectorySize(fileInfo.Directory);
                    break;
                case ".rsp":
                    // The rsp text is read only to look for CopyFrom=Common, as ParseRspFile does.
                    string xmlContent = File.ReadAllText(imageFile);
                    bool bHasCommon = xmlContent.Contains("CopyFrom=Common");
                    if (bHasCommon)
                    {
                        strPath = fileInfo.DirectoryName + @"\" + Path.GetFileNameWithoutExtension(fileInfo.Name);
                        tempSize = Utility.DirectorySize(new DirectoryInfo(strPath));
                        strPath = fileInfo.DirectoryName + @"\Common";
                        tempSize += Utility.DirectorySize(new DirectoryInfo(strPath));
                    }
                    else
                    {
                        tempSize = Utility.DirectorySize(fileInfo.Directory);
                    }
                    break;
                default:
                    throw new InvalidDataException("Invalid File Type");
            }
            return tempSize;
        }


        #endregion

        #region IsValidImage
        public static bool IsValidImage(string imageFile)
        {
            bool bRes = false;

            return bRes;
        }
        #endregion

        #region Background Worker methods for I2DFileConversion
        private void bgWorkerConvertI2DFile_DoWork(object sender, DoWorkEventArgs e)
        {
            string i2dFileName = (string)e.Argument;
            ConvertI2DFile(i2dFileName);
        }

        private void bgWorkerConvertI2DFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (frmI2DConvert != null)
            {
                frmI2DConvert.Close();
                frmI2DConvert = null;
            }
        }
        #endregion

        #region Utility Functions
        /// <summary>
        /// Returns the full text of the first masterKey element.
        /// </summary>
        private static string GetSecurityKey(XmlDocument xmlDoc)
        {
            string secKey = null;
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("masterKey");
            if (nodeList != null)
            {
                secKey = nodeList[0].InnerText;
                return secKey;
            }
            return null;
        }

        /// <summary>
        /// Resolves fileName under baseDir and throws InvalidDataException unless the result stays
        /// inside it.
        /// </summary>
        private static string GetPathInsideDirectory(string baseDir, string fileName)
        {
            string basePath = Path.GetFullPath(baseDir + "\\");
            string fullPath = Path.GetFullPath(baseDir + "\\" + fileName);
            // The base gets a trailing separator before the compare, so for base G:\Img a sibling
            // such as G:\Img2\x is rejected. A name like ..\x resolves to G:\x and is rejected
            // too. The compare ignores case, as Windows paths do.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Invalid file location : " + fileName);
            return fullPath;
        }

        private static string GetDriveToRestoreFilesOrg()
        {
            try
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    if (drive.IsReady && drive.VolumeLabel.Contains("DELLWYSEIMG"))
                    {
                        return drive.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to get  drive for restore files.");
            }
            return null;
        }
        #endregion
    }
}
