/*
 * Runs MySqlQuery against a live MariaDB database, with user, password and database taken from
 * environment variables when they are set. ExecQuery gives a bool for statements and a List of
 * object arrays for SELECTs, and fills DatabaseSchema with column names. The tests check both
 * shapes, failures that return false without spoiling later calls, and a dump and restore through
 * a file and a string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LibX.MySql;
using Xunit;

namespace Tests
{
    // Runs against the MariaDB database and user that .ci/run creates.
    public class MySqlQueryTests
    {
        /// <summary>
        /// The default is used only when the variable is unset.
        /// </summary>
        static string Setting(string name, string value) => Environment.GetEnvironmentVariable(name) ?? value;

        /// <summary>
        /// A password passed in replaces the configured one, which is how the failed login is set
        /// up.
        /// </summary>
        static MySqlQuery Query(string password = null) => new MySqlQuery("localhost",
            Setting("LIBX_TEST_USER", "libx_test"), password ?? Setting("LIBX_TEST_PASSWORD", "libx_test_pw"),
            Setting("LIBX_TEST_DB", "libx_test"), "");

        [Fact]
        public void ExecQueryRunsStatementsAndSelects()
        {
            var query = Query();
            Assert.True((bool)query.ExecQuery("DROP TABLE IF EXISTS query_rows"));
            Assert.True((bool)query.ExecQuery("CREATE TABLE query_rows (id INT, name VARCHAR(20))"));
            Assert.True((bool)query.ExecQuery("INSERT INTO query_rows VALUES (1, 'one'), (2, NULL)"));
            Assert.True((bool)query.ExecQuery("UPDATE query_rows SET name = 'uno' WHERE id = 1"));

            // Rows are object arrays in column order, with INT read as int, so row 0 equals { 1,
            // "uno" }.
            var rows = (List<object[]>)query.ExecQuery("SELECT id, name FROM query_rows ORDER BY id");
            Assert.Equal(new object[] { 1, "uno" }, rows[0]);
            Assert.Equal(new[] { "id", "name" }, query.DatabaseSchema);

            // True labels each cell as column : value, and a NULL cell reads as the text null.
            var labelled = (List<object[]>)query.ExecQuery("SELECT id, name FROM query_rows ORDER BY id", true);
            Assert.Equal(new object[] { "id : 1", "name : uno" }, labelled[0]);
            Assert.Equal(new object[] { "id : 2", "name : null" }, labelled[1]);

            // A statement that only holds a SELECT in a subquery is run as a statement.
            Assert.True((bool)query.ExecQuery("DELETE FROM query_rows WHERE id IN (SELECT 2)"));
            // Only id 1 is left after the DELETE, so one row comes back.
            Assert.Single((List<object[]>)query.ExecQuery("SELECT id FROM query_rows"));

            Assert.True(query.OpenConnection());
            Assert.True(query.CloseConnection());
        }

        [Fact]
        public void FailuresReturnFalseAndLeaveTheConnectionUsable()
        {
            Assert.False(Query("wrong password").OpenConnection());

            var query = Query();
            // A failing SELECT returns false instead of rows, and the next query still runs on the
            // same object.
            Assert.False((bool)query.ExecQuery("SELECT * FROM nosuch"));
            Assert.Single((List<object[]>)query.ExecQuery("SELECT 1"));
            Assert.False((bool)query.ExecQuery("DELETE FROM nosuch"));
            // DO 1 is a statement with no result set, so it returns true.
            Assert.True((bool)query.ExecQuery("DO 1"));

            // A missing import file throws instead of returning false; opening and closing still
            // work afterwards.
            Assert.ThrowsAny<Exception>(() => query.ImportFromFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())));
            Assert.True(query.OpenConnection());
            Assert.True(query.CloseConnection());
        }

        [Fact]
        public void ExportAndImportRestoreTheDatabase()
        {
            var query = Query();
            query.ExecQuery("DROP TABLE IF EXISTS backup_rows");
            query.ExecQuery("CREATE TABLE backup_rows (id INT PRIMARY KEY, name VARCHAR(20))");
            query.ExecQuery("INSERT INTO backup_rows VALUES (7, 'seven')");
            // GetTempFileName creates an empty file for ExportToFile to fill.
            string file = Path.GetTempFileName();

            Assert.True(query.ExportToFile(file));
            string dump = query.ExportToString();
            Assert.Contains("seven", dump);

            query.ExecQuery("DROP TABLE backup_rows");
            // The import recreates the dropped table from the dump, which reading the row back
            // proves.
            Assert.True(query.ImportFromFile(file));
            Assert.Equal("seven", ((List<object[]>)query.ExecQuery("SELECT name FROM backup_rows"))[0][0]);

            query.ExecQuery("DROP TABLE backup_rows");
            // The string dump restores the table in the same way.
            Assert.True(query.ImportFromString(dump));
            Assert.Equal("seven", ((List<object[]>)query.ExecQuery("SELECT name FROM backup_rows"))[0][0]);
            File.Delete(file);
        }
    }
}
