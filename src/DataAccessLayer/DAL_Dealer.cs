/*
 * Reads dealers by id and writes dealer records linked to a section id, through getDealer and
 * insertUpdateDealer via SqlHelper. The connection string is supplied on each call.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_Dealer
    {
        public System.Data.DataSet GetDealer(int dealer_id, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@dealer_id", dealer_id)
                                        };
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getDealer", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateDealer(int dealer_id, string dealer_name, int section_id, string remarks, int created_by, bool is_active, string Constr)
        {
            try
            {

                // remarks is the only argument replaced when null. An SqlParameter with a null
                // Value is not sent at all, so substituting an empty string means @remarks always
                // carries a value to the procedure.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@dealer_id", dealer_id),
                                        new SqlParameter("@dealer_name", dealer_name),
                                        new SqlParameter("@section_id", section_id),
                                        new SqlParameter("@remarks", (remarks == null) ? "" : remarks),
                                        new SqlParameter("@created_by",created_by ),
                                        new SqlParameter("@is_active", is_active)
                                        };

                // Returns the affected-row count, or -1 if the procedure turns counting off.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateDealer", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
