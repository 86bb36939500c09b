/*
 * Checks the launcher's static settings and helpers: the addresses and paths GlobalVars composes,
 * the range and spread of Algorithmic.SecureRandom, and how Format renders byte counts and speeds
 * in English and French units.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Uni_Boot_Updater;
using Uni_Launcher_Api;
using Xunit;

namespace Tests
{
    public class LauncherTests
    {
        [Fact]
        public void GlobalVarsBuildsAddressesAndPaths()
        {
            Assert.Equal("https://launcher-api.example/api/v2/account", GlobalVars.apiAccountUrl);
            Assert.Equal(GlobalVars.apiMainUrl + "/telemetry", GlobalVars.apiTelemetryUrl);
            Assert.Equal(new[] { "CommonAppsAPIResponse", "return" }, GlobalVars.apiGetReturn);
            // Paths are joined with backslashes, so these checks expect Windows separators on any
            // platform.
            Assert.Equal(GlobalVars.dataPath + "\\Data\\Logs", GlobalVars.logPath);
            Assert.Equal(GlobalVars.dataPath + "\\Cache", GlobalVars.cachePath);
            Assert.Equal(Directory.GetCurrentDirectory() + "\\Data\\Lang", GlobalVars.langPath);
            Assert.EndsWith("Uni-Launcher Installer", GlobalVars.installerPath);
            Assert.Equal("SettingsV2.xml", GlobalVars.settingsFile);
        }

        [Fact]
        public void SecureRandomStaysInRangeAndVaries()
        {
            var draws = Enumerable.Range(0, 500).Select(_ => Algorithmic.SecureRandom(5, 10)).ToList();
            // InRange includes both ends, so a draw of 5 or 10 passes.
            Assert.All(draws, x => Assert.InRange(x, 5, 10));
            // More than three distinct values in 500 draws catches a generator stuck on a few
            // numbers.
            Assert.True(draws.Distinct().Count() > 3);
            Assert.True(Enumerable.Range(0, 20).Select(_ => Algorithmic.SecureRandom()).Distinct().Count() > 1);
        }

        [Fact]
        public void FormatFollowsTheLanguage()
        {
            // The invariant culture fixes the decimal point, so 1.5 and 2.25 can't turn into 1,5
            // and 2,25.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            GlobalVars.lang = "en";
            Assert.Equal("512 B", Format.ParseFileSize(512));
            // 1536 bytes is 1.5 KB yet shows as 1 KB, while 1572864 shows as 1.5 MB and 2415919104
            // as 2.25 GB.
            Assert.Equal("1 KB", Format.ParseFileSize(1536));
            Assert.Equal("1.5 MB", Format.ParseFileSize(1572864));
            Assert.Equal("2.25 GB", Format.ParseFileSize(2415919104));
            Assert.Equal("3 KB/s", Format.ParseDownloadSpeed(3072));
            GlobalVars.lang = "fr";
            // French units follow the octet: O, Ko, Mo and Go.
            Assert.Equal("512 O", Format.ParseFileSize(512));
            Assert.Equal("1 Ko", Format.ParseFileSize(1536));
            Assert.Equal("1.5 Mo/s", Format.ParseDownloadSpeed(1572864));
            Assert.Equal("2.25 Go/s", Format.ParseDownloadSpeed(2415919104));
        }
    }
}
