/*
 * Gets employee, lookup and address data from SQL Server through stored procedures. Each method
 * builds a SqlParameter array from its arguments and passes the procedure name, that array and the
 * caller's connection string to SqlHelper. SqlHelper opens a connection for that one call and
 * closes it afterwards. Reads return the DataSet the procedure produces, and writes return the
 * affected-row count from ExecuteNonQuery. The class has no fields, so its methods may be called
 * in any order.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    /// <summary>
    /// Each method receives its own connection string, so one instance can work against different
    /// databases from call to call.
    /// </summary>
    public class DAL_Employee
    {

        /// <summary>
        /// Runs getEmployee with EmployeeID as its only filter. The catch rethrows with a bare
        /// throw, so the caller gets the original exception with its stack trace intact.
        /// </summary>
        public DataSet GetEmployee(int EmployeeID, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getEmployee";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@EmployeeID", EmployeeID),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same call pattern as GetEmployee. It sends MaritalStatusID to
        /// getMaritalStatus and returns whatever tables that procedure produces.
        /// </summary>
        public DataSet GetMaritalStatus(int MaritalStatusID, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getMaritalStatus";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@MaritalStatusID", MaritalStatusID),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends BloodGroupID to getBloodGroup and returns its tables unchanged. No empty-result
        /// check is made here, so an unknown ID gives back whatever the procedure returns,
        /// including empty tables.
        /// </summary>
        public DataSet GetBloodGroup(int BloodGroupID, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getBloodGroup";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@BloodGroupID", BloodGroupID),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes a whole employee record, including the login fields, through insertUpdateEmployee
        /// in one round trip. Each SqlParameter infers its type from its argument: strings become
        /// NVarChar, bools Bit and ints Int. The two DateTime values become SqlDbType.DateTime,
        /// whose range is narrower than .NET's, so default(DateTime) for DOB or ExpiryDate fails
        /// when the command runs. A null string leaves its parameter without a value, which ADO.NET
        /// sends as not supplied. The procedure's default then applies, or the procedure raises an
        /// error.
        /// </summary>
        public int InsertUpdateEmployee(int EmployeeID, string Title, string EmployeeName,
            string FatherName, string SpouseName, DateTime DOB, string Gender, string PhoneNo,
            string MobileNo, string EmailID, string PanNo, int DepartmentID, int DesignationID, int MaritalStatusID,
            string BloodGroup, string CardNumber, string ImageURL, string ImageFileName,int LocationID, 
            int CompanyID, bool EmployeeActive, int UserGroupId, DateTime ExpiryDate, string UserName, string Password, string Constr)
        {
            try
            {

                string storedProcedureName = "insertUpdateEmployee";
                
                // Names must match the procedure's declared parameter names. For a stored
                // procedure they are bound by name, so their order in the array does not matter.
                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@EmployeeID", EmployeeID),
                     new SqlParameter("@Title", Title),
                     new SqlParameter("@EmployeeName", EmployeeName),
                     new SqlParameter("@FatherName", FatherName),
                     new SqlParameter("@SpouseName", SpouseName),
                     new SqlParameter("@DOB", DOB),
                     new SqlParameter("@Gender", Gender),
                     new SqlParameter("@PhoneNo", PhoneNo),
                     new SqlParameter("@MobileNo", MobileNo),
                     new SqlParameter("@EmailID", EmailID),
                     new SqlParameter("@PanNo", PanNo),
                     new SqlParameter("@DepartmentID", DepartmentID),
                     new SqlParameter("@DesignationID", DesignationID),
                     new SqlParameter("@MaritalStatusID", MaritalStatusID),
                     new SqlParameter("@BloodGroup", BloodGroup),
                     new SqlParameter("@CardNumber", CardNumber),
                     new SqlParameter("@ImageURL", ImageURL),
                     new SqlParameter("@ImageFileName", ImageFileName),                  
                     new SqlParameter("@LocationID", LocationID),
                     new SqlParameter("@CompanyID", CompanyID),
                     new SqlParameter("@EmployeeActive", EmployeeActive),
                     new SqlParameter("@UserGroupId", UserGroupId),
                     new SqlParameter("@ExpiryDate", ExpiryDate),
                     new SqlParameter("@UserName", UserName),
                     new SqlParameter("@Password", Password),
                };

                // Returns the number of rows the procedure's statements affected, as reported by
                // ExecuteNonQuery. The result is -1 when the procedure turns row counting off.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);                
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Employee Address

        /// <summary>
        /// Looks up addresses by the owning employee's ID. GetEmployeeAddressBasedOnId instead
        /// looks up a single address by its own AddressDetailID.
        /// </summary>
        public DataSet GetEmployeeAddress(int employeeID, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getEmployeeAddress";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@employeeID", employeeID),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataSet GetEmployeeAddressBasedOnId(int AddressDetailID, string Constr)
        {
            try
            {
                DataSet Ds = new DataSet();

                string storedProcedureName = "getEmployeeAddressById";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@AddressDetailID", AddressDetailID),
                };

                return Ds = SqlHelper.ExecuteDataset(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Saves one address row for employeeID through insertUpdateEmployeeAddress, with
        /// addressDetailID identifying the row. countryID, stateID and cityID go as integers.
        /// pinCode, the phone and fax numbers and emailID stay strings, so leading zeros in pinCode
        /// survive.
        /// </summary>
        public int InsertUpdateEmployeeAddress(int addressDetailID, int employeeID, string addressType, string address, int countryID, int stateID, int cityID, string pinCode, string phoneNo,
            string ext, string faxNo, string mobileNo, string emailID, string Constr)
        {
            try
            {              

                string storedProcedureName = "insertUpdateEmployeeAddress";

                var sqlParameter = new SqlParameter[]
                {
                     new SqlParameter("@addressDetailID", addressDetailID),
                     new SqlParameter("@employeeID", employeeID),
                     new SqlParameter("@addressType", addressType),
                     new SqlParameter("@address", address),
                     new SqlParameter("@countryID", countryID),
                     new SqlParameter("@stateID", stateID),
                     new SqlParameter("@cityID", cityID),
                     new SqlParameter("@pinCode", pinCode),
                     new SqlParameter("@phoneNo", phoneNo),
                     new SqlParameter("@ext", ext),
                     new SqlParameter("@faxNo", faxNo),
                     new SqlParameter("@mobileNo", mobileNo),
                     new SqlParameter("@emailID", emailID),
                   
                };

                // Returns the affected-row count from ExecuteNonQuery, with the same -1 case as
                // InsertUpdateEmployee.
                return SqlHelper.ExecuteNonQuery(Constr, CommandType.StoredProcedure, storedProcedureName, sqlParameter);                
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Employee Address

    }
}
