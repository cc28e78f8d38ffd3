namespace USBImagingTool
{
    using System.Windows.Forms;
    
    public partial class FrmImagePush : UserControl
    {
    }
}
