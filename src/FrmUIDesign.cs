/*
 * Positions and decorates Windows Forms controls and renders QR codes. The two static placement
 * helpers set a child's Left and Top from the parent's outer Width and Height, not its client
 * area. The border painter and the QR encoder are instance methods that share no state.
 */
using System.Windows.Forms;
using System.Drawing;
using ThoughtWorks.QRCode.Codec;

namespace Common
{
    public class FrmUIDesign
    {
        #region 设置子窗体位置
        /// <summary>
        /// 居中
        /// </summary>
        /// <param name="sonCtrl"></param>
        /// <param name="fatherCtrl"></param>
        /// <param name="cenStyle"></param>
        public static void AlignmentCenter(Control sonCtrl, Control fatherCtrl, string cenStyle = "A")
        {
            // "H" centers horizontally only, "V" vertically only, and any other value does both. A
            // 200-wide child in an 800-wide parent gets Left 300, and a child larger than its
            // parent gets a negative offset.
            if (cenStyle == "H")
            {
                sonCtrl.Left = (fatherCtrl.Width - sonCtrl.Width) / 2;
            }
            else if (cenStyle == "V")
            {
                sonCtrl.Top = (fatherCtrl.Height - sonCtrl.Height) / 2;
            }
            else
            {

                sonCtrl.Left = (fatherCtrl.Width - sonCtrl.Width) / 2;

                sonCtrl.Top = (fatherCtrl.Height - sonCtrl.Height) / 2;

            }

        }


        /// <summary>
        /// 定位于父窗体的右下角
        /// </summary>
        /// <param name="sonCtrl"></param>
        /// <param name="fatherCtrl"></param>
        /// <param name="right">距离右边的距离</param>
        /// <param name="bottom">距离下边的距离</param>
        public static void LocateRightBottom(Control sonCtrl, Control fatherCtrl, int right = 0, int bottom = 0)
        {
            // A zero offset leaves that axis unchanged, so a flush position can't be requested.
            // Parent width 800, right 10 and child width 200 give Left 590.
            if (right != 0)
            {
                sonCtrl.Left = fatherCtrl.Width - right - sonCtrl.Width;
            }
            if (bottom != 0)
            {

                sonCtrl.Top = fatherCtrl.Height - bottom - sonCtrl.Height;

            }

        }
        #endregion
        #region 绘制Panel边框
        /// <summary>
        /// 绘制Panel边框
        /// </summary>
        /// <param name="curObject">Panel对象</param>
        /// <param name="e"></param>
        public void SetPanelBorder(Panel curObject, PaintEventArgs e, int colorR = 202, int colorG = 206, int colorB = 219)
        {
            Color color = Color.FromArgb(colorR, colorG, colorB);
            // Meant to run inside the panel's Paint handler: draws a 1-pixel solid line in the
            // given colour along all four edges of the client rectangle.
            ControlPaint.DrawBorder(e.Graphics, curObject.ClientRectangle, color, 1, ButtonBorderStyle.Solid, color, 1, ButtonBorderStyle.Solid, color, 1, ButtonBorderStyle.Solid, color, 1, ButtonBorderStyle.Solid);
        }
        #endregion
        /// <summary>
        /// 得到一个字符串的二维码
        /// </summary>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public Image intQrCode(string strCode, int scale = 3, int version = 4)
        {
            // Encodes the string in byte mode with medium error correction. scale sets the pixels
            // per module, and version fixes the symbol size and therefore how much data fits.
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();

            qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;//编码模式

            qrCodeEncoder.QRCodeScale = scale;//大小

            qrCodeEncoder.QRCodeVersion = version;//版本

            qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;//错误效验、错误更正

            Image img = qrCodeEncoder.Encode(strCode);

            return img;

        }


    }
}
