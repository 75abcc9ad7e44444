/*
 * Reads departments by id and writes departments with their location and company ids through
 * stored procedures called via SqlHelper. The class holds no state, and each call uses the
 * connection string it is given.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_Department
    {
        public System.Data.DataSet GetDepartment(int DepartmentID, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@DepartmentID",DepartmentID)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDepartment", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateDepartment(int DepartmentID, string DepartmentName, int LocationID, int CompanyID, bool DepartmentActive , string Constr)
        {
            try
            {
                // The five values are bound by name: the ints as Int, the name as NVarChar and
                // DepartmentActive as Bit. Because the ids are int variables and not a literal 0,
                // the (string, object) SqlParameter constructor is the one chosen.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@DepartmentID",DepartmentID),
                                        new SqlParameter("@DepartmentName",DepartmentName),
                                        new SqlParameter("@LocationID",LocationID),
                                        new SqlParameter("@CompanyID",CompanyID),
                                        new SqlParameter("@DepartmentActive",DepartmentActive)
                                        };

                // The int returned is the server's affected-row count, not a department id.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateDepartment", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
