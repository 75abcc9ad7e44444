/*
 * Reads department dealers three ways and writes them, each through a stored procedure via
 * SqlHelper. GetDepartmentDealer takes a record id, getDepartmentDealerByDeptId takes a department
 * id, and getDeptDealerContactNo takes a dealer id and calls its own contact-number procedure. The
 * write sends the record id with a name, contact number, department id, creator id and active
 * flag. No state is shared between calls, so they can run in any order.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_DepartmentDealer
    {
        public System.Data.DataSet GetDepartmentDealer(int Id, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@Id",Id)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDepartmentDealer", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet getDepartmentDealerByDeptId(int departmentID, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@departmentID",departmentID)
                                        };

                // Filters by department rather than by dealer, so the DataSet may hold several
                // dealers.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDepartmentDealerByDeptId", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet getDeptDealerContactNo(int deptDealerId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@deptDealerId",deptDealerId)
                                        };

                // Whatever getDeptDealerContactNo returns arrives as tables in the DataSet, so
                // even a single value is read from the first table's rows.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDeptDealerContactNo", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateDepartmentDealer(int Id, string DeptDealerName, string DeptDealerContactNo, int DepartmentId, int CreatedBy, bool IsActive , string Constr)
        {
            try
            {
                // The contact number is a string, so leading zeros or a plus sign are kept as
                // typed. The bool flag is sent as Bit.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@Id",Id),
                                        new SqlParameter("@DeptDealerName",DeptDealerName),
                                        new SqlParameter("@DeptDealerContactNo",DeptDealerContactNo),
                                        new SqlParameter("@DepartmentId",DepartmentId),
                                        new SqlParameter("@CreatedBy",CreatedBy),
                                        new SqlParameter("@IsActive",IsActive)
                                        };

                // Returns the affected-row count from insertUpdateDepartmentDealer, not the dealer
                // id.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateDepartmentDealer", Parameters);
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so database errors reach the caller
                // as raised.
                throw;
            }
        }
    }
}
