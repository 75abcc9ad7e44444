/*
 * Reads bill units, reads departments linked to a bill unit, and writes bill units, each through a
 * stored procedure called via SqlHelper. Both reads take the same bill_unit_id and differ only in
 * the procedure they call. The write also carries the department id, description, creator id and
 * active flag. The class keeps no fields, so calls are independent of one another.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_BillUnit
    {
        public System.Data.DataSet GetBillUnit(int bill_unit_id, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@bill_unit_id", bill_unit_id)
                                        };
                // SqlHelper returns a new DataSet whose tables are the result sets getBillUnit
                // produces.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getBillUnit", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet GetDepartmentByBillUnit(int bill_unit_id, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@bill_unit_id", bill_unit_id)
                                        };
                // Same single input as GetBillUnit, but routed to getDepartmentByBillUnit.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDepartmentByBillUnit", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateBillUnit(int bill_unit_id, string bill_unit,int department_id, string description, int created_by, bool is_active, string Constr)
        {
            try
            {
                // The snake_case names must match insertUpdateBillUnit's declaration, since
                // stored-procedure parameters are bound by name and not by the order of this
                // array.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@bill_unit_id", bill_unit_id),
                                        new SqlParameter("@bill_unit", bill_unit),
                                        new SqlParameter("@department_id",department_id ),
                                        new SqlParameter("@description", description),
                                        new SqlParameter("@created_by",created_by ),
                                        new SqlParameter("@is_active", is_active)
                                        };

                // Returns the row count reported by the server, or -1 if the procedure turns
                // counting off.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateBillUnit", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
