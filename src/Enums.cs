namespace USBImagingTool
{
    /// <summary>
    /// Architecture of the images a USB key is configured for.
    /// </summary>
    public enum EArchTypeSelected { None, X86, X64, ARM }

    /// <summary>
    /// State of an imaging task.
    /// </summary>
    public enum ImagingStatus { ToBeStarted, InProgress, Successful, Failed, Cancelled }

    /// <summary>
    /// The imaging tasks the views run.
    /// </summary>
    public enum EImagingTask { ImagePull, ImagePush, CloneUsb }

    /// <summary>
    /// Kind of a task result or progress message.
    /// </summary>
    public enum ERRTYPE { INFORMATION, ERROR, SUCCESS, FAILURE }

    /// <summary>
    /// Kind of a log line.
    /// </summary>
    public enum MSGTYPE { MSGINFO, MSGERR, MSGDBG }

    /// <summary>
    /// Icon of a message box.
    /// </summary>
    public enum MSGBOXTYPE { INFORMATION, WARNING, ERROR }

    public enum EBackupAndFormat { None, FormatOnly }

    /// <summary>
    /// Outcome of the backup, format and restore steps.
    /// </summary>
    public enum EBackupAndFormatResult
    {
        None,
        BackUpSuccessful,
        BackUpFailed,
        UserCancelledBackupOperation,
        FormatSuccessful,
        FormatFailed,
        UserCancelledFormatOperation,
        RestoreSuccessful,
        RestoreFailed
    }

    /// <summary>
    /// The user's choice in FrmBackupAndFormat.
    /// </summary>
    public enum BackupAndFormatDialogResult { Backup, Format, Continue, Cancel }

    /// <summary>
    /// Operating systems of images. The names are parsed (ignoring case) from OS_PLATFORM and from the
    /// xmlfiles\*_pushpull.xml name prefixes.
    /// </summary>
    public enum OSType { INVALID, XPE, WINCE, WTOS, WTOSPCOIP, XENITH, LINUX, UBUNTU, WES, WES7, WES7P, WE8S, WE8Sx, WIN10, JANUS }

    public enum EFileType { INVALID, I2D, XML, RSP }

    public enum EImageType { INVALID, I2D, XML }

    public enum EDataPartition { PreserveExisting, CreateNew, OSPartitionOnly }

    /// <summary>
    /// Why an image could not be parsed or added.
    /// </summary>
    public enum ErrorCode { NO_ERROR, INVALID_OS, INVALID_PLATFORM, INVALID_FILE, I2DCONTENT_FOUND, PARSE_FAILED, OSARCH_MISMATCH }

    public enum ProgessBarEvent { Start, SetValue, End }

    /// <summary>
    /// Boot mode passed to Utility.InstallGrub2OnDrive, as PrepareUSB.CopyFiles chooses it.
    /// </summary>
    public static class ExecutableExecutionMode
    {
        public const int ForceBoth = 0;
        public const int Classic = 1;
        public const int Uefi = 2;
    }
}
