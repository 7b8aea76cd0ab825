/*
 * Creates Windows .lnk shortcuts through the WSH shell COM object. CreateShortcut writes one into
 * a given folder, and CreateShortcutOnDesktop passes the current user's desktop folder to it.
 */
using System.IO;
using IWshRuntimeLibrary;

namespace Common
{
    public class ShortcutCreator
    {
        /// <summary>
        /// 创建快捷方式
        /// </summary>
        /// <param name="directory">快捷方式所存放路径</param>
        /// <param name="shortcutName">快捷方式名称</param>
        /// <param name="targetPath">目标路径</param>
        /// <param name="description">描述</param>
        /// <param name="iconLocation">图标路径，格式为"可执行文件或DLL路径, 图标编号"</param>
        public void CreateShortcut(string directory, string shortcutName, string targetPath, string description = null, string iconLocation = null)
        {
            // A missing folder, parents included, is created first.
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
            // ".lnk" is appended to the name, so "App" gives "App.lnk" inside directory.
            string shortcutPath = System.IO.Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
            WshShell shell = new WshShell();
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);
            shortcut.TargetPath = targetPath;
            // The working directory is the folder that holds the target.
            shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(targetPath);
            // 1 is the WSH window style for a normal window.
            shortcut.WindowStyle = 1;
            shortcut.Description = description;
            // Without iconLocation, the target's own icon is used.
            shortcut.IconLocation = string.IsNullOrEmpty(iconLocation) ? targetPath : iconLocation;
            shortcut.Save();
        }

        public void CreateShortcutOnDesktop(string shortcutName, string targetPath, string description = null, string iconLocation = null)
        {
            // Resolves the physical desktop folder of the current user.
            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            this.CreateShortcut(desktop, shortcutName, targetPath, description, iconLocation);
        }
    }
}
