// Stand-in for the ThoughtWorks QR code encoder, which no package registry serves: it holds only the
// members that FrmUIDesign.intQrCode uses and hands the real encoding to the NuGet package QRCoder.
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { BYTE }

        public enum ERROR_CORRECTION { M }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        public int QRCodeScale { get; set; }

        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        /// <summary>
        /// Encodes the text in byte mode at level M and the requested version, QRCodeScale pixels a
        /// module, black on white, without a quiet zone.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public Bitmap Encode(string content)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M, true, false, QRCodeGenerator.EciMode.Default, QRCodeVersion))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale, Color.Black, Color.White, false);
            }
        }
    }
}
