/*
 * Reads and saves party records, including bank and contact details, through stored procedures
 * called via SqlHelper with the caller's connection string. Reads return the procedure's DataSet
 * untouched, and the write returns the affected-row count. No state is kept between calls.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Party
    {
        /// <summary>
        /// Fetches through getParty keyed by PartyId. GetPartyList passes the same key to
        /// getPartyList instead.
        /// </summary>
        public DataSet GetParty(int PartyId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getParty";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@PartyId", PartyId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }



        public DataSet GetPartyList(int PartyId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getPartyList";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@PartyId", PartyId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }





        /// <summary>
        /// Sends all party fields to insertUpdateParty in one call. City and State go as integers,
        /// while BankAccountNo, BankIFSCCode and MobileNo stay strings, so their leading zeros are
        /// kept. A null string is sent as not supplied, leaving the procedure's default or an error
        /// to apply.
        /// </summary>
        public int InsertUpdateParty(int PartyId, string Party, string MobileNo,string EmailId, 
            string BankName,string BankIFSCCode,string BankAccountNo, 
            int City, int State, string Address, bool IsActive, string Constr)
        {
            try
            {
                string storedProcedureName = "insertUpdateParty";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@PartyId", PartyId),
                     new SqlParameter("@Party", Party),
                     new SqlParameter("@MobileNo", MobileNo),
                     new SqlParameter("@EmailId", EmailId),
                     new SqlParameter("@BankName", BankName),
                     new SqlParameter("@BankIFSCCode", BankIFSCCode),
                     new SqlParameter("@BankAccountNo", BankAccountNo),
                     new SqlParameter("@City", City),
                     new SqlParameter("@State", State),
                     new SqlParameter("@Address", Address),
                     new SqlParameter("@IsActive", IsActive),
                };

                // Returns the row count from ExecuteNonQuery, which is -1 when the procedure turns
                // counting off.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
