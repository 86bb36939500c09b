/*
 * Checks the Down client against a DownServerStandIn on loopback: address resolution, reading the
 * configuration and server list, failing when nothing listens, and downloading plain and
 * gzip-compressed files. Tests that start a server end it with a using block, whose Dispose stops
 * the listeners and frees the Down port for the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DownStandIn;
using LibX.Down;
using LibX.Down.Client;
using Xunit;

namespace Tests
{
    // One class, so that only one stand-in holds the Down port at a time.
    public class DownTests
    {
        [Fact]
        public void GetIpAdressResolvesNamesAndAddresses()
        {
            // localhost may resolve to the IPv4 or the IPv6 loopback, so only loopback is checked.
            Assert.True(IPAddress.IsLoopback(DownBase.GetIpAdress("down://localhost/some/file")));
            Assert.Equal(IPAddress.Loopback, DownBase.GetIpAdress("127.0.0.1"));
            Assert.Equal(IPAddress.Any, DownBase.GetIpAdress("0.0.0.0"));
        }

        [Fact]
        public async Task ClientReadsTheServerConfiguration()
        {
            using (new DownServerStandIn(Path.GetTempPath(), true, false, new[] { "localhost:17001" }))
            {
                var client = new DownClient("down://localhost/");
                await client.Configured;
                Assert.True(client.CompressedFile);
                Assert.True(client.MultiServer);
                Assert.False(client.EncryptedFile);
                Assert.Equal(new[] { DownBase.DownPort, 17001 }, client.DownServers.Select(x => x.Port));
                // The master reports 1 client because the server counts the connection asking for
                // the configuration while it serves that request.
                Assert.Equal(new DownServer("localhost", DownBase.DownPort, true, 1, true), client.DownServers[0]);
                // The node passed as localhost:17001 comes back offline, with 0 clients and not
                // master.
                Assert.Equal(new DownServer("localhost", 17001, false, 0, false), client.DownServers[1]);
            }
        }

        [Fact]
        public async Task ClientWithNoServerFailsItsConfiguration()
        {
            var client = new DownClient("down://localhost/");
            // Nothing listens, so the connection is refused: Configured faults with a
            // SocketException and DownServers stays null.
            await Assert.ThrowsAnyAsync<SocketException>(() => client.Configured);
            Assert.Null(client.DownServers);
        }

        [Fact]
        public async Task DownloadsPlainAndCompressedFiles()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "sub")).Parent.FullName;
            var random = new Random(3);
            foreach (bool compressed in new[] { false, true })
            {
                // The compressed pass names a file in a subfolder; the server trims leading
                // slashes and joins the name under its folder.
                string name = compressed ? "sub/packed.bin" : "plain.bin";
                byte[] content = new byte[40000];
                random.NextBytes(content);
                File.WriteAllBytes(Path.Combine(folder, name), content);
                // Random(3) makes the content repeatable, and both passes write got.bin, so the
                // second pass overwrites the first download.
                var file = new DownFile("down://localhost/", name, content.Length, compressed) { LocalPath = Path.Combine(folder, "got.bin") };
                // With no server the download fails, and a later one still writes its file.
                await Assert.ThrowsAnyAsync<SocketException>(() => file.Download());
                using (new DownServerStandIn(folder, compressed, false, new string[0]))
                {
                    await file.Download();
                    Assert.Equal(content, File.ReadAllBytes(file.LocalPath));
                    // After a successful download the file carries a time stamp.
                    Assert.NotNull(file.DownTimeStamp);
                }
            }
        }
    }
}
