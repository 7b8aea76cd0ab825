// Stand-in for Windows Script Host's IWshRuntimeLibrary, a COM server that is not on this machine: it
// holds only the members that ShortcutCreator uses, and Save writes the shortcut as plain text lines,
// one property a line, not in the binary .lnk format.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }

        string WorkingDirectory { get; set; }

        int WindowStyle { get; set; }

        string Description { get; set; }

        string IconLocation { get; set; }

        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Returns a shortcut that is written to fullPath when it is saved.
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public object CreateShortcut(string fullPath)
        {
            return new WshShortcut(fullPath);
        }

        class WshShortcut : IWshShortcut
        {
            readonly string fullPath;

            public WshShortcut(string fullPath)
            {
                this.fullPath = fullPath;
            }

            public string TargetPath { get; set; }

            public string WorkingDirectory { get; set; }

            public int WindowStyle { get; set; }

            public string Description { get; set; }

            public string IconLocation { get; set; }

            public void Save()
            {
                File.WriteAllLines(fullPath, new string[] {
                    "TargetPath=" + TargetPath,
                    "WorkingDirectory=" + WorkingDirectory,
                    "WindowStyle=" + WindowStyle,
                    "Description=" + Description,
                    "IconLocation=" + IconLocation });
            }
        }
    }
}
