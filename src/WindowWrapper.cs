/*
 * Wraps a raw window handle as an IWin32Window, letting MessageBox.Show take it as owner.
 */
using System;
using System.Windows.Forms;

namespace USBImagingTool
{
    internal class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle) { _hwnd = handle; }
        public IntPtr Handle { get { return _hwnd; } }
    }
}
