using System;
using System.Xml.Linq;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using LibX.Xml;

namespace LibX.Down
{
    /// <summary>
    /// Informations about Down Server.
    /// </summary>
    /// <param name="host">Host of Server.</param>
    /// <param name="port">Port of Connections.</param>
    /// <param name="connected">Server status.</param>
    /// <param name="clientConnected">Server's amount client connected.</param>
    /// <param name="masterServer">Indicates whether it's the master server or a node.</param>
    public struct DownServer
    {
        /// <summary>
        /// Host of Server.
        /// </summary>
        public string Host;

        /// <summary>
        /// Port of Connections.
        /// </summary>
        public int Port;
        
        /// <summary>
        /// Server status.
        /// </summary>
        public bool Connected;
        
        /// <summary>
        /// Server's amount client connected.
        /// </summary>
        public int ClientConnected;
        
        /// <summary>
        /// Indicates whether it's the master server or a node.
        /// </summary>
        public bool MasterServer;

        /// <summary>
        /// Constructor of Down Server.
        /// </summary>
        /// <param name="host">Host of Server.</param>
        /// <param name="port">Port of Connections.</param>
        /// <param name="connected">Server status.</param>
        /// <param name="clientConnected">Server's amount client connected.</param>
        /// <param name="masterServer">Indicates whether it's the master server or a node.</param>
        public DownServer(string host, int port, bool connected, int clientConnected, bool masterServer)
        {
            this.Host = host;
            this.Port = port;
            this.Connected = connected;
            this.ClientConnected = clientConnected;
            this.MasterServer = masterServer;
        }
	}

    /// <summary>
    /// A downloading object, it takes the necessary path
    /// to download something.
    /// </summary>
    public class DownFile
    {
        #region fields

        // declaration of atributes.
        private bool _compressedStream;
        private string _downPath;
        private string _downTimeStamp;
        private string _name;
        private long _size;

		// IP of down.
		private System.Net.IPAddress downAddress;

        #endregion

        #region properties

        /// <summary>
        /// The source path of file.
        /// </summary>
        public string DownPath => _downPath;

        /// <summary>
        /// Date of the time the Down file has been downloaded.
        /// </summary>
        public string DownTimeStamp => _downTimeStamp;

        /// <summary>
        /// Path to save the local file.
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// Name of Down file.
        /// </summary>
        public string Name { get { return _name; } }

        /// <summary>
        /// Size of the file, this does not changes if the file is compressed.
        /// </summary>
        public long Size { get { return _size; } }

        #endregion

        // temporary buffer
        private string temporyPath = Path.GetTempFileName();

        #region Construct

        /// <summary>
        /// Constructure of a Down file.
        /// </summary>
        /// <param name="host">Host of the Down server.</param>
        /// <param name="downPath">Path to the file inside Down.</param>
        /// <param name="size">Size of the Down file.</param>
        /// <param name="compressedStream">Check wether the file is compressed and it will decompress when download is finished.</param>
        public DownFile(string host, string downPath, long size, bool compressedStream = false)
        {
            // Name is the last segment of the path on the server.
            _downPath = downPath;
            _name = Path.GetFileName(_downPath);
            _size = size;
            _compressedStream = compressedStream;

            // Resolved once here; Download connects to this address.
            this.downAddress = DownBase.GetIpAdress(host);
        }

        #endregion

        /// <summary>
        /// Start the download to the temporary file.
        /// </summary>
        public async System.Threading.Tasks.Task Download()
        {
            // Client connection for downloading DownFile.
            try
            {
                // create command for downloading a file from host.
                XDocument command = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                        new XElement("commands",
                        new XElement("command",
                            new XAttribute("type", DownBase.DownloadCommand),
                            new XAttribute("argument", _downPath))));

                // The whole XML document, declaration included, is the request sent to the server.
                byte[] downloadCommandBytes = System.Text.Encoding.UTF8.GetBytes(command.ToString());

                // create file stream to save downloading file; closed on failure too.
                using FileStream temporyFile = new FileStream(temporyPath, FileMode.Create);
                
                // stream memory to bufferize the reading and witting process
                byte[] downloadBuffer = new byte[DownBase.BufferSize];

                #region server

                // connecting to the down client.
                TcpClient downloadSocket = new TcpClient(this.downAddress.AddressFamily);

				// quick close for allow client request
				downloadSocket.LingerState = new LingerOption(false, 0);
				// The receive buffer matches the 1 MB read buffer used below.
				downloadSocket.ReceiveBufferSize = DownBase.BufferSize;

				// The socket is created unconnected; it connects here to the address resolved in
				// the constructor.
				await downloadSocket.ConnectAsync(this.downAddress, DownBase.DownPort);
                NetworkStream downStream = downloadSocket.GetStream();

                // send command to downloading the file.
                await downStream.WriteAsync(downloadCommandBytes, 0, downloadCommandBytes.Length);

                // get infos about the file from the stream.
                int count = await downStream.ReadAsync(downloadBuffer, 0, DownBase.BufferSize);

                // reading stream.
                while (count > 0)
                {
                    await temporyFile.WriteAsync(downloadBuffer, 0, count);
                    count = await downStream.ReadAsync(downloadBuffer, 0, DownBase.BufferSize);
                }

                // close all the streams.
                downloadSocket.Close();
				downStream.Close();

                downloadSocket.Dispose();
				downStream.Dispose();
				#endregion

                // The temporary file is complete: decompress it, or put it at LocalPath as it came.
                temporyFile.Close();
                if (_compressedStream)
                    await Decompress();
                else
                    File.Copy(temporyPath, this.LocalPath, true);
                _downTimeStamp = DateTime.Now.ToString();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.ToString());
				throw;
			}
        }

        /// <summary>
        /// Decompress downloaded content.
        /// </summary>
        public async System.Threading.Tasks.Task Decompress()
        {
            // opening and creating file streams, closed on failure too.
            using FileStream temporyFile = new FileStream(temporyPath, FileMode.Open);
            using FileStream localFile = new FileStream(this.LocalPath, FileMode.Create);

            // buffers to read and wrtie.
            byte[] bufferRead = new byte[DownBase.BufferSize];

            // count of bytes.
            int countBuffer = 0;

            // created the GZIP stream for use as decompression.
            System.IO.Compression.GZipStream decompressStream = new System.IO.Compression.GZipStream(
                                                                    temporyFile,
                                                                    System.IO.Compression.CompressionMode.Decompress);

            // reading operation.
			countBuffer = await decompressStream.ReadAsync(bufferRead, 0, DownBase.BufferSize);

			// A read count of 0 marks the end of the decompressed data.
			while (countBuffer > 0) {
                await localFile.WriteAsync(bufferRead, 0, countBuffer);
				countBuffer = await decompressStream.ReadAsync(bufferRead, 0, DownBase.BufferSize);
			}

            // closing all streams.
			decompressStream.Dispose();
			localFile.Dispose();
		}
    }
}

namespace LibX.Down.Client
{
	/// <summary>
	/// Client who access Down-Server to download resources.
	/// </summary>
	public class DownClient
	{
		// fields
		private System.Net.IPAddress downAddress;
		private System.Net.Sockets.TcpClient downSocket;

		private bool _compressedFile;
		private bool _multiServer;
		private bool _encryptedFile;
		private List<DownServer> _downServers;

		/// <summary>
		/// Should the file used compressed system.
		/// </summary>
		public bool CompressedFile => _compressedFile;

		/// <summary>
		/// Does this server has multiple servers synchronized or is this the only one.
		/// </summary>
		public bool MultiServer => _multiServer;

		/// <summary>
		/// Does the stream file is encrypted.
		/// </summary>
		public bool EncryptedFile => _encryptedFile;

		/// <summary>
		/// List of Down Servers available to connect.
		/// </summary>
		public List<DownServer> DownServers => _downServers;

		/// <summary>
		/// Completes once the server's configuration has been read into the properties above.
		/// </summary>
		public System.Threading.Tasks.Task Configured { get; }

		/// <summary>
		/// DownClient constructor.
		/// </summary>
		/// <param name="host">Host to connect.</param>
		public DownClient(string host)
		{
			// set IP of the down server.
			this.downAddress = DownBase.GetIpAdress(host);

			// create the connection socket.
			this.downSocket = new TcpClient(this.downAddress.AddressFamily);

			// quick close for allow client request
			downSocket.LingerState = new LingerOption(false, 0);
			// The receive buffer matches the 1 MB read buffer used in ServerConfiguration.
			downSocket.ReceiveBufferSize = DownBase.BufferSize;

			// The constructor returns before the configuration is read, so the properties stay
			// default and DownServers null until Configured completes.
			this.Configured = this.ServerConfiguration();
		}

		/// <summary>
		/// Reciever of the server's configuration.
		/// </summary>
		private async System.Threading.Tasks.Task ServerConfiguration()
		{
			try
			{
				// The reply is expected to have a Down root with configuration and Servers
				// elements.
				XDocument confCommand = new XDocument(
					new XDeclaration("1.0", "utf-8", "yes"),
					new XElement("Down",
					new XElement("commands",
					new XElement("command",
						new XAttribute("type", DownBase.ConfigurationCommand)))));

				byte[] confCommandBytes = System.Text.Encoding.UTF8.GetBytes(confCommand.ToString());

				// assync data buffer to read with length of 1MB
				byte[] downloadBuffer = new byte[DownBase.BufferSize];

				// Holds the whole reply so it can be parsed after the server closes the
				// connection.
				MemoryStream dataStream = new MemoryStream();

				// connecting to the down server.
				await this.downSocket.ConnectAsync(this.downAddress, DownBase.DownPort);

				// stream obj to read evenly.
				NetworkStream downStream = this.downSocket.GetStream();

				// sending configuration command to down server.
				await downStream.WriteAsync(confCommandBytes, 0, confCommandBytes.Length);

				// reading response from server.
				int count = await downStream.ReadAsync(downloadBuffer, 0, DownBase.BufferSize);

				// The server ends the reply by closing the connection, which makes ReadAsync
				// return 0.
				while (count > 0)
				{
					await dataStream.WriteAsync(downloadBuffer, 0, count);
					count = await downStream.ReadAsync(downloadBuffer, 0, DownBase.BufferSize);
				}

				// close the stream
				this.downSocket.Close();
				downStream.Close();

				// dispose the objects.
				this.downSocket.Dispose();
				downStream.Dispose();

				// parse data stream to XDocument, read from its start
				dataStream.Position = 0;
				XDocument serverConfiguration = XDocument.Parse(
					await new StreamReader(dataStream).ReadToEndAsync());

				// sets all parameters according to the server configuration.
				this._compressedFile = Convert.ToBoolean(XLinq.GetValueInAttribute(
						new string[] { "Down", "configuration" },
						"compressedFile",
						serverConfiguration));

				// Convert.ToBoolean accepts only "True" or "False" in any case; other text throws
				// and ends in the catch below.
				this._multiServer = Convert.ToBoolean(XLinq.GetValueInAttribute(
						new string[] { "Down", "configuration" },
						"multiServer",
						serverConfiguration));

				this._encryptedFile = Convert.ToBoolean(XLinq.GetValueInAttribute(
						new string[] { "Down", "configuration" },
						"encryptedFile",
						serverConfiguration));

				// sets the list of servers
				this._downServers = XLinq.GetNodes(
					new string[] { "Down", "Servers", "server" },
						serverConfiguration).Select(x => new DownServer(XLinq.GetValueInAttribute(x, "host"),
							int.Parse(XLinq.GetValueInAttribute(x, "port")),
							Convert.ToBoolean(XLinq.GetValueInAttribute(x, "isOnline")),
							int.Parse(XLinq.GetValueInAttribute(x, "clients")),
							Convert.ToBoolean(XLinq.GetValueInAttribute(x, "isMaster")))).ToList();
			}
			catch (Exception e)
			{
				// Errors reach the console, and fail Configured.
				System.Console.WriteLine(e.ToString());
				throw;
			}
		}
	}
}
