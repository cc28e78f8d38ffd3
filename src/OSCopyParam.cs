namespace USBImagingTool
{
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// This struct contains the parameters for the CopyWorker
    /// copy thread to have the possibility to provide progress bar
    /// and a back return value
    /// </summary>
    public struct OSCopyParam
    {
        #region Properties

        /// <summary>
        /// Gets or sets ProgressBar
        /// </summary>
        public ProgressBar ProgressBar { get; set; }

        /// <summary>
        /// Gets or sets XmlDoc
        /// </summary>
        public XmlDocument XmlDoc { get; set; }

        /// <summary>
        /// Gets or sets SourceDir
        /// </summary>
        public string SourceDir { get; set; }

        /// <summary>
        /// Gets or sets BufferSize
        /// </summary>
        public double BufferSize { get; set; }

        /// <summary>
        /// Gets or sets TotalFileSize
        /// </summary>
        public double TotalFileSize { get; set; }

        /// <summary>
        /// Gets or sets DestinationDir
        /// </summary>
        public string DestinationDir { get; set; }

        /// <summary>
        /// Gets or sets Result
        /// </summary>
        public bool Res { get; set; }

        #endregion
    }
}
