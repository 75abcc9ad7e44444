/*
 * Reads and writes bill types through the getBillType and insertUpdateBillType stored procedures.
 * The caller's connection string is passed to SqlHelper on every call, and the class keeps no
 * state of its own.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_BillType
    {
        public System.Data.DataSet GetBillType(int BillTypeId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@BillTypeId",BillTypeId)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getBillType", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateBillType(int BillTypeId, string BillType, bool IsActive , string Constr)
        {
            try
            {
                // The id, name and active flag are bound by name, with the bool inferred as Bit.
                // The int returned below is the affected-row count rather than an id.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@BillTypeId",BillTypeId),
                                        new SqlParameter("@BillType",BillType),
                                        new SqlParameter("@IsActive",IsActive)
                                        };

                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateBillType", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
