/*
 * Runs user, service, role and service-provider stored procedures against the database named by
 * the caller's connection string. The one write sends all nine user fields, including the
 * account's login and password values as given, to one insert-or-update procedure and returns
 * ExecuteNonQuery's affected-row count. Each read sends a single integer id under its own
 * parameter name and returns the DataSet the procedure fills. No fields or shared connections
 * exist, so each method is independent. Exceptions from SqlHelper pass to the caller through a
 * bare rethrow.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_User
    {
        #region Create User
        /// <summary>
        /// The parameters go out in the same order as the arguments. SqlClient binds stored
        /// procedure parameters by their @ names, so the order itself does not matter.
        /// </summary>
        public int InsertUpdateUser(int Id, string full_name, int company_id, string login_id, string password, string mobile_no, string email_id, Boolean is_active, int created_by, string Constr)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@Id",Id),
                new SqlParameter("@full_name",full_name),
                new SqlParameter("@company_id",company_id),
                new SqlParameter("@login_id",login_id),
                new SqlParameter("@password",password),
                new SqlParameter("@mobile_no",mobile_no),
                new SqlParameter("@email_id",email_id),
                new SqlParameter("@is_active",is_active),
                new SqlParameter("@created_by",created_by),
                };

                // The procedure name here starts with a capital letter, unlike the others in these
                // files. This matters only on a server whose collation makes object names
                // case-sensitive.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, "InsertUpdateUser", parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Get User
        public DataSet GetUser(int Id, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@Id", Id),
                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getUser",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetService(int id, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@service_id", id),
                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getService", parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetRole(int role_id, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@role_id", role_id),
                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getRole", parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Looks up providers by service id, while getServiceProviderDetails looks up one provider
        /// by its own id.
        /// </summary>
        public DataSet GetServiceProviderByServiceId(int service_id, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@service_id", service_id),
                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getServiceProviderByServiceId", parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The method name starts with a lower-case letter and calls getServiceProviderDetailsById,
        /// which has a suffix the method name lacks.
        /// </summary>
        public DataSet getServiceProviderDetails(int service_provider_id, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@service_provider_id", service_provider_id),
                };

                // A provider id that matches nothing still returns a DataSet, unless an error
                // occurs; callers should check for empty tables rather than null.
                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getServiceProviderDetailsById", parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

    }
}
