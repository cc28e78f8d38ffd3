/*
 * Formats byte counts as readable size strings and pulls values out of pipe-separated "key=value"
 * text.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace USBImagingTool
{
    public class UtilityHelper
    {
        /// <summary>
        /// Uses binary units: 1536 gives "1.50 KB" and 5368709120 gives "5.00 GB", and the GB
        /// branch covers sizes below 1024 GB. Negative input falls into the bytes branch, and the
        /// decimal separator follows the current culture.
        /// </summary>
        public static string SizeFormatKMGFull(long size)
        {
            String szStorageSpace = "";
            if (size < 1024)              // in Bytes
                szStorageSpace = size + " B";
            else if (size < 1048576)      // in KB
                szStorageSpace = String.Format("{0:0.00}", ((double)size / 1024.0)) + " KB";
            else if (size < 1073741824)   // in MB
                szStorageSpace = String.Format("{0:0.00}", ((double)size / 1024.0 / 1024.0)) + " MB";
            else if (size / 1024.0 < 1073741824)   // in GB
                szStorageSpace = String.Format("{0:0.00}", ((double)size / 1024.0 / 1024.0 / 1024.0)) + " GB";
            else                          // in TB
                szStorageSpace = String.Format("{0:0.00}", ((double)size / 1024.0 / 1024.0 / 1024.0 / 1024.0)) + " TB";
            return szStorageSpace;
        }

        /// <summary>
        /// Splits str on '|' and returns the text after the first '=' in the first field that
        /// contains itemSeek, ignoring case, or "" when no field does. For example,
        /// "name=abc|size=10" with "SIZE" gives "10"; a partial name such as "ize" also matches.
        /// </summary>
        public static string GetToken(string str, string itemSeek)
        {
            char[] charSeparators = new char[] { '|' };
            string[] fields = str.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
            foreach (string field in fields)
            {
                if (field.ToLower().Contains(itemSeek.ToLower()))
                {
                    string[] parts = field.Split(new char[] { '=' });
                    // All the text after the first '=' is returned, '=' signs included.
                    if (1 < parts.Count())
                        return field.Substring(field.IndexOf('=') + 1);
                }
            }
            return "";
        }

    } //end class


}
