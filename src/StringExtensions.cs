namespace USBImagingTool
{
    using System;

    /// <summary>
    /// This class provides string extensions
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Helper to check if string contains a switch
        /// </summary>
        /// <param name="source">Source string</param>
        /// <param name="toCheck">String to check whether it contains</param>
        /// <param name="comp">Comparing type</param>
        /// <returns>true / false if found or not</returns>
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // A null source counts as not found; a null toCheck is passed straight to IndexOf.
            if (source == null)
            {
                return false;
            }

            // An empty toCheck is found at index 0, so it returns true.
            return source.IndexOf(toCheck, comp) >= 0;
        }
    }
}
