using System;
using System.IO;

namespace USBImagingTool
{
    /// <summary>
    /// Holds the salt the key's network config is encrypted with.
    /// </summary>
    public class ToolUtility
    {
        public static string Salt = "";

        /// <summary>
        /// Sets Salt to the decimal byte length of initrdx.pxe, the same key that is used to
        /// decrypt the network config and OS_PLATFORM.
        /// </summary>
        public void init()
        {
            Salt = Convert.ToString(new FileInfo(".\\initrd\\initrdx.pxe").Length);
        }
    }
}
