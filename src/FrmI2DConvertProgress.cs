using System.Windows.Forms;

namespace USBImagingTool
{
    /// <summary>
    /// The window shown while an I2D file is converted. TalnerelImageDetails closes it when the
    /// conversion has finished.
    /// </summary>
    public class FrmI2DConvertProgress : Form
    {
    }
}
