// Stand-in for Microsoft.ApplicationBlocks.Data (the Data Access Application Block), which no package
// registry serves: only the two SqlHelper members that the DAL calls, on System.Data.SqlClient.
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        private SqlHelper() { }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = CreateCommand(connection, commandType, commandText, commandParameters))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }

        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = CreateCommand(connection, commandType, commandText, commandParameters))
            {
                connection.Open();
                int rows = command.ExecuteNonQuery();
                return rows;
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            if (commandParameters != null)
            {
                // Parameters are attached as given and stay on the command; the Application Block
                // turns null input values into DBNull.Value and clears the command's parameters
                // after running it.
                command.Parameters.AddRange(commandParameters);
            }
            return command;
        }
    }
}
