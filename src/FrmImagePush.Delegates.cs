/*
 * Declares three private delegate signatures for FrmImagePush: a message with buttons and icon, a
 * drive letter with a flag, and a single show flag.
 */
namespace USBImagingTool
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    
    public partial class FrmImagePush : System.Windows.Forms.UserControl
    {
        #region Delegates
            /// <summary>
            /// The parameters mirror the text, buttons and icon arguments of MessageBox.Show.
            /// </summary>
            private delegate void ShowMessageDelegate(string msg, MessageBoxButtons msgBtns, MessageBoxIcon msgIcon);
            private delegate void DelegateLoadUSBSpaceUsed(string driveLetterX, bool isImageDeleted);
            private delegate void CogProgressDelegate(bool doShow);
        #endregion      
    }
}
