using System;
using System.Reflection;
using System.Windows.Forms;

namespace USBImagingTool
{
    /// <summary>
    /// Help > About: shows the program's title, version, copyright and description from the
    /// assembly attributes.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            this.Text = String.Format("About {0}", Utility.AssemblyTitle);
            this.labelProductName.Text = AssemblyAttribute<AssemblyProductAttribute>(a => a.Product);
            this.labelVersion.Text = String.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            this.labelCopyright.Text = AssemblyAttribute<AssemblyCopyrightAttribute>(a => a.Copyright);
            this.labelDescription.Text = AssemblyAttribute<AssemblyDescriptionAttribute>(a => a.Description);
        }

        /// <summary>
        /// Returns the chosen value of the assembly attribute T, or an empty string when the
        /// assembly has no such attribute.
        /// </summary>
        private static string AssemblyAttribute<T>(Func<T, string> value) where T : Attribute
        {
            T attribute = (T)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(T));
            return attribute == null ? "" : value(attribute);
        }
    }
}
