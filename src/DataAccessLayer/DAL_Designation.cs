/*
 * Reads designations by id or by department and writes designations tied to department, location
 * and company ids, all through stored procedures called via SqlHelper. Reads return a new DataSet
 * on every call, and the write returns the server's affected-row count. No fields are kept, so the
 * caller's connection string is the only context each call uses.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_Designation
    {
        public System.Data.DataSet GetDesignation(int DesignationID, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@DesignationID",DesignationID)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDesignation", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet GetDesignationByDeptId(int DepartmentID, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@DepartmentID",DepartmentID)
                                        };

                // The argument DepartmentID is sent to getDesignationByDepartmentId, so this read
                // is keyed by department, not by designation.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDesignationByDepartmentId", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// DepartmentID comes second, before the name. The procedure binds by parameter name, so
        /// only C# call sites depend on this argument order.
        /// </summary>
        public int InsertUpdateDesignation(int DesignationID, int DepartmentID, string DesignationName, int LocationID, int CompanyID, bool DesignationActive , string Constr)
        {
            try
            {
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@DesignationID",DesignationID),
                                        new SqlParameter("@DepartmentID",DepartmentID),
                                        new SqlParameter("@DesignationName",DesignationName),
                                        new SqlParameter("@LocationID",LocationID),
                                        new SqlParameter("@CompanyID",CompanyID),
                                        new SqlParameter("@DesignationActive",DesignationActive)
                                        };

                // Returns the row count reported by the server, or -1 if the procedure disables
                // counting.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateDesignation", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
