/*
 * Tests employees, user groups, roles, users, form permissions and sign-in against the shared
 * database. NewGroup creates a user group and returns its id, SaveEmployee saves an employee with
 * fixed details into a group with a login and expiry, and Allow sets the permission flags of one
 * form of a module for a group. The sign-in tests combine all three: the group must be given read
 * access before its employee's pages and menu appear.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using static DataAccessLayer.Tests.StateCityTests;

namespace DataAccessLayer.Tests
{
    [Collection("Database")]
    public class UserAccessTests
    {
        private readonly string Constr;

        public UserAccessTests(DatabaseFixture db) { Constr = db.Constr; }

        /// <summary>
        /// Rows are returned as an array so tests can index them.
        /// </summary>
        private static DataRow[] Rows(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().ToArray();

        private int NewGroup(string name)
        {
            Assert.Equal(1, new DAL_AssetsFacility().InsertUpdateUserGroup(0, name, true, Constr));
            return IdOf(new DAL_Role().GetUserGroupDetail(0, Constr), "UserGroupID", "UserGroupName", name);
        }

        /// <summary>
        /// Fixed personal details; 2 is the marital status id and "pw" the password the sign-in
        /// tests use.
        /// </summary>
        private int SaveEmployee(int id, string name, int group, DateTime expiry, string user) =>
            new DAL_Employee().InsertUpdateEmployee(id, "Mr", name, "F", "", new DateTime(1990, 5, 1), "Male", "022", "98", "e@x.in", "PAN1", 0, 0, 2, "O+", "C1", "/img", "a.png", 0, 0, true, group, expiry, user, "pw", Constr);

        /// <summary>
        /// form is the zero-based position of the form in the module's submenu; only the read flag
        /// varies, the other five flags are fixed.
        /// </summary>
        private int Allow(string module, int form, int g, bool read)
        {
            var role = new DAL_Role();
            int m = IdOf(role.GetModuleDetail(0, Constr), "ModuleID", "ModuleName", module);
            // Indexing throws if the module has fewer forms than form + 1.
            int f = (int)Rows(role.GetSubMenuByMainMenu(m, Constr))[form]["FormId"];
            return role.UpdateFormDetails(f, m, g, read, true, false, false, false, false, Constr);
        }

        [Fact]
        public void Employees_and_their_addresses_are_saved_and_read()
        {
            var dal = new DAL_Employee();
            int group = NewGroup("U5 Clerks");
            Assert.Equal(1, SaveEmployee(0, "U5 Asha", group, DateTime.Today.AddYears(1), "u5asha"));
            int asha = IdOf(dal.GetEmployee(0, Constr), "EmployeeID", "EmployeeName", "U5 Asha");
            // Saving with asha's id updates the same employee, keeping the login name.
            Assert.Equal(1, SaveEmployee(asha, "U5 Asha Rao", group, DateTime.Today.AddYears(1), "u5asha"));
            DataRow e = Rows(dal.GetEmployee(asha, Constr)).Single();
            Assert.Equal("U5 Asha Rao", e["EmployeeName"]);
            Assert.Equal(new DateTime(1990, 5, 1), e["DOB"]);
            Assert.Equal("Married", e["MaritalStatus"]);
            Assert.Equal("U5 Clerks", e["UserGroupName"]);
            // Marital status 2 and blood group 7 must already exist in the database the fixture
            // loads.
            Assert.Equal("Married", Rows(dal.GetMaritalStatus(2, Constr)).Single()["MaritalStatus"]);
            Assert.Equal("O+", Rows(dal.GetBloodGroup(7, Constr)).Single()["BloodGroup"]);

            new DAL_State().InsertUpdateState(0, "U5 Assam", 1, true, Constr);
            int assam = IdOf(new DAL_State().GetState(0, Constr), "StateID", "StateName", "U5 Assam");
            Assert.Equal(1, dal.InsertUpdateEmployeeAddress(0, asha, "Home", "1 Rail Colony", 1, assam, 0, "781001", "", "", "", "98", "", Constr));
            Assert.Equal(1, dal.InsertUpdateEmployeeAddress(0, asha, "Office", "Station Road", 1, assam, 0, "781002", "", "", "", "98", "", Constr));
            Assert.Equal(new[] { "Home", "Office" }, Rows(dal.GetEmployeeAddress(asha, Constr)).Select(r => r["AddressType"]));
            int home = IdOf(dal.GetEmployeeAddress(asha, Constr), "AddressDetailID", "AddressType", "Home");
            // Saving with the home address id updates that address instead of adding a third.
            Assert.Equal(1, dal.InsertUpdateEmployeeAddress(home, asha, "Home", "2 Rail Colony", 1, assam, 0, "781001", "", "", "", "98", "", Constr));
            DataRow a = Rows(dal.GetEmployeeAddressBasedOnId(home, Constr)).Single();
            Assert.Equal("2 Rail Colony", a["Address"]);
            Assert.Equal("U5 Assam", a["StateName"]);
            Assert.Equal("India", a["CountryName"]);
        }

        [Fact]
        public void User_groups_are_added_and_updated()
        {
            int g = NewGroup("U5 Auditors");
            // Saving with g renames the group and makes it inactive.
            Assert.Equal(1, new DAL_AssetsFacility().InsertUpdateUserGroup(g, "U5 Old Auditors", false, Constr));
            DataRow r = Rows(new DAL_Role().GetUserGroupDetail(g, Constr)).Single();
            Assert.Equal("U5 Old Auditors", r["UserGroupName"]);
            Assert.False((bool)r["UserGroupActive"]);
        }

        [Fact]
        public void Roles_are_added_and_updated()
        {
            var dal = new DAL_Role();
            Assert.Equal(1, dal.InsertUpdateRole(0, "U5 Approver", true, Constr));
            int id = IdOf(dal.GetRole(0, Constr), "role_id", "role_name", "U5 Approver");
            Assert.Equal(1, dal.InsertUpdateRole(id, "U5 Approver", false, Constr));
            // The role saved through DAL_Role is read back through DAL_User.
            Assert.False((bool)Rows(new DAL_User().GetRole(id, Constr)).Single()["is_active"]);
        }

        [Fact]
        public void Users_services_and_providers_are_read()
        {
            var dal = new DAL_User();
            Assert.Equal(1, dal.InsertUpdateUser(0, "U5 Admin", 0, "u5admin", "pw", "98", "a@x.in", true, 0, Constr));
            int id = IdOf(dal.GetUser(0, Constr), "Id", "login_id", "u5admin");
            Assert.Equal(1, dal.InsertUpdateUser(id, "U5 Chief", 0, "u5admin", "pw", "98", "a@x.in", true, 0, Constr));
            Assert.Equal("U5 Chief", Rows(dal.GetUser(id, Constr)).Single()["full_name"]);

            // The service and its two providers are not inserted by any test, so they must already
            // exist in the database, listed in this order.
            int electrical = IdOf(dal.GetService(0, Constr), "service_id", "service_name", "Electrical");
            DataRow[] providers = Rows(dal.GetServiceProviderByServiceId(electrical, Constr));
            Assert.Equal(new[] { "Shakti Electricals", "Volt Services" }, providers.Select(r => r["provider_name"]));
            DataRow volt = Rows(dal.getServiceProviderDetails((int)providers[1]["service_provider_id"], Constr)).Single();
            Assert.Equal("volt@example.com", volt["email_id"]);
            Assert.Equal("Electrical", volt["service_name"]);
        }

        [Fact]
        public void Form_permissions_are_saved_per_group_and_shape_the_menu()
        {
            var dal = new DAL_Role();
            int g = NewGroup("U5 Masters Clerks");
            int masters = IdOf(dal.GetModuleDetail(0, Constr), "ModuleID", "ModuleName", "Masters");
            // The Masters module's submenu is expected to list State, then City, in that order.
            Assert.Equal(new[] { "State", "City" }, Rows(dal.GetSubMenuByMainMenu(masters, Constr)).Select(r => r["FormName"]));
            int state = (int)Rows(dal.GetSubMenuByMainMenu(masters, Constr))[0]["FormId"];
            Assert.Equal(1, Allow("Masters", 0, g, true));
            // The second save for the same form overwrites the first, leaving read on, write off
            // and print on, as asserted below.
            Assert.Equal(1, dal.UpdateFormDetails(state, masters, g, true, false, false, false, true, false, Constr));

            // Both forms of the module are returned for the group; City was never granted, so its
            // read flag is false.
            DataRow[] forms = Rows(dal.GetFormDetails(g, masters, Constr));
            Assert.Equal(2, forms.Length);
            Assert.True((bool)forms[0]["URead"]);
            Assert.False((bool)forms[0]["UWrite"]);
            Assert.False((bool)forms[1]["URead"]);
            Assert.True((bool)Rows(dal.GetFormInfo(g, masters, state, Constr)).Single()["UPrint"]);
            // Only modules with a readable form for the group appear in its menu.
            Assert.Equal(new[] { "Masters" }, Rows(dal.GetModuleForMenu(g, Constr)).Select(r => r["ModuleName"]));
        }

        [Fact]
        public void Users_sign_in_and_see_the_pages_their_group_may_read()
        {
            var login = new DAL_Login();
            int g = NewGroup("U5 Registrars");
            Allow("Registration", 0, g, true);
            SaveEmployee(0, "U5 Ravi", g, DateTime.Today.AddYears(1), "u5ravi");
            // Signing in returns the employee's group id.
            Assert.Equal(g, (int)Rows(login.AuthenticateUser("u5ravi", "pw", Constr)).Single()["UserGroupId"]);
            Assert.True(login.IsUserValidForPage("Registration", "Index", g, Constr));
            // The menu lists only the form the group was allowed to read.
            Assert.Equal(new[] { "Bill Registration" }, Rows(login.getMenu(g, Constr)).Select(r => r["FormName"]));

            new DAL_User().InsertUpdateUser(0, "U5 Super", 0, "u5super", "root", "98", "", true, 0, Constr);
            Assert.Equal("U5 Super", Rows(login.AuthenticateSuperAdmin("u5super", "root", Constr)).Single()["full_name"]);
        }

        [Fact]
        public void A_wrong_password_or_an_expired_account_signs_in_to_no_row()
        {
            var login = new DAL_Login();
            int g = NewGroup("U5 Temps");
            SaveEmployee(0, "U5 Kiran", g, DateTime.Today.AddYears(1), "u5kiran");
            // Account whose expiry was two days ago; signing in with the right password must still
            // give no row.
            SaveEmployee(0, "U5 Old", g, DateTime.Today.AddDays(-2), "u5old");
            Assert.Empty(login.AuthenticateUser("u5kiran", "wrong", Constr).Tables[0].Rows);
            Assert.Empty(login.AuthenticateUser("u5old", "pw", Constr).Tables[0].Rows);
        }

        [Fact]
        public void A_page_the_group_may_not_read_is_refused()
        {
            int g = NewGroup("U5 Writers");
            // Form 1 of Masters, City, is saved with read off, so the page check refuses it.
            Allow("Masters", 1, g, false);
            Assert.False(new DAL_Login().IsUserValidForPage("City", "Index", g, Constr));
        }
    }
}
