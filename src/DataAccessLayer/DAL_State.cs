/*
 * Passes state and country lookups and a state save through to SQL Server stored procedures. Each
 * read builds a single id parameter, runs its procedure through SqlHelper.ExecuteDataset and
 * returns the filled DataSet. The save sends the four state fields to one insert-or-update
 * procedure. No fields are shared, so every call stands alone and depends only on the connection
 * string passed with it. Any database error reaches the caller through a bare rethrow, which keeps
 * the original stack trace.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_State
    {
        #region Get Data
        public DataSet GetState(int StateID, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@StateID", StateID),

                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getState",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetState1(int StateID, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@StateID", StateID),

                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getState1", parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Reads by country id through getCountry, even though the class is named for states.
        /// </summary>
        public DataSet GetCountry(int CountryID, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@CountryID", CountryID),

                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getCountry",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Create
        public int InsertUpdateState(int StateID, String StateName, int CountryID, Boolean StateActive,string Constr)
        {
            try
            {
                // ADO.NET infers each parameter's SQL type from the runtime value: Int32 becomes
                // int, bool becomes bit and string becomes nvarchar.
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@StateID",StateID),
                new SqlParameter("@StateName",StateName),
                new SqlParameter("@CountryID",CountryID),
                new SqlParameter("@StateActive",StateActive),

                };

                // Returns the affected-row count from ExecuteNonQuery. If the procedure turns row
                // counts off, that count can be -1 rather than a real total.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, "insertUpdateState", parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
