using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace USBImagingTool
{
    /// <summary>
    /// Extends Progress bar to modify progress bar color to Green, Red, Yellow.
    /// </summary>
    public class ProgressBarEx : ProgressBar
    {
        /// <summary>
        /// Sets color of the progress bar to Green.
        /// </summary>
        public void SetNormal()
        {
            ModifyProgressBarColor.SetState(this, Utility.PBST_NORMAL);
        }

        /// <summary>
        /// Sets color of the progress bar to Red.
        /// </summary>
        public void SetError()
        {
            ModifyProgressBarColor.SetState(this, Utility.PBST_ERROR);
        }

        /// <summary>
        /// Sets color of the progress bar to Yellow.
        /// </summary>
        public void SetWarning()
        {
            ModifyProgressBarColor.SetState(this, Utility.PBST_PAUSED);
        }
    }

    /// <summary>
    /// Colors show only under visual styles. With classic rendering the message has no visible
    /// effect.
    /// </summary>
    public static class ModifyProgressBarColor
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr w, IntPtr l);
        /// <summary>
        /// Sends PBM_SETSTATE (WM_USER + 16 = 1040). The state is 1 for normal, 2 for error and 3
        /// for paused. Reading Handle creates the window if it does not exist yet.
        /// </summary>
        public static void SetState(this ProgressBar pBar, int state)
        {
            SendMessage(pBar.Handle, Utility.PBM_SETSTATE, (IntPtr)state, IntPtr.Zero);
        }
    }
}
