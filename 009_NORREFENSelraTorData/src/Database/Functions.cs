/*
 * Static helpers that check, create and read a SQL Server store described by a DatabaseInformation
 * object, using SQL text from the resource class aliased as SqlStatements. Each public method
 * first requires IsValid and then switches on DatabaseType; only SqlServer is handled, and any
 * other type leads to NotSupportedException. Reachability checks and database creation connect to
 * the "master" catalog through GetDatabaseConnectionString("master"). Stored procedure setup and
 * data reads use the parameterless connection string for the target database. ReformatTableNames
 * and GetData call stored procedures by name, so those procedures must already exist in that
 * database.
 */
using SqlStatements = global::SelraTor.Data.Interface.v1._0.Resources;
using System;
using System.Data;
using System.Data.SqlClient;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.Database {
  /// <summary>
  /// Holds no fields, so nothing is shared between calls; every method builds, opens and disposes
  /// its own connection inside using blocks.
  /// </summary>
  public static class Functions {
    #region Database check

    /// <summary>
    /// Test if a valid datasource is available - returns an exception when no valid DataSource exists
    /// </summary>
    /// <param name="databaseInformation">DatabaseInformation to be tested.</param>
    public static void ValidateDatasource(DatabaseInformation databaseInformation) {
      // Validity is checked before any connection string is built, so incomplete information never
      // reaches SqlConnection.
      if(!databaseInformation.IsValid) {
        throw new ArgumentException("GetDatabaseInformation(string, bool, bool) does not return valid DatabaseInformation.");
      }  //  if(!databaseInformation.IsValid) {

      switch(databaseInformation.DatabaseType) {
        case DatabaseTypes.SqlServer:
          try {
            // Connecting to master lets the server and credentials be tested even when the target
            // database does not exist yet.
            string sqlConnectionString = databaseInformation.GetDatabaseConnectionString("master");
            if(String.IsNullOrWhiteSpace(sqlConnectionString)) {
              throw new ArgumentException("DatabaseInformation.GetDatabaseConnectionString(string) does not return valid string.");
            }  //  if(String.IsNullOrWhiteSpace(sqlConnectionString)) {

            // Opening and then disposing the connection is the whole test: a normal return means
            // Open succeeded, and any failure throws from Open.
            using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
              sqlConnection.Open();
            }  //  using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
          }
          catch(Exception ex) {
            // Every failure inside the try, including the empty connection string check above,
            // leaves this method as InvalidOperationException.
            throw new InvalidOperationException($"Datasource could not be tested.", ex.InnerException);
          }  //  catch(Exception ex) {

          break;

        default:
          // The default case sits outside the try here, so an unsupported type propagates as
          // NotSupportedException without being wrapped.
          throw new NotSupportedException($"Database type {databaseInformation.DatabaseType} currently not supported.");
      }  //  switch (databaseInformation.DatabaseType) {
    }  //  public static void ValidateDatasource(DatabaseInformation databaseInformation) {

    /// <summary>
    /// Test if a valid database is available - returns an exception when no valid DataSource exists
    /// </summary>
    /// <param name="databaseInformation">DatabaseInformation to be tested.</param>
    public static void ValidateDatabase(DatabaseInformation databaseInformation) {
      if(!databaseInformation.IsValid) {
        throw new ArgumentException("GetDatabaseInformation(string, bool, bool) does not return valid DatabaseInformation.");
      }  //  if(!databaseInformation.IsValid) {

      // Unlike ValidateDatasource, the whole switch is inside the try, so even the unsupported
      // type case below ends up as InvalidOperationException.
      try {
        DatabaseTypes currentDatabaseType = databaseInformation.DatabaseType;
        switch(currentDatabaseType) {
          case DatabaseTypes.SqlServer:
            // The parameterless overload targets the configured database itself, so Open fails
            // when that database is missing or cannot be accessed with these credentials.
            string sqlConnectionString = databaseInformation.GetDatabaseConnectionString();
            if(String.IsNullOrWhiteSpace(sqlConnectionString)) {
              throw new ArgumentException("DatabaseInformation.GetDatabaseConnectionString() does not return valid string.");
            }  //  if(String.IsNullOrWhiteSpace(sqlConnectionString)) {

            using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
              sqlConnection.Open();
            }  //  using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {

            break;

          default:
            throw new NotSupportedException($"Database type {databaseInformation.DatabaseType} currently not supported.");
        }  //  switch (currentDatabaseType) {
      }
      catch(Exception ex) {
        // The message joins a fixed sentence, a newline and the caught exception's own message, so
        // the cause text stays visible to the caller.
        throw new InvalidOperationException("Database could not be detected properly." + Environment.NewLine + ex.Message, ex.InnerException);
      }  //  catch(Exception ex) {
    }  //  public static void ValidateDatabase(DatabaseInformation databaseInformation) {
    #endregion Database check

    #region Database maintenance
    /// <summary>
    /// Create datbase, including data file.
    /// </summary>
    /// <param name="databaseInformation">A valid DatabaseInformation object.</param>
    public static void CreateDatabase(DatabaseInformation databaseInformation) {
      if(!databaseInformation.IsValid) {
        throw new ArgumentException("GetDatabaseInformation(string, bool, bool) does not return valid DatabaseInformation.");
      }  //  if(!databaseInformation.IsValid) {

      switch(databaseInformation.DatabaseType) {
        case DatabaseTypes.SqlServer:
          // Creation must run against master, because the database being created cannot yet be the
          // connection's catalog.
          string sqlConnectionString = databaseInformation.GetDatabaseConnectionString("master");
          if(String.IsNullOrWhiteSpace(sqlConnectionString)) {
            throw new ArgumentException("DatabaseInformation.GetDatabaseConnectionString(string) does not return valid string.");
          }  //  if(String.IsNullOrWhiteSpace(sqlConnectionString)) {

          using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
            // String.Replace swaps every occurrence of the placeholder, so a Database value of
            // "Plant1" becomes "Plant1" wherever ★databasename★ appears in the script.
            string databaseCreationStatement = SqlStatements.CreateDataBase.Replace("★databasename★", databaseInformation.Database);
            using(SqlCommand sqlCommand = new SqlCommand(databaseCreationStatement, sqlConnection)) {
              // The connection is opened only after the command is built, and it must be open
              // before ExecuteNonQuery runs.
              sqlConnection.Open();
              // No try surrounds this call, so a server error here reaches the caller unwrapped,
              // and no result is inspected.
              sqlCommand.ExecuteNonQuery();
            }  //  using(SqlCommand sqlCommand = new SqlCommand(databaseCreationStatement, sqlConnection)) {
          }  //  using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
          break;

        default:
          throw new NotSupportedException($"Database type {databaseInformation.DatabaseType} currently not supported.");
      }  //  switch (databaseInformation.DatabaseType) {
    }  //  public static void CreateDatabase(DatabaseInformation databaseInformation) {

    /// <summary>
    /// Create all necessary stored procedures
    /// </summary>
    /// <param name="databaseInformation">Database Information to apply create the procedure.</param>
    public static void CreateStoredProcedures(DatabaseInformation databaseInformation) {
      if(!databaseInformation.IsValid) {
        throw new ArgumentException("DatabaseInformation must be valid.");
      }  //  if(!databaseInformation.IsValid) {
      switch(databaseInformation.DatabaseType) {
        case DatabaseTypes.SqlServer:
          // Procedures are created inside the target database, so that database must already exist
          // for Open to succeed.
          string sqlConnectionString = databaseInformation.GetDatabaseConnectionString();
          if(String.IsNullOrWhiteSpace(sqlConnectionString)) {
            throw new ArgumentException("databaseInformation.GetDatabaseConnectionString() does not return valid string.");
          }  //  if(String.IsNullOrWhiteSpace(sqlConnectionString)) {

          using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
            // One command object is reused for all scripts, only its CommandText is swapped, and
            // each ExecuteNonQuery sends one script as its own batch in the fixed order shown.
            using(SqlCommand sqlCommand = new SqlCommand(SqlStatements.DeleteAllUserDefinedStoredProcedures, sqlConnection)) {
              sqlConnection.Open();
              // No transaction wraps the sequence, so if a later script throws, the scripts that
              // already ran stay applied and the rest are skipped.
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureWriteLog;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetAvgPerUnitForChart;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetTopXFromConnector;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetBetweenFromConnector;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetLogOfLast24Hours;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetLogOfLast7Days;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetLogOfLast4Weeks;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetLogOfPreviousMonth;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureGetLogFromTo;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredFunctionSplitString;
              sqlCommand.ExecuteNonQuery();

              sqlCommand.CommandText = SqlStatements.CreateStoredProcedureReformatTableNames;
              sqlCommand.ExecuteNonQuery();
            }  //  using (SqlCommand sqlCommand = new SqlCommand(SqlStatements.DeleteAllUserDefinedStoredProcedures, sqlConnection)) {
          }  //  using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
          break;

        default:
          throw new NotSupportedException($"Stored procedure creation for database type {databaseInformation.DatabaseType} currently not supported.");
      }  //  switch (databaseInformation.DatabaseType) {
    }  //  public static void CreateStoredProcedures(DatabaseInformation databaseInformation) {
    #endregion Database maintenance

    #region Data retrieval
    /// <summary>
    /// Reformat the table names of the client's communication group.
    /// </summary>
    /// <param name="client">The <see cref="SelraTorClient"/>.</param>
    /// <returns>The value returned by the stored procedure.</returns>
    public static int ReformatTableNames(SelraTorClient client) {
      if(!client.DatabaseInformation.IsValid) {
        throw new ArgumentException("Client database is not valid.");
      }  //  if(!client.DatabaseInformation.IsValid) {

      // CommunicationGroup is the procedure's only input, so an empty or whitespace value is
      // refused before any connection is made.
      if(String.IsNullOrWhiteSpace(client.CommunicationGroup)) {
        throw new ArgumentException("Client is not ready for database interaction, CommunicationGroup is empty.");
      }  //  if(String.IsNullOrWhiteSpace(client.CommunicationGroup)) {

      DatabaseTypes currentDatabaseType = client.DatabaseInformation.DatabaseType;
      switch(currentDatabaseType) {
        // The case body returns from inside the using blocks, so it needs no break.
        case DatabaseTypes.SqlServer: {
          string sqlConnectionString = client.DatabaseInformation.GetDatabaseConnectionString();
          if(String.IsNullOrWhiteSpace(sqlConnectionString)) {
            throw new ArgumentException("DatabaseInformation.GetDatabaseConnectionString() does not return valid string.");
          }  //  if(String.IsNullOrWhiteSpace(sqlConnectionString)) {

          using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
            using(SqlCommand sqlCommand = new SqlCommand(SqlStatements.DataBaseStoredProcedureReformatTableNames, sqlConnection)) {
              // With CommandType.StoredProcedure, CommandText is treated as the procedure's name
              // and the parameters are bound by name.
              sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

              //  call routine parameters
              sqlCommand.Parameters.Add("@inThisCommunicationGroup", SqlDbType.NVarChar).Value = client.CommunicationGroup;
              // The value of this parameter is filled later, when the procedure runs.
              sqlCommand.Parameters.Add("@outLastChanged", SqlDbType.Int);
              // Direction ReturnValue makes this parameter receive the procedure's RETURN value
              // rather than an output parameter, so its name does not have to match anything in
              // the procedure.
              sqlCommand.Parameters["@outLastChanged"].Direction = ParameterDirection.ReturnValue;

              sqlConnection.Open();
              sqlCommand.ExecuteNonQuery();
              // The return value is readable only after ExecuteNonQuery has finished, and the cast
              // to int matches the SqlDbType.Int declared above.
              return (int) sqlCommand.Parameters["@outLastChanged"].Value;
            }  //  using (SqlCommand sqlCommand = new SqlCommand(SqlStatements.DataBaseStoredProcedureReformatTableNames, sqlConnection)) {
          }  //  using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
        }

        default:
          throw new NotSupportedException($"Database type {client.DatabaseInformation.DatabaseType} currently not supported.");
      }  //  switch (currentDatabaseType) {
    }  //  public static int ReformatTableNames(SelraTorClient client) {


    /// <summary>
    /// Retrieve data from the database.
    /// </summary>
    /// <param name="connector">The <see cref="SelraTorConnector"/>this controls the required database connection information.</param>
    /// <param name="numberOfEntries">The number of entried requested. Zero returns an empty table.</param>
    /// <returns></returns>
    public static DataTable GetData(SelraTorConnector connector, uint numberOfEntries) {
      // The database settings are reached through connector, FunctionBlock and Client; a null
      // anywhere along that chain throws NullReferenceException before validation.
      DatabaseInformation databaseInformation = connector.FunctionBlock.Client.DatabaseInformation;
      if(!databaseInformation.IsValid) {
        throw new ArgumentException("Connector database is not valid.");
      }  //  if(!databaseInformation.IsValid) {

      string sqlConnectionString = databaseInformation.GetDatabaseConnectionString();
      if(String.IsNullOrWhiteSpace(sqlConnectionString)) {
        throw new ArgumentException("DatabaseInformation.GetDatabaseConnectionString() does not return valid string.");
      }  //  if(String.IsNullOrWhiteSpace(sqlConnectionString)) {

      // An invariant Locale keeps the table's string comparison and sorting independent of the
      // machine's culture settings.
      DataTable dataTable = new DataTable("SelraTorData") {
        Locale = System.Globalization.CultureInfo.InvariantCulture
      };

      // Zero skips the database entirely and returns the empty, column-less table. Validation and
      // the connection string check above still run, but the database type is not checked, so an
      // unsupported type with zero entries raises no exception.
      bool queryTopX = numberOfEntries != 0;
      if(queryTopX) {
        DatabaseTypes currentDatabaseType = databaseInformation.DatabaseType;
        switch(currentDatabaseType) {
          case DatabaseTypes.SqlServer:
            using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
              using(SqlCommand sqlCommand = new SqlCommand(SqlStatements.DataBaseStoredProcedureGetDataTopX, sqlConnection)) {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // The connector is identified to the procedure by the string from
                // ConnectionString.GetConnectionString, sent as VarChar.
                sqlCommand.Parameters.Add("@inThisConnectorName", SqlDbType.VarChar).Value = ConnectionString.GetConnectionString(connector);
                // A uint always fits in BigInt, so any count up to 4294967295 passes unchanged; a
                // request for 50 is sent as 50.
                sqlCommand.Parameters.Add("@inTopXRecords", SqlDbType.BigInt).Value = numberOfEntries;
                // IsInput is sent as a Bit, so the procedure receives 1 for true and 0 for false.
                sqlCommand.Parameters.Add("@inIsInput", SqlDbType.Bit).Value = connector.IsInput;

                using(SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand)) {
                  // When the connection is closed, Fill opens it and closes it again itself, which
                  // is why Open is never called here. The columns come from the procedure's result
                  // set.
                  sqlDataAdapter.Fill(dataTable);
                }  //  using(SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand)) {
              }  //  using (SqlCommand sqlCommand = new SqlCommand(SqlStatements.DataBaseStoredProcedureGetDataTopX, sqlConnection)) {
            }  //  using(SqlConnection sqlConnection = new SqlConnection(sqlConnectionString)) {
            break;

          default:
            throw new NotSupportedException($"Database type {databaseInformation.DatabaseType} currently not supported.");
        }  //  switch (currentDatabaseType) {
      }  //  if(queryTopX) {

      // The caller always gets a table: filled from the procedure when entries were requested,
      // otherwise empty.
      return dataTable;
    }  //  public static DataTable GetData(SelraTorConnector connector, uint numberOfEntries) {
    #endregion Data retrieval
  }  //  public static class Functions {
}  //  namespace NORREFEN.SelraTor.Data.Database {
