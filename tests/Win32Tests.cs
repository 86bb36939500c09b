/*
 * Checks ApplicationInformation.DefaultApplication and WindowManager's placement save and restore.
 * The first test writes extension-to-command lines to a temp file and names it in
 * SHLWAPI_ASSOCIATIONS, where the association lookup reads it. Placements are XML text stored per
 * window handle, so each test uses its own handle.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LibX.Win32;
using Xunit;

namespace Tests
{
    // Runs on the user32 and Shlwapi stand-ins that .ci/run builds into stubs/lib.
    public class Win32Tests
    {
        /// <summary>
        /// A minimized placement: showCmd 2, and a normal rectangle 800 by 600 at (10, 20); 44 is
        /// the byte size of the Win32 WINDOWPLACEMENT.
        /// </summary>
        const string Minimized = "<WINDOWPLACEMENT><length>44</length><flags>0</flags><showCmd>2</showCmd>"
            + "<minPosition><x>-1</x><y>-1</y></minPosition><maxPosition><x>-8</x><y>-8</y></maxPosition>"
            + "<normalPosition><left>10</left><top>20</top><right>810</right><bottom>620</bottom></normalPosition></WINDOWPLACEMENT>";

        [Fact]
        public void DefaultApplicationGivesTheProgramPath()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] {
                ".txt \"C:\\Program Files\\Editor\\editor.exe\" \"%1\"",
                ".png \"C:\\Apps\\Viewer.exe\" \"%1\"",
                ".log \"C:\\Apps\\Log Viewer.exe\" %1",
                ".ini C:\\Windows\\notepad.exe %1" });
            Environment.SetEnvironmentVariable("SHLWAPI_ASSOCIATIONS", file);

            // The program path comes from the command with its quotes and the %1 argument removed,
            // whether %1 is quoted or not, and the extension may be given with or without its dot.
            Assert.Equal("C:\\Program Files\\Editor\\editor.exe", ApplicationInformation.DefaultApplication("txt"));
            Assert.Equal("C:\\Program Files\\Editor\\editor.exe", ApplicationInformation.DefaultApplication(".txt"));
            Assert.Equal("C:\\Apps\\Viewer.exe", ApplicationInformation.DefaultApplication("png"));
            Assert.Equal("C:\\Apps\\Log Viewer.exe", ApplicationInformation.DefaultApplication("log"));
            Assert.Equal("C:\\Windows\\notepad.exe", ApplicationInformation.DefaultApplication("ini"));
            // An unknown extension gives an empty string, not null.
            Assert.Equal("", ApplicationInformation.DefaultApplication("nosuch"));
        }

        [Fact]
        public void PlacementComesBackNormalAfterMinimized()
        {
            var handle = new IntPtr(4242);
            WindowManager.SetPlacement(handle, Minimized);
            // The text starts with the byte order mark that GetPlacement's UTF-8 writer puts first.
            XElement saved = XDocument.Parse(WindowManager.GetPlacement(handle).TrimStart('\uFEFF')).Root;
            XElement given = XElement.Parse(Minimized);

            // The saved showCmd is 1, so the window comes back normal, while all three positions
            // match those given.
            Assert.Equal("1", saved.Element("showCmd").Value);
            foreach (string name in new[] { "minPosition", "maxPosition", "normalPosition" })
                Assert.True(XNode.DeepEquals(given.Element(name), saved.Element(name)), name);
        }

        [Fact]
        public void SetPlacementIgnoresMissingOrForeignText()
        {
            var handle = new IntPtr(4343);
            WindowManager.SetPlacement(handle, Minimized);
            string kept = WindowManager.GetPlacement(handle);
            // Null, empty, XML with another root, and text that isn't XML must each leave the
            // stored placement as it was.
            foreach (string text in new[] { null, "", "<settings><width>5</width></settings>", "not xml" })
            {
                WindowManager.SetPlacement(handle, text);
                Assert.Equal(kept, WindowManager.GetPlacement(handle));
            }
        }
    }
}
