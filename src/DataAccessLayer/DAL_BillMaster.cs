/*
 * Reads bill and agreement data and writes bill master records through stored procedures.
 * GetBillAgreementDetails filters by a date range given as strings plus zone, unit, location,
 * asset-facility, party, file and user ids. GetBillMasterDetailsBasedOnId loads by a single bill
 * id, and GetZone reads zones. InsertUpdateBillMasterDetails sends the full set of bill fields,
 * while UpdateFileUploadDetails sends only a bill id with a file url and name. Each call opens its
 * own connection through SqlHelper, so an insert followed by a file update runs as two separate
 * commands with no shared transaction.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_BillMaster
    {
        public DataSet GetBillAgreementDetails(string fromdate, string todate, int zoneId, int unitId, int locationId, int assetsFacilityId, int partyId, int fileId, int userId, string constr)
        {
            try
            {
                DataSet ds = new DataSet();
                // fromdate and todate are strings, so their parameters are inferred as NVarChar
                // and no date parsing or range check happens on the client. All nine values are
                // bound by name, not by position.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@fromdate",fromdate),
                                        new SqlParameter("@todate",todate),new SqlParameter("@zoneId",zoneId),
                                        new SqlParameter("@unitId",unitId),new SqlParameter("@locationId",locationId),
                                        new SqlParameter("@assetsFacilityId",assetsFacilityId),new SqlParameter("@partyId",partyId),new SqlParameter("@fileId",fileId),
                                        new SqlParameter("@userId",userId)
                                        };

                // The tables in the returned DataSet are exactly the result sets the procedure
                // produces, in order, so callers index them by position or name.
                ds = SqlHelper.ExecuteDataset(constr, CommandType.StoredProcedure, "GetBillAgreementDetails", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataSet GetBillMasterDetailsBasedOnId(int billId, string Constr)
        {
            try
            {
                DataSet ds = new DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@BillId",billId)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "GetBillMasterDetailsBasedOnId", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public System.Data.DataSet GetZone(int ZoneId, string Constr)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();

                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@ZoneId",ZoneId)
                                        };

                ds = SqlHelper.ExecuteDataset(Constr, System.Data.CommandType.StoredProcedure, "getZone", Parameters);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The 26 arguments before Constr map one-to-one onto the 26 procedure parameters below.
        /// The connection string is not sent as a parameter.
        /// </summary>
        public int InsertUpdateBillMasterDetails(int billId, string fileNo, int assetFacilityType, int subAssetFacilityType, int zone, int unit, int location, int particulars, int party, string areaOccupied, DateTime dateOfAgreement, string agreementValidforYears,
            string agreementValidforMonths, decimal billableAmount, decimal outstandingAmount, string paymentMode, decimal valueofLastPaymentReceived, string periodic, string periodicLimit, string voucherNoforLastPaymentReceived, DateTime dateOfNextBillingCycle, DateTime periodforwhichLastPaymentReceived, string remarks, string fileUrl, string fileName,
            int createdBy, string Constr)
        {
            try
            {
                // Parameter types are inferred from the CLR values. The three DateTime arguments
                // become DateTime parameters, so a value below the SQL datetime minimum, such as
                // DateTime.MinValue, fails with a SqlTypeException when the command runs. The
                // three decimal amounts become Decimal, with precision and scale taken from the
                // value; for example, 1250.50m goes out with scale 2. Area, validity years and
                // months, periodic values and the voucher number are all sent as text.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@BillId",billId),
                                        new SqlParameter("@FileNo",fileNo),
                                        new SqlParameter("@AssetFacilityType",assetFacilityType),
                                        new SqlParameter("@SubAssetFacilityType",subAssetFacilityType),
                                        new SqlParameter("@Zone",zone),
                                        new SqlParameter("@Unit",unit),
                                        new SqlParameter("@Location",location),
                                        new SqlParameter("@Particulars",particulars),
                                        new SqlParameter("@Party",party),
                                        new SqlParameter("@AreaOccupied",areaOccupied),
                                        new SqlParameter("@DateOfAgreement",dateOfAgreement),
                                        new SqlParameter("@AgreementValidforYears",agreementValidforYears),
                                        new SqlParameter("@AgreementValidforMonths",agreementValidforMonths),
                                        new SqlParameter("@BillableAmount",billableAmount),
                                        new SqlParameter("@OutstandingAmount",outstandingAmount),
                                        new SqlParameter("@PaymentMode",paymentMode),
                                        new SqlParameter("@ValueofLastPaymentReceived",valueofLastPaymentReceived),
                                        new SqlParameter("@Periodic",periodic),
                                        new SqlParameter("@PeriodicLimit",periodicLimit),
                                        new SqlParameter("@VoucherNoforLastPaymentReceived",voucherNoforLastPaymentReceived),
                                        new SqlParameter("@DateOfNextBillingCycle",dateOfNextBillingCycle),
                                        new SqlParameter("@PeriodforwhichLastPaymentReceived",periodforwhichLastPaymentReceived),
                                        new SqlParameter("@Remarks",remarks),
                                        new SqlParameter("@FileUrl",fileUrl),
                                        new SqlParameter("@FileName",fileName),
                                        new SqlParameter("@CreatedBy",createdBy)
                                        };

                // Returns the server-reported affected-row count, not the bill id. It is -1 if the
                // procedure disables row counts.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "insertUpdateBillMaster", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int UpdateFileUploadDetails(int billId,string fileUrl, string fileName,  string Constr)
        {
            try
            {
                // Only the bill id, file url and file name are sent, so no other bill field is
                // passed by this call.
                SqlParameter[] Parameters = new SqlParameter[] {
                                        new SqlParameter("@BillId",billId),
                                        new SqlParameter("@FileUrl",fileUrl),
                                        new SqlParameter("@FileName",fileName)
                                        };

                // Runs on its own connection, so if it fails after a successful
                // InsertUpdateBillMasterDetails, that earlier write stays committed.
                return SqlHelper.ExecuteNonQuery(Constr, System.Data.CommandType.StoredProcedure, "updateFileUploadDetails", Parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
