/*
 * Holds a disk identifier string together with a DriveInfo volume, as two plain get/set properties
 * with no checks or logic.
 */
using System.IO;
using System.Management;

namespace USBImagingTool
{
    public class DriveInfoEx
    {
        string m_DiskId;
        DriveInfo m_Drive;

        public string DiskId
        {
            get { return m_DiskId; }
            set { m_DiskId = value; }
        }

        public DriveInfo Drive
        {
            get { return m_Drive; }
            set { m_Drive = value; }
        }
    }
}
