/*
 * Fetches report data through two stored procedures. Each call passes its filters and the caller's
 * connection string to SqlHelper, which opens and closes a connection per call and returns the
 * procedure's tables as a DataSet.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Report
    {


        /// <summary>
        /// Sends the date range as strings, together with the actionId, dealerId and userId
        /// filters. The strings reach the procedure exactly as the caller formatted them.
        /// </summary>
        public DataSet GetComplaintRegistrationForDetailedReport(string fromdate, string todate, int actionId, int dealerId, int userId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "GetComplaintRegistrationForDetailedReport";

                var sqlParameter = new SqlParameter[]
                {
                      new SqlParameter("@fromdate", fromdate),
                     new SqlParameter("@todate", todate),
                     new SqlParameter("@actionId", actionId),
                     new SqlParameter("@dealerId", dealerId),
                     new SqlParameter("@userId", userId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes only userId, so any time window the report covers is chosen inside
        /// GetTenDaysReport rather than by the caller.
        /// </summary>
        public DataSet GetTenDaysReport(int userId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "GetTenDaysReport";

                var sqlParameter = new SqlParameter[]
                {
                      new SqlParameter("@userId", userId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }


    }
}
