/*
 * Writes config.xml with a config root and a name node into the folder given as the first
 * argument, or the current one. It then reads the name back and prints it, saves that text as a QR
 * code in qr.png, and prints the PNG's type name and size string.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Common.Example
{
    class Program
    {
        /// <summary>
        /// 在给定文件夹（默认当前文件夹）中写入config.xml并读回，再把读到的文本做成二维码qr.png
        /// </summary>
        /// <param name="args">文件夹</param>
        static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            string config = folder + "\\config.xml";
            XMLHelper.CreateXmlDocument(config, "config", "1.0", "utf-8", null);
            XMLHelper.CreateOrUpdateXmlNodeByXPath(config, "/config", "name", "Common example");
            string text = XMLHelper.GetXmlNodeTextByXPath(config, "/config/name");
            Console.WriteLine(text);

            string qr = folder + "\\qr.png";
            using (Image img = new FrmUIDesign().intQrCode(text))
            using (FileStream fs = new FileStream(qr, FileMode.Create))
            {
                // The using blocks close the stream before qr.png is read again below.
                img.Save(fs, ImageFormat.Png);
            }
            FileSystemOperation fso = new FileSystemOperation();
            Console.WriteLine(fso.ExtensionCodeToName(fso.GetFileExtensionCode(qr)));
            Console.WriteLine(fso.GetPicSizeStr(qr));
        }
    }
}
