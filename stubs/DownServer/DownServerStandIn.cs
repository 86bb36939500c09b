// Stand-in for the Down file server, which can't be had here. It listens on this machine's
// loopback at DownBase.DownPort and answers the commands that LibX's DownClient and DownFile send:
// CONF with its configuration and list of servers, DOWN with the bytes of a file under the folder
// it serves, gzip-compressed when it was started so. It closes the connection to end each reply.
// Start: mono DownServer.exe <folder> [--compressed] [--encrypted] [--node host:port]...
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using LibX.Down;

namespace DownStandIn
{
    public class DownServerStandIn : IDisposable
    {
        private readonly string folder;
        private readonly bool compressed, encrypted;
        // Other servers of the group, as host:port; this one is the master.
        private readonly List<string> nodes;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private int clients;

        public DownServerStandIn(string folder, bool compressed, bool encrypted, IEnumerable<string> nodes)
        {
            this.folder = folder;
            this.compressed = compressed;
            this.encrypted = encrypted;
            this.nodes = nodes.ToList();

            // IPv4 loopback always; IPv6 loopback too where this machine has it, since localhost
            // may resolve to either.
            Listen(IPAddress.Loopback);
            try { Listen(IPAddress.IPv6Loopback); } catch (SocketException) { }
        }

        private void Listen(IPAddress address)
        {
            TcpListener listener = new TcpListener(address, DownBase.DownPort);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            listeners.Add(listener);
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(client));
                }
            });
        }

        private async Task Serve(TcpClient client)
        {
            Interlocked.Increment(ref clients);
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    XElement command = await ReadCommand(stream);
                    switch ((string)command?.Attribute("type"))
                    {
                        case DownBase.ConfigurationCommand:
                            byte[] reply = Encoding.UTF8.GetBytes(Configuration().ToString());
                            await stream.WriteAsync(reply, 0, reply.Length);
                            break;
                        case DownBase.DownloadCommand:
                            string path = Path.Combine(folder, ((string)command.Attribute("argument")).TrimStart('/'));
                            using (FileStream file = File.OpenRead(path))
                            {
                                if (!compressed)
                                    await file.CopyToAsync(stream);
                                else
                                    using (GZipStream gzip = new GZipStream(stream, CompressionMode.Compress, true))
                                        await file.CopyToAsync(gzip);
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                Interlocked.Decrement(ref clients);
            }
        }

        // Reads until the bytes received parse as one XML document, then finds its command.
        private static async Task<XElement> ReadCommand(NetworkStream stream)
        {
            MemoryStream received = new MemoryStream();
            byte[] buffer = new byte[4096];
            int count;
            while ((count = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                received.Write(buffer, 0, count);
                try
                {
                    return XDocument.Parse(Encoding.UTF8.GetString(received.ToArray()))
                        .Descendants("command").FirstOrDefault(x => x.Attribute("type") != null);
                }
                catch (XmlException)
                {
                    // Not all of it has come yet.
                }
            }
            return null;
        }

        private XElement Configuration()
        {
            XElement servers = new XElement("Servers", Server("localhost", DownBase.DownPort, true, clients, true));
            foreach (string node in nodes)
            {
                // This server doesn't watch the others, so it reports none of them online.
                string[] hostPort = node.Split(':');
                servers.Add(Server(hostPort[0], int.Parse(hostPort[1]), false, 0, false));
            }
            return new XElement("Down",
                new XElement("configuration",
                    new XAttribute("compressedFile", compressed),
                    new XAttribute("multiServer", nodes.Count > 0),
                    new XAttribute("encryptedFile", encrypted)),
                servers);
        }

        private static XElement Server(string host, int port, bool online, int clients, bool master) =>
            new XElement("server", new XAttribute("host", host), new XAttribute("port", port),
                new XAttribute("isOnline", online), new XAttribute("clients", clients), new XAttribute("isMaster", master));

        public void Dispose() => listeners.ForEach(x => x.Stop());

        public static void Main(string[] args)
        {
            List<string> nodes = new List<string>();
            for (int i = 1; i < args.Length - 1; i++)
                if (args[i] == "--node")
                    nodes.Add(args[i + 1]);
            new DownServerStandIn(args[0], args.Contains("--compressed"), args.Contains("--encrypted"), nodes);
            Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " on port " + DownBase.DownPort + "; Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
