namespace USBImagingTool.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("USBImagingTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive is configured for both ARM and 32 bit. It must be formatted before it can be used for image push..
        /// </summary>
        internal static string ARMand32BothConfigured {
            get {
                return ResourceManager.GetString("ARMand32BothConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have chosen to preserve the USB Drive contents..
        /// </summary>
        internal static string ChosenPreserveOptionText {
            get {
                return ResourceManager.GetString("ChosenPreserveOptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The destination USB Drive is smaller than the images on the source USB Drive..
        /// </summary>
        internal static string CloneDestDrvSmallSize {
            get {
                return ResourceManager.GetString("CloneDestDrvSmallSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All data on the destination USB Drive {0} will be erased. Do you want to continue?.
        /// </summary>
        internal static string CloneFormatWarning {
            get {
                return ResourceManager.GetString("CloneFormatWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The source and destination drive types are not valid for cloning..
        /// </summary>
        internal static string CloneInvalidDrvTypes {
            get {
                return ResourceManager.GetString("CloneInvalidDrvTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The destination USB Drive is too small. Required: {0}, available: {1}..
        /// </summary>
        internal static string CloneSizeError {
            get {
                return ResourceManager.GetString("CloneSizeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cloning {0} to a 64 bit removable USB Drive larger than 32 GB is not supported..
        /// </summary>
        internal static string CloneSizeErrorSpecial {
            get {
                return ResourceManager.GetString("CloneSizeErrorSpecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue?.
        /// </summary>
        internal static string ContinueOrNotText {
            get {
                return ResourceManager.GetString("ContinueOrNotText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap dell_32 {
            get {
                object obj = ResourceManager.GetObject("dell_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap disk_fixed {
            get {
                object obj = ResourceManager.GetObject("disk_fixed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap disk_remove {
            get {
                object obj = ResourceManager.GetObject("disk_remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to back up the contents of the USB Drive..
        /// </summary>
        internal static string ErrBackupFailure {
            get {
                return ResourceManager.GetString("ErrBackupFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format the USB Drive manually (e.g. Disk Management / diskpart clean) and try again..
        /// </summary>
        internal static string ErrFormatInstruct {
            get {
                return ResourceManager.GetString("ErrFormatInstruct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive partitions could not be accessed. The disk may be offline or not formatted correctly. Re-insert the USB Drive, refresh and try again..
        /// </summary>
        internal static string ErrFormatNoOnline {
            get {
                return ResourceManager.GetString("ErrFormatNoOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_alert {
            get {
                object obj = ResourceManager.GetObject("ico_alert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_check {
            get {
                object obj = ResourceManager.GetObject("ico_check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_image_suse {
            get {
                object obj = ResourceManager.GetObject("ico_image_suse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_image_win {
            get {
                object obj = ResourceManager.GetObject("ico_image_win", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_location_Network {
            get {
                object obj = ResourceManager.GetObject("ico_location_Network", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_location_usb {
            get {
                object obj = ResourceManager.GetObject("ico_location_usb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_open_path {
            get {
                object obj = ResourceManager.GetObject("ico_open_path", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_pull {
            get {
                object obj = ResourceManager.GetObject("ico_pull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_remove {
            get {
                object obj = ResourceManager.GetObject("ico_remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ico_ubuntu {
            get {
                object obj = ResourceManager.GetObject("ico_ubuntu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageA {
            get {
                object obj = ResourceManager.GetObject("ImageA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data on the USB Drive is 32 GB or larger. Do you want to continue?.
        /// </summary>
        internal static string ImageSizeGt32GB {
            get {
                return ResourceManager.GetString("ImageSizeGt32GB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contents larger than 32 GB cannot be preserved. The USB Drive contents will not be preserved..
        /// </summary>
        internal static string ImageSizeGt32GBPreserve {
            get {
                return ResourceManager.GetString("ImageSizeGt32GBPreserve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid backup path..
        /// </summary>
        internal static string InvalidBackupPathCaption {
            get {
                return ResourceManager.GetString("InvalidBackupPathCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The backup path is invalid or does not exist. Set a valid backup path in Settings..
        /// </summary>
        internal static string InvalidBackupPathMessage {
            get {
                return ResourceManager.GetString("InvalidBackupPathMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Torritix Talnerel USB Imaging Tool.
        /// </summary>
        internal static string LblAppTitle {
            get {
                return ResourceManager.GetString("LblAppTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Torritix Talnerel USB Imaging Tool - Pull.
        /// </summary>
        internal static string LblAppTitlePull {
            get {
                return ResourceManager.GetString("LblAppTitlePull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Torritix Talnerel USB Imaging Tool - Push.
        /// </summary>
        internal static string LblAppTitlePush {
            get {
                return ResourceManager.GetString("LblAppTitlePush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Torritix Talnerel USB Imaging Tool.
        /// </summary>
        internal static string LblBlueTorritixLabel {
            get {
                return ResourceManager.GetString("LblBlueTorritixLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have not chosen to preserve the USB Drive contents. All data on the USB Drive will be erased..
        /// </summary>
        internal static string NoPreserveSelectedText {
            get {
                return ResourceManager.GetString("NoPreserveSelectedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enough free space on the backup path to back up the USB Drive contents..
        /// </summary>
        internal static string NotEnoughBackupSpaceMessage {
            get {
                return ResourceManager.GetString("NotEnoughBackupSpaceMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive was configured with an older version of the tool. It must be reconfigured before use..
        /// </summary>
        internal static string OldVersion {
            get {
                return ResourceManager.GetString("OldVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backs up the USB Drive contents to the backup path, formats the drive and restores the contents afterwards..
        /// </summary>
        internal static string PreserveUsbContentsForPullMessage {
            get {
                return ResourceManager.GetString("PreserveUsbContentsForPullMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Torritix Talnerel USB Imaging Tool.
        /// </summary>
        internal static string ProductTitleText {
            get {
                return ResourceManager.GetString("ProductTitleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No images have been added. Add an image before configuring the USB Drive..
        /// </summary>
        internal static string PushButtonPreChecknoImage {
            get {
                return ResourceManager.GetString("PushButtonPreChecknoImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive is configured with an unsupported version. Please reconfigure the USB Drive..
        /// </summary>
        internal static string ReConfigureKeyText {
            get {
                return ResourceManager.GetString("ReConfigureKeyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \initrd\initrdx.pxe.
        /// </summary>
        internal static string RelativePathOfInitrd {
            get {
                return ResourceManager.GetString("RelativePathOfInitrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap reload {
            get {
                object obj = ResourceManager.GetObject("reload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation may take some time. .
        /// </summary>
        internal static string ThisOperationMayTakeTime {
            get {
                return ResourceManager.GetString("ThisOperationMayTakeTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap torritix_32 {
            get {
                object obj = ResourceManager.GetObject("torritix_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The system files on the USB Drive are older than this tool's version and will be upgraded..
        /// </summary>
        internal static string UpgradeFilesText {
            get {
                return ResourceManager.GetString("UpgradeFilesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive is smaller than the image size..
        /// </summary>
        internal static string UsbKeySizeLessThanImageSizeMessage {
            get {
                return ResourceManager.GetString("UsbKeySizeLessThanImageSizeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive is configured for {0} architecture. Selecting ARM will reconfigure it..
        /// </summary>
        internal static string WrnARMOsSelection {
            get {
                return ResourceManager.GetString("WrnARMOsSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive letter assignment has changed. Please refresh the USB Drive list..
        /// </summary>
        internal static string WrnDiskAssignMsg {
            get {
                return ResourceManager.GetString("WrnDiskAssignMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive is configured for {0} architecture. Selecting 32 bit will reconfigure it..
        /// </summary>
        internal static string WrnX32OsSelection {
            get {
                return ResourceManager.GetString("WrnX32OsSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 64 bit images on removable USB Drives larger than 32 GB are limited to a 32 GB partition..
        /// </summary>
        internal static string WrnX64ARMChop32GB {
            get {
                return ResourceManager.GetString("WrnX64ARMChop32GB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive is configured for {0} architecture. Selecting 64 bit will reconfigure it..
        /// </summary>
        internal static string WrnX64OsSelection {
            get {
                return ResourceManager.GetString("WrnX64OsSelection", resourceCulture);
            }
        }
    }
}
