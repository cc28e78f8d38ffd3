/*
 * Subclasses the WinForms TabControl without changing its behaviour, since OnPaint only defers to
 * the base class; an empty component container is created at construction and released on dispose.
 */
using System.Windows.Forms;

namespace USBImagingTool
{
    public class CustomControl1 : TabControl
    {
        private System.ComponentModel.IContainer components = null;
        public CustomControl1()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }   

        protected override void Dispose(bool disposing)
        {
            // The container is freed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();            
        }
    }
}
