/*
 * Wraps three section stored procedures: two reads that pass one section id and return the DataSet
 * the procedure fills, and one write that sends a whole section record to a combined
 * insert-or-update procedure. Each method makes its own SqlHelper call on the connection string
 * the caller supplies, so the class holds no state and its calls can come in any order. Errors are
 * rethrown unchanged.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Section
    {
        #region Get Data
        public DataSet GetDealerNameBySectionId(int section_id, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@section_id", section_id),
                };

                // The empty DataSet created above is replaced by the one SqlHelper builds, which
                // holds one table per result set the procedure returns.
                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getDealerNameBySectionId",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetSection(int section_id, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
            new SqlParameter("@section_id", section_id),
                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getSection", parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Create
        public int InsertUpdateSection(Int32 section_id, string section_name, string remarks, int created_by, Boolean is_active, string Constr)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@section_id", section_id),
                new SqlParameter("@section_name", section_name),
                new SqlParameter("@remarks", remarks == null ? "" : remarks),   
                new SqlParameter("@created_by", created_by),
                new SqlParameter("@is_active", is_active),
                };

                // The result is the affected-row count that ExecuteNonQuery reports. This code
                // does not choose between insert and update; insertUpdateSection does.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, "insertUpdateSection", parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
