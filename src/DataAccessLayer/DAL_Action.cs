/*
 * Wraps two stored procedures for action records. getAction is read into a DataSet, and
 * insertUpdateAction receives an id, text and an active flag. The class holds no fields, so every
 * call gets its connection string from the caller and opens its own connection through SqlHelper.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_Action
    {
        public System.Data.DataSet GetAction(int Id, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@Id",Id)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getAction", Parameters);
                return ds;
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so a SqlException or
                // connection failure reaches the caller unchanged.
                throw;
            }
        }

        public int InsertUpdateAction(int Id, string ActionTaken, bool IsActive , string Constr)
        {
            try
            {
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@Id",Id),
                                        new SqlParameter("@ActionTaken",ActionTaken),
                                        new SqlParameter("@IsActive",IsActive)
                                        };

                // Returns the affected-row count the server reports, not a key. It is -1 if the
                // procedure turns row counting off.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateAction", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }


    }
}
