/*
 * Reads and saves Particulars records through three stored procedures. Each call builds its
 * parameter array and passes it, with the caller's connection string, to SqlHelper, which manages
 * the connection for that call alone.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Particulars
    {
        /// <summary>
        /// Runs getParticulars with ParticularsId. GetParticularsList sends the same argument to a
        /// different procedure, getParticularsNew, so the two may return differently shaped tables.
        /// </summary>
        public DataSet GetParticulars(int ParticularsId ,string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getParticulars";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@ParticularsId", ParticularsId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetParticularsList(int ParticularsId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getParticularsNew";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@ParticularsId", ParticularsId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends the id, the text and the IsActive flag (as a Bit) to insertUpdateParticulars. It
        /// returns ExecuteNonQuery's row count, which is -1 if the procedure suppresses counts.
        /// </summary>
        public int InsertUpdateParticulars(int ParticularsId, string Particulars, bool IsActive, string Constr)
        {
            try
            {
                string storedProcedureName = "insertUpdateParticulars";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@ParticularsId", ParticularsId),
                     new SqlParameter("@Particulars", Particulars),
                     new SqlParameter("@IsActive", IsActive),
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
