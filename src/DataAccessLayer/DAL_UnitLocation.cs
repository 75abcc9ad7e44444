/*
 * Reads and saves unit locations, together with the unit and zone lists a caller needs to place
 * them. Each read sends one integer id to its own stored procedure through
 * SqlHelper.ExecuteDataset and returns the resulting DataSet. One read looks up locations by unit,
 * another units by zone, and another a single location. The save sends the location's name, zone,
 * unit and active flag in a single insert-or-update call and returns the affected-row count. No
 * state is held between calls, and every error is rethrown to the caller.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;


namespace DataAccessLayer
{
    public class DAL_UnitLocation
    {
        #region Get Data
        public DataSet GetLocationByUnitId(int unitId, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@UnitId", unitId),
                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getLocationByUnitId",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes a zone id and returns units, which lets a caller narrow units by zone before
        /// filtering locations by unit.
        /// </summary>
        public DataSet GetUnitByZoneId(int ZoneId, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@ZoneId", ZoneId),

                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getUnitByZoneId",parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetUnitLocation(int UnitLocationId, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@UnitLocationId", UnitLocationId),

                };

                ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, "getUnitLocation", parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// This makes the same getZone call as DAL_Unit.GetZone and has the same parameter name.
        /// </summary>
        public DataSet GetZone(int ZoneId, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@ZoneId", ZoneId),

                };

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
        /// Both ZoneId and UnitId are sent, so the record carries its zone alongside its unit.
        /// Nothing here checks that the unit belongs to that zone.
        /// </summary>
        public int InsertUpdateUnitLocation(int UnitLocationId, String UnitLocationName, int ZoneId, int UnitId, Boolean IsActive,string Constr)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                new SqlParameter("@UnitLocationId",UnitLocationId),
                new SqlParameter("@UnitLocationName",UnitLocationName),
                new SqlParameter("@ZoneId",ZoneId),
                new SqlParameter("@UnitId",UnitId),
                new SqlParameter("@IsActive",IsActive),

                };

                // Nothing is thrown when the count is zero; callers must read the returned number
                // to tell whether a row was written.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, "insertUpdateUnitLocation", parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
