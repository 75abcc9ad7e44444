/*
 * Tests the state and city DAL classes against the shared database and provides IdOf, the lookup
 * by name the other test classes use to find generated ids. States and cities are inserted with id
 * 0, found by name, read back with their joined country and state names, and then updated by id.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccessLayer.Tests
{
    [Collection("Database")]
    public class StateCityTests
    {
        private readonly string Constr;

        public StateCityTests(DatabaseFixture db) { Constr = db.Constr; }

        /// <summary>
        /// Single throws unless exactly one row has the name, so callers pick names no other test
        /// inserts.
        /// </summary>
        internal static int IdOf(DataSet ds, string idColumn, string nameColumn, string name) =>
            ds.Tables[0].Rows.Cast<DataRow>().Where(r => r[nameColumn].ToString() == name).Select(r => (int)r[idColumn]).Single();

        [Fact]
        public void States_are_added_read_and_updated()
        {
            var dal = new DAL_State();
            Assert.Equal(1, dal.InsertUpdateState(0, "Goa", 1, true, Constr));
            // The second state is saved inactive under country 2, which the next assertions expect
            // to read back as "Nepal".
            Assert.Equal(1, dal.InsertUpdateState(0, "Bagmati", 2, false, Constr));

            int goa = IdOf(dal.GetState(0, Constr), "StateID", "StateName", "Goa");
            int bagmati = IdOf(dal.GetState(0, Constr), "StateID", "StateName", "Bagmati");
            DataRow row = dal.GetState(bagmati, Constr).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("Nepal", row["CountryName"]);
            Assert.False((bool)row["StateActive"]);
            Assert.Contains(dal.GetState1(0, Constr).Tables[0].Rows.Cast<DataRow>(), r => (int)r["StateID"] == goa);
            // GetState1 leaves out inactive states even when asked for one by id.
            Assert.Empty(dal.GetState1(bagmati, Constr).Tables[0].Rows);
            Assert.Contains(new DAL_City().GetStateByCounty(1, Constr).Tables[0].Rows.Cast<DataRow>(), r => (int)r["StateID"] == goa);
            Assert.Equal("Nepal", dal.GetCountry(2, Constr).Tables[0].Rows[0]["CountryName"]);

            // Updating by id renames the state and makes it active, so GetState1 returns it
            // afterwards.
            Assert.Equal(1, dal.InsertUpdateState(bagmati, "Bagmati Province", 2, true, Constr));
            Assert.Equal("Bagmati Province", dal.GetState1(bagmati, Constr).Tables[0].Rows[0]["StateName"]);
        }

        [Fact]
        public void Cities_are_added_read_by_state_and_updated()
        {
            new DAL_State().InsertUpdateState(0, "Kerala", 1, true, Constr);
            int kerala = IdOf(new DAL_State().GetState(0, Constr), "StateID", "StateName", "Kerala");
            var dal = new DAL_City();
            Assert.Equal(1, dal.InsertUpdateCity(0, "Kochi", kerala, 1, true, Constr));
            Assert.Equal(1, dal.InsertUpdateCity(0, "Kollam", kerala, 1, true, Constr));

            int kochi = IdOf(dal.GetCity(0, Constr), "CityID", "CityName", "Kochi");
            DataRow row = dal.GetCity(kochi, Constr).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("Kerala", row["StateName"]);
            Assert.Equal("India", row["CountryName"]);
            // Cities of the state are expected in insertion order.
            Assert.Equal(new[] { "Kochi", "Kollam" }, dal.GetCityByStateId(kerala, Constr).Tables[0].Rows.Cast<DataRow>().Select(r => r["CityName"]));

            Assert.Equal(1, dal.InsertUpdateCity(kochi, "Ernakulam", kerala, 1, true, Constr));
            Assert.Equal("Ernakulam", dal.GetCity(kochi, Constr).Tables[0].Rows[0]["CityName"]);
        }
    }
}
