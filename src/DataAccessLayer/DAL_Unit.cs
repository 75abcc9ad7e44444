/*
 * Gives callers access to units and zones through stored procedures. Every method pairs its
 * arguments with named SqlParameters and runs one procedure through SqlHelper on a connection
 * string the caller passes in. The reads return the procedure's DataSet, and the save returns the
 * affected-row count. Nothing is cached between calls, and exceptions are rethrown as they arrive.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Unit
    {
        #region Get Data
        public DataSet GetUnit(int UnitId, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@UnitId", UnitId),
                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getUnit",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetZone(int ZoneId, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@ZoneId", ZoneId),
                };

                // DAL_UnitLocation.GetZone makes the same getZone call with the same @ZoneId
                // parameter, so a change to the procedure's signature affects both.
                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getZone",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Create
        /// <summary>
        /// The unit's zone is sent with every save, so the caller must supply a ZoneId for updates
        /// as well as inserts.
        /// </summary>
        public int InsertUpdateUnit(int UnitId, string UnitName, int ZoneId, Boolean IsActive, string Constr)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@UnitId",UnitId),
                new SqlParameter("@UnitName",UnitName),
                new SqlParameter("@ZoneId",ZoneId),
                new SqlParameter("@IsActive",IsActive),
                };

                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, "insertUpdateUnit", parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
