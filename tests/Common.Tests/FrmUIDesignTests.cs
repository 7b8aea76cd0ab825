/*
 * Checks FrmUIDesign's placement helpers on a 10 by 10 child at (3, 7) inside a 100 by 50 panel.
 * It also checks its panel border drawn into a bitmap and the size of its QR code image.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Common.Tests
{
    public class FrmUIDesignTests
    {
        static Control Child(Control father)
        {
            Control son = new Control { Width = 10, Height = 10, Left = 3, Top = 7 };
            father.Controls.Add(son);
            return son;
        }

        [Fact]
        public void AlignmentCenterMovesTheSidesItNames()
        {
            Panel father = new Panel { Width = 100, Height = 50 };
            Control son = Child(father);
            FrmUIDesign.AlignmentCenter(son, father, "H");
            // Horizontal centering sets Left to (100 - 10) / 2 = 45 and leaves Top at 7. Vertical
            // centering gives Top (50 - 10) / 2 = 20, and with no direction both sides move.
            Assert.Equal(new Point(45, 7), son.Location);
            son.Left = 3;
            FrmUIDesign.AlignmentCenter(son, father, "V");
            Assert.Equal(new Point(3, 20), son.Location);
            son.Top = 7;
            FrmUIDesign.AlignmentCenter(son, father);
            Assert.Equal(new Point(45, 20), son.Location);
        }

        [Fact]
        public void LocateRightBottomLeavesASideOfZeroAlone()
        {
            Panel father = new Panel { Width = 100, Height = 50 };
            Control son = Child(father);
            FrmUIDesign.LocateRightBottom(son, father, 5);
            // A right margin of 5 gives Left 100 - 10 - 5 = 85. A bottom margin of 0 leaves Top at
            // 7, while 5 gives 50 - 10 - 5 = 35.
            Assert.Equal(new Point(85, 7), son.Location);
            FrmUIDesign.LocateRightBottom(son, father, 5, 5);
            Assert.Equal(new Point(85, 35), son.Location);
        }

        [Fact]
        public void SetPanelBorderDrawsOnlyTheEdge()
        {
            Panel panel = new Panel { Width = 20, Height = 10 };
            using (Bitmap bmp = new Bitmap(20, 10))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    new FrmUIDesign().SetPanelBorder(panel, new PaintEventArgs(g, panel.ClientRectangle));
                }
                Color border = Color.FromArgb(202, 206, 219);
                Assert.Equal(border.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(border.ToArgb(), bmp.GetPixel(19, 9).ToArgb());
                // The corner pixels take the border colour, and the middle stays untouched at ARGB
                // zero.
                Assert.Equal(0, bmp.GetPixel(10, 5).ToArgb());
            }
        }

        [Fact]
        public void IntQrCodeDrawsTheVersionAtTheScale()
        {
            Bitmap img = (Bitmap)new FrmUIDesign().intQrCode("hello");
            Assert.Equal(new Size(99, 99), img.Size);
            // With no quiet zone, the top-left pixel lies in a finder pattern and is black.
            Assert.Equal(Color.Black.ToArgb(), img.GetPixel(0, 0).ToArgb());
        }
    }
}
