/*
 * Reads companies by id and writes company records through stored procedures called via SqlHelper.
 * A record carries contact details, a GST number, the logo location and an address. Nothing is
 * cached: every call takes the connection string and opens its own connection.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_Company
    {
        public System.Data.DataSet GetCompany(int company_id, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@company_id", company_id)
                                        };
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getCompany", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateCompany(int company_id, string company_name, string mobile_no, string email_id, string gst_number, string logo_path, string logo_file_name, string address, Boolean is_active, int created_by, string Constr)
        {
            try
            {
                // Ten parameters are bound by name, and every string is passed as given. A null
                // string becomes a parameter with a null Value, which ADO.NET does not send, so
                // the procedure then uses its default or reports the parameter as missing.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@company_id", company_id),
                                        new SqlParameter("@company_name", company_name),
                                        new SqlParameter("@mobile_no", mobile_no),
                                        new SqlParameter("@email_id", email_id),
                                        new SqlParameter("@gst_number",gst_number),
                                        new SqlParameter("@logo_path",logo_path),
                                        new SqlParameter("@logo_file_name",logo_file_name),
                                        new SqlParameter("@address",address),
                                        new SqlParameter("@is_active", is_active),
                                        new SqlParameter("@created_by",created_by ),
                                        };

                // The int is the affected-row count from insertUpdateCompanyMaster, not a company
                // id.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateCompanyMaster", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
