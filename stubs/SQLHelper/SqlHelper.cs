// Stand-in for SQLHelper.SqlHelper, the outside data-access helper: the four calls the data
// layer makes, run for real over System.Data.SqlClient.
using System.Data;
using System.Data.SqlClient;

namespace SQLHelper
{
    public static class SqlHelper
    {
        private static SqlCommand CreateCommand(SqlConnection Connection, CommandType Type, string Text, SqlParameter[] Parameters)
        {
            SqlCommand Cmd = new SqlCommand(Text, Connection);
            Cmd.CommandType = Type;
            if (Parameters != null)
                Cmd.Parameters.AddRange(Parameters);
            return Cmd;
        }

        public static DataSet ExecuteDataset(string ConnectionString, CommandType Type, string Text, params SqlParameter[] Parameters)
        {
            using (SqlConnection Connection = new SqlConnection(ConnectionString))
            {
                DataSet Ds = new DataSet();
                new SqlDataAdapter(CreateCommand(Connection, Type, Text, Parameters)).Fill(Ds);
                return Ds;
            }
        }

        /// <summary>The connection closes with the reader.</summary>
        public static SqlDataReader ExecuteReader(string ConnectionString, CommandType Type, string Text, params SqlParameter[] Parameters)
        {
            SqlConnection Connection = new SqlConnection(ConnectionString);
            Connection.Open();
            try
            {
                return CreateCommand(Connection, Type, Text, Parameters).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                Connection.Dispose();
                throw;
            }
        }

        public static object ExecuteScalar(string ConnectionString, CommandType Type, string Text, params SqlParameter[] Parameters)
        {
            using (SqlConnection Connection = new SqlConnection(ConnectionString))
            {
                Connection.Open();
                return CreateCommand(Connection, Type, Text, Parameters).ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string ConnectionString, CommandType Type, string Text, params SqlParameter[] Parameters)
        {
            using (SqlConnection Connection = new SqlConnection(ConnectionString))
            {
                Connection.Open();
                return CreateCommand(Connection, Type, Text, Parameters).ExecuteNonQuery();
            }
        }
    }
}
