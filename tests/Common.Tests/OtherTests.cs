/*
 * Tests for the registry helper, the shell command runner, serializing objects to a string and
 * back, and shortcut creation. They touch real machine state, and the registry and desktop tests
 * remove what they create.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Marked Serializable so the serializer test can round-trip it alongside a List&lt;string&gt;.
    /// </summary>
    [Serializable]
    public class Sample
    {
        public string Name;
        public int Count;
    }

    public class OtherTests
    {
        readonly string dir = Path.GetTempPath() + "CommonOther" + Guid.NewGuid().ToString("N");

        [Fact]
        public void RegistryValueReadsBackThroughTheOtherForm()
        {
            OpertionRegedit reg = new OpertionRegedit();
            string subKey = "Software\\CommonTests\\" + Guid.NewGuid().ToString("N");
            reg.SetRegistry("HKEY_CURRENT_USER", subKey, "one", "1");
            // Key and value name go either as separate arguments or as one string of path, comma
            // and name; each form is read back through the other.
            reg.SetRegistry("HKEY_CURRENT_USER\\" + subKey + ",two", "2");
            Assert.Equal("1", reg.GetRegistry("HKEY_CURRENT_USER\\" + subKey + ",one"));
            Assert.Equal("2", reg.GetRegistry("HKEY_CURRENT_USER", subKey, "two"));
            // A missing key is expected to read as NONE.
            Assert.Equal("NONE", reg.GetRegistry("HKEY_CURRENT_USER", subKey + "\\missing", "one"));
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(subKey);
        }

        [Fact]
        public void DosCommandRunsTheLine()
        {
            Directory.CreateDirectory(dir);
            string file = dir + "\\out.txt";
            new Other().DosCommand("echo x > " + file);
            File.WriteAllText(dir + "\\big.txt", string.Concat(Enumerable.Repeat("x\n", 100000)));
            string after = dir + "\\after.txt";
            // Sorting 100000 lines gives a large output before the second file is written, so this
            // checks that a long, noisy command still completes.
            new Other().DosCommand("sort < " + dir + "\\big.txt && echo x > " + after);
            // Polls up to 100 times at 100 ms, about 10 seconds, in case the commands finish after
            // DosCommand returns.
            for (int i = 0; i < 100 && !(File.Exists(file) && File.Exists(after)); i++) Thread.Sleep(100);
            Assert.True(File.Exists(file));
            Assert.True(File.Exists(after));
        }

        [Fact]
        public void SerializedObjectsRoundTrip()
        {
            SerializeObjectTostring ser = new SerializeObjectTostring();
            Sample sample = (Sample)ser.DeserializeObject(ser.SerializeObject(new Sample { Name = "a", Count = 2 }));
            Assert.Equal("a", sample.Name);
            Assert.Equal(2, sample.Count);
            List<string> list = (List<string>)ser.DeserializeObject(ser.SerializeObject(new List<string> { "x", "y" }));
            Assert.Equal(new[] { "x", "y" }, list);
        }

        [Fact]
        public void ShortcutIsSavedUnderItsName()
        {
            ShortcutCreator creator = new ShortcutCreator();
            creator.CreateShortcut(dir + "\\links", "app", dir + "\\bin\\app.exe");
            // The link is saved as app.lnk in the links folder, which the test does not create
            // first, and its content holds the target path.
            Assert.Contains(dir + "\\bin\\app.exe", File.ReadAllText(dir + "\\links\\app.lnk"));
            string name = "CommonTest" + Guid.NewGuid().ToString("N");
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            creator.CreateShortcutOnDesktop(name, dir + "\\app.exe");
            string lnk = Path.Combine(desktop, name + ".lnk");
            Assert.Contains(dir + "\\app.exe", File.ReadAllText(lnk));
            // Removes the desktop link so the machine is left as it was.
            File.Delete(lnk);
        }
    }
}
