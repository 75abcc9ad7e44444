/*
 * Reads categories by id, reads the category list used for the dashboard, and writes categories
 * with an image path and file name, all through stored procedures called via SqlHelper. The
 * dashboard read takes nothing from the caller beyond the connection string. Each call is
 * independent and opens its own connection.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_Category
    {
        public System.Data.DataSet GetCategory(int category_id, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@category_id", category_id)
                                        };
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getCategory", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public System.Data.DataSet getCategoryForDashboard(string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                // @lang is always sent as a fixed empty string, so this method gives the caller no
                // way to choose it.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@lang", "")
                                        };
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getCategoryForDashboard", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateCategory(int category_id, string category_name, string image_path, string category_image_file_name, int created_by, Boolean is_active, string Constr)
        {
            try
            {
                // The C# argument image_path goes out as @category_image_path. Renaming either
                // side must keep this pairing, because binding is by parameter name.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@category_id", category_id),
                                        new SqlParameter("@category_name", category_name),
                                        new SqlParameter("@category_image_path", image_path),
                                        new SqlParameter("@category_image_file_name", category_image_file_name),
                                        new SqlParameter("@created_by",created_by ),
                                        new SqlParameter("@is_active", is_active)
                                        };

                // The write targets insertUpdateCategoryMaster, and the int it returns is the
                // affected-row count.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateCategoryMaster", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
