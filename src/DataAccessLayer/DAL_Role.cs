/*
 * Manages roles, user groups, modules and per-form permissions, and supplies the main-menu and
 * sub-menu data. Every method sends its parameters and the caller's connection string to
 * SqlHelper, so each call runs on its own short-lived connection. The class holds no state. Reads
 * hand back the procedure's DataSet as it is, and the two writes return ExecuteNonQuery's
 * affected-row count.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Role
    {
         /// <summary>
         /// Fetches GetFormDetails results for a roleId and moduleId pair. GetFormInfo sends the
         /// same pair plus a formId to a separate procedure.
         /// </summary>
         public DataSet GetFormDetails(int roleId,int moduleId ,string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "GetFormDetails";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@roleId", roleId),
                      new SqlParameter("@moduleId", moduleId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

      public DataSet GetFormInfo(int roleId, int moduleId,int formId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "GetFormInfo";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@roleId", roleId),
                      new SqlParameter("@moduleId", moduleId),
                       new SqlParameter("@formId", formId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetModuleDetail(int ModuleID, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getModule";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@ModuleID", ModuleID),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Passes UserGroupId unchanged to the getMainMenuByRole procedure, so the caller must
        /// supply the ID that procedure filters on.
        /// </summary>
        public DataSet GetModuleForMenu(int UserGroupId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getMainMenuByRole";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@UserGroupId", UserGroupId)
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }





        /// <summary>
        /// Fetches getRole by role_id. This is the same key InsertUpdateRole writes and that
        /// DAL_Login's IsUserValidForPage and getMenu take.
        /// </summary>
        public DataSet GetRole(int role_id, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getRole";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@role_id", role_id),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }


        public DataSet GetSubMenuByMainMenu(int moduleId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getSubMenuItemByMainMenu";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@ModuleID", moduleId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads getUserGroup keyed by UserGroupID. GetModuleForMenu and UpdateFormDetails accept
        /// the same kind of group ID.
        /// </summary>
        public DataSet GetUserGroupDetail(int UserGroupID, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getUserGroup";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@UserGroupID", UserGroupID),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Saves a role's name and active flag through InsertUpdateRoleMaster. It returns the
        /// affected-row count, or -1 if the procedure suppresses counts.
        /// </summary>
        public int InsertUpdateRole(int role_id,string role_name,bool is_active ,string Constr)
        {
            try
            {
                string storedProcedureName = "InsertUpdateRoleMaster";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@role_id", role_id),
                     new SqlParameter("@role_name", role_name),
                     new SqlParameter("@is_active", is_active),
                };

                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }


        public int UpdateFormDetails(int formId, int ModuleID, int UserGroupID, bool uRead,bool uWrite,bool uModify,bool uDelete,bool uPrint,bool uApproval, string Constr)
        {
            try
            {
                string storedProcedureName = "InsertFormDetails";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@FormId", formId),
                     new SqlParameter("@ModuleID", ModuleID),
                     new SqlParameter("@UserGroupID", UserGroupID),
                     new SqlParameter("@URead", uRead),
                     new SqlParameter("@UWrite", uWrite),
                     new SqlParameter("@UModify", uModify),
                     new SqlParameter("@UDelete", uDelete),
                     new SqlParameter("@UPrint", uPrint),
                     new SqlParameter("@UApproval", uApproval),
                };

                // Returns the affected-row count from ExecuteNonQuery, which is -1 when the
                // procedure turns row counting off.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

     
    }
}
