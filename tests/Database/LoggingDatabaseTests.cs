/*
 * Tests the logging database functions of Functions against a separate SQL Server process, started
 * once for each test. Each test builds a one-client configuration holding a thermostat block and
 * points that client's DatabaseInformation at the process. It then creates the database and the
 * stored procedures, writes rows the way the logging runtime does through WriteLog, and reads them
 * back with GetData. xUnit makes a new instance for every test, so each test gets its own process
 * and database name, and Dispose stops the process. The tests always create the database first,
 * then the procedures, then write and read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Database;
using NORREFEN.SelraTor.Data.Elements;
using Xunit;

namespace NORREFEN.Tests.Database
{
    /// <summary>
    /// The logging database of a client through 009's Database.Functions, against the SQL Server
    /// stand-in on loopback that DatabaseInformation.DataSource points at.
    /// </summary>
    public sealed class LoggingDatabaseTests : IDisposable
    {
        private readonly StandInSqlServer server;
        private readonly SelraTorElements elements;
        private readonly SelraTorFunctionBlock block;

        public LoggingDatabaseTests()
        {
            // The communication group is set here and changed in the reformat test, which shows
            // that it is part of the names rows are logged under.
            elements = new SelraTorElements { CommunicationGroup = "Plant" };
            var client = elements.AddClient("Server1", ClientTypes.Server);
            var catalogue = new SelraTorFunctionBlockCatalogue("Logic", "Thermostat") { Category = "Heating" };
            // Temperature and Heat are fetched later with block["Temperature"] and block["Heat",
            // false], and GetData keeps their rows apart.
            catalogue.AddConnector("Temperature", true, SelraTorDataType.Double, "0");
            catalogue.AddConnector("Heat", false, SelraTorDataType.Boolean, StringTool.False);
            elements.ImportCatalogue(catalogue);
            block = elements.AddFunctionBlock(catalogue, "T1", client);
            // Started after the configuration exists; Point then gives this client's
            // DatabaseInformation the server's address, its login and a database name of its own.
            server = new StandInSqlServer();
            server.Point(client.DatabaseInformation);
        }

        public void Dispose() => server.Dispose();

        /// <summary>
        /// Read through the block, so every call uses the same object Point changed, including the
        /// password that the wrong-login test overwrites.
        /// </summary>
        private DatabaseInformation Information => block.Client.DatabaseInformation;

        /// <summary>Writes a row as the logging runtime does: through the WriteLog procedure.</summary>
        internal static void WriteLog(SelraTorConnector connector, string value)
        {
            // Opens a fresh connection for each row with the client's own connection string, so
            // rows go to the database the test created.
            using (var connection = new SqlConnection(connector.FunctionBlock.Client.DatabaseInformation.GetDatabaseConnectionString()))
            using (var command = new SqlCommand("dbo.WriteLog", connection) { CommandType = CommandType.StoredProcedure })
            {
                // The connector's connection string is the name rows are stored and looked up
                // under; the reformat test shows that it changes with the communication group.
                command.Parameters.Add("@inThisConnectorName", SqlDbType.VarChar).Value = ConnectionString.GetConnectionString(connector);
                command.Parameters.Add("@inIsInput", SqlDbType.Bit).Value = connector.IsInput;
                command.Parameters.Add("@inValue", SqlDbType.NVarChar).Value = value;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Casts each Value cell to string, so a DBNull or non-string cell throws
        /// InvalidCastException.
        /// </summary>
        private static string[] Values(DataTable table) => table.Rows.Cast<DataRow>().Select(r => (string)r["Value"]).ToArray();

        [Fact]
        public void CreatesTheDatabaseAndTheProceduresAndReadsLoggedRowsBack()
        {
            // The second check passes only once CreateDatabase has made the database, as the
            // missing-database test shows.
            Functions.ValidateDatasource(Information);
            Functions.CreateDatabase(Information);
            Functions.ValidateDatabase(Information);
            var temperature = block["Temperature"];
            var heat = block["Heat", false];

            // Before the procedures exist, reading fails with the server's message.
            var noProcedure = Assert.Throws<SqlException>(() => Functions.GetData(temperature, 10));
            Assert.Contains("Could not find stored procedure", noProcedure.Message);

            Functions.CreateStoredProcedures(Information);
            // A second call replaces the procedures instead of failing on them.
            Functions.CreateStoredProcedures(Information);

            // Three Temperature rows and one Heat row, interleaved, so the reads below show both
            // the order of rows and their separation by connector.
            WriteLog(temperature, "20.5");
            WriteLog(heat, "True");
            WriteLog(temperature, "21");
            WriteLog(temperature, "21.5");

            // Asking for 2 of 3 rows gives the two newest, newest first (21.5, then 21), and
            // LoggedAt does not increase down the table.
            var latest = Functions.GetData(temperature, 2);
            Assert.Equal(new[] { "LoggedAt", "Value" }, latest.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "21.5", "21" }, Values(latest));
            Assert.True((DateTime)latest.Rows[0]["LoggedAt"] >= (DateTime)latest.Rows[1]["LoggedAt"]);

            // A count above the number of rows returns all of them, still newest first, and only
            // that connector's rows.
            Assert.Equal(new[] { "21.5", "21", "20.5" }, Values(Functions.GetData(temperature, 1000)));
            Assert.Equal(new[] { "True" }, Values(Functions.GetData(heat, 1000)));

            // Zero entries asks nothing and gives an empty table.
            Assert.Equal(0, Functions.GetData(temperature, 0).Columns.Count);
        }

        [Fact]
        public void ReformatTableNamesMovesLoggedRowsToTheNewCommunicationGroup()
        {
            Functions.CreateDatabase(Information);
            Functions.CreateStoredProcedures(Information);
            var temperature = block["Temperature"];
            WriteLog(temperature, "19");
            WriteLog(block["Heat", false], "False");

            // Changing the group changes the connector names, so the rows written under Plant are
            // no longer found.
            elements.CommunicationGroup = "Building";
            Assert.Empty(Values(Functions.GetData(temperature, 10)));

            // Returns 2 here, where each of the two connectors has one logged row; afterwards
            // Temperature's row is found under the new name.
            Assert.Equal(2, Functions.ReformatTableNames(block.Client));
            Assert.Equal(new[] { "19" }, Values(Functions.GetData(temperature, 10)));
            // A second run finds nothing left under the old names and returns 0.
            Assert.Equal(0, Functions.ReformatTableNames(block.Client));
        }

        [Fact]
        public void AMissingDatabaseAndAWrongLoginAreReported()
        {
            // This test never calls CreateDatabase, so the database Point named does not exist;
            // the exception keeps the server's text after its own first sentence.
            var missing = Assert.Throws<InvalidOperationException>(() => Functions.ValidateDatabase(Information));
            Assert.StartsWith("Database could not be detected properly.", missing.Message);
            Assert.Contains("Cannot open database \"" + Information.Database + "\" requested by the login.", missing.Message);

            // Changes the shared DatabaseInformation. The local named server below hides the
            // field, and Dispose still uses the field.
            Information.Password = "wrong";
            // ValidateDatasource reports only its fixed message, while ValidateDatabase carries
            // the server's login-failure text.
            var server = Assert.Throws<InvalidOperationException>(() => Functions.ValidateDatasource(Information));
            Assert.Equal("Datasource could not be tested.", server.Message);
            var login = Assert.Throws<InvalidOperationException>(() => Functions.ValidateDatabase(Information));
            Assert.Contains("Login failed for user '" + Information.Username + "'.", login.Message);
        }
    }
}
