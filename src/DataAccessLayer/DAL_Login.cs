/*
 * Checks credentials, page permissions and menus against SQL Server through stored procedures.
 * Each call opens its own connection via SqlHelper from the supplied connection string.
 * Credentials are sent as parameters exactly as received. The login methods return the procedure's
 * tables, while IsUserValidForPage reduces its result to a single bool.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Login
    {
        /// <summary>
        /// Calls loginSuperAdmin, a separate procedure from the Login procedure AuthenticateUser
        /// uses, with the same two parameters. Neither method inspects the returned tables, so the
        /// outcome of a login must be read from the rows by the caller.
        /// </summary>
        public DataSet AuthenticateSuperAdmin(string UserName, string Password, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "loginSuperAdmin";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@UserName", UserName),
                     new SqlParameter("@Password", Password),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet AuthenticateUser(string UserName, string Password, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "Login";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@UserName", UserName),
                     new SqlParameter("@Password", Password),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Asks IsUserValidForPage whether role_id may open the given controller action, and reads
        /// only the first column of the first row. The comparison is case-sensitive against
        /// "False", which is how a bool false prints. Every other value returns true. A result with
        /// no table or no row makes the indexing throw IndexOutOfRangeException, and that exception
        /// reaches the caller.
        /// </summary>
        public Boolean IsUserValidForPage(string controllerName, string actionMethod, int role_id, string Constr)
        {
            try
            {
                string storedProcedureName = "IsUserValidForPage";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@controllerName", controllerName),
                     new SqlParameter("@actionMethod", actionMethod),
                     new SqlParameter("@role_id", role_id),
                };

                DataSet oDataSet = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);

                if (oDataSet.Tables[0].Rows[0][0].ToString() == "False")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns getMenu's tables for role_id. The lowercase constr parameter is the same kind of
        /// connection string the other methods call Constr.
        /// </summary>
        public DataSet getMenu(int role_id, string constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getMenu";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@role_id", role_id),
                };

                return Ds = SqlHelper.ExecuteDataset(constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
