using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace USBImagingTool
{
    /// <summary>
    /// A ring gauge: LineColor draws the whole ring, and the share Value / Maximum of it is drawn
    /// over it clockwise from the top with a gradient from ProgressColor1 to ProgressColor2.
    /// </summary>
    public class CircularProgressBar : Control
    {
        /// <summary>
        /// End shapes of the progress arc.
        /// </summary>
        public enum _ProgressShape
        {
            Flat
        }

        private const int RingWidth = 14;
        private long m_value = 0;

        public CircularProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public long Maximum { get; set; } = 100;

        public Color LineColor { get; set; } = Color.Silver;

        public Color ProgressColor1 { get; set; } = Color.DarkSlateBlue;

        public Color ProgressColor2 { get; set; } = Color.DarkSlateBlue;

        public _ProgressShape ProgressShape { get; set; } = _ProgressShape.Flat;

        /// <summary>
        /// The filled share is Value / Maximum. Setting it redraws the ring.
        /// </summary>
        public long Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle ring = new Rectangle(RingWidth / 2, RingWidth / 2, Width - RingWidth - 1, Height - RingWidth - 1);
            using (Pen linePen = new Pen(LineColor, RingWidth))
            {
                e.Graphics.DrawEllipse(linePen, ring);
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ProgressColor1, ProgressColor2, LinearGradientMode.ForwardDiagonal))
            using (Pen progressPen = new Pen(brush, RingWidth))
            {
                e.Graphics.DrawArc(progressPen, ring, -90, 360F * m_value / Maximum);
            }
        }
    }
}
