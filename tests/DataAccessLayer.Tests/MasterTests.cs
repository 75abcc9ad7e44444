/*
 * Exercises the master-data DAL classes against the shared test database: each test saves rows
 * through an InsertUpdate method, finds their generated ids by name and reads them back through
 * by-id, list, pick-list and child-by-parent queries. AddTwoRenameOne runs the common save, list,
 * rename and read cycle through two delegates, so each test supplies only its DAL calls and column
 * names. The collection fixture shares one database with the other test classes, so every name
 * carries an "M4" prefix and a number suffix that keeps IdOf's Single lookup to exactly one row.
 * Child tests take a parent id returned by an earlier cycle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccessLayer.Tests
{
    [Collection("Database")]
    public class MasterTests
    {
        /// <summary>
        /// Connection string of the fixture's server, copied once per test instance.
        /// </summary>
        private readonly string C;

        public MasterTests(DatabaseFixture db) { C = db.Constr; }

        /// <summary>
        /// Only the first table of each DataSet is inspected; every query used here is expected to
        /// put its rows there.
        /// </summary>
        private static IEnumerable<DataRow> Rows(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>();

        /// <summary>
        /// True when any row's id column equals id; the int cast throws if that column holds DBNull
        /// or another type.
        /// </summary>
        private static bool Has(DataSet ds, string idColumn, int id) => Rows(ds).Any(r => (int)r[idColumn] == id);

        // Saves name+"1" (active) and name+"2" (inactive), finds both in the list of all, renames the second to
        // name+"3" and reads it back by its id. Returns the ids of the active row and of the renamed one.
        private static (int, int) AddTwoRenameOne(Func<int, string, bool, int> save, Func<int, DataSet> get, string idColumn, string nameColumn, string name)
        {
            // Id 0 asks for a new row, and each save is expected to report 1, one row written.
            Assert.Equal(1, save(0, name + "1", true));
            Assert.Equal(1, save(0, name + "2", false));
            // get(0) lists every row; IdOf fails if the name is missing or repeated, which is why
            // each caller passes its own prefix.
            int a = StateCityTests.IdOf(get(0), idColumn, nameColumn, name + "1");
            int b = StateCityTests.IdOf(get(0), idColumn, nameColumn, name + "2");
            // Saving with b's id updates that row instead of inserting; the active flag stays
            // false, so b remains the inactive row callers check for exclusion.
            Assert.Equal(1, save(b, name + "3", false));
            // Reading by id must give exactly one row, and it must carry the new name.
            Assert.Equal(name + "3", Rows(get(b)).Single()[nameColumn]);
            return (a, b);
        }

        /// <summary>
        /// Inserts an active department and returns its id, looked up by name, so the name must be
        /// unique in the shared database.
        /// </summary>
        private int Department(string name)
        {
            var dal = new DAL_Department();
            Assert.Equal(1, dal.InsertUpdateDepartment(0, name, 5, 6, true, C));
            return StateCityTests.IdOf(dal.GetDepartment(0, C), "DepartmentID", "DepartmentName", name);
        }

        [Fact]
        public void Actions_are_added_read_and_updated()
        {
            var dal = new DAL_Action();
            var (a, _) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateAction(i, n, on, C), i => dal.GetAction(i, C), "Id", "ActionTaken", "M4 action ");
            // The registration DAL's action lookup must see the row saved through DAL_Action under
            // its original name, "M4 action 1".
            Assert.Equal("M4 action 1", Rows(new DAL_Registration().GetAction(a, C)).Single()["ActionTaken"]);
        }

        [Fact]
        public void Reasons_are_added_read_and_updated()
        {
            var dal = new DAL_Reason();
            var (a, b) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateReason(i, n, on, C), i => dal.GetReason(i, C), "Id", "reason", "M4 reason ");
            // b was saved and renamed as inactive, so the registration lookup reports is_active
            // false for it.
            Assert.False((bool)Rows(new DAL_Registration().GetReason(b, C)).Single()["is_active"]);
        }

        [Fact]
        public void Bill_types_are_added_and_only_active_ones_are_picked()
        {
            var dal = new DAL_BillType();
            var (a, b) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateBillType(i, n, on, C), i => dal.GetBillType(i, C), "BillTypeId", "BillType", "M4 bill type ");
            // With 0 the registration pick list is expected to hold active a and leave out
            // inactive b.
            var pick = new DAL_Registration().GetBillType(0, C);
            Assert.True(Has(pick, "BillTypeId", a));
            Assert.False(Has(pick, "BillTypeId", b));
        }

        [Fact]
        public void Particulars_are_added_and_only_active_ones_are_picked()
        {
            var dal = new DAL_Particulars();
            var (a, b) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateParticulars(i, n, on, C), i => dal.GetParticulars(i, C), "ParticularsId", "Particulars", "M4 particular ");
            Assert.True(Has(dal.GetParticularsList(0, C), "ParticularsId", a));
            // Asking the list for the inactive id gives no row, so the list filters on activity
            // even when asked by id.
            Assert.Empty(dal.GetParticularsList(b, C).Tables[0].Rows);
        }

        [Fact]
        public void Parties_are_added_and_only_active_ones_are_listed()
        {
            var dal = new DAL_Party();
            // Contact and bank values are fixed; 7 and 8 are passed as city and state and are
            // checked two lines below.
            var (a, b) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateParty(i, n, "98200", "p@x.in", "SBI", "SBIN01", "1234", 7, 8, "Dadar", on, C), i => dal.GetParty(i, C), "PartyId", "Party", "M4 party ");
            DataRow row = Rows(dal.GetParty(a, C)).Single();
            // Both sides are compared as arrays, so a mismatch shows which stored field differs.
            Assert.Equal(new object[] { "SBIN01", "1234", 7, 8, "Dadar" }, new[] { row["BankIFSCCode"], row["BankAccountNo"], row["City"], row["State"], row["Address"] });
            Assert.True(Has(dal.GetPartyList(0, C), "PartyId", a));
            Assert.False(Has(dal.GetPartyList(0, C), "PartyId", b));
        }

        [Fact]
        public void Categories_are_added_and_active_ones_shown_on_the_dashboard()
        {
            var dal = new DAL_Category();
            // The image file name is built from the name n, so after the rename b's file is "M4
            // category 3.png".
            var (a, b) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateCategory(i, n, "/img", n + ".png", 9, on, C), i => dal.GetCategory(i, C), "category_id", "category_name", "M4 category ");
            Assert.Equal("M4 category 3.png", Rows(dal.GetCategory(b, C)).Single()["category_image_file_name"]);
            // The dashboard query is expected to list active categories only: a appears, inactive
            // b does not.
            Assert.True(Has(dal.getCategoryForDashboard(C), "category_id", a));
            Assert.False(Has(dal.getCategoryForDashboard(C), "category_id", b));
        }

        [Fact]
        public void Companies_are_added_read_and_updated()
        {
            var dal = new DAL_Company();
            var (a, _) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateCompany(i, n, "98201", "c@x.in", "27AB", "/logo", "l.png", "Fort", on, 9, C), i => dal.GetCompany(i, C), "company_id", "company_name", "M4 company ");
            DataRow row = Rows(dal.GetCompany(a, C)).Single();
            Assert.Equal(new object[] { "27AB", "Fort", 9 }, new[] { row["gst_number"], row["address"], row["created_by"] });
        }

        [Fact]
        public void Sections_and_their_dealers_are_added_read_and_updated()
        {
            var sections = new DAL_Section();
            // Remarks are passed as null; the next line expects them back as empty text.
            var (s, _) = AddTwoRenameOne((i, n, on) => sections.InsertUpdateSection(i, n, null, 9, on, C), i => sections.GetSection(i, C), "section_id", "section_name", "M4 section ");
            Assert.Equal("", Rows(sections.GetSection(s, C)).Single()["remarks"]);

            var dal = new DAL_Dealer();
            // Dealers are saved under s, the active section from the cycle above, so their section
            // name reads "M4 section 1".
            var (a, b) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateDealer(i, n, s, null, 9, on, C), i => dal.GetDealer(i, C), "dealer_id", "dealer_name", "M4 dealer ");
            DataRow row = Rows(dal.GetDealer(a, C)).Single();
            Assert.Equal(new object[] { "M4 section 1", "" }, new[] { row["section_name"], row["remarks"] });
            // Dealer b also belongs to s but is inactive, so the dealers of s are expected to be a
            // alone.
            Assert.Equal(new[] { a }, Rows(sections.GetDealerNameBySectionId(s, C)).Select(r => (int)r["dealer_id"]));
        }

        [Fact]
        public void Departments_and_their_designations_are_added_read_and_updated()
        {
            var departments = new DAL_Department();
            var (d, _) = AddTwoRenameOne((i, n, on) => departments.InsertUpdateDepartment(i, n, 5, 6, on, C), i => departments.GetDepartment(i, C), "DepartmentID", "DepartmentName", "M4 department ");
            var dal = new DAL_Designation();
            // Designations are saved under department d, whose name was not changed by the rename
            // of the second department.
            var (a, _) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateDesignation(i, d, n, 5, 6, on, C), i => dal.GetDesignation(i, C), "DesignationID", "DesignationName", "M4 designation ");
            Assert.Equal("M4 department 1", Rows(dal.GetDesignation(a, C)).Single()["DepartmentName"]);
            // Inactive designation b is left out of the by-department list, leaving only a.
            Assert.Equal(new[] { a }, Rows(dal.GetDesignationByDeptId(d, C)).Select(r => (int)r["DesignationID"]));
        }

        [Fact]
        public void Department_dealers_are_added_read_by_department_and_updated()
        {
            // Each test creates its own department with a distinct name so lookups by name stay
            // unique.
            int d = Department("M4 dealer department");
            var dal = new DAL_DepartmentDealer();
            var (a, _) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateDepartmentDealer(i, n, "98202", d, 9, on, C), i => dal.GetDepartmentDealer(i, C), "Id", "DeptDealerName", "M4 dept dealer ");
            Assert.Equal("M4 dealer department", Rows(dal.GetDepartmentDealer(a, C)).Single()["DepartmentName"]);
            Assert.Equal(new[] { a }, Rows(dal.getDepartmentDealerByDeptId(d, C)).Select(r => (int)r["Id"]));
            // Only the first row is read here; the contact number saved for a is "98202".
            Assert.Equal("98202", dal.getDeptDealerContactNo(a, C).Tables[0].Rows[0]["DeptDealerContactNo"]);
        }

        [Fact]
        public void Bill_units_are_added_read_with_their_department_and_updated()
        {
            int d = Department("M4 bill department");
            var dal = new DAL_BillUnit();
            var (a, _) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateBillUnit(i, n, d, "desk", 9, on, C), i => dal.GetBillUnit(i, C), "bill_unit_id", "bill_unit", "M4 bill unit ");
            Assert.Equal("M4 bill department", Rows(dal.GetBillUnit(a, C)).Single()["DepartmentName"]);
            // The department found through bill unit a must be d, the one it was saved under.
            Assert.Equal(d, Rows(dal.GetDepartmentByBillUnit(a, C)).Single()["DepartmentID"]);
        }

        [Fact]
        public void Zones_units_and_locations_are_read_by_their_parent()
        {
            var locations = new DAL_UnitLocation();
            // This zone is not inserted by any test, so it must already exist in the database the
            // fixture loads; it is found through the bill master DAL's zone list.
            int z = StateCityTests.IdOf(new DAL_BillMaster().GetZone(0, C), "ZoneId", "ZoneName", "Western Railway");
            Assert.Equal("Western Railway", Rows(locations.GetZone(z, C)).Single()["ZoneName"]);

            var units = new DAL_Unit();
            // Units u (active) and v (inactive) are saved under zone z.
            var (u, v) = AddTwoRenameOne((i, n, on) => units.InsertUpdateUnit(i, n, z, on, C), i => units.GetUnit(i, C), "UnitId", "UnitName", "M4 unit ");
            Assert.Equal("Western Railway", Rows(units.GetUnit(u, C)).Single()["ZoneName"]);
            Assert.Contains(u, Rows(locations.GetUnitByZoneId(z, C)).Select(r => (int)r["UnitId"]));
            // The by-zone list leaves out the inactive unit v.
            Assert.DoesNotContain(v, Rows(locations.GetUnitByZoneId(z, C)).Select(r => (int)r["UnitId"]));

            // Locations take both the zone z and the active unit u as parents.
            var (a, _) = AddTwoRenameOne((i, n, on) => locations.InsertUpdateUnitLocation(i, n, z, u, on, C), i => locations.GetUnitLocation(i, C), "UnitLocationId", "UnitLocationName", "M4 location ");
            DataRow row = Rows(locations.GetUnitLocation(a, C)).Single();
            Assert.Equal(new object[] { "Western Railway", "M4 unit 1" }, new[] { row["ZoneName"], row["UnitName"] });
            Assert.Equal(new[] { a }, Rows(locations.GetLocationByUnitId(u, C)).Select(r => (int)r["UnitLocationId"]));
        }

        [Fact]
        public void Asset_types_and_their_sub_types_are_added_read_and_updated()
        {
            var dal = new DAL_AssetsFacility();
            var (t, x) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateAssetsFacilityType(i, n, on, C), i => dal.GetAssetsFacilityType(i, C), "AssetsFacilityTypeId", "AssetsFacilityType", "M4 asset ");
            // The pick list for sub-types holds active type t, and asking it for inactive x gives
            // no row.
            Assert.True(Has(dal.GetAssetsFacilityTypeForSub(0, C), "AssetsFacilityTypeId", t));
            Assert.Empty(dal.GetAssetsFacilityTypeForSub(x, C).Tables[0].Rows);

            // Sub-types are saved under the active asset type t.
            var (a, _) = AddTwoRenameOne((i, n, on) => dal.InsertUpdateSubAssetsFacilityType(i, n, t, on, C), i => dal.GetSubAssetsFacilityType(i, C), "SubAssetsFacilityTypeId", "SubAssetsFacilityType", "M4 sub asset ");
            Assert.Equal("M4 asset 1", Rows(dal.GetSubAssetsFacilityType(a, C)).Single()["AssetsFacilityType"]);
            Assert.Equal(new[] { a }, Rows(dal.getSubAssetsbyAssetsFId(t, C)).Select(r => (int)r["SubAssetsFacilityTypeId"]));
        }
    }
}
