using System.Net;

namespace LibX.Down
{
    /// <summary>
    /// Base of communication, informations about the Down server and all
    /// commands used.
    /// </summary>
    public class DownBase
    {
		/// <summary>
		/// Port of connections.
		/// </summary>
        public const int DownPort = 17000;

        /// <summary>
        /// Sets the size of the buffer.
        /// </summary>
        public const int BufferSize = 1024 * 1024;

        /// <summary>
        /// Count limit of compiled file.
        /// </summary>
        public const int BufferCompiledFile = 1024 * 1024 * 1024 - 1;

        /// <summary>
        /// Configuration command to call the Configuration service of
        /// server.
        /// </summary>
        public const string ConfigurationCommand = "CONF";
        
        /// <summary>
        /// Downloading command to call the Download service of server.
        /// </summary>
        public const string DownloadCommand = "DOWN";

        /// <summary>
        /// Listing command to call the Listing service of server.
        /// </summary>
        public const string ListingCommand = "LIST";

		/// <summary>
		/// For received any host, it will returns its parsed IP.
		/// </summary>
		/// <param name="host">Host to parse.</param>
		/// <returns></returns>
		public static IPAddress GetIpAdress(string host)
		{
			string parsedHost = host.Split(new string[] { "down://", "/" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
			// A host that is not an IP address goes to DNS and only the first returned address is
			// used; an address goes to IPAddress.Parse.
			if (!IPAddress.TryParse(parsedHost, out _))
			{
				return Dns.GetHostEntry(parsedHost).AddressList[0];
			}
			else
			{
				return IPAddress.Parse(parsedHost);
			}
		}
	}
}
