/*
 * Reads cities by id or by state, reads states by country, and writes cities, each through a named
 * stored procedure via SqlHelper. GetCityByStateId and GetStateByCounty take a parent id, a state
 * or a country, rather than the record's own id. The city write sends both StateID and CountryID,
 * so both parent ids come from the caller. No state is held between calls.
 */
using System;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DataAccessLayer
{
    public class DAL_City
    {
        public System.Data.DataSet GetCity(int CityID, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@CityID",CityID)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getCity", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet GetCityByStateId(int stateId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@StateId",stateId)
                                        };

                // The argument stateId goes out as @StateId, and the procedure called is
                // getCityByState.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getCityByState", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet GetStateByCounty(int CountryID, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@CountryID",CountryID)
                                        };

                // Although it sits in the city class, this reads states by sending @CountryID to
                // getStateByCountry.
                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getStateByCountry", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertUpdateCity(int CityID, string CityName, int StateID, int CountryID, bool CityActive , string Constr)
        {
            try
            {
                // CityActive becomes a Bit parameter. StateID and CountryID are sent as given,
                // with no check here that the state belongs to the country.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@CityID",CityID),
                                        new SqlParameter("@CityName",CityName),
                                        new SqlParameter("@StateID",StateID),
                                        new SqlParameter("@CountryID",CountryID),
                                        new SqlParameter("@CityActive",CityActive)
                                        };

                // Returns the affected-row count from insertUpdateCity, or -1 if the procedure
                // disables counting.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateCity", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
