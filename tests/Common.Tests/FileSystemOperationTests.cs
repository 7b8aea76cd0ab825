/*
 * xUnit tests for FileSystemOperation, each working in its own temp folder that holds a small
 * tree. They check copying, deleting, encoded reading and writing, file-type and picture-size
 * probes, size and MD5, byte round trips, closing a process, unzipping, Word rels paths and HTTP
 * downloads with a progress bar. Most missing inputs are expected to give fallback values instead
 * of exceptions.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Common.Tests
{
    public class FileSystemOperationTests
    {
        /// <summary>
        /// The GUID suffix gives every test instance its own folder, and xUnit builds a new
        /// instance per test, so the constructor rebuilds the tree each time.
        /// </summary>
        readonly string dir = Path.GetTempPath() + "CommonFiles" + Guid.NewGuid().ToString("N");
        readonly FileSystemOperation fso = new FileSystemOperation();

        public FileSystemOperationTests()
        {
            // Creating the deepest folder also creates tree, so both files can be written straight
            // after.
            Directory.CreateDirectory(dir + "\\tree\\sub");
            File.WriteAllText(dir + "\\tree\\top.txt", "top");
            File.WriteAllText(dir + "\\tree\\sub\\nested.txt", "nested");
        }

        /// <summary>
        /// Saves a blank bitmap of the given size as PNG bytes to pic.png and returns the path; a
        /// second call overwrites the same file.
        /// </summary>
        string Png(int width, int height)
        {
            string file = dir + "\\pic.png";
            using (Bitmap bmp = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                File.WriteAllBytes(file, ms.ToArray());
            }
            return file;
        }

        [Fact]
        public void CopyFileKeepsOrRenamesAndSkipsAMissingSource()
        {
            FileSystemOperation.CopyFile(dir + "\\tree\\top.txt", dir + "\\out");
            FileSystemOperation.CopyFile(dir + "\\tree\\top.txt", dir + "\\out", "renamed.txt");
            // A missing source is expected to copy nothing and not throw, which the count of 2
            // below confirms.
            FileSystemOperation.CopyFile(dir + "\\tree\\missing.txt", dir + "\\out");
            Assert.Equal("top", File.ReadAllText(dir + "\\out\\top.txt"));
            Assert.Equal("top", File.ReadAllText(dir + "\\out\\renamed.txt"));
            Assert.Equal(2, Directory.GetFiles(dir + "\\out").Length);
        }

        [Fact]
        public void CopyFolderKeepsTheTreeAndCopyFolderFileFlattensIt()
        {
            FileSystemOperation.CopyFolder(dir + "\\tree", dir + "\\copy");
            Assert.Equal("nested", File.ReadAllText(dir + "\\copy\\sub\\nested.txt"));
            FileSystemOperation.CopyFolderFile(dir + "\\tree", dir + "\\flat");
            // The flat copy holds both files with no sub folder; sorting the names keeps the check
            // independent of listing order.
            Assert.Equal(new[] { "nested.txt", "top.txt" }, Directory.GetFiles(dir + "\\flat").Select(Path.GetFileName).OrderBy(f => f));
            // Unlike CopyFile, a missing source folder is expected to throw.
            Assert.Throws<DirectoryNotFoundException>(() => FileSystemOperation.CopyFolder(dir + "\\none", dir + "\\copy2"));
        }

        [Fact]
        public void DeleteFileRemovesFilesAndFolders()
        {
            FileSystemOperation.DeleteFile(dir + "\\tree\\top.txt");
            FileSystemOperation.DeleteFile(dir + "\\tree\\sub");
            // A missing path is expected to be ignored. Tree ends up empty, so the sub folder went
            // together with its content.
            FileSystemOperation.DeleteFile(dir + "\\tree\\missing");
            Assert.Empty(Directory.GetFileSystemEntries(dir + "\\tree"));
        }

        [Fact]
        public void WriteFileUsesTheEncodingAndMakesTheFolder()
        {
            FileSystemOperation.WriteFile(dir + "\\new\\gb.txt", "中文");
            // With no encoding argument, WriteFile is expected to write GB2312 bytes and to create
            // the missing new folder.
            Assert.Equal(Encoding.GetEncoding("GB2312").GetBytes("中文"), File.ReadAllBytes(dir + "\\new\\gb.txt"));
        }

        [Fact]
        public void ReadersTakeUtf8WithAndWithoutBom()
        {
            string plain = dir + "\\plain.txt", bom = dir + "\\bom.txt";
            File.WriteAllText(plain, "中\nb", new UTF8Encoding(false));
            File.WriteAllText(bom, "中\nb", new UTF8Encoding(true));
            Assert.Equal(Encoding.UTF8, FileSystemOperation.GetFileType(plain));
            // A UTF-8 file without a BOM is detected as UTF-8, and ReadSingleFile gives only the
            // first line with the BOM stripped.
            Assert.Equal("中", FileSystemOperation.ReadSingleFile(bom));
            Assert.Equal(new[] { "中", "b" }, FileSystemOperation.ReadMultiFileToList(plain));
            // The GB2312 name does not override the UTF-8 BOM, and every line, the last included,
            // is followed by the separator.
            Assert.Equal("中|b|", FileSystemOperation.ReadMultiFileToStr(bom, "GB2312", "|"));
            File.WriteAllBytes(dir + "\\one.txt", new byte[] { 0xFF });
            FileSystemOperation.WriteFile(dir + "\\gb.txt", "岑");
            // A lone 0xFF byte is not valid UTF-8 and is still read as one line.
            Assert.Single(FileSystemOperation.ReadMultiFileToList(dir + "\\one.txt"));
            Assert.Equal(Encoding.Default, FileSystemOperation.GetFileType(dir + "\\gb.txt"));
            // Missing files give an empty string or an empty list rather than an exception.
            Assert.Equal("", FileSystemOperation.ReadSingleFile(dir + "\\missing.txt"));
            Assert.Empty(FileSystemOperation.ReadMultiFileToList(dir + "\\missing.txt"));
            Assert.Equal("", FileSystemOperation.ReadMultiFileToStr(dir + "\\missing.txt"));
        }

        [Fact]
        public void CreateFolderIfNotExistIsHarmlessTwice()
        {
            FileSystemOperation.CreateFolderIfNotExist(dir + "\\made");
            FileSystemOperation.CreateFolderIfNotExist(dir + "\\made");
            Assert.True(Directory.Exists(dir + "\\made"));
        }

        [Fact]
        public void GetFatherPathOfAFileAndAFolder()
        {
            // Separators are normalized before comparing. The parent of a file is its folder, and
            // a folder path with a trailing separator gives the folder above it.
            Assert.Equal(dir + "/tree", FileSystemOperation.getFatherPath(dir + "\\tree\\top.txt").Replace("\\", "/"));
            Assert.Equal(dir, FileSystemOperation.getFatherPath(dir + "\\tree\\").Replace("\\", "/"));
        }

        [Fact]
        public void FileTypeComesFromTheFirstTwoBytes()
        {
            string code = fso.GetFileExtensionCode(Png(7, 5));
            // A PNG starts with the bytes 137 and 80; written one after the other in decimal, they
            // give 13780.
            Assert.Equal("13780", code);
            Assert.Equal("PNG", fso.ExtensionCodeToName(code));
            File.WriteAllBytes(dir + "\\one", new byte[] { 1 });
            Assert.Equal("NONE", fso.GetFileExtensionCode(dir + "\\one"));
            Assert.Equal("NONE", fso.GetFileExtensionCode(dir + "\\missing"));
        }

        [Fact]
        public void PictureSizeOfAPngAndOfText()
        {
            string png = Png(7, 5);
            Assert.Equal(new Size(7, 5), fso.GetPicSize(png));
            // The size string is W, width, H, height, S and the file length: W7H5S followed by the
            // byte count.
            Assert.Equal("W7H5S" + new FileInfo(png).Length, fso.GetPicSizeStr(png));
            Assert.Equal(new Size(7, 5), fso.FileToBitmap(png).Size);
            Assert.Equal(new Size(0, 0), fso.GetPicSize(dir + "\\tree\\top.txt"));
            // A file that is not an image gives a zero size and the string 0000.
            Assert.Equal("0000", fso.GetPicSizeStr(dir + "\\tree\\top.txt"));
        }

        [Fact]
        public void FileSizeAndMd5()
        {
            File.WriteAllText(dir + "\\abc.txt", "abc");
            Assert.Equal("3", fso.GetFileSize(dir + "\\abc.txt"));
            Assert.Equal("0", fso.GetFileSize(dir + "\\missing"));
            // The uppercase hex MD5 of the three bytes of abc.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", fso.GetMD5HashFromFile(dir + "\\abc.txt"));
            // A missing file gives a fixed 32-character marker in place of a hash.
            Assert.Equal("NONE66LORRORA863951666TL89945166", fso.GetMD5HashFromFile(dir + "\\missing"));
        }

        [Fact]
        public void BytesRoundTripAndEmptyBytesAreRefused()
        {
            byte[] bytes = { 0, 1, 2, 255 };
            Assert.Equal(0, fso.Bytes2File(dir + "\\bytes.bin", bytes));
            Assert.Equal(bytes, fso.File2Bytes(dir + "\\bytes.bin"));
            // An empty array is expected to return -1 and to create no file, where a write returns
            // 0.
            Assert.Equal(-1, fso.Bytes2File(dir + "\\empty.bin", new byte[0]));
            Assert.False(File.Exists(dir + "\\empty.bin"));
        }

        [Fact]
        public void CloseRunAppEndsTheProgramOfThatName()
        {
            // A random name keeps CloseRunApp from matching any other running process.
            string name = "slp" + Guid.NewGuid().ToString("N").Substring(0, 10);
            File.Copy("/bin/sleep", dir + "\\" + name);
            // sleep would run for 60 seconds, so exiting within the 10 second wait shows that it
            // was ended.
            Process sleeper = Process.Start(dir + "\\" + name, "60");
            FileSystemOperation.CloseRunApp(name);
            Assert.True(sleeper.WaitForExit(10000));
        }

        [Fact]
        public void UnZipFileExtractsNestedEntries()
        {
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("a/b/c.txt", "zipped");
                zip.Save(dir + "\\test.zip");
            }
            fso.UnZipFile(dir + "\\test.zip", dir + "\\unzipped");
            Assert.Equal("zipped", File.ReadAllText(dir + "\\unzipped\\a\\b\\c.txt"));
        }

        [Fact]
        public void RelsFileAndItsTargets()
        {
            // The rels file of a part sits in a _rels folder beside it and is named after the part
            // plus .rels.
            Assert.Equal("word\\_rels\\document.xml.rels", FileSystemOperation.GetRelsFile("word\\document.xml"));
            // Rewritten with backslashes so every expected path below is backslash-separated from
            // start to end.
            string doc = dir.Replace("/", "\\") + "\\doc";
            string rels = doc + "\\word\\_rels\\document.xml.rels";
            Assert.Equal(doc + "\\word\\media\\image1.png", FileSystemOperation.GetTargetFile(rels, "media/image1.png"));
            // Targets resolve from the folder above _rels. media/ lands under word, ../ climbs to
            // the package root, and the target a.b is expected to give "0".
            Assert.Equal(doc + "\\customXml\\item1.xml", FileSystemOperation.GetTargetFile(rels, "../customXml/item1.xml"));
            Assert.Equal("0", FileSystemOperation.GetTargetFile(rels, "a.b"));
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back and released for
            // HttpListener.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void DownloadFileFillsTheBar()
        {
            byte[] body = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            string url = "http://127.0.0.1:" + FreePort() + "/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task.Run(() =>
                {
                    // Serves exactly two requests: the first sends a Content-Length, the second is
                    // chunked with no length, so the download runs with and without a known size.
                    for (int n = 0; n < 2; n++)
                    {
                        HttpListenerContext context = listener.GetContext();
                        if (n == 0) context.Response.ContentLength64 = body.Length;
                        else context.Response.SendChunked = true;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
                ProgressBar bar = new ProgressBar();
                Assert.Equal(1, fso.DownloadFile(url + "file.bin", dir + "\\file.bin", bar));
                Assert.Equal(body, File.ReadAllBytes(dir + "\\file.bin"));
                // With a known length, the bar's maximum becomes the byte count and the bar ends
                // full.
                Assert.Equal(bar.Maximum, bar.Value);
                Assert.Equal(body.Length, bar.Maximum);
                Assert.Equal(1, fso.DownloadFile(url + "chunked.bin", dir + "\\chunked.bin", new ProgressBar()));
                Assert.Equal(body, File.ReadAllBytes(dir + "\\chunked.bin"));
            }
            // The freshly released port has no listener, so the download is expected to fail and
            // return 0, here with a null bar.
            Assert.Equal(0, fso.DownloadFile("http://127.0.0.1:" + FreePort() + "/", dir + "\\none.bin", null));
        }
    }
}
