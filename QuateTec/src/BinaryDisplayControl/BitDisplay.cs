using System.Drawing;
using System.Windows.Forms;

namespace BinaryDisplayControl
{
    /// <summary>
    /// Shows the 32 bits of the value given to SetValue in one row, bit 31 on the left. A set
    /// bit is filled; a disabled display greys out.
    /// </summary>
    public class BitDisplay : UserControl
    {
        private uint _Value;

        public BitDisplay()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void SetValue(uint value)
        {
            _Value = value;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float width = (ClientSize.Width - 1) / 32f;
            for (int bit = 31; bit >= 0; bit--)
            {
                bool set = ((_Value >> bit) & 1) != 0;
                RectangleF cell = new RectangleF((31 - bit) * width, 0, width, ClientSize.Height - 1);
                if (set)
                    e.Graphics.FillRectangle(Enabled ? Brushes.LimeGreen : Brushes.Silver, cell);
                e.Graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                TextRenderer.DrawText(e.Graphics, set ? "1" : "0", Font, Rectangle.Round(cell), Enabled ? ForeColor : SystemColors.GrayText);
            }
        }
    }
}
