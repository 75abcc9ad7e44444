/*
 * Tests bill registration, actions, dashboards and reports through DAL_Registration, DAL_Report
 * and DAL_BillMaster against the shared database. Register fills every registration field other
 * than file, user, remark, id, dealer and section with fixed values dated Old and returns the
 * acknowledgement number, which Details uses to read the row back. Each test uses its own user id,
 * so user-filtered dashboard and report queries see only that test's registrations, and each date
 * filter passes Day(Old) as both ends of the range.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccessLayer.Tests
{
    [Collection("Database")]
    public class RegistrationTests
    {
        private readonly string Constr;
        private readonly DAL_Registration reg = new DAL_Registration();
        /// <summary>
        /// Twenty days before today at 15:00; static, so every test in a run registers with the
        /// same value and can compare it exactly.
        /// </summary>
        private static readonly DateTime Old = DateTime.Today.AddDays(-20).AddHours(15);
        /// <summary>
        /// Date filters receive text in yyyy-MM-dd form.
        /// </summary>
        private static string Day(DateTime d) => d.ToString("yyyy-MM-dd");

        public RegistrationTests(DatabaseFixture db) { Constr = db.Constr; }

        // Ids 99xx of masters that don't exist: their names come back null through the LEFT JOINs.
        private long Register(string file, int user, string remark = "rg", int id = 0, int dealer = 9904, int section = 9905) =>
            reg.InsertComplaintRegistration(id, Old, file, 9901, 9902, "RG Accounts", 9903, section, dealer, remark, user, Constr);

        /// <summary>
        /// Single fails if the acknowledgement number matches no registration or several.
        /// </summary>
        private DataRow Details(long ack) => reg.getRegistrationDetails(ack, Constr).Tables[0].Rows.Cast<DataRow>().Single();

        /// <summary>
        /// Acknowledgement numbers are read as 64-bit values, in the order the query returns them.
        /// </summary>
        private static long[] Acks(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>().Select(r => (long)r["AcknowledgementNo"]).ToArray();

        [Fact]
        public void Bills_are_registered_read_by_number_updated_and_given_an_action()
        {
            // A real section, dealer and action are created so the joins in the details and
            // dashboard queries return their names.
            new DAL_Section().InsertUpdateSection(0, "RG Bills", "", 1, true, Constr);
            int section = StateCityTests.IdOf(new DAL_Section().GetSection(0, Constr), "section_id", "section_name", "RG Bills");
            new DAL_Dealer().InsertUpdateDealer(0, "RG Dealer", section, "", 1, true, Constr);
            int dealer = StateCityTests.IdOf(new DAL_Dealer().GetDealer(0, Constr), "dealer_id", "dealer_name", "RG Dealer");
            new DAL_Action().InsertUpdateAction(0, "RG Passed", true, Constr);
            int action = StateCityTests.IdOf(new DAL_Action().GetAction(0, Constr), "Id", "ActionTaken", "RG Passed");

            long first = Register("rg-a.pdf", 6061, dealer: dealer, section: section);
            // The second registration keeps the default 99xx dealer and section ids.
            long second = Register("rg-b.pdf", 6061);
            // Acknowledgement numbers are expected to grow with each registration.
            Assert.True(second > first);

            DataRow row = Details(first);
            Assert.Equal("rg-a.pdf", row["FileName"]);
            Assert.Equal(Old, row["BillReceivedDate"]);
            Assert.Equal("RG Accounts", row["DepartmentName"]);
            Assert.Equal("RG Bills", row["section_name"]);
            Assert.Equal("RG Dealer", row["dealer_name"]);
            // Id is the row key, separate from the acknowledgement number; updates and actions
            // take Id.
            int id = (int)row["Id"];

            // Registering again with an existing Id updates that row and returns the same
            // acknowledgement number.
            Assert.Equal(first, Register("rg-a2.pdf", 6061, "rg2", id, dealer, section));
            Assert.Equal("rg-a2.pdf", Details(first)["FileName"]);
            Assert.Equal("rg2", Details(first)["Remark"]);
            Assert.Contains(first, Acks(reg.getAckNumberBySearch(first.ToString(), Constr)));

            // 9907 is passed as the return reason id and read back unchanged from the dashboard
            // row.
            Assert.Equal(1, reg.InsertComplaintAction(id, action, 9907, "CO6-1", "CO7-1", "sent", Constr));
            Assert.Equal("RG Passed", Details(first)["ActionTaken"]);
            row = reg.GetComplaintRegistrationForDashboard(Day(Old), Day(Old), 6061, Constr).Tables[0].Rows.Cast<DataRow>().Single(r => (long)r["AcknowledgementNo"] == first);
            Assert.Equal("RG Passed", row["ActionTaken"]);
            Assert.Equal(9907, row["ReasonForReturnId"]);
            Assert.Equal("CO7-1", row["CO7No"]);
            Assert.Equal("sent", row["ActionRemark"]);
            // Both registrations of user 6061 are listed, in acknowledgement order.
            Assert.Equal(new[] { first, second }, Acks(reg.GetComplaintRegistrationForDashboard(Day(Old), Day(Old), 6061, Constr)));
        }

        [Fact]
        public void Detailed_report_filters_by_action_and_dealer()
        {
            long a = Register("rg-c.pdf", 6062, dealer: 9911);
            long b = Register("rg-d.pdf", 6062, dealer: 9912);
            reg.InsertComplaintAction((int)Details(a)["Id"], 9913, 0, "", "", "", Constr);
            reg.InsertComplaintAction((int)Details(b)["Id"], 9913, 0, "", "", "", Constr);
            var report = new DAL_Report();

            // Action 9913 with dealer 0 matches both rows, so 0 applies no dealer filter; dealer
            // 9912 then leaves only b.
            Assert.Equal(new[] { a, b }, Acks(report.GetComplaintRegistrationForDetailedReport(Day(Old), Day(Old), 9913, 0, 6062, Constr)));
            Assert.Equal(new[] { b }, Acks(report.GetComplaintRegistrationForDetailedReport(Day(Old), Day(Old), 0, 9912, 6062, Constr)));
        }

        [Fact]
        public void A_null_remark_registers_as_empty_text()
        {
            // A null remark is expected to come back as empty text, not DBNull.
            Assert.Equal("", Details(Register("rg-e.pdf", 6063, null))["Remark"]);
        }

        [Fact]
        public void A_registration_with_an_action_leaves_the_ten_days_report()
        {
            long a = Register("rg-f.pdf", 6064);
            long b = Register("rg-g.pdf", 6064);
            var report = new DAL_Report();
            Assert.Equal(new[] { a, b }, Acks(report.GetTenDaysReport(6064, Constr)));

            // Once a has an action it drops out of the ten days report, leaving b.
            reg.InsertComplaintAction((int)Details(a)["Id"], 9921, 0, "", "", null, Constr);
            Assert.Equal(new[] { b }, Acks(report.GetTenDaysReport(6064, Constr)));
        }

        [Fact]
        public void Bill_agreements_are_saved_read_filtered_and_given_a_file()
        {
            var dal = new DAL_BillMaster();
            DateTime made = new DateTime(2001, 2, 3, 10, 0, 0);
            // Id 0 inserts; only the bill id and the billable amount vary between the two saves.
            int Save(int billId, decimal amount) => dal.InsertUpdateBillMasterDetails(billId, "RG-F1", 9931, 9932, 1, 9933, 9934, 9935, 9936, "40 sqm", made, "2", "6",
                amount, 100m, "Cheque", 50.25m, "Monthly", "12", "V-1", made.AddMonths(1), made, "rg", "", "", 6065, Constr);

            Assert.Equal(1, Save(0, 1200.50m));
            // The file number "RG-F1" must be unique in the database for IdOf to find the new
            // bill.
            int id = StateCityTests.IdOf(dal.GetBillMasterDetailsBasedOnId(0, Constr), "BillId", "FileNo", "RG-F1");
            Assert.Equal(1, Save(id, 1500m));
            Assert.Equal(1, dal.UpdateFileUploadDetails(id, "/files/rg-f1.pdf", "rg-f1.pdf", Constr));

            DataRow row = dal.GetBillMasterDetailsBasedOnId(id, Constr).Tables[0].Rows.Cast<DataRow>().Single();
            // Zone id 1 resolves to a zone the database already holds, while party 9933 has no
            // row, so its name comes back as DBNull.
            Assert.Equal("Central Railway", row["ZoneName"]);
            Assert.Equal(DBNull.Value, row["PartyName"]);
            Assert.Equal(1500m, row["BillableAmount"]);
            Assert.Equal(made, row["DateOfAgreement"]);
            Assert.Equal("rg-f1.pdf", row["FileName"]);

            // Every filter is set to the saved bill's values, so exactly one row is expected,
            // carrying the uploaded file's url.
            var found = dal.GetBillAgreementDetails(Day(made), Day(made), 1, 9933, 9934, 9931, 9936, id, 6065, Constr).Tables[0].Rows.Cast<DataRow>();
            Assert.Equal("/files/rg-f1.pdf", found.Single()["FileUrl"]);
        }

        [Fact]
        public void A_filter_that_matches_nothing_gives_no_row()
        {
            Register("rg-h.pdf", 6066, dealer: 9941);
            // Dealer 9942 was never registered, so the report returns an empty table.
            Assert.Empty(new DAL_Report().GetComplaintRegistrationForDetailedReport(Day(Old), Day(Old), 0, 9942, 6066, Constr).Tables[0].Rows);
        }
    }
}
