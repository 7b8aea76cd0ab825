/*
 * Provides file and folder helpers for a Windows Forms program: copying, deleting, reading and
 * writing text, reading file headers and text encodings, hashing, loading images, unzipping and
 * downloading. The static path helpers turn forward slashes into backslashes and collapse doubled
 * backslashes, but keep a leading UNC double backslash. The three text readers first call
 * GetFileType, which opens the file on its own and scans every byte through IsUTF8Bytes, and then
 * open the file again to read it. GetPicSize and GetPicSizeStr chain GetFileExtensionCode and
 * FileToBitmap. Many helpers report failure through sentinel return values or swallowed
 * exceptions, while CopyFolder, CopyFolderFile and CreateFolderIfNotExist throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using Ionic.Zip;

namespace Common
{
    /// <summary>
    /// Mixes static helpers with instance methods; the instance methods use no fields, so any
    /// instance gives the same results.
    /// </summary>
    public class FileSystemOperation
    {

        /// <summary>
        /// 文件夹，将文件夹复制到目标文件夹下，如果不存在，创建
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="aimPath"></param>
        /// <param name="destFile"></param>
        public static void CopyFile(string sourceFile, string aimPath, string destFile = "")
        {

            // Any exception, including an aimPath that can't be created, is caught and ignored, so
            // the caller can't tell whether the copy happened.
            try
            {
                string destName = destFile;
                // With no destFile, the name is everything after the last separator: "C:/in/a.txt"
                // gives index 5 and destName "a.txt". Replacing "/" with "\" keeps the length, so
                // the index is also valid on the original string.
                if (destFile == "")
                {
                    int idx = sourceFile.Replace("/", "\\").LastIndexOf("\\");
                    if (idx > 0)
                    {
                        destName = sourceFile.Substring(idx + 1);
                    }
                    else
                    {
                        // An index of 0, or no separator at all, keeps the whole source string as
                        // the name.
                        destName = sourceFile;
                    }
                }
                // The target folder is created even when the source file turns out not to exist.
                if (!Directory.Exists(aimPath))
                {
                    Directory.CreateDirectory(aimPath);
                }
                FileInfo fi = new FileInfo(sourceFile);
                // A missing source file is skipped without any error.
                if (fi.Exists)
                {
                    // Doubled separators collapse once: aimPath "D:\out\" gives "D:\out\\a.txt"
                    // and then "D:\out\a.txt". A UNC aimPath such as "\\srv\x" also loses one of
                    // its leading backslashes, so the next step puts it back.
                    string destPath = (aimPath + "\\" + destName).Replace("\\\\", "\\");
                    if (aimPath.StartsWith("\\\\")) destPath = "\\" + destPath;
                    // Overwrite is true, so an existing file with the same name is replaced.
                    fi.CopyTo(destPath, true);
                }
            }

            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 将Copy文件夹下面的所有文件夹也复制过去
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destPath"></param>
        public static void CopyFolder(string sourcePath, string destPath)
        {
            // Mirrors the whole tree. The files of each level go to the matching subfolder under
            // destPath, which is created on the way, and existing files are overwritten.
            if (Directory.Exists(sourcePath))
            {
                if (!Directory.Exists(destPath))
                {
                    try
                    {
                        Directory.CreateDirectory(destPath);    //目标目录下不存在此文件夹即创建子文件夹    

                    }
                    catch (Exception e)
                    {
                        // A creation failure is rethrown as a plain Exception that carries only
                        // the prefixed message, so the original exception type is lost.
                        throw new Exception("创建目标目录失败：" + e.Message);
                    }
                }
                //得到源目录的文件列表    
                List<string> files = new List<string>(Directory.GetFiles(sourcePath));
                foreach (string f in files)
                {
                    //将文件复制到目标文件夹    
                    File.Copy(f, destPath + "\\" + Path.GetFileName(f), true);
                }
                //得到源文件下面的所有子目录    
                List<string> folders = new List<string>(Directory.GetDirectories(sourcePath));
                // Each subfolder recurses with a destination named after it, so "src\a" maps to
                // "dst\a" and "src\a\b" maps to "dst\a\b".
                foreach (string f in folders)
                {
                    //通过递归继续查找其下面的文件夹下面的文件    
                    CopyFolder(f, destPath + "\\" + Path.GetFileName(f));
                }
            }
            else
            {
                // A missing source throws here, unlike CopyFile, which ignores it.
                throw new DirectoryNotFoundException("源目录不存在！");
            }
        }

        /// <summary>
        /// 将Copy文件夹下面的文件复制到目标路径
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destPath"></param>
        public static void CopyFolderFile(string sourcePath, string destPath)
        {
            // Flattens the tree: files from every subfolder are copied straight into destPath, and
            // a parent's files are copied before its subfolders are visited.
            if (Directory.Exists(sourcePath))
            {
                if (!Directory.Exists(destPath))
                {
                    try
                    {
                        Directory.CreateDirectory(destPath);    //目标目录下不存在此文件夹即创建子文件夹    
                    }
                    catch (Exception e)
                    {
                        throw new Exception("创建目标目录失败：" + e.Message);
                    }
                }
                //得到源目录的文件列表    
                List<string> files = new List<string>(Directory.GetFiles(sourcePath));
                foreach (string f in files)
                {
                    //将文件复制到目标文件夹    
                    File.Copy(f, destPath + "\\" + Path.GetFileName(f), true);
                }
                //得到源文件下面的所有子目录    
                List<string> folders = new List<string>(Directory.GetDirectories(sourcePath));
                // Recursion passes destPath unchanged, which is what flattens the output.
                // "src\x.txt" and "src\a\x.txt" both end up as "dst\x.txt", and the deeper one,
                // copied last, wins.
                foreach (string f in folders)
                {
                    //通过递归继续查找其下面的文件夹下面的文件    
                    CopyFolderFile(f, destPath);
                }
            }
            else
            {
                throw new DirectoryNotFoundException("源目录不存在！");

            }
        }


        /// <summary>
        /// 删除文件或者文件夹
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteFile(string path)
        {

            // Returns quietly when nothing exists at path.
            if (!Directory.Exists(path) && !File.Exists(path)) return;
            // GetAttributes sits outside the try, so an error reading the attributes reaches the
            // caller, while errors from the delete calls below are ignored.
            FileAttributes attr = File.GetAttributes(path);
            try
            {
                if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    // The recursive delete removes the folder together with all its contents.
                    Directory.Delete(path, true);
                }
                else
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
            }
        }

        #region 写多行数据到文件

        /// <summary>
        /// 写多行数据到文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileTxt">文件内容</param>
        /// <param name="enCoding">编码格式</param>
        public static void WriteFile(string fileName, string fileTxt, string enCoding = "GB2312")
        {
            // A leading "\\" marks a UNC share. It is recorded before the collapse so that it can
            // be restored afterwards.
            bool isShare = fileName.StartsWith("\\\\");
            // Two passes also collapse longer runs: four backslashes become two, then one.
            fileName = fileName.Replace("\\\\", "\\");
            fileName = fileName.Replace("\\\\", "\\");
            if (isShare) fileName = "\\" + fileName;
            FileInfo fileInfo = new FileInfo(fileName);
            string dir = fileInfo.DirectoryName;
            try
            {
                // Missing parent folders are created first. Any failure here, or in the encoding
                // lookup or the write, is swallowed and nothing is reported.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // An encoding name that Encoding.GetEncoding doesn't know throws, and that
                // exception is swallowed too, so no file is written.
                Encoding code = Encoding.GetEncoding(enCoding);
                // WriteAllText replaces any existing content rather than appending to it.
                File.WriteAllText(fileName, fileTxt, code);
            }
            catch
            {
            }
        }
        #endregion
        #region 读取文件里第一行的内容
        /// <summary>
        /// 读取文件里第一行的内容
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <param name="enCoding">文件编码</param>
        /// <returns></returns>
        public static string ReadSingleFile(string fileName, string enCoding = "GB2312")
        {
            // Returns "" both for a missing file and for an empty one.
            string text = "";
            if (!File.Exists(fileName))
            {
                return (text);
            }
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            // The reader uses the encoding that GetFileType detects. GetFileType opens and scans
            // the whole file on its own before this reader starts.
            StreamReader reader = new StreamReader(fileStream, GetFileType(fileName));

            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            string str = reader.ReadLine();
            if (str != null)
            {
                text = str;
            }
            reader.Close();
            fileStream.Close();
            return text;
        }
        #endregion
        #region 读取文本文件到List
        /// <summary>
        /// 读取文本文件到List
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="enCoding"></param>
        /// <returns></returns>
        public static List<string> ReadMultiFileToList(string fileName, string enCoding = "GB2312")
        {
            List<string> text = new List<string>();
            if (!File.Exists(fileName))
            {
                return (text);
            }
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream, GetFileType(fileName));

            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            string str = reader.ReadLine();
            // ReadLine strips the line terminators. An empty file gives an empty list, the same as
            // a missing file.
            while (str != null)
            {
                text.Add(str);
                str = reader.ReadLine();
            }
            reader.Close();
            fileStream.Close();
            return text;
        }
        #endregion
        #region 读取本文文件内容读入字符串中
        /// <summary>
        /// 读取本文文件内容读入字符串中
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <param name="enCoding">文件编码</param>
        /// <returns></returns>
        public static string ReadMultiFileToStr(string fileName, string enCoding = "GB2312", string split = "")
        {
            StringBuilder text = new StringBuilder();
            if (!File.Exists(fileName))
            {
                return (text.ToString());
            }
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream, GetFileType(fileName));

            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            string str = reader.ReadLine();
            // split is appended after every line, including the last: lines "a" and "b" with split
            // "," give "a,b,". With the default "" the lines are joined with nothing between them.
            while (str != null)
            {
                text.Append(str);
                text.Append(split);
                str = reader.ReadLine();
            }
            reader.Close();
            fileStream.Close();
            return text.ToString();
        }

        #endregion
        #region 创建文件夹，如果不存在
        /// <summary>
        /// 创建文件夹，如果不存在
        ///destPath 文件夹路径
        /// </summary>
        /// <param name="destPath"></param>
        public static void CreateFolderIfNotExist(string destPath)
        {

            // Does nothing if the folder already exists. A creation failure comes back as a plain
            // Exception with a prefixed message.
            if (!Directory.Exists(destPath))
            {
                try
                {
                    Directory.CreateDirectory(destPath);    //目标目录下不存在此文件夹即创建子文件夹    

                }
                catch (Exception e)
                {
                    throw new Exception("创建目标目录失败：" + e.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取该路径下的上层路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string getFatherPath(string path)
        {
            // Normalizes the path and appends a separator, so the input is always treated as a
            // folder: "C:/a/b" becomes "C:\a\b\" and the result is "C:\a".
            string dirPath = path.Replace("/", "\\") + "\\";
            dirPath = dirPath.Replace("\\\\", "\\");
            dirPath = dirPath.Replace("\\\\", "\\");
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            DirectoryInfo parent = dir.Parent;
            // A root such as "C:\" has no parent and gives "".
            if (parent == null) return "";
            return parent.FullName;
        }

        /// <summary>
        /// 获取文件头部的代码
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        public string GetFileExtensionCode(string path)
        {
            // Returns "NONE" for a missing file.
            if (!File.Exists(path))
            {
                return "NONE";
            }

            Stream fs = new FileStream(path, FileMode.Open, FileAccess.Read);

            BinaryReader br = new BinaryReader(fs);
            string fileCode = "";
            try
            {
                // The first two bytes are written in decimal and joined with no separator. Bytes 1
                // and 23 give "123", and so do bytes 12 and 3. Codes are compared as these
                // strings.
                Byte fileBit = br.ReadByte();
                fileCode = fileBit.ToString();
                fileBit = br.ReadByte();
                fileCode += fileBit.ToString();
            }
            catch
            {
                // A file shorter than two bytes makes ReadByte throw, and that is reported as
                // "NONE".
                return "NONE";
            }
            finally
            {
                br.Close();
                fs.Close();
            }
            return fileCode;
        }
        /// <summary>
        /// 将文件头部二进制码翻译为名称
        /// </summary>
        /// <param name="code">文件头部代码</param>
        /// <returns></returns>
        public string ExtensionCodeToName(string code)
        {
            string retStr = "";                 //说明：返回的文件类型
            // Maps a code from GetFileExtensionCode to a label. Several labels list
            // comma-separated candidates, and any code not in the table gives "NONE".
            switch (code)
            {
                case "3780": retStr = "PDF"; break;
                case "4059": retStr = "SGF"; break;
                case "4742": retStr = "JS"; break;
                case "4946": retStr = "TXT"; break;
                case "5666": retStr = "PSD"; break;
                case "6033": retStr = "HTM,HTML"; break;
                case "6063": retStr = "XML"; break;
                case "6395": retStr = "HLP"; break;
                case "6677": retStr = "BMP"; break;
                case "7173": retStr = "GIF"; break;
                case "7384": retStr = "CHM"; break;
                case "7790": retStr = "EXE,DLL,COM"; break;
                case "8075": retStr = "ZIP,XLSX,PPTX,MMAP"; break;
                case "8269": retStr = "REG"; break;
                case "8297": retStr = "RAR"; break;
                case "10056": retStr = "BTSEED"; break;
                case "13780": retStr = "PNG"; break;
                case "64101": retStr = "BAT"; break;
                case "70105": retStr = "LOG"; break;
                case "104116": retStr = "TXT"; break;
                case "117115": retStr = "CS"; break;
                case "119105": retStr = "JS"; break;
                case "208207": retStr = "XLS.DOC.PPT,DOCX,XLSX"; break;
                case "239187": retStr = "TXT,ASPX,ASP,SQL"; break;
                case "255216": retStr = "JPG"; break;
                case "255254": retStr = "RDP,SQL"; break;
                default: retStr = "NONE"; break;
            }
            return retStr;
        }
        /// <summary>
        /// 获取图片的大小
        /// </summary>
        /// <param name="picName">图片名称</param>
        /// <returns></returns>
        public Size GetPicSize(string picName)
        {
            Size mySize = new Size(0, 0);
            string fileCode = GetFileExtensionCode(picName);
            // Only the four header codes listed here are decoded. Any other file, or a file that
            // fails to load as a bitmap, gives 0 by 0.
            if (fileCode == "6677" || fileCode == "7173" || fileCode == "13780" || fileCode == "255216")
            {
                Bitmap pic = FileToBitmap(picName);       //万一图片下载坏了，大小1为0;
                if (pic == null) return mySize;
                mySize.Width = pic.Size.Width;
                mySize.Height = pic.Size.Height;
                // The decoded bitmap is disposed once its size has been read.
                pic.Dispose();
            }
            return mySize;
        }
        /// <summary>
        /// Builds a key "W&lt;width&gt;H&lt;height&gt;S&lt;bytes&gt;": a 640 by 480 image of 52000
        /// bytes gives "W640H480S52000". Files outside the four codes, or files that fail to load,
        /// give "0000".
        /// </summary>
        public string GetPicSizeStr(string picName)
        {
            string mySize = "0000";
            string fileCode = GetFileExtensionCode(picName);
            if (fileCode == "6677" || fileCode == "7173" || fileCode == "13780" || fileCode == "255216")
            {
                Bitmap pic = FileToBitmap(picName);       //万一图片下载坏了，大小1为0;
                if (pic == null) return mySize;
                FileInfo fi = new FileInfo(picName);
                mySize = "W" + pic.Size.Width + "H" + pic.Size.Height + "S" + fi.Length.ToString();
                pic.Dispose();
            }
            return mySize;
        }
        /// <summary>
        /// 取得指定文件的大小
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetFileSize(string path)
        {
            // The length is returned as a decimal string, with "0" for a missing file, so an empty
            // file and a missing one look the same.
            if (!File.Exists(path))
            {
                return "0";
            }
            return new FileInfo(path).Length.ToString();
        }

        #region MD5 加密算法、防止用户修改 计算文件16进制的Title 加密算法需要System.Security.Cryptography; 意思为密码学
        /// <summary>
        /// MD5 加密算法、防止用户修改 计算文件16进制的Title 加密算法需要System.Security.Cryptography; 意思为密码学
        /// </summary>
        /// <param name="fileName0"></param>
        /// <returns></returns>
        public string GetMD5HashFromFile(string fileName0)
        {
            // A missing file yields a fixed marker string instead of a hash, and any later failure
            // yields a second fixed marker. Callers can tell these apart from real hashes only by
            // comparing the strings.
            if (!File.Exists(fileName0)) return "NONE66LORRORA863951666TL89945166";
            try
            {
                // The hash is taken from a copy named after the path plus "tmp". The copy
                // overwrites any file with that name and is deleted once the hash is computed.
                string fileName = fileName0 + "tmp";
                File.Copy(fileName0, fileName, true);
                FileStream file = new FileStream(fileName, System.IO.FileMode.Open);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();
                StringBuilder sb = new StringBuilder();
                // Each of the 16 hash bytes becomes two uppercase hex digits, giving 32
                // characters.
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("X2"));
                }
                File.Delete(fileName);
                return sb.ToString();

            }
            catch (Exception)
            {
                return "ZXRD66LORRORA863170666TL89945166";
            }
        }
        #endregion

        /// <summary>
        /// 把一个file 转化成 Bitmap
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Bitmap FileToBitmap(string fileName)
        {
            // Returns null for a missing file.
            if (!File.Exists(fileName))
            {
                return null;
            }
            // The whole file is read into memory and closed before decoding, so the file on disk
            // isn't held open by the returned image.
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] byData = new byte[fileStream.Length];
            fileStream.Read(byData, 0, byData.Length);
            fileStream.Close();
            Stream sm = new MemoryStream(byData);
            sm.Read(byData, 0, byData.Length);
            // The memory stream is rewound so that decoding starts at the first byte.
            sm.Seek(0, SeekOrigin.Begin);
            try
            {
                using (Bitmap bitmap = new Bitmap(sm))
                {
                    // The bitmap is copied because an image decoded from a stream depends on that
                    // stream, which is closed in finally. The copy doesn't depend on it.
                    return new Bitmap(bitmap);
                }
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                // Data that isn't a decodable image raises ArgumentException and gives null.
                return null;
            }
            finally
            {
                sm.Close();
            }
        }
        /// <summary>
        /// 从一个文件获取byte字节
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public byte[] File2Bytes(string fileName)
        {
            // A missing file gives an empty array, not null.
            if (!File.Exists(fileName))
            {
                return new byte[0];
            }
            FileStream fsPic = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            byte[] picByte = new Byte[fsPic.Length];
            fsPic.Read(picByte, 0, Convert.ToInt32(fsPic.Length));
            fsPic.Close();
            return picByte;

        }

        /// <summary>
        /// 把一个byte数组二进制数据写入文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileBytes"></param>
        /// <returns></returns>
        public int Bytes2File(string fileName, byte[] fileBytes)
        {
            // Returns -1 for an empty array, -2 when opening or writing fails, and 0 on success.
            if (fileBytes.Length == 0)
            {
                return -1;
            }
            try
            {
                // FileMode.Create replaces any existing file with the new bytes.
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                fs.Write(fileBytes, 0, fileBytes.Length);
                fs.Close();

            }
            catch (Exception e)
            {
                return -2;
            }
            return 0;
        }


        #region
        /// <summary>
        /// 关闭文件名含appName的运行者文件
        /// </summary>
        /// <param name="appName"></param>
        public static void CloseRunApp(string appName)
        {
            if (appName == null) return;
            // Trimming and upper-casing both sides makes the match case-insensitive.
            string TagAppName = appName.Trim().ToUpper();
            // Names shorter than two characters are ignored, so an empty or one-letter name can't
            // match nearly every process.
            if (TagAppName.Length < 2) return;
            try
            {
                System.Diagnostics.Process[] p = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process pro in p)
                {
                    // This is a substring match: "NOTE" kills every process whose name contains
                    // it, such as "notepad".
                    if (pro.ProcessName.ToUpper().IndexOf(TagAppName) >= 0)
                    {
                        try
                        {
                            // A process that can't be killed, for lack of rights or because it has
                            // already exited, is skipped and the loop goes on.
                            pro.Kill();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        /// <summary>
        /// 解压缩zip文件到savePath
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="savePath"></param>
        public void UnZipFile(string zipFilePath, string savePath)
        {
            // Entries are extracted one by one under savePath with their relative paths. Any
            // error, such as an unreadable archive, reaches the caller.
            using (ZipFile zip = ZipFile.Read(zipFilePath))
            {
                foreach (ZipEntry e in zip)
                {
                    e.Extract(savePath);
                }
            }
        }

        /// <summary>
        /// 获取资源文件的元数据
        /// </summary>
        /// <param name="sourceFile0"></param>
        /// <returns></returns>
       public static string GetRelsFile(string sourceFile0)
        {
            // Builds the path of the relationships file next to the source file:
            // "C:/doc/ppt/slides/slide1.xml" gives "C:\doc\ppt\slides\_rels\slide1.xml.rels".
            string sourceFile = sourceFile0.Replace("/", "\\");
            // A UNC prefix is recorded before doubled separators are collapsed, and restored
            // afterwards.
            bool isShare = sourceFile.StartsWith("\\\\");
            sourceFile = sourceFile.Replace("\\\\", "\\");
            sourceFile = sourceFile.Replace("\\\\", "\\");
            if (isShare) sourceFile = "\\" + sourceFile;
            string fName = Path.GetDirectoryName(sourceFile);
            string fileName = Path.GetFileName(sourceFile);
            string relsFile = fName + "\\_rels\\" + fileName + ".rels";
            return relsFile;
        }

       /// <summary>
       /// 从资源文件的元数据中提取关联文件
       /// </summary>
       /// <param name="resFile"></param>
       /// <param name="target0"></param>
       /// <returns></returns>
       public static string GetTargetFile(string resFile, string target0)
       {
           // Resolves a target named in a .rels file against the folder above that file's own
           // folder, climbing one more level for each leading "..\", up to two. The strings "0" to
           // "3" report a target shorter than five characters or a path too shallow to climb.
           string EntityFile = resFile.Replace("/", "\\");
           string target = target0.Replace("/", "\\");
           if (target.Length < 5) return "0";
           string fatherPath = Path.GetDirectoryName(EntityFile).Replace("/", "\\");

           if (fatherPath.LastIndexOf("\\") <= 0) return "1";
           // For resFile "C:\doc\ppt\slides\_rels\slide1.xml.rels", the folder
           // "C:\doc\ppt\slides\_rels" is cut to "C:\doc\ppt\slides".
           fatherPath = fatherPath.Substring(0, fatherPath.LastIndexOf("\\"));
           // A target "../media/a.png" starts with "..\" once its slashes are converted, so the
           // base climbs to "C:\doc\ppt", and the remainder from StringOper.GetRightStr is
           // appended to it.
           if (target.Substring(0, 3) == "..\\")
           {
               target = StringOper.GetRightStr(target, "..\\");
               if (fatherPath.LastIndexOf("\\") <= 0) return "2";
               fatherPath = fatherPath.Substring(0, fatherPath.LastIndexOf("\\"));
           }
           // A second "..\" climbs one level more. A third prefix is left in the target as it is.
           if (target.Substring(0, 3) == "..\\")
           {
               target = StringOper.GetRightStr(target, "..\\");
               if (fatherPath.LastIndexOf("\\") <= 0) return "3";
               fatherPath = fatherPath.Substring(0, fatherPath.LastIndexOf("\\"));
           }
           string targetFile = fatherPath + "\\" + target;
           return targetFile;
       }
        #region 文件下载
        /// <summary>
        /// 从URL下载
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="filename"></param>
        /// <param name="prog"></param>
        /// <returns></returns>
        public int DownloadFile(string URL, string filename, ProgressBar prog)
        {
            System.IO.Stream st = null;
            System.IO.Stream so = null;
            try
            {
                // Returns 1 on success and 0 on any failure, including a failed request or a file
                // that can't be created.
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(URL);
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                long totalBytes = response.ContentLength;
                // ContentLength is -1 when the server sends no length, and in that case the
                // progress bar is left untouched.
                if (prog != null && totalBytes >= 0)
                {
                    prog.Maximum = (int)totalBytes;
                }
                st = response.GetResponseStream();
                so = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                long totalDownloadedByte = 0;
                byte[] by = new byte[1024];
                // Copies the response in 1024-byte chunks until Read returns 0 at the end of the
                // stream.
                int osize = st.Read(by, 0, by.Length);
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                    // The loop runs on the caller's thread, so DoEvents lets the form process
                    // pending messages between chunks and repaint the bar.
                    System.Windows.Forms.Application.DoEvents();
                    so.Write(by, 0, osize);
                    if (prog != null && totalBytes >= 0)
                    {
                        prog.Value = (int)totalDownloadedByte;
                    }

                    osize = st.Read(by, 0, by.Length);
                }
            }
            catch (System.Exception ex)
            {
                return 0;
            }
            finally
            {
                // The file is closed before the response stream. Both are null-checked because the
                // failure may happen before either one is opened.
                if (so != null) so.Close();
                if (st != null) st.Close();
            }
            return 1;
        }
        #endregion
        #region 判断文件的编码类型

        /// <summary>
        /// Opens the file only to detect its encoding, so each reader that calls this opens the
        /// file twice.
        /// </summary>
        public static Encoding GetFileType(System.String FILE_NAME)
        {
            FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read);
            Encoding r = GetFileType(fs);
            fs.Close();
            return r;
        }

        /// <summary> 
        /// 通过给定的文件流，判断文件的编码类型 
        /// </summary> 
        /// <param name="fs">文件流</param> 
        /// <returns>文件的编码类型</returns> 
        public static Encoding GetFileType(System.IO.FileStream fs)
        {
            // Encoding.Default is returned when none of the checks below match.
            Encoding reVal = Encoding.Default;
            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            int i;
            // Reads fs.Length bytes from the current position. A length above Int32.MaxValue fails
            // TryParse and leaves i at 0, so nothing is read and the result is Encoding.Default.
            int.TryParse(fs.Length.ToString(), out i);
            byte[] ss = r.ReadBytes(i);
            // The UTF-8 test runs first and accepts any valid UTF-8 sequence, so pure ASCII text
            // and an empty file are both reported as UTF-8.
            if (IsUTF8Bytes(ss) || (ss.Length > 2 && ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF))
            {
                reVal = Encoding.UTF8;
            }
            else if (ss.Length > 2 && ss[0] == 0xFE && ss[1] == 0xFF && ss[2] == 0x00)
            {
                // Each UTF-16 check needs its byte order mark plus one specific third byte, 0x00
                // for big-endian and 0x41 for little-endian. Files with any other third byte fall
                // through to the default.
                reVal = Encoding.BigEndianUnicode;
            }
            else if (ss.Length > 2 && ss[0] == 0xFF && ss[1] == 0xFE && ss[2] == 0x41)
            {
                reVal = Encoding.Unicode;
            }
            // Closing the reader also closes fs, so a stream passed in can't be read afterwards.
            r.Close();
            return reVal;

        }

        /// <summary> 
        /// 判断是否是不带 BOM 的 UTF8 格式 
        /// </summary> 
        /// <param name="data"></param> 
        /// <returns></returns> 
        private static bool IsUTF8Bytes(byte[] data)
        {
            // Holds how many bytes of the current character are still expected, counting the byte
            // in hand. A value of 1 means the next byte must start a new character.
            int charByteCounter = 1;　 //计算当前正分析的字符应还有的字节数 
            byte curByte; //当前分析的字节. 
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    // Bytes below 0x80 are single-byte characters and need no further checks.
                    if (curByte >= 0x80)
                    {
                        //判断当前 
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            // Counts the lead byte's leading 1 bits. 0xE4 shifts to 0xC8 and then
                            // 0x90, both with the top bit set, and then to 0x20 without it. The
                            // counter reaches 3, so two continuation bytes must follow.
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　 　
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            // A lone 10xxxxxx byte leaves the counter at 1, and a byte with seven
                            // or more leading ones pushes it past 6. Both are invalid lead bytes.
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1 
                    if ((curByte & 0xC0) != 0x80)
                    {
                        // Every continuation byte must have the form 10xxxxxx, and each one lowers
                        // the count still expected.
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // Data that ends inside a multi-byte character is rejected. An empty array passes.
            if (charByteCounter > 1)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
