/*
 * Reads and writes asset-facility types and their sub-types, plus one user-group write, each by
 * calling a named stored procedure through SqlHelper. Reads return a DataSet holding one table per
 * result set, and writes return the row count from ExecuteNonQuery. No state is kept between
 * calls, so they may run in any order. Each call uses its own connection, and none of them share a
 * transaction. The sub-type write carries a parent AssetsFacilityTypeId alongside the sub-type's
 * own id.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_AssetsFacility
    {
        public System.Data.DataSet GetAssetsFacilityType(int AssetsFacilityTypeId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                // Parameters are bound by name because the command type is StoredProcedure, so
                // this string must match the procedure's declaration exactly. Array order does not
                // matter.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@AssetsFacilityTypeId",AssetsFacilityTypeId)
                                        };

                // SqlHelper builds and fills its own DataSet. Any error from opening the
                // connection or running the procedure goes straight to the catch below.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getAssetsFacilityType", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet GetAssetsFacilityTypeForSub(int AssetsFacilityTypeId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@AssetsFacilityTypeId",AssetsFacilityTypeId)
                                        };

                // Takes the same AssetsFacilityTypeId input as GetAssetsFacilityType and differs
                // from it only in the procedure it names.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getAssetsFacilityTypeForSub", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public System.Data.DataSet getSubAssetsbyAssetsFId(int assetsFacilityTypeId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                // Sends the parent type id, unlike GetSubAssetsFacilityType, which takes the
                // sub-type's own id.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@assetsFacilityTypeId",assetsFacilityTypeId)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getSubAssetsbyAssetsFId", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public System.Data.DataSet GetSubAssetsFacilityType(int SubAssetsFacilityTypeId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@SubAssetsFacilityTypeId",SubAssetsFacilityTypeId)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getSubAssetsFacilityType", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateAssetsFacilityType(int AssetsFacilityTypeId, string AssetsFacilityType, bool IsActive , string Constr)
        {
            try
            {
                // A fresh parameter array is built on every call because an SqlParameter can
                // belong to only one command's parameter collection at a time. Sharing one array
                // across calls would raise an error.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@AssetsFacilityTypeId",AssetsFacilityTypeId),
                                        new SqlParameter("@AssetsFacilityType",AssetsFacilityType),
                                        new SqlParameter("@IsActive",IsActive)
                                        };

                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateAssetsFacilityType", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int InsertUpdateSubAssetsFacilityType(int SubAssetsFacilityTypeId, string SubAssetsFacilityType,int AssetsFacilityTypeId, bool IsActive, string Constr)
        {
            try
            {
                // Sends four values: the sub-type's own id and name, the parent type id that
                // places it under an asset-facility type, and the active flag, which a bool turns
                // into a Bit parameter.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@SubAssetsFacilityTypeId",SubAssetsFacilityTypeId),
                                        new SqlParameter("@SubAssetsFacilityType",SubAssetsFacilityType),
                                        new SqlParameter("@AssetsFacilityTypeId",AssetsFacilityTypeId),
                                        new SqlParameter("@IsActive",IsActive)
                                        };

                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateSubAssetsFacilityType", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes no asset-facility id. It sends a user-group id, name and active flag to
        /// insertUpdateUserGroup, and the int it returns is the affected-row count.
        /// </summary>
        public int InsertUpdateUserGroup(int userGroupID, string userGroupName, Boolean userGroupActive, string Constr)
        {
            try
            {
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@userGroupID",userGroupID),
                                        new SqlParameter("@userGroupName",userGroupName),
                                        new SqlParameter("@userGroupActive",userGroupActive)
                                        };

                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateUserGroup", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
