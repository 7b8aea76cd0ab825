/*
 * Runs a shell command in a hidden cmd.exe and returns without waiting for it to finish.
 */
using System.Diagnostics;

namespace Common
{
    public class Other
    {
        #region 调用dos命令行
        /// <summary>
        /// 采用cmd.exe命令行控制dos命令行
        /// </summary>
        /// <param name="cmdStr"></param>
        public  void DosCommand(string cmdStr)
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.EnableRaisingEvents = true;
            // The process object closes itself on exit, which the EnableRaisingEvents setting
            // makes possible.
            p.Exited += delegate { p.Close(); };
            p.Start();
            // Output and error are read asynchronously with no handler attached. This drains the
            // pipes so the shell can't block on a full buffer, and the text is discarded.
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            p.StandardInput.WriteLine(cmdStr);
            // Sending "exit" after the command ends the shell once the command returns.
            p.StandardInput.WriteLine("exit");
        }
        #endregion
    }
}
