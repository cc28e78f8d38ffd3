using System;
using System.Threading;
using System.Windows.Forms;

namespace USBImagingTool
{
    /// <summary>
    /// Asks how the USB Drive is prepared for an image push: Backup, Format, Continue or Cancel.
    /// </summary>
    public partial class FrmBackupAndFormat : Form
    {
        // Closing the window without a choice counts as Cancel.
        private BackupAndFormatDialogResult m_dialogResult = BackupAndFormatDialogResult.Cancel;

        public FrmBackupAndFormat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog modally over the main window, on the UI thread even when called from a
        /// worker thread, then sets dialogClosedEvent and returns the choice.
        /// </summary>
        public BackupAndFormatDialogResult ShowDialog(AutoResetEvent dialogClosedEvent)
        {
            MainForm owner = MainForm.TheMainForm;
            if (owner.InvokeRequired)
                owner.Invoke(new MethodInvoker(delegate { ShowDialog(owner); }));
            else
                ShowDialog(owner);
            dialogClosedEvent.Set();
            return m_dialogResult;
        }

        private void CloseWith(BackupAndFormatDialogResult result)
        {
            m_dialogResult = result;
            this.Close();
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            CloseWith(BackupAndFormatDialogResult.Backup);
        }

        private void btnFormat_Click(object sender, EventArgs e)
        {
            CloseWith(BackupAndFormatDialogResult.Format);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            CloseWith(BackupAndFormatDialogResult.Continue);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseWith(BackupAndFormatDialogResult.Cancel);
        }
    }
}
