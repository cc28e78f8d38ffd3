using System;
using System.Windows.Forms;

namespace USBImagingTool
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// The one main window, for code that has no reference to it.
        /// </summary>
        public static MainForm GetMainForm()
        {
            return MainForm.TheMainForm;
        }
    }
}
