/*
 * Reads and saves reason records through the getReason and insertUpdateReason procedures. Each
 * call passes its parameters and the caller's connection string to SqlHelper, which uses a one-off
 * connection.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Reason
    {
        /// <summary>
        /// Calls the same procedure, with the same parameter, as DAL_Registration.GetReason, so
        /// both return the same data for an Id.
        /// </summary>
        public DataSet GetReason(int Id ,string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getReason";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@Id", Id),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Saves the reason text and active flag under Id and returns the affected-row count from
        /// ExecuteNonQuery.
        /// </summary>
        public int InsertUpdateReason(int Id, string reason, bool is_active, string Constr)
        {
            try
            {
                string storedProcedureName = "insertUpdateReason";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@Id", Id),
                     new SqlParameter("@reason", reason),
                     new SqlParameter("@is_active", is_active),
                };

                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
