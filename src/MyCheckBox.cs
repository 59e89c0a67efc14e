/*
 * A CheckBox that exposes its text color as FontColor and, after the base control paints, draws a
 * square outline in BorderBgColor over the check box area.
 */
namespace Install
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 可设置边框颜色和文字颜色的复选框
    /// </summary>
    public class MyCheckBox : CheckBox
    {
        private Color borderBgColor = Color.Gray;

        // 复选框边框颜色
        public Color BorderBgColor
        {
            get { return this.borderBgColor; }
            // Invalidate triggers a repaint so the new border color shows at once.
            set { this.borderBgColor = value; this.Invalidate(); }
        }

        // 文字颜色
        public Color FontColor
        {
            get { return this.ForeColor; }
            set { this.ForeColor = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(this.borderBgColor))
            {
                // The square is 13 pixels on a side and centered vertically; for Height 17,
                // (17-13)/2 gives y=2.
                e.Graphics.DrawRectangle(pen, 0, (this.Height - 13) / 2, 12, 12);
            }
        }
    }
}
