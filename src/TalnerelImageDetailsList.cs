using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace USBImagingTool
{
    /// <summary>
    /// The images listed in the Push and Clone views: those already on the USB key and those
    /// chosen to be added to it. The index of an image is also its row in the Push grid.
    /// </summary>
    public class TalnerelImageDetailsList
    {
        private List<TalnerelImageDetails> m_imageList = new List<TalnerelImageDetails>();

        #region Properties

        public List<TalnerelImageDetails> ImageList
        {
            get { return m_imageList; }
        }

        public int Count
        {
            get { return m_imageList.Count; }
        }

        public TalnerelImageDetails this[int index]
        {
            get { return m_imageList[index]; }
        }

        #endregion

        #region Clear

        public void Clear()
        {
            m_imageList.Clear();
        }

        #endregion

        #region LoadImagesFromDrive

        /// <summary>
        /// Reads the images already on the key. AddImageToUSBKey writes each image to its own
        /// folder, drive\ImageName, with its commandsXml.xml in that folder or in a subfolder of it.
        /// </summary>
        /// <param name="drive">Data drive root, for example "E:\"</param>
        /// <returns>False if the drive could not be read</returns>
        public bool LoadImagesFromDrive(string drive)
        {
            bool bRes = false;
            try
            {
                foreach (DirectoryInfo imageDir in new DirectoryInfo(drive).GetDirectories())
                {
                    // A folder that cannot be read, such as "System Volume Information", is
                    // skipped and the others are still read.
                    try
                    {
                        string xmlFile = imageDir.FullName + @"\commandsXml.xml";
                        if (!File.Exists(xmlFile))
                            xmlFile = Directory.GetFiles(imageDir.FullName, "commandsXml.xml", SearchOption.AllDirectories).FirstOrDefault();
                        if (xmlFile == null)
                            continue;

                        TalnerelImageDetails image = new TalnerelImageDetails();
                        if (image.ParsePushPullFile(xmlFile, true))
                            m_imageList.Add(image);
                    }
                    catch (Exception ex)
                    {
                        LogHandler.LogException(ex, "Failed to read the folder : " + imageDir.FullName);
                    }
                }
                bRes = true;
            }
            catch (Exception ex)
            {
                LogHandler.LogException(ex, "Failed to read the images from the drive : " + drive);
            }
            return bRes;
        }

        #endregion

        #region AddNewImage

        /// <summary>
        /// Parses a chosen .rsp or commandsXml.xml file for the given architecture. A parsed image
        /// takes the place of the listed image of the same name, or is added at the end.
        /// </summary>
        /// <returns>The image; IsInitialised and LastErrorCode tell whether it was parsed</returns>
        public TalnerelImageDetails AddNewImage(string imagePath, EArchTypeSelected arch)
        {
            TalnerelImageDetails image = new TalnerelImageDetails();
            image.SetImageArch(arch);
            if (string.Compare(Path.GetExtension(imagePath), ".rsp", true) == 0)
                image.ParseRspFile(imagePath);
            else
                image.ParsePushPullFile(imagePath, false);

            if (image.IsInitialised)
            {
                int index = ImageExistsInSelectedDrive(imagePath);
                if (index != -1)
                    m_imageList[index] = image;
                else
                    m_imageList.Add(image);
            }
            return image;
        }

        #endregion

        #region ImageExistsInSelectedDrive

        /// <summary>
        /// Finds the listed image with the name the chosen file would get: the .rsp file name
        /// without its extension, or the name of the folder that holds commandsXml.xml.
        /// </summary>
        /// <returns>Index of that image, or -1</returns>
        public int ImageExistsInSelectedDrive(string imagePath)
        {
            string imageName = (string.Compare(Path.GetExtension(imagePath), ".rsp", true) == 0) ? Path.GetFileNameWithoutExtension(imagePath) : new FileInfo(imagePath).Directory.Name;
            return m_imageList.FindIndex(image => string.Compare(image.ImageName, imageName, true) == 0);
        }

        #endregion
    }
}
