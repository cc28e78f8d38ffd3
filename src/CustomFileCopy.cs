using System;
using System.IO;

namespace USBImagingTool
{
    /// <summary>
    /// Copies one file in chunks and reports the progress after each chunk. The copy stops when a
    /// handler sets cancel or when the object is disposed.
    /// </summary>
    public class CustomFileCopy : IDisposable
    {
        private string m_sourcePath;
        private string m_destinationPath;
        private volatile bool m_stopCopy = false;

        public event ProgressChangeDelegate OnProgressChanged;

        public CustomFileCopy(string sourcePath, string destinationPath)
        {
            m_sourcePath = sourcePath;
            m_destinationPath = destinationPath;
        }

        #region Copy

        /// <summary>
        /// Copies the file, overwriting the destination.
        /// </summary>
        /// <returns>True if the whole file was copied, false if the copy was stopped</returns>
        public bool Copy()
        {
            byte[] buffer = new byte[1024 * 1024];
            bool cancel = false;
            using (FileStream source = new FileStream(m_sourcePath, FileMode.Open, FileAccess.Read))
            using (FileStream destination = new FileStream(m_destinationPath, FileMode.Create, FileAccess.Write))
            {
                long fileLength = source.Length;
                long totalBytes = 0;
                int bytesRead;
                // The last pass reads nothing and reports 100, so an empty file also reports 100.
                do
                {
                    bytesRead = source.Read(buffer, 0, buffer.Length);
                    destination.Write(buffer, 0, bytesRead);
                    totalBytes += bytesRead;

                    ProgressChangeDelegate handler = OnProgressChanged;
                    if (handler != null)
                        handler(fileLength > 0 ? totalBytes * 100.0 / fileLength : 100.0, ref cancel);
                    if (cancel || m_stopCopy)
                        return false;
                } while (bytesRead > 0);
            }
            return true;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Stops a copy in progress at its next chunk.
        /// </summary>
        public void Dispose()
        {
            m_stopCopy = true;
        }

        #endregion
    }
}
