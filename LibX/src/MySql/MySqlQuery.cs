using System;
using System.Collections.Generic;
using MySqlConnector;
using System.Text.RegularExpressions;
using System.IO;

namespace LibX.MySql
{
    /// <summary>
    /// Instance to control the MySQL server.
    /// </summary>
    public class MySqlQuery
    {
        /// <summary>
        /// Constructure to handle the MySQL server and execute any kind of query.
        /// </summary>
        /// <param name="server">The IP Adress of the MySQL Server.</param>
        /// <param name="username">The username to identify on the MySQL Server.</param>
        /// <param name="password">The password to identify on the MySQL Server</param>
        /// <param name="database">The database to persist system data.</param>
        public MySqlQuery(string server, string username, string password, string database, string extraArgs)
        {
            Server = server;
            Username = username;
            Password = password;
            Database = database;
            ExtraArgs = extraArgs;

            // Values are joined without escaping, so a semicolon inside any of them would change
            // how the string is read; ExtraArgs is appended as given.
            this._connectionString = "Server=" + Server
                + "; Database=" + Database
                + "; Uid=" + Username
                + "; Password=" + Password
                + "; " 
                + ExtraArgs;

            // One connection object is kept and reused by every call, each of which opens and
            // closes it.
            connection = new MySqlConnection(this._connectionString);
        }

        /// <summary>
        /// IP Address of the MySQL Server.
        /// </summary>
        public string Server { get; }

        /// <summary>
        /// Database of the DBM System.
        /// </summary>
        public string Database { get; }

        /// <summary>
        /// Username of the Administrative in the Server MySQL.
        /// </summary>
        public string Username { get; }

        /// <summary>
        /// Password of the Administrative in the Server MySQL.
        /// </summary>
        public string Password { get; }

        /// <summary>
        /// Extra arguments to pass to connection.
        /// </summary>
        public string ExtraArgs { get; }

        /// <summary>
        /// A connection String is a string of attributes and 
        /// their values that specifies what resource to connect to, 
        /// and how to connect to it
        /// </summary>
        public string ConnectionString => _connectionString;

        /// <summary>
        /// List of the column names returned by the last SELECT query.
        /// </summary>
        public List<string> DatabaseSchema => _schema;

        /// <summary>
        /// Connection instance.
        /// </summary>
        private MySqlConnection connection;

        /// <summary>
        /// Connection string that is used to open the database connection.
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// List of data from the query.
        /// </summary>
        private List<string> _schema = new List<string>();

        /// <summary>
        /// Open the database connection socket.
        /// </summary>
        public bool OpenConnection()
        {
            try
            {
                connection.Open();
                return true;
            }
            catch (MySqlException ex)
            {
                // Number 0 and 1045 get a console message; any other error only returns false.
                switch (ex.Number)
                {
                    case 0:
                        Console.WriteLine("Cannot connect to server.  Contact administrator");
                        break;

                    case 1045:
                        Console.WriteLine("Invalid username/password, please try again");
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Close the database connection socket.
        /// </summary>
        public bool CloseConnection()
        {
            try
            {
                connection.Close();
                return true;
            }
            catch (MySqlException ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Execute the query on database. Insert, Update, Delete is considered just Query and the exception here is Select that 
        /// is a command to return a Collection of data.
        /// </summary>
        /// <param name="query">Database query command.</param>
        /// <param name="putSchemaInfo">When putting TRUE in this parameter, the query will add the column name before the data.
        /// For example -> "column1" : "data1" ...</param>
        /// <returns>If is query a INSERT, UPDATE or DELETE command, it will return TRUE or FALSE, represeting whether succefully executed the command.
        /// Or if is a SELECT command to query data, it will return a list of data.</returns>
        public object ExecQuery(string query, bool putSchemaInfo = false, bool connectionExists = false)
        {
            // Only the first of the words INSERT, SELECT, UPDATE or DELETE found in the text decides
            // the branch, so a SELECT inside an INSERT, UPDATE or DELETE does not take the reader path.
            var re = new Regex(@"\b(INSERT|SELECT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase);
            var match = re.Match(query);
            
            // The result of opening is not checked; a failed open shows up as an exception below,
            // which ends in a false return.
            OpenConnection();

            switch (match.Value.ToUpperInvariant()) {
                case "SELECT":
                    try {
						// The column list is replaced on each SELECT, so DatabaseSchema describes
						// only the latest one.
						_schema = new List<string>();

						MySqlCommand cmd = new MySqlCommand(query, connection);
						MySqlDataReader dataReader = cmd.ExecuteReader();

						// obtendo as colunas da query
						foreach (System.Data.DataRow row in dataReader.GetSchemaTable().Rows)
						{
							// The first item of each schema-table row holds the column name.
							_schema.Add(row.ItemArray[0].ToString());
						}

						// Holds the last column index; with three columns it is 2, and the loop
						// below covers indexes 0 to 2.
						var lastColumn = _schema.Count - 1;

						List<object[]> listQueryValues = new List<object[]>();

						// obtendo os dados da query, por coluna
						while (dataReader.Read())
						{
							object[] values = new object[lastColumn + 1];
							for (int a = 0; a <= lastColumn; a++)
							{
								// se a função não pedir para colocar o label de cada coluna
								if (!putSchemaInfo)
								{
									values[a] = dataReader[a];
								}
								else if (dataReader[a].ToString() == "")
								{
									values[a] = _schema[a] + " : " + "null";
								}
								else
								{
									values[a] = _schema[a] + " : " + dataReader[a];
								}
							}
							listQueryValues.Add(values);
						}

						dataReader.Close();

						CloseConnection();
						return listQueryValues;
					} catch(Exception) {
						CloseConnection();
						return false;
					}
                // Anything that is not a SELECT, DELETE or DDL included, runs as a non-query and
                // returns true when no exception occurs.
                default:
                    try {
						MySqlCommand cmd = new MySqlCommand(query, connection);
						cmd.ExecuteNonQuery();
						CloseConnection();
						return true;
					} catch(Exception) {
						CloseConnection();
						return false;
					}
            }
        }

        /// <summary>
        /// Query all informations from database and save on the disk.
        /// </summary>
        /// <param name="file">Full path to the file.</param>
        /// <returns>True when success in the operation, else Falase.</returns>
        public bool ExportToFile(string file)
        {
            if(OpenConnection() == true)
            {
                // MySqlBackup needs a command bound to the open connection; the empty text is only
                // a carrier for that connection.
                MySqlBackup mb = new MySqlBackup(new MySqlCommand("", connection));
                try
                {
                    mb.ExportToFile(file);
                }
                finally
                {
                    // Closed when the backup fails too, so the connection can be opened again.
                    CloseConnection();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Query all informations from database.
        /// </summary>
        /// <returns>Returns a String database information in case of success, else NULL.</returns>
        public string ExportToString()
        {
            if (OpenConnection() == true)
            {
                MySqlBackup mb = new MySqlBackup(new MySqlCommand("", connection));
                try
                {
                    return mb.ExportToString();
                }
                finally
                {
                    CloseConnection();
                }
            }
            return null;
        }

        /// <summary>
        /// Import information from a File to server.
        /// </summary>
        /// <param name="file">File path.</param>
        /// <returns>True if operations succeed, else False.</returns>
        public bool ImportFromFile(string file)
        {
            if (OpenConnection() == true)
            {
                MySqlBackup mb = new MySqlBackup(new MySqlCommand("", connection));
                try
                {
                    mb.ImportFromFile(file);
                }
                finally
                {
                    // Closed when the backup fails too, so the connection can be opened again.
                    CloseConnection();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Import information from a String to server.
        /// </summary>
        /// <param name="database">Database string impor</param>
        /// <returns>True if success, else False.</returns>
        public bool ImportFromString(string database)
        {
            if (OpenConnection() == true)
            {
                MySqlBackup mb = new MySqlBackup(new MySqlCommand("", connection));
                try
                {
                    mb.ImportFromString(database);
                }
                finally
                {
                    // Closed when the backup fails too, so the connection can be opened again.
                    CloseConnection();
                }
                return true;
            }
            return false;
        }
    }
}
