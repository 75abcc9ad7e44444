/*
 * Registers complaints, records actions taken on them, and supplies lookup lists and search
 * results. Most methods follow the SqlHelper pattern: a parameter array plus the caller's
 * connection string, one connection per call. InsertComplaintRegistration builds its own
 * connection and command instead, because it must read an output parameter after the procedure
 * runs. Nothing is kept between calls.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class DAL_Registration
    {

   

        /// <summary>
        /// Looks up bill types via getBillTypeNew keyed by bill_type_id. The tables are returned as
        /// the procedure shapes them.
        /// </summary>
        public DataSet GetBillType(int bill_type_id, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getBillTypeNew";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@bill_type_id", bill_type_id),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetAction(int Id, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getAction";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@Id", Id),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Calls the same getReason procedure, with the same parameter, as DAL_Reason.GetReason.
        /// </summary>
        public DataSet GetReason(int Id, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getReason";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@Id", Id),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public long InsertComplaintRegistration(int Id, DateTime billReceivedDate, string fileName, int billTypeId,int bill_unit_id,string DepartmentName, int DepartmentDealerId,int section_id, int dealerId,
            string remark, int CreatedBy, string Constr)
        {
            string storedProcedureName = "dbo.insertComplaintRegistration";

            using (SqlConnection conn = new SqlConnection(Constr))
            using (SqlCommand cmd = new SqlCommand(storedProcedureName, conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@Id", Id));
                cmd.Parameters.Add(new SqlParameter("@billReceivedDate", billReceivedDate));
                cmd.Parameters.Add(new SqlParameter("@fileName", fileName));
                cmd.Parameters.Add(new SqlParameter("@billTypeId", billTypeId));
                cmd.Parameters.Add(new SqlParameter("@bill_unit_id", bill_unit_id));
                cmd.Parameters.Add(new SqlParameter("@DepartmentName", DepartmentName));
                cmd.Parameters.Add(new SqlParameter("@DepartmentDealerId", DepartmentDealerId));
                cmd.Parameters.Add(new SqlParameter("@section_id", section_id));
                cmd.Parameters.Add(new SqlParameter("@dealerId", dealerId));
              
                    // A null remark is replaced with an empty string. A parameter whose Value is
                    // null is sent as not supplied, which would make the procedure fall back to
                    // its default or fail. The other string arguments get no such replacement.
                    if (remark == null)
                    {
                        remark = "";
                    }
                    cmd.Parameters.Add(new SqlParameter("@remark", remark));
                
                cmd.Parameters.Add(new SqlParameter("@CreatedBy", CreatedBy));

                // Declared as BigInt with Direction set to Output, so SQL Server returns the value
                // in this parameter object. It must be added before execution and read only
                // afterwards.
                SqlParameter OutputParam = new SqlParameter("@AcknowledgementNo", SqlDbType.BigInt);
                OutputParam.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(OutputParam);
                //Executes the SQL Server Stored Procedure 
                conn.Open();
                // The connection must already be open because a plain SqlCommand does not open it,
                // unlike SqlHelper. ExecuteNonQuery fills OutputParam.Value, and the row count it
                // returns is ignored.
                cmd.ExecuteNonQuery();

                // Convert.ToInt64 unboxes the returned bigint. If the procedure leaves the output
                // unset, the value is DBNull and the conversion throws InvalidCastException.
                long ret = Convert.ToInt64(OutputParam.Value);
                return ret;
            }
        }

     
        /// <summary>
        /// Fetches registration details for ack_no, which is passed as a long, the same type
        /// InsertComplaintRegistration returns its acknowledgement number as.
        /// </summary>
        public DataSet getRegistrationDetails(long ack_no, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getRegistrationDetails";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@ack_no", ack_no),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// Records an action on complaint id through InsertComplaintAction. remark is defaulted to
        /// an empty string for the same not-supplied reason as in InsertComplaintRegistration,
        /// while cO6No and cO7No are passed as given. The int row count from ExecuteNonQuery is
        /// widened to long on return.
        /// </summary>
        public long InsertComplaintAction(int id, int actionId, int reasonForReturnId,string cO6No, string cO7No, 
        string remark, string Constr)
        {
            try
            {
                string storedProcedureName = "InsertComplaintAction";

                    if (remark == null)
                    {
                        remark = "";
                    }

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@Id", id),
                     new SqlParameter("@actionId", actionId),
                     new SqlParameter("@reasonForReturnId", reasonForReturnId),
                      new SqlParameter("@cO6No", cO6No),
                      new SqlParameter("@cO7No", cO7No),
                      new SqlParameter("@remark", remark),
                };
                
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);

            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// The date range is sent as strings rather than DateTime values, so the text reaches the
        /// procedure exactly as the caller formatted it, along with userId.
        /// </summary>
        public DataSet GetComplaintRegistrationForDashboard(string fromdate, string todate, int userId, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "GetComplaintRegistrationForDashboard";

                var sqlParameter = new SqlParameter[]
                {
                      new SqlParameter("@fromdate", fromdate),
                     new SqlParameter("@todate", todate),
                      new SqlParameter("@userId", userId),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes prefix to getAckNumberBySearch unchanged. No escaping or trimming happens here,
        /// so any pattern matching is entirely up to the procedure.
        /// </summary>
        public DataSet getAckNumberBySearch(string prefix, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getAckNumberBySearch";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@prefix", prefix),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
