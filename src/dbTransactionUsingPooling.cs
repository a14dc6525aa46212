/*
 * Wraps one MySQL connection, built from the DataConnString connection string in the web
 * configuration, behind helpers that each open it, run one statement or batch, and close it again
 * in a finally block. createDbConnections must run first to create the connection object. It opens
 * and closes the connection once, so each later call starts from a closed connection and reopens
 * it. The query and insert helpers log failures through clsLogWriter and return null, -1 or 0
 * instead of throwing, so callers check those values.
 */
using System.Data;
using System.Configuration;
using System.Web.Configuration;
using System.Data.SqlClient;
using MySql.Data;
using MySql.Data.MySqlClient;
using System;


namespace ulbempworkplan
{
    /// <summary>
    /// dbTransaction: Data Access Layer
    /// </summary>

    public class DbTransactionUsingPooling
    {
        /// <summary>
        /// Shared by every method of an instance. Each method opens it on entry and closes it in
        /// finally, so calls on one instance must not overlap: Open on an already open connection
        /// throws.
        /// </summary>
        private MySqlConnection objConnection;
        /// <summary>
        /// Replaced on each executeNonSelectSQL or executeTableProcedureSQL call; only the latest
        /// command is held.
        /// </summary>
        private MySqlCommand objCommand;
        /// <summary>
        /// Replaced on each select call; only the adapter from the latest query is held.
        /// </summary>
        private MySqlDataAdapter objDataAdapter;

        /// <summary>
        /// Builds a new objConnection on every call and opens it once as a connectivity test. The
        /// finally block closes it again, leaving a closed connection for the query methods to
        /// reopen.
        /// </summary>
        public void createDbConnections()
        {
            try
            {
                objConnection = null;
                ConnectionStringSettings settings = WebConfigurationManager.ConnectionStrings["DataConnString"];
                if (settings != null)
                {
                    objConnection = new MySqlConnection(settings.ConnectionString);
                    objConnection.Open();
                }
            }
            catch (MySqlException ex)
            {

                // Every branch logs the exception and none rethrows, so a failed open reaches the
                // caller only through the log. 1045 is MySQL's access-denied error number.
                switch (ex.Number)
                {

                    case 0:
                        System.Diagnostics.Debug.WriteLine("Cannot connect to server.  Contact administrator.");
                        clsLogWriter.writeEx(ex, this);
                        break;

                    case 1045:
                        System.Diagnostics.Debug.WriteLine("Invalid username/password, please try again.");
                        clsLogWriter.writeEx(ex, this);

                        break;

                    default:
                        clsLogWriter.writeEx(ex, this);
                        break;


                }
            }
            finally
            {
                // The state is compared by its enum name, so only a connection that is exactly
                // Open gets closed here.
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// CloseDbConnections: It closes the database connection created in createDbConnections
        /// </summary>
        public void closeDbConnections()
        {
            try
            {
                if (objConnection != null)
                {
                    objConnection.Close();
                    // The field keeps pointing at the disposed object; only another
                    // createDbConnections call replaces it with a new one.
                    objConnection.Dispose();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error to close database: " + ex.Message);
                clsLogWriter.writeEx(ex, this);
            }
        }

      


        /// <summary>
        /// SelectDataTableRegistration: It is used to Fire Select Query
        /// </summary>
        /// <param name="strSQLStmt">Select Query</param>
        /// <returns>Data Table</returns>
        public DataTable SelectDataTableRegistration(string strSQLStmt)
        {
            try
            {
                objConnection.Open();
                objDataAdapter = new MySqlDataAdapter(strSQLStmt, objConnection);
                DataTable objDataTable = new DataTable();
                // Unlike SelectDataTable, this fills rows only, without FillSchema, so the table
                // carries no key or schema details from the source.
                objDataAdapter.Fill(objDataTable);
                return objDataTable;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                // Any failure, such as bad SQL or a connection that is already open, logs the SQL
                // text and yields null, so callers must null-check before reading Rows.
                return null;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// SelectDataTable: It is used to Fire Select Query
        /// </summary>
        /// <param name="strSQLStmt">Select Query</param>
        /// <returns>Data Table</returns>
        public DataTable SelectDataTable(string strSQLStmt)
        {
            try
            {
                objConnection.Open();
                objDataAdapter = new MySqlDataAdapter(strSQLStmt, objConnection);
                DataTable objDataTable = new DataTable();
                objDataAdapter.Fill(objDataTable);
                // FillSchema with SchemaType.Source runs after Fill and adds the source's schema
                // details, such as primary key columns, to the filled table.
                objDataAdapter.FillSchema(objDataTable, SchemaType.Source);
                return objDataTable;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                return null;
            }
            finally
            {
                
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// Same steps as SelectDataTable; only the command timeout differs, for slow queries.
        /// </summary>
        public DataTable SelectDataTableLong(string strSQLStmt)
        {
            try
            {
                objConnection.Open();
                objDataAdapter = new MySqlDataAdapter(strSQLStmt, objConnection);
                // CommandTimeout is in seconds: 1800 allows 30 minutes.
                objDataAdapter.SelectCommand.CommandTimeout = 1800;
                DataTable objDataTable = new DataTable();
                objDataAdapter.Fill(objDataTable);
                objDataAdapter.FillSchema(objDataTable, SchemaType.Source);
                return objDataTable;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                return null;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }






        /// <summary>
        /// executeNonSelectSQL: It is used to Fire Insert, Update, Delete Queries
        /// </summary>
        /// <param name="strSQLStmt">Insert, Update, Delete Queries</param>
        /// <param name="arrParams">Values of the query's @ parameters</param>
        /// <returns>Number of affected rows, or -1 on error</returns>
        public int executeNonSelectSQL(string strSQLStmt, params MySqlParameter[] arrParams)
        {
            int iRetValue = -1;
            try
            {
                objConnection.Open();
                objCommand = new MySqlCommand(strSQLStmt, objConnection);
                // Because of params, callers may pass no parameters, as workcompliance does with
                // fully built SQL text; AddRange then adds nothing and the text runs as is.
                objCommand.Parameters.AddRange(arrParams);
                // ExecuteNonQuery returns the affected-row count. A statement that matches no rows
                // returns 0, which callers testing for > 0 treat like a failure.
                iRetValue = objCommand.ExecuteNonQuery();
                return iRetValue;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                iRetValue = -1;
                return iRetValue;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// executeTableProcedureSQL: It is used to Fire Insert Queries
        /// </summary>
        /// <param name="strSQLStmt">Insert Queries</param>
        /// <returns>1 or 0</returns>
        public int executeTableProcedureSQL(string strSQLStmt)
        {
            int iRetValue = 1;
            try
            {
                objConnection.Open();
                objCommand = new MySqlCommand(strSQLStmt, objConnection);
                // The row count is discarded: 1 means only that no exception occurred, however
                // many rows were touched.
                objCommand.ExecuteNonQuery();
                return iRetValue;
            }
            catch (Exception ex)
            {
                // Errors are logged without a debug line and reported as 0.
                clsLogWriter.writeSQLEx(strSQLStmt, ex, this);
                iRetValue = 0;
                return iRetValue;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }



        /// <summary>
        /// BulkCopy: It used to transfer data from client to server
        /// </summary>
        /// <param name="strDestinationTableName">Destination Table Name</param>
        /// <param name="dtSrcDataTable">Source Table Name</param>
        /// <returns>1 or 0</returns>
        public int BulkCopy(string strDestinationTableName, DataTable dtSrcDataTable)
        {
            // Inserts every row of dtSrcDataTable into strDestinationTableName. The DataTable's
            // column names become the insert's column list, so they must match the destination
            // columns.
            try
            {
                objConnection.Open();
                // One parameterised insert a row, in one transaction; identity values are kept
                // as given.
                using (MySqlTransaction objTransaction = objConnection.BeginTransaction())
                using (MySqlCommand bulkCopy = new MySqlCommand("", objConnection, objTransaction))
                {
                    string strColumns = "", strValues = "";
                    foreach (DataColumn col in dtSrcDataTable.Columns)
                    {
                        // For columns id and name this yields `id`,`name` and @p0,@p1. One
                        // parameter per column is added in ordinal order, and its value is set
                        // again for each row.
                        strColumns += (strColumns == "" ? "`" : ",`") + col.ColumnName + "`";
                        strValues += (strValues == "" ? "@p" : ",@p") + col.Ordinal;
                        bulkCopy.Parameters.Add(new MySqlParameter("@p" + col.Ordinal, null));
                    }
                    // 2000 seconds, about 33 minutes, per insert statement.
                    bulkCopy.CommandTimeout = 2000;
                    bulkCopy.CommandText = "insert into " + strDestinationTableName + "(" + strColumns + ") values(" + strValues + ")";
                    foreach (DataRow row in dtSrcDataTable.Rows)
                    {
                        foreach (DataColumn col in dtSrcDataTable.Columns)
                            bulkCopy.Parameters[col.Ordinal].Value = row[col];
                        bulkCopy.ExecuteNonQuery();
                    }
                    // Reached only after every row has been inserted. If any insert throws, the
                    // using block disposes the transaction without commit and none of the rows
                    // remain.
                    objTransaction.Commit();
                }
                // A source table with no rows commits an empty transaction and still returns 1.
                return 1;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error : " + ex.Message);
                clsLogWriter.writeEx(ex, this);
                return 0;
            }
            finally
            {
                if (objConnection.State.ToString().Equals("Open"))
                {
                    objConnection.Close();
                }
            }
        }
    }
}
