-- The database of the bill-registration back office: the tables, the seed rows that no DAL call writes,
-- and one stored procedure for each procedure name that the DAL (src/DataAccessLayer) calls.
-- Batches are separated by GO lines.

CREATE TABLE Country (CountryID INT IDENTITY(1,1) PRIMARY KEY, CountryName NVARCHAR(100), CountryActive BIT);
CREATE TABLE State (StateID INT IDENTITY(1,1) PRIMARY KEY, StateName NVARCHAR(100), CountryID INT, StateActive BIT);
CREATE TABLE City (CityID INT IDENTITY(1,1) PRIMARY KEY, CityName NVARCHAR(100), StateID INT, CountryID INT, CityActive BIT);
CREATE TABLE ActionMaster (Id INT IDENTITY(1,1) PRIMARY KEY, ActionTaken NVARCHAR(200), IsActive BIT);
CREATE TABLE Reason (Id INT IDENTITY(1,1) PRIMARY KEY, reason NVARCHAR(200), is_active BIT);
CREATE TABLE BillType (BillTypeId INT IDENTITY(1,1) PRIMARY KEY, BillType NVARCHAR(100), IsActive BIT);
CREATE TABLE BillUnit (bill_unit_id INT IDENTITY(1,1) PRIMARY KEY, bill_unit NVARCHAR(100), department_id INT, description NVARCHAR(500), created_by INT, is_active BIT);
CREATE TABLE Category (category_id INT IDENTITY(1,1) PRIMARY KEY, category_name NVARCHAR(100), category_image_path NVARCHAR(500), category_image_file_name NVARCHAR(200), created_by INT, is_active BIT);
CREATE TABLE Company (company_id INT IDENTITY(1,1) PRIMARY KEY, company_name NVARCHAR(200), mobile_no NVARCHAR(20), email_id NVARCHAR(100), gst_number NVARCHAR(20), logo_path NVARCHAR(500), logo_file_name NVARCHAR(200), address NVARCHAR(500), is_active BIT, created_by INT);
CREATE TABLE Section (section_id INT IDENTITY(1,1) PRIMARY KEY, section_name NVARCHAR(100), remarks NVARCHAR(500), created_by INT, is_active BIT);
CREATE TABLE Dealer (dealer_id INT IDENTITY(1,1) PRIMARY KEY, dealer_name NVARCHAR(100), section_id INT, remarks NVARCHAR(500), created_by INT, is_active BIT);
CREATE TABLE Department (DepartmentID INT IDENTITY(1,1) PRIMARY KEY, DepartmentName NVARCHAR(100), LocationID INT, CompanyID INT, DepartmentActive BIT);
CREATE TABLE DepartmentDealer (Id INT IDENTITY(1,1) PRIMARY KEY, DeptDealerName NVARCHAR(100), DeptDealerContactNo NVARCHAR(20), DepartmentId INT, CreatedBy INT, IsActive BIT);
CREATE TABLE Designation (DesignationID INT IDENTITY(1,1) PRIMARY KEY, DepartmentID INT, DesignationName NVARCHAR(100), LocationID INT, CompanyID INT, DesignationActive BIT);
CREATE TABLE Particulars (ParticularsId INT IDENTITY(1,1) PRIMARY KEY, Particulars NVARCHAR(200), IsActive BIT);
CREATE TABLE Party (PartyId INT IDENTITY(1,1) PRIMARY KEY, Party NVARCHAR(200), MobileNo NVARCHAR(20), EmailId NVARCHAR(100), BankName NVARCHAR(100), BankIFSCCode NVARCHAR(20), BankAccountNo NVARCHAR(30), City INT, State INT, Address NVARCHAR(500), IsActive BIT);
CREATE TABLE Zone (ZoneId INT IDENTITY(1,1) PRIMARY KEY, ZoneName NVARCHAR(100), IsActive BIT);
CREATE TABLE Unit (UnitId INT IDENTITY(1,1) PRIMARY KEY, UnitName NVARCHAR(100), ZoneId INT, IsActive BIT);
CREATE TABLE UnitLocation (UnitLocationId INT IDENTITY(1,1) PRIMARY KEY, UnitLocationName NVARCHAR(100), ZoneId INT, UnitId INT, IsActive BIT);
CREATE TABLE AssetsFacilityType (AssetsFacilityTypeId INT IDENTITY(1,1) PRIMARY KEY, AssetsFacilityType NVARCHAR(100), IsActive BIT);
CREATE TABLE SubAssetsFacilityType (SubAssetsFacilityTypeId INT IDENTITY(1,1) PRIMARY KEY, SubAssetsFacilityType NVARCHAR(100), AssetsFacilityTypeId INT, IsActive BIT);
CREATE TABLE MaritalStatus (MaritalStatusID INT IDENTITY(1,1) PRIMARY KEY, MaritalStatus NVARCHAR(50));
CREATE TABLE BloodGroup (BloodGroupID INT IDENTITY(1,1) PRIMARY KEY, BloodGroup NVARCHAR(10));
CREATE TABLE Employee (EmployeeID INT IDENTITY(1,1) PRIMARY KEY, Title NVARCHAR(10), EmployeeName NVARCHAR(100), FatherName NVARCHAR(100), SpouseName NVARCHAR(100), DOB DATETIME, Gender NVARCHAR(10), PhoneNo NVARCHAR(20), MobileNo NVARCHAR(20), EmailID NVARCHAR(100), PanNo NVARCHAR(20), DepartmentID INT, DesignationID INT, MaritalStatusID INT, BloodGroup NVARCHAR(10), CardNumber NVARCHAR(50), ImageURL NVARCHAR(500), ImageFileName NVARCHAR(200), LocationID INT, CompanyID INT, EmployeeActive BIT, UserGroupId INT, ExpiryDate DATETIME, UserName NVARCHAR(100), Password NVARCHAR(100));
CREATE TABLE EmployeeAddress (AddressDetailID INT IDENTITY(1,1) PRIMARY KEY, EmployeeID INT, AddressType NVARCHAR(50), Address NVARCHAR(500), CountryID INT, StateID INT, CityID INT, PinCode NVARCHAR(10), PhoneNo NVARCHAR(20), Ext NVARCHAR(10), FaxNo NVARCHAR(20), MobileNo NVARCHAR(20), EmailID NVARCHAR(100));
CREATE TABLE UserGroup (UserGroupID INT IDENTITY(1,1) PRIMARY KEY, UserGroupName NVARCHAR(100), UserGroupActive BIT);
CREATE TABLE RoleMaster (role_id INT IDENTITY(1,1) PRIMARY KEY, role_name NVARCHAR(100), is_active BIT);
CREATE TABLE Users (Id INT IDENTITY(1,1) PRIMARY KEY, full_name NVARCHAR(100), company_id INT, login_id NVARCHAR(100), password NVARCHAR(100), mobile_no NVARCHAR(20), email_id NVARCHAR(100), is_active BIT, created_by INT);
CREATE TABLE Service (service_id INT IDENTITY(1,1) PRIMARY KEY, service_name NVARCHAR(100), is_active BIT);
CREATE TABLE ServiceProvider (service_provider_id INT IDENTITY(1,1) PRIMARY KEY, service_id INT, provider_name NVARCHAR(100), mobile_no NVARCHAR(20), email_id NVARCHAR(100), is_active BIT);
CREATE TABLE Module (ModuleID INT IDENTITY(1,1) PRIMARY KEY, ModuleName NVARCHAR(100));
CREATE TABLE Form (FormId INT IDENTITY(1,1) PRIMARY KEY, ModuleID INT, FormName NVARCHAR(100), ControllerName NVARCHAR(100), ActionName NVARCHAR(100));
CREATE TABLE FormPermission (Id INT IDENTITY(1,1) PRIMARY KEY, FormId INT, ModuleID INT, UserGroupID INT, URead BIT, UWrite BIT, UModify BIT, UDelete BIT, UPrint BIT, UApproval BIT);
CREATE TABLE ComplaintRegistration (Id INT IDENTITY(1,1) PRIMARY KEY, AcknowledgementNo BIGINT, BillReceivedDate DATETIME, FileName NVARCHAR(200), BillTypeId INT, bill_unit_id INT, DepartmentName NVARCHAR(100), DepartmentDealerId INT, section_id INT, dealerId INT, Remark NVARCHAR(500), CreatedBy INT, ActionId INT, ReasonForReturnId INT, CO6No NVARCHAR(50), CO7No NVARCHAR(50), ActionRemark NVARCHAR(500));
CREATE TABLE BillMaster (BillId INT IDENTITY(1,1) PRIMARY KEY, FileNo NVARCHAR(50), AssetFacilityType INT, SubAssetFacilityType INT, Zone INT, Unit INT, Location INT, Particulars INT, Party INT, AreaOccupied NVARCHAR(50), DateOfAgreement DATETIME, AgreementValidforYears NVARCHAR(10), AgreementValidforMonths NVARCHAR(10), BillableAmount DECIMAL(18,2), OutstandingAmount DECIMAL(18,2), PaymentMode NVARCHAR(50), ValueofLastPaymentReceived DECIMAL(18,2), Periodic NVARCHAR(50), PeriodicLimit NVARCHAR(50), VoucherNoforLastPaymentReceived NVARCHAR(50), DateOfNextBillingCycle DATETIME, PeriodforwhichLastPaymentReceived DATETIME, Remarks NVARCHAR(500), FileUrl NVARCHAR(500), FileName NVARCHAR(200), CreatedBy INT);
GO

INSERT INTO Country (CountryName, CountryActive) VALUES ('India', 1), ('Nepal', 1);
INSERT INTO Zone (ZoneName, IsActive) VALUES ('Central Railway', 1), ('Western Railway', 1), ('Northern Railway', 1);
INSERT INTO MaritalStatus (MaritalStatus) VALUES ('Single'), ('Married'), ('Divorced'), ('Widowed');
INSERT INTO BloodGroup (BloodGroup) VALUES ('A+'), ('A-'), ('B+'), ('B-'), ('AB+'), ('AB-'), ('O+'), ('O-');
INSERT INTO Service (service_name, is_active) VALUES ('Electrical', 1), ('Plumbing', 1);
INSERT INTO ServiceProvider (service_id, provider_name, mobile_no, email_id, is_active) VALUES (1, 'Shakti Electricals', '9820000001', 'shakti@example.com', 1), (1, 'Volt Services', '9820000002', 'volt@example.com', 1), (2, 'Jal Plumbers', '9820000003', 'jal@example.com', 1);
INSERT INTO Module (ModuleName) VALUES ('Masters'), ('Registration'), ('Reports');
INSERT INTO Form (ModuleID, FormName, ControllerName, ActionName) VALUES (1, 'State', 'State', 'Index'), (1, 'City', 'City', 'Index'), (2, 'Bill Registration', 'Registration', 'Index'), (3, 'Detailed Report', 'Report', 'Detailed');
GO

-- States and cities (DAL_State, DAL_City)
CREATE PROCEDURE getState @StateID INT AS
BEGIN
    SELECT s.StateID, s.StateName, s.CountryID, c.CountryName, s.StateActive FROM State s JOIN Country c ON c.CountryID = s.CountryID WHERE @StateID = 0 OR s.StateID = @StateID ORDER BY s.StateName;
END
GO
CREATE PROCEDURE getState1 @StateID INT AS
BEGIN
    SELECT StateID, StateName, CountryID FROM State WHERE StateActive = 1 AND (@StateID = 0 OR StateID = @StateID) ORDER BY StateName;
END
GO
CREATE PROCEDURE getCountry @CountryID INT AS
BEGIN
    SELECT CountryID, CountryName, CountryActive FROM Country WHERE @CountryID = 0 OR CountryID = @CountryID ORDER BY CountryName;
END
GO
CREATE PROCEDURE getStateByCountry @CountryID INT AS
BEGIN
    SELECT StateID, StateName FROM State WHERE CountryID = @CountryID AND StateActive = 1 ORDER BY StateName;
END
GO
CREATE PROCEDURE insertUpdateState @StateID INT, @StateName NVARCHAR(100), @CountryID INT, @StateActive BIT AS
BEGIN
    INSERT INTO State (StateName, CountryID, StateActive) SELECT @StateName, @CountryID, @StateActive WHERE @StateID = 0;
    UPDATE State SET StateName = @StateName, CountryID = @CountryID, StateActive = @StateActive WHERE StateID = @StateID;
END
GO
CREATE PROCEDURE getCity @CityID INT AS
BEGIN
    SELECT ci.CityID, ci.CityName, ci.StateID, s.StateName, ci.CountryID, c.CountryName, ci.CityActive FROM City ci JOIN State s ON s.StateID = ci.StateID JOIN Country c ON c.CountryID = ci.CountryID WHERE @CityID = 0 OR ci.CityID = @CityID ORDER BY ci.CityName;
END
GO
CREATE PROCEDURE getCityByState @StateId INT AS
BEGIN
    SELECT CityID, CityName FROM City WHERE StateID = @StateId AND CityActive = 1 ORDER BY CityName;
END
GO
CREATE PROCEDURE insertUpdateCity @CityID INT, @CityName NVARCHAR(100), @StateID INT, @CountryID INT, @CityActive BIT AS
BEGIN
    INSERT INTO City (CityName, StateID, CountryID, CityActive) SELECT @CityName, @StateID, @CountryID, @CityActive WHERE @CityID = 0;
    UPDATE City SET CityName = @CityName, StateID = @StateID, CountryID = @CountryID, CityActive = @CityActive WHERE CityID = @CityID;
END
GO

-- The masters: actions, reasons, bills, org structure, parties, units, assets
CREATE PROCEDURE getAction @Id INT AS
BEGIN
    SELECT Id, ActionTaken, IsActive FROM ActionMaster WHERE @Id = 0 OR Id = @Id ORDER BY ActionTaken;
END
GO
CREATE PROCEDURE insertUpdateAction @Id INT, @ActionTaken NVARCHAR(200), @IsActive BIT AS
BEGIN
    INSERT INTO ActionMaster (ActionTaken, IsActive) SELECT @ActionTaken, @IsActive WHERE @Id = 0;
    UPDATE ActionMaster SET ActionTaken = @ActionTaken, IsActive = @IsActive WHERE Id = @Id;
END
GO
CREATE PROCEDURE getReason @Id INT AS
BEGIN
    SELECT Id, reason, is_active FROM Reason WHERE @Id = 0 OR Id = @Id ORDER BY reason;
END
GO
CREATE PROCEDURE insertUpdateReason @Id INT, @reason NVARCHAR(200), @is_active BIT AS
BEGIN
    INSERT INTO Reason (reason, is_active) SELECT @reason, @is_active WHERE @Id = 0;
    UPDATE Reason SET reason = @reason, is_active = @is_active WHERE Id = @Id;
END
GO
CREATE PROCEDURE getBillType @BillTypeId INT AS
BEGIN
    SELECT BillTypeId, BillType, IsActive FROM BillType WHERE @BillTypeId = 0 OR BillTypeId = @BillTypeId ORDER BY BillType;
END
GO
CREATE PROCEDURE getBillTypeNew @bill_type_id INT AS
BEGIN
    SELECT BillTypeId, BillType FROM BillType WHERE IsActive = 1 AND (@bill_type_id = 0 OR BillTypeId = @bill_type_id) ORDER BY BillType;
END
GO
CREATE PROCEDURE insertUpdateBillType @BillTypeId INT, @BillType NVARCHAR(100), @IsActive BIT AS
BEGIN
    INSERT INTO BillType (BillType, IsActive) SELECT @BillType, @IsActive WHERE @BillTypeId = 0;
    UPDATE BillType SET BillType = @BillType, IsActive = @IsActive WHERE BillTypeId = @BillTypeId;
END
GO
CREATE PROCEDURE getBillUnit @bill_unit_id INT AS
BEGIN
    SELECT b.bill_unit_id, b.bill_unit, b.department_id, d.DepartmentName, b.description, b.created_by, b.is_active FROM BillUnit b JOIN Department d ON d.DepartmentID = b.department_id WHERE @bill_unit_id = 0 OR b.bill_unit_id = @bill_unit_id ORDER BY b.bill_unit;
END
GO
CREATE PROCEDURE getDepartmentByBillUnit @bill_unit_id INT AS
BEGIN
    SELECT d.DepartmentID, d.DepartmentName FROM BillUnit b JOIN Department d ON d.DepartmentID = b.department_id WHERE b.bill_unit_id = @bill_unit_id;
END
GO
CREATE PROCEDURE insertUpdateBillUnit @bill_unit_id INT, @bill_unit NVARCHAR(100), @department_id INT, @description NVARCHAR(500), @created_by INT, @is_active BIT AS
BEGIN
    INSERT INTO BillUnit (bill_unit, department_id, description, created_by, is_active) SELECT @bill_unit, @department_id, @description, @created_by, @is_active WHERE @bill_unit_id = 0;
    UPDATE BillUnit SET bill_unit = @bill_unit, department_id = @department_id, description = @description, is_active = @is_active WHERE bill_unit_id = @bill_unit_id;
END
GO
CREATE PROCEDURE getCategory @category_id INT AS
BEGIN
    SELECT category_id, category_name, category_image_path, category_image_file_name, created_by, is_active FROM Category WHERE @category_id = 0 OR category_id = @category_id ORDER BY category_name;
END
GO
CREATE PROCEDURE getCategoryForDashboard @lang NVARCHAR(10) AS
BEGIN
    SELECT category_id, category_name, category_image_path, category_image_file_name FROM Category WHERE is_active = 1 ORDER BY category_name;
END
GO
CREATE PROCEDURE insertUpdateCategoryMaster @category_id INT, @category_name NVARCHAR(100), @category_image_path NVARCHAR(500), @category_image_file_name NVARCHAR(200), @created_by INT, @is_active BIT AS
BEGIN
    INSERT INTO Category (category_name, category_image_path, category_image_file_name, created_by, is_active) SELECT @category_name, @category_image_path, @category_image_file_name, @created_by, @is_active WHERE @category_id = 0;
    UPDATE Category SET category_name = @category_name, category_image_path = @category_image_path, category_image_file_name = @category_image_file_name, is_active = @is_active WHERE category_id = @category_id;
END
GO
CREATE PROCEDURE getCompany @company_id INT AS
BEGIN
    SELECT company_id, company_name, mobile_no, email_id, gst_number, logo_path, logo_file_name, address, is_active, created_by FROM Company WHERE @company_id = 0 OR company_id = @company_id ORDER BY company_name;
END
GO
CREATE PROCEDURE insertUpdateCompanyMaster @company_id INT, @company_name NVARCHAR(200), @mobile_no NVARCHAR(20), @email_id NVARCHAR(100), @gst_number NVARCHAR(20), @logo_path NVARCHAR(500), @logo_file_name NVARCHAR(200), @address NVARCHAR(500), @is_active BIT, @created_by INT AS
BEGIN
    INSERT INTO Company (company_name, mobile_no, email_id, gst_number, logo_path, logo_file_name, address, is_active, created_by) SELECT @company_name, @mobile_no, @email_id, @gst_number, @logo_path, @logo_file_name, @address, @is_active, @created_by WHERE @company_id = 0;
    UPDATE Company SET company_name = @company_name, mobile_no = @mobile_no, email_id = @email_id, gst_number = @gst_number, logo_path = @logo_path, logo_file_name = @logo_file_name, address = @address, is_active = @is_active WHERE company_id = @company_id;
END
GO
CREATE PROCEDURE getSection @section_id INT AS
BEGIN
    SELECT section_id, section_name, remarks, created_by, is_active FROM Section WHERE @section_id = 0 OR section_id = @section_id ORDER BY section_name;
END
GO
CREATE PROCEDURE getDealerNameBySectionId @section_id INT AS
BEGIN
    SELECT dealer_id, dealer_name FROM Dealer WHERE section_id = @section_id AND is_active = 1 ORDER BY dealer_name;
END
GO
CREATE PROCEDURE insertUpdateSection @section_id INT, @section_name NVARCHAR(100), @remarks NVARCHAR(500), @created_by INT, @is_active BIT AS
BEGIN
    INSERT INTO Section (section_name, remarks, created_by, is_active) SELECT @section_name, @remarks, @created_by, @is_active WHERE @section_id = 0;
    UPDATE Section SET section_name = @section_name, remarks = @remarks, is_active = @is_active WHERE section_id = @section_id;
END
GO
CREATE PROCEDURE getDealer @dealer_id INT AS
BEGIN
    SELECT d.dealer_id, d.dealer_name, d.section_id, s.section_name, d.remarks, d.created_by, d.is_active FROM Dealer d JOIN Section s ON s.section_id = d.section_id WHERE @dealer_id = 0 OR d.dealer_id = @dealer_id ORDER BY d.dealer_name;
END
GO
CREATE PROCEDURE insertUpdateDealer @dealer_id INT, @dealer_name NVARCHAR(100), @section_id INT, @remarks NVARCHAR(500), @created_by INT, @is_active BIT AS
BEGIN
    INSERT INTO Dealer (dealer_name, section_id, remarks, created_by, is_active) SELECT @dealer_name, @section_id, @remarks, @created_by, @is_active WHERE @dealer_id = 0;
    UPDATE Dealer SET dealer_name = @dealer_name, section_id = @section_id, remarks = @remarks, is_active = @is_active WHERE dealer_id = @dealer_id;
END
GO
CREATE PROCEDURE getDepartment @DepartmentID INT AS
BEGIN
    SELECT DepartmentID, DepartmentName, LocationID, CompanyID, DepartmentActive FROM Department WHERE @DepartmentID = 0 OR DepartmentID = @DepartmentID ORDER BY DepartmentName;
END
GO
CREATE PROCEDURE insertUpdateDepartment @DepartmentID INT, @DepartmentName NVARCHAR(100), @LocationID INT, @CompanyID INT, @DepartmentActive BIT AS
BEGIN
    INSERT INTO Department (DepartmentName, LocationID, CompanyID, DepartmentActive) SELECT @DepartmentName, @LocationID, @CompanyID, @DepartmentActive WHERE @DepartmentID = 0;
    UPDATE Department SET DepartmentName = @DepartmentName, LocationID = @LocationID, CompanyID = @CompanyID, DepartmentActive = @DepartmentActive WHERE DepartmentID = @DepartmentID;
END
GO
CREATE PROCEDURE getDepartmentDealer @Id INT AS
BEGIN
    SELECT dd.Id, dd.DeptDealerName, dd.DeptDealerContactNo, dd.DepartmentId, d.DepartmentName, dd.CreatedBy, dd.IsActive FROM DepartmentDealer dd JOIN Department d ON d.DepartmentID = dd.DepartmentId WHERE @Id = 0 OR dd.Id = @Id ORDER BY dd.DeptDealerName;
END
GO
CREATE PROCEDURE getDepartmentDealerByDeptId @departmentID INT AS
BEGIN
    SELECT Id, DeptDealerName FROM DepartmentDealer WHERE DepartmentId = @departmentID AND IsActive = 1 ORDER BY DeptDealerName;
END
GO
CREATE PROCEDURE getDeptDealerContactNo @deptDealerId INT AS
BEGIN
    SELECT DeptDealerContactNo FROM DepartmentDealer WHERE Id = @deptDealerId;
END
GO
CREATE PROCEDURE insertUpdateDepartmentDealer @Id INT, @DeptDealerName NVARCHAR(100), @DeptDealerContactNo NVARCHAR(20), @DepartmentId INT, @CreatedBy INT, @IsActive BIT AS
BEGIN
    INSERT INTO DepartmentDealer (DeptDealerName, DeptDealerContactNo, DepartmentId, CreatedBy, IsActive) SELECT @DeptDealerName, @DeptDealerContactNo, @DepartmentId, @CreatedBy, @IsActive WHERE @Id = 0;
    UPDATE DepartmentDealer SET DeptDealerName = @DeptDealerName, DeptDealerContactNo = @DeptDealerContactNo, DepartmentId = @DepartmentId, IsActive = @IsActive WHERE Id = @Id;
END
GO
CREATE PROCEDURE getDesignation @DesignationID INT AS
BEGIN
    SELECT g.DesignationID, g.DepartmentID, d.DepartmentName, g.DesignationName, g.LocationID, g.CompanyID, g.DesignationActive FROM Designation g JOIN Department d ON d.DepartmentID = g.DepartmentID WHERE @DesignationID = 0 OR g.DesignationID = @DesignationID ORDER BY g.DesignationName;
END
GO
CREATE PROCEDURE getDesignationByDepartmentId @DepartmentID INT AS
BEGIN
    SELECT DesignationID, DesignationName FROM Designation WHERE DepartmentID = @DepartmentID AND DesignationActive = 1 ORDER BY DesignationName;
END
GO
CREATE PROCEDURE insertUpdateDesignation @DesignationID INT, @DepartmentID INT, @DesignationName NVARCHAR(100), @LocationID INT, @CompanyID INT, @DesignationActive BIT AS
BEGIN
    INSERT INTO Designation (DepartmentID, DesignationName, LocationID, CompanyID, DesignationActive) SELECT @DepartmentID, @DesignationName, @LocationID, @CompanyID, @DesignationActive WHERE @DesignationID = 0;
    UPDATE Designation SET DepartmentID = @DepartmentID, DesignationName = @DesignationName, LocationID = @LocationID, CompanyID = @CompanyID, DesignationActive = @DesignationActive WHERE DesignationID = @DesignationID;
END
GO
CREATE PROCEDURE getParticulars @ParticularsId INT AS
BEGIN
    SELECT ParticularsId, Particulars, IsActive FROM Particulars WHERE @ParticularsId = 0 OR ParticularsId = @ParticularsId ORDER BY Particulars;
END
GO
CREATE PROCEDURE getParticularsNew @ParticularsId INT AS
BEGIN
    SELECT ParticularsId, Particulars FROM Particulars WHERE IsActive = 1 AND (@ParticularsId = 0 OR ParticularsId = @ParticularsId) ORDER BY Particulars;
END
GO
CREATE PROCEDURE insertUpdateParticulars @ParticularsId INT, @Particulars NVARCHAR(200), @IsActive BIT AS
BEGIN
    INSERT INTO Particulars (Particulars, IsActive) SELECT @Particulars, @IsActive WHERE @ParticularsId = 0;
    UPDATE Particulars SET Particulars = @Particulars, IsActive = @IsActive WHERE ParticularsId = @ParticularsId;
END
GO
CREATE PROCEDURE getParty @PartyId INT AS
BEGIN
    SELECT PartyId, Party, MobileNo, EmailId, BankName, BankIFSCCode, BankAccountNo, City, State, Address, IsActive FROM Party WHERE @PartyId = 0 OR PartyId = @PartyId ORDER BY Party;
END
GO
CREATE PROCEDURE getPartyList @PartyId INT AS
BEGIN
    SELECT PartyId, Party FROM Party WHERE IsActive = 1 AND (@PartyId = 0 OR PartyId = @PartyId) ORDER BY Party;
END
GO
CREATE PROCEDURE insertUpdateParty @PartyId INT, @Party NVARCHAR(200), @MobileNo NVARCHAR(20), @EmailId NVARCHAR(100), @BankName NVARCHAR(100), @BankIFSCCode NVARCHAR(20), @BankAccountNo NVARCHAR(30), @City INT, @State INT, @Address NVARCHAR(500), @IsActive BIT AS
BEGIN
    INSERT INTO Party (Party, MobileNo, EmailId, BankName, BankIFSCCode, BankAccountNo, City, State, Address, IsActive) SELECT @Party, @MobileNo, @EmailId, @BankName, @BankIFSCCode, @BankAccountNo, @City, @State, @Address, @IsActive WHERE @PartyId = 0;
    UPDATE Party SET Party = @Party, MobileNo = @MobileNo, EmailId = @EmailId, BankName = @BankName, BankIFSCCode = @BankIFSCCode, BankAccountNo = @BankAccountNo, City = @City, State = @State, Address = @Address, IsActive = @IsActive WHERE PartyId = @PartyId;
END
GO
CREATE PROCEDURE getZone @ZoneId INT AS
BEGIN
    SELECT ZoneId, ZoneName, IsActive FROM Zone WHERE @ZoneId = 0 OR ZoneId = @ZoneId ORDER BY ZoneName;
END
GO
CREATE PROCEDURE getUnit @UnitId INT AS
BEGIN
    SELECT u.UnitId, u.UnitName, u.ZoneId, z.ZoneName, u.IsActive FROM Unit u JOIN Zone z ON z.ZoneId = u.ZoneId WHERE @UnitId = 0 OR u.UnitId = @UnitId ORDER BY u.UnitName;
END
GO
CREATE PROCEDURE insertUpdateUnit @UnitId INT, @UnitName NVARCHAR(100), @ZoneId INT, @IsActive BIT AS
BEGIN
    INSERT INTO Unit (UnitName, ZoneId, IsActive) SELECT @UnitName, @ZoneId, @IsActive WHERE @UnitId = 0;
    UPDATE Unit SET UnitName = @UnitName, ZoneId = @ZoneId, IsActive = @IsActive WHERE UnitId = @UnitId;
END
GO
CREATE PROCEDURE getUnitByZoneId @ZoneId INT AS
BEGIN
    SELECT UnitId, UnitName FROM Unit WHERE ZoneId = @ZoneId AND IsActive = 1 ORDER BY UnitName;
END
GO
CREATE PROCEDURE getUnitLocation @UnitLocationId INT AS
BEGIN
    SELECT l.UnitLocationId, l.UnitLocationName, l.ZoneId, z.ZoneName, l.UnitId, u.UnitName, l.IsActive FROM UnitLocation l JOIN Zone z ON z.ZoneId = l.ZoneId JOIN Unit u ON u.UnitId = l.UnitId WHERE @UnitLocationId = 0 OR l.UnitLocationId = @UnitLocationId ORDER BY l.UnitLocationName;
END
GO
CREATE PROCEDURE getLocationByUnitId @UnitId INT AS
BEGIN
    SELECT UnitLocationId, UnitLocationName FROM UnitLocation WHERE UnitId = @UnitId AND IsActive = 1 ORDER BY UnitLocationName;
END
GO
CREATE PROCEDURE insertUpdateUnitLocation @UnitLocationId INT, @UnitLocationName NVARCHAR(100), @ZoneId INT, @UnitId INT, @IsActive BIT AS
BEGIN
    INSERT INTO UnitLocation (UnitLocationName, ZoneId, UnitId, IsActive) SELECT @UnitLocationName, @ZoneId, @UnitId, @IsActive WHERE @UnitLocationId = 0;
    UPDATE UnitLocation SET UnitLocationName = @UnitLocationName, ZoneId = @ZoneId, UnitId = @UnitId, IsActive = @IsActive WHERE UnitLocationId = @UnitLocationId;
END
GO
CREATE PROCEDURE getAssetsFacilityType @AssetsFacilityTypeId INT AS
BEGIN
    SELECT AssetsFacilityTypeId, AssetsFacilityType, IsActive FROM AssetsFacilityType WHERE @AssetsFacilityTypeId = 0 OR AssetsFacilityTypeId = @AssetsFacilityTypeId ORDER BY AssetsFacilityType;
END
GO
CREATE PROCEDURE getAssetsFacilityTypeForSub @AssetsFacilityTypeId INT AS
BEGIN
    SELECT AssetsFacilityTypeId, AssetsFacilityType FROM AssetsFacilityType WHERE IsActive = 1 AND (@AssetsFacilityTypeId = 0 OR AssetsFacilityTypeId = @AssetsFacilityTypeId) ORDER BY AssetsFacilityType;
END
GO
CREATE PROCEDURE insertUpdateAssetsFacilityType @AssetsFacilityTypeId INT, @AssetsFacilityType NVARCHAR(100), @IsActive BIT AS
BEGIN
    INSERT INTO AssetsFacilityType (AssetsFacilityType, IsActive) SELECT @AssetsFacilityType, @IsActive WHERE @AssetsFacilityTypeId = 0;
    UPDATE AssetsFacilityType SET AssetsFacilityType = @AssetsFacilityType, IsActive = @IsActive WHERE AssetsFacilityTypeId = @AssetsFacilityTypeId;
END
GO
CREATE PROCEDURE getSubAssetsFacilityType @SubAssetsFacilityTypeId INT AS
BEGIN
    SELECT s.SubAssetsFacilityTypeId, s.SubAssetsFacilityType, s.AssetsFacilityTypeId, a.AssetsFacilityType, s.IsActive FROM SubAssetsFacilityType s JOIN AssetsFacilityType a ON a.AssetsFacilityTypeId = s.AssetsFacilityTypeId WHERE @SubAssetsFacilityTypeId = 0 OR s.SubAssetsFacilityTypeId = @SubAssetsFacilityTypeId ORDER BY s.SubAssetsFacilityType;
END
GO
CREATE PROCEDURE getSubAssetsbyAssetsFId @assetsFacilityTypeId INT AS
BEGIN
    SELECT SubAssetsFacilityTypeId, SubAssetsFacilityType FROM SubAssetsFacilityType WHERE AssetsFacilityTypeId = @assetsFacilityTypeId AND IsActive = 1 ORDER BY SubAssetsFacilityType;
END
GO
CREATE PROCEDURE insertUpdateSubAssetsFacilityType @SubAssetsFacilityTypeId INT, @SubAssetsFacilityType NVARCHAR(100), @AssetsFacilityTypeId INT, @IsActive BIT AS
BEGIN
    INSERT INTO SubAssetsFacilityType (SubAssetsFacilityType, AssetsFacilityTypeId, IsActive) SELECT @SubAssetsFacilityType, @AssetsFacilityTypeId, @IsActive WHERE @SubAssetsFacilityTypeId = 0;
    UPDATE SubAssetsFacilityType SET SubAssetsFacilityType = @SubAssetsFacilityType, AssetsFacilityTypeId = @AssetsFacilityTypeId, IsActive = @IsActive WHERE SubAssetsFacilityTypeId = @SubAssetsFacilityTypeId;
END
GO

-- Employees, user groups, roles, users, menus and sign-in (DAL_Employee, DAL_AssetsFacility, DAL_Role, DAL_User, DAL_Login)
CREATE PROCEDURE getEmployee @EmployeeID INT AS
BEGIN
    SELECT e.EmployeeID, e.Title, e.EmployeeName, e.FatherName, e.SpouseName, e.DOB, e.Gender, e.PhoneNo, e.MobileNo, e.EmailID, e.PanNo, e.DepartmentID, d.DepartmentName, e.DesignationID, g.DesignationName, e.MaritalStatusID, m.MaritalStatus, e.BloodGroup, e.CardNumber, e.ImageURL, e.ImageFileName, e.LocationID, e.CompanyID, e.EmployeeActive, e.UserGroupId, u.UserGroupName, e.ExpiryDate, e.UserName, e.Password FROM Employee e LEFT JOIN Department d ON d.DepartmentID = e.DepartmentID LEFT JOIN Designation g ON g.DesignationID = e.DesignationID LEFT JOIN MaritalStatus m ON m.MaritalStatusID = e.MaritalStatusID LEFT JOIN UserGroup u ON u.UserGroupID = e.UserGroupId WHERE @EmployeeID = 0 OR e.EmployeeID = @EmployeeID ORDER BY e.EmployeeName;
END
GO
CREATE PROCEDURE getMaritalStatus @MaritalStatusID INT AS
BEGIN
    SELECT MaritalStatusID, MaritalStatus FROM MaritalStatus WHERE @MaritalStatusID = 0 OR MaritalStatusID = @MaritalStatusID ORDER BY MaritalStatusID;
END
GO
CREATE PROCEDURE getBloodGroup @BloodGroupID INT AS
BEGIN
    SELECT BloodGroupID, BloodGroup FROM BloodGroup WHERE @BloodGroupID = 0 OR BloodGroupID = @BloodGroupID ORDER BY BloodGroupID;
END
GO
CREATE PROCEDURE insertUpdateEmployee @EmployeeID INT, @Title NVARCHAR(10), @EmployeeName NVARCHAR(100), @FatherName NVARCHAR(100), @SpouseName NVARCHAR(100), @DOB DATETIME, @Gender NVARCHAR(10), @PhoneNo NVARCHAR(20), @MobileNo NVARCHAR(20), @EmailID NVARCHAR(100), @PanNo NVARCHAR(20), @DepartmentID INT, @DesignationID INT, @MaritalStatusID INT, @BloodGroup NVARCHAR(10), @CardNumber NVARCHAR(50), @ImageURL NVARCHAR(500), @ImageFileName NVARCHAR(200), @LocationID INT, @CompanyID INT, @EmployeeActive BIT, @UserGroupId INT, @ExpiryDate DATETIME, @UserName NVARCHAR(100), @Password NVARCHAR(100) AS
BEGIN
    INSERT INTO Employee (Title, EmployeeName, FatherName, SpouseName, DOB, Gender, PhoneNo, MobileNo, EmailID, PanNo, DepartmentID, DesignationID, MaritalStatusID, BloodGroup, CardNumber, ImageURL, ImageFileName, LocationID, CompanyID, EmployeeActive, UserGroupId, ExpiryDate, UserName, Password) SELECT @Title, @EmployeeName, @FatherName, @SpouseName, @DOB, @Gender, @PhoneNo, @MobileNo, @EmailID, @PanNo, @DepartmentID, @DesignationID, @MaritalStatusID, @BloodGroup, @CardNumber, @ImageURL, @ImageFileName, @LocationID, @CompanyID, @EmployeeActive, @UserGroupId, @ExpiryDate, @UserName, @Password WHERE @EmployeeID = 0;
    UPDATE Employee SET Title = @Title, EmployeeName = @EmployeeName, FatherName = @FatherName, SpouseName = @SpouseName, DOB = @DOB, Gender = @Gender, PhoneNo = @PhoneNo, MobileNo = @MobileNo, EmailID = @EmailID, PanNo = @PanNo, DepartmentID = @DepartmentID, DesignationID = @DesignationID, MaritalStatusID = @MaritalStatusID, BloodGroup = @BloodGroup, CardNumber = @CardNumber, ImageURL = @ImageURL, ImageFileName = @ImageFileName, LocationID = @LocationID, CompanyID = @CompanyID, EmployeeActive = @EmployeeActive, UserGroupId = @UserGroupId, ExpiryDate = @ExpiryDate, UserName = @UserName, Password = @Password WHERE EmployeeID = @EmployeeID;
END
GO
CREATE PROCEDURE getEmployeeAddress @employeeID INT AS
BEGIN
    SELECT a.AddressDetailID, a.EmployeeID, a.AddressType, a.Address, a.CountryID, c.CountryName, a.StateID, s.StateName, a.CityID, ci.CityName, a.PinCode, a.PhoneNo, a.Ext, a.FaxNo, a.MobileNo, a.EmailID FROM EmployeeAddress a LEFT JOIN Country c ON c.CountryID = a.CountryID LEFT JOIN State s ON s.StateID = a.StateID LEFT JOIN City ci ON ci.CityID = a.CityID WHERE a.EmployeeID = @employeeID ORDER BY a.AddressDetailID;
END
GO
CREATE PROCEDURE getEmployeeAddressById @AddressDetailID INT AS
BEGIN
    SELECT a.AddressDetailID, a.EmployeeID, a.AddressType, a.Address, a.CountryID, c.CountryName, a.StateID, s.StateName, a.CityID, ci.CityName, a.PinCode, a.PhoneNo, a.Ext, a.FaxNo, a.MobileNo, a.EmailID FROM EmployeeAddress a LEFT JOIN Country c ON c.CountryID = a.CountryID LEFT JOIN State s ON s.StateID = a.StateID LEFT JOIN City ci ON ci.CityID = a.CityID WHERE @AddressDetailID = 0 OR a.AddressDetailID = @AddressDetailID ORDER BY a.AddressDetailID;
END
GO
CREATE PROCEDURE insertUpdateEmployeeAddress @addressDetailID INT, @employeeID INT, @addressType NVARCHAR(50), @address NVARCHAR(500), @countryID INT, @stateID INT, @cityID INT, @pinCode NVARCHAR(10), @phoneNo NVARCHAR(20), @ext NVARCHAR(10), @faxNo NVARCHAR(20), @mobileNo NVARCHAR(20), @emailID NVARCHAR(100) AS
BEGIN
    INSERT INTO EmployeeAddress (EmployeeID, AddressType, Address, CountryID, StateID, CityID, PinCode, PhoneNo, Ext, FaxNo, MobileNo, EmailID) SELECT @employeeID, @addressType, @address, @countryID, @stateID, @cityID, @pinCode, @phoneNo, @ext, @faxNo, @mobileNo, @emailID WHERE @addressDetailID = 0;
    UPDATE EmployeeAddress SET EmployeeID = @employeeID, AddressType = @addressType, Address = @address, CountryID = @countryID, StateID = @stateID, CityID = @cityID, PinCode = @pinCode, PhoneNo = @phoneNo, Ext = @ext, FaxNo = @faxNo, MobileNo = @mobileNo, EmailID = @emailID WHERE AddressDetailID = @addressDetailID;
END
GO
CREATE PROCEDURE insertUpdateUserGroup @userGroupID INT, @userGroupName NVARCHAR(100), @userGroupActive BIT AS
BEGIN
    INSERT INTO UserGroup (UserGroupName, UserGroupActive) SELECT @userGroupName, @userGroupActive WHERE @userGroupID = 0;
    UPDATE UserGroup SET UserGroupName = @userGroupName, UserGroupActive = @userGroupActive WHERE UserGroupID = @userGroupID;
END
GO
CREATE PROCEDURE getUserGroup @UserGroupID INT AS
BEGIN
    SELECT UserGroupID, UserGroupName, UserGroupActive FROM UserGroup WHERE @UserGroupID = 0 OR UserGroupID = @UserGroupID ORDER BY UserGroupName;
END
GO
CREATE PROCEDURE InsertUpdateRoleMaster @role_id INT, @role_name NVARCHAR(100), @is_active BIT AS
BEGIN
    INSERT INTO RoleMaster (role_name, is_active) SELECT @role_name, @is_active WHERE @role_id = 0;
    UPDATE RoleMaster SET role_name = @role_name, is_active = @is_active WHERE role_id = @role_id;
END
GO
CREATE PROCEDURE getRole @role_id INT AS
BEGIN
    SELECT role_id, role_name, is_active FROM RoleMaster WHERE @role_id = 0 OR role_id = @role_id ORDER BY role_name;
END
GO
CREATE PROCEDURE InsertUpdateUser @Id INT, @full_name NVARCHAR(100), @company_id INT, @login_id NVARCHAR(100), @password NVARCHAR(100), @mobile_no NVARCHAR(20), @email_id NVARCHAR(100), @is_active BIT, @created_by INT AS
BEGIN
    INSERT INTO Users (full_name, company_id, login_id, password, mobile_no, email_id, is_active, created_by) SELECT @full_name, @company_id, @login_id, @password, @mobile_no, @email_id, @is_active, @created_by WHERE @Id = 0;
    UPDATE Users SET full_name = @full_name, company_id = @company_id, login_id = @login_id, password = @password, mobile_no = @mobile_no, email_id = @email_id, is_active = @is_active, created_by = @created_by WHERE Id = @Id;
END
GO
CREATE PROCEDURE getUser @Id INT AS
BEGIN
    SELECT Id, full_name, company_id, login_id, password, mobile_no, email_id, is_active, created_by FROM Users WHERE @Id = 0 OR Id = @Id ORDER BY full_name;
END
GO
CREATE PROCEDURE getService @service_id INT AS
BEGIN
    SELECT service_id, service_name, is_active FROM Service WHERE @service_id = 0 OR service_id = @service_id ORDER BY service_name;
END
GO
CREATE PROCEDURE getServiceProviderByServiceId @service_id INT AS
BEGIN
    SELECT service_provider_id, provider_name FROM ServiceProvider WHERE service_id = @service_id AND is_active = 1 ORDER BY provider_name;
END
GO
CREATE PROCEDURE getServiceProviderDetailsById @service_provider_id INT AS
BEGIN
    SELECT p.service_provider_id, p.service_id, s.service_name, p.provider_name, p.mobile_no, p.email_id, p.is_active FROM ServiceProvider p JOIN Service s ON s.service_id = p.service_id WHERE @service_provider_id = 0 OR p.service_provider_id = @service_provider_id ORDER BY p.provider_name;
END
GO
CREATE PROCEDURE getModule @ModuleID INT AS
BEGIN
    SELECT ModuleID, ModuleName FROM Module WHERE @ModuleID = 0 OR ModuleID = @ModuleID ORDER BY ModuleID;
END
GO
CREATE PROCEDURE getSubMenuItemByMainMenu @ModuleID INT AS
BEGIN
    SELECT FormId, ModuleID, FormName, ControllerName, ActionName FROM Form WHERE ModuleID = @ModuleID ORDER BY FormId;
END
GO
CREATE PROCEDURE getMainMenuByRole @UserGroupId INT AS
BEGIN
    SELECT m.ModuleID, m.ModuleName FROM Module m WHERE EXISTS (SELECT p.Id FROM FormPermission p JOIN Form f ON f.FormId = p.FormId WHERE f.ModuleID = m.ModuleID AND p.UserGroupID = @UserGroupId AND p.URead = 1) ORDER BY m.ModuleID;
END
GO
CREATE PROCEDURE getMenu @role_id INT AS
BEGIN
    SELECT m.ModuleID, m.ModuleName, f.FormId, f.FormName, f.ControllerName, f.ActionName FROM FormPermission p JOIN Form f ON f.FormId = p.FormId JOIN Module m ON m.ModuleID = f.ModuleID WHERE p.UserGroupID = @role_id AND p.URead = 1 ORDER BY m.ModuleID, f.FormId;
END
GO
CREATE PROCEDURE GetFormDetails @roleId INT, @moduleId INT AS
BEGIN
    SELECT f.FormId, f.ModuleID, f.FormName, CAST(COALESCE(p.URead, 0) AS BIT) AS URead, CAST(COALESCE(p.UWrite, 0) AS BIT) AS UWrite, CAST(COALESCE(p.UModify, 0) AS BIT) AS UModify, CAST(COALESCE(p.UDelete, 0) AS BIT) AS UDelete, CAST(COALESCE(p.UPrint, 0) AS BIT) AS UPrint, CAST(COALESCE(p.UApproval, 0) AS BIT) AS UApproval FROM Form f LEFT JOIN FormPermission p ON p.FormId = f.FormId AND p.UserGroupID = @roleId WHERE f.ModuleID = @moduleId ORDER BY f.FormId;
END
GO
CREATE PROCEDURE GetFormInfo @roleId INT, @moduleId INT, @formId INT AS
BEGIN
    SELECT f.FormId, f.ModuleID, f.FormName, CAST(COALESCE(p.URead, 0) AS BIT) AS URead, CAST(COALESCE(p.UWrite, 0) AS BIT) AS UWrite, CAST(COALESCE(p.UModify, 0) AS BIT) AS UModify, CAST(COALESCE(p.UDelete, 0) AS BIT) AS UDelete, CAST(COALESCE(p.UPrint, 0) AS BIT) AS UPrint, CAST(COALESCE(p.UApproval, 0) AS BIT) AS UApproval FROM Form f LEFT JOIN FormPermission p ON p.FormId = f.FormId AND p.UserGroupID = @roleId WHERE f.ModuleID = @moduleId AND f.FormId = @formId;
END
GO
CREATE PROCEDURE InsertFormDetails @FormId INT, @ModuleID INT, @UserGroupID INT, @URead BIT, @UWrite BIT, @UModify BIT, @UDelete BIT, @UPrint BIT, @UApproval BIT AS
BEGIN
    UPDATE FormPermission SET ModuleID = @ModuleID, URead = @URead, UWrite = @UWrite, UModify = @UModify, UDelete = @UDelete, UPrint = @UPrint, UApproval = @UApproval WHERE FormId = @FormId AND UserGroupID = @UserGroupID;
    INSERT INTO FormPermission (FormId, ModuleID, UserGroupID, URead, UWrite, UModify, UDelete, UPrint, UApproval) SELECT @FormId, @ModuleID, @UserGroupID, @URead, @UWrite, @UModify, @UDelete, @UPrint, @UApproval WHERE NOT EXISTS (SELECT Id FROM FormPermission WHERE FormId = @FormId AND UserGroupID = @UserGroupID);
END
GO
CREATE PROCEDURE loginSuperAdmin @UserName NVARCHAR(100), @Password NVARCHAR(100) AS
BEGIN
    SELECT Id, full_name, company_id, login_id, mobile_no, email_id FROM Users WHERE login_id = @UserName AND password = @Password AND is_active = 1;
END
GO
CREATE PROCEDURE Login @UserName NVARCHAR(100), @Password NVARCHAR(100) AS
BEGIN
    SELECT e.EmployeeID, e.EmployeeName, e.UserName, e.UserGroupId, u.UserGroupName, e.DepartmentID, e.DesignationID, e.LocationID, e.CompanyID, e.ExpiryDate FROM Employee e LEFT JOIN UserGroup u ON u.UserGroupID = e.UserGroupId WHERE e.UserName = @UserName AND e.Password = @Password AND e.EmployeeActive = 1 AND GETDATE() < DATEADD(DAY, 1, e.ExpiryDate);
END
GO
CREATE PROCEDURE IsUserValidForPage @controllerName NVARCHAR(100), @actionMethod NVARCHAR(100), @role_id INT AS
BEGIN
    SELECT CASE WHEN EXISTS (SELECT p.Id FROM FormPermission p JOIN Form f ON f.FormId = p.FormId WHERE f.ControllerName = @controllerName AND f.ActionName = @actionMethod AND p.UserGroupID = @role_id AND p.URead = 1) THEN 'True' ELSE 'False' END AS IsValid;
END
GO

-- Bill registration, its reports, and bill agreements (DAL_Registration, DAL_Report, DAL_BillMaster)
CREATE PROCEDURE insertComplaintRegistration @Id INT, @billReceivedDate DATETIME, @fileName NVARCHAR(200), @billTypeId INT, @bill_unit_id INT, @DepartmentName NVARCHAR(100), @DepartmentDealerId INT, @section_id INT, @dealerId INT, @remark NVARCHAR(500), @CreatedBy INT, @AcknowledgementNo BIGINT OUTPUT AS
BEGIN
    INSERT INTO ComplaintRegistration (BillReceivedDate, FileName, BillTypeId, bill_unit_id, DepartmentName, DepartmentDealerId, section_id, dealerId, Remark, CreatedBy) SELECT @billReceivedDate, @fileName, @billTypeId, @bill_unit_id, @DepartmentName, @DepartmentDealerId, @section_id, @dealerId, @remark, @CreatedBy WHERE @Id = 0;
    UPDATE ComplaintRegistration SET AcknowledgementNo = Id WHERE AcknowledgementNo IS NULL;
    UPDATE ComplaintRegistration SET BillReceivedDate = @billReceivedDate, FileName = @fileName, BillTypeId = @billTypeId, bill_unit_id = @bill_unit_id, DepartmentName = @DepartmentName, DepartmentDealerId = @DepartmentDealerId, section_id = @section_id, dealerId = @dealerId, Remark = @remark WHERE Id = @Id;
    SET @AcknowledgementNo = COALESCE(NULLIF(@Id, 0), SCOPE_IDENTITY());
END
GO
CREATE PROCEDURE getRegistrationDetails @ack_no BIGINT AS
BEGIN
    SELECT cr.*, bt.BillType, bu.bill_unit, dd.DeptDealerName, s.section_name, d.dealer_name, a.ActionTaken FROM ComplaintRegistration cr LEFT JOIN BillType bt ON bt.BillTypeId = cr.BillTypeId LEFT JOIN BillUnit bu ON bu.bill_unit_id = cr.bill_unit_id LEFT JOIN DepartmentDealer dd ON dd.Id = cr.DepartmentDealerId LEFT JOIN Section s ON s.section_id = cr.section_id LEFT JOIN Dealer d ON d.dealer_id = cr.dealerId LEFT JOIN ActionMaster a ON a.Id = cr.ActionId WHERE cr.AcknowledgementNo = @ack_no;
END
GO
CREATE PROCEDURE InsertComplaintAction @Id INT, @actionId INT, @reasonForReturnId INT, @cO6No NVARCHAR(50), @cO7No NVARCHAR(50), @remark NVARCHAR(500) AS
BEGIN
    UPDATE ComplaintRegistration SET ActionId = @actionId, ReasonForReturnId = @reasonForReturnId, CO6No = @cO6No, CO7No = @cO7No, ActionRemark = @remark WHERE Id = @Id;
END
GO
CREATE PROCEDURE GetComplaintRegistrationForDashboard @fromdate NVARCHAR(10), @todate NVARCHAR(10), @userId INT AS
BEGIN
    SELECT cr.*, a.ActionTaken FROM ComplaintRegistration cr LEFT JOIN ActionMaster a ON a.Id = cr.ActionId WHERE cr.BillReceivedDate >= @fromdate AND cr.BillReceivedDate < DATEADD(DAY, 1, @todate) AND (@userId = 0 OR cr.CreatedBy = @userId) ORDER BY cr.AcknowledgementNo;
END
GO
CREATE PROCEDURE getAckNumberBySearch @prefix NVARCHAR(20) AS
BEGIN
    SELECT AcknowledgementNo FROM ComplaintRegistration WHERE CAST(AcknowledgementNo AS NVARCHAR(20)) LIKE CONCAT(@prefix, '%') ORDER BY AcknowledgementNo;
END
GO
CREATE PROCEDURE GetComplaintRegistrationForDetailedReport @fromdate NVARCHAR(10), @todate NVARCHAR(10), @actionId INT, @dealerId INT, @userId INT AS
BEGIN
    SELECT cr.*, a.ActionTaken, r.reason, d.dealer_name FROM ComplaintRegistration cr LEFT JOIN ActionMaster a ON a.Id = cr.ActionId LEFT JOIN Reason r ON r.Id = cr.ReasonForReturnId LEFT JOIN Dealer d ON d.dealer_id = cr.dealerId WHERE cr.BillReceivedDate >= @fromdate AND cr.BillReceivedDate < DATEADD(DAY, 1, @todate) AND (@actionId = 0 OR cr.ActionId = @actionId) AND (@dealerId = 0 OR cr.dealerId = @dealerId) AND (@userId = 0 OR cr.CreatedBy = @userId) ORDER BY cr.AcknowledgementNo;
END
GO
CREATE PROCEDURE GetTenDaysReport @userId INT AS
BEGIN
    SELECT cr.*, DATEDIFF(DAY, cr.BillReceivedDate, GETDATE()) AS DaysPending FROM ComplaintRegistration cr WHERE COALESCE(cr.ActionId, 0) = 0 AND DATEDIFF(DAY, cr.BillReceivedDate, GETDATE()) > 10 AND (@userId = 0 OR cr.CreatedBy = @userId) ORDER BY cr.AcknowledgementNo;
END
GO
CREATE PROCEDURE insertUpdateBillMaster @BillId INT, @FileNo NVARCHAR(50), @AssetFacilityType INT, @SubAssetFacilityType INT, @Zone INT, @Unit INT, @Location INT, @Particulars INT, @Party INT, @AreaOccupied NVARCHAR(50), @DateOfAgreement DATETIME, @AgreementValidforYears NVARCHAR(10), @AgreementValidforMonths NVARCHAR(10), @BillableAmount DECIMAL(18,2), @OutstandingAmount DECIMAL(18,2), @PaymentMode NVARCHAR(50), @ValueofLastPaymentReceived DECIMAL(18,2), @Periodic NVARCHAR(50), @PeriodicLimit NVARCHAR(50), @VoucherNoforLastPaymentReceived NVARCHAR(50), @DateOfNextBillingCycle DATETIME, @PeriodforwhichLastPaymentReceived DATETIME, @Remarks NVARCHAR(500), @FileUrl NVARCHAR(500), @FileName NVARCHAR(200), @CreatedBy INT AS
BEGIN
    INSERT INTO BillMaster (FileNo, AssetFacilityType, SubAssetFacilityType, Zone, Unit, Location, Particulars, Party, AreaOccupied, DateOfAgreement, AgreementValidforYears, AgreementValidforMonths, BillableAmount, OutstandingAmount, PaymentMode, ValueofLastPaymentReceived, Periodic, PeriodicLimit, VoucherNoforLastPaymentReceived, DateOfNextBillingCycle, PeriodforwhichLastPaymentReceived, Remarks, FileUrl, FileName, CreatedBy) SELECT @FileNo, @AssetFacilityType, @SubAssetFacilityType, @Zone, @Unit, @Location, @Particulars, @Party, @AreaOccupied, @DateOfAgreement, @AgreementValidforYears, @AgreementValidforMonths, @BillableAmount, @OutstandingAmount, @PaymentMode, @ValueofLastPaymentReceived, @Periodic, @PeriodicLimit, @VoucherNoforLastPaymentReceived, @DateOfNextBillingCycle, @PeriodforwhichLastPaymentReceived, @Remarks, @FileUrl, @FileName, @CreatedBy WHERE @BillId = 0;
    UPDATE BillMaster SET FileNo = @FileNo, AssetFacilityType = @AssetFacilityType, SubAssetFacilityType = @SubAssetFacilityType, Zone = @Zone, Unit = @Unit, Location = @Location, Particulars = @Particulars, Party = @Party, AreaOccupied = @AreaOccupied, DateOfAgreement = @DateOfAgreement, AgreementValidforYears = @AgreementValidforYears, AgreementValidforMonths = @AgreementValidforMonths, BillableAmount = @BillableAmount, OutstandingAmount = @OutstandingAmount, PaymentMode = @PaymentMode, ValueofLastPaymentReceived = @ValueofLastPaymentReceived, Periodic = @Periodic, PeriodicLimit = @PeriodicLimit, VoucherNoforLastPaymentReceived = @VoucherNoforLastPaymentReceived, DateOfNextBillingCycle = @DateOfNextBillingCycle, PeriodforwhichLastPaymentReceived = @PeriodforwhichLastPaymentReceived, Remarks = @Remarks, FileUrl = @FileUrl, FileName = @FileName WHERE BillId = @BillId;
END
GO
CREATE PROCEDURE GetBillMasterDetailsBasedOnId @BillId INT AS
BEGIN
    SELECT b.*, af.AssetsFacilityType AS AssetsFacilityTypeName, sa.SubAssetsFacilityType AS SubAssetsFacilityTypeName, z.ZoneName, u.UnitName, l.UnitLocationName, p.Particulars AS ParticularsName, pa.Party AS PartyName FROM BillMaster b LEFT JOIN AssetsFacilityType af ON af.AssetsFacilityTypeId = b.AssetFacilityType LEFT JOIN SubAssetsFacilityType sa ON sa.SubAssetsFacilityTypeId = b.SubAssetFacilityType LEFT JOIN Zone z ON z.ZoneId = b.Zone LEFT JOIN Unit u ON u.UnitId = b.Unit LEFT JOIN UnitLocation l ON l.UnitLocationId = b.Location LEFT JOIN Particulars p ON p.ParticularsId = b.Particulars LEFT JOIN Party pa ON pa.PartyId = b.Party WHERE @BillId = 0 OR b.BillId = @BillId;
END
GO
CREATE PROCEDURE updateFileUploadDetails @BillId INT, @FileUrl NVARCHAR(500), @FileName NVARCHAR(200) AS
BEGIN
    UPDATE BillMaster SET FileUrl = @FileUrl, FileName = @FileName WHERE BillId = @BillId;
END
GO
CREATE PROCEDURE GetBillAgreementDetails @fromdate NVARCHAR(10), @todate NVARCHAR(10), @zoneId INT, @unitId INT, @locationId INT, @assetsFacilityId INT, @partyId INT, @fileId INT, @userId INT AS
BEGIN
    SELECT b.*, af.AssetsFacilityType AS AssetsFacilityTypeName, z.ZoneName, u.UnitName, l.UnitLocationName, pa.Party AS PartyName FROM BillMaster b LEFT JOIN AssetsFacilityType af ON af.AssetsFacilityTypeId = b.AssetFacilityType LEFT JOIN Zone z ON z.ZoneId = b.Zone LEFT JOIN Unit u ON u.UnitId = b.Unit LEFT JOIN UnitLocation l ON l.UnitLocationId = b.Location LEFT JOIN Party pa ON pa.PartyId = b.Party WHERE b.DateOfAgreement >= @fromdate AND b.DateOfAgreement < DATEADD(DAY, 1, @todate) AND (@zoneId = 0 OR b.Zone = @zoneId) AND (@unitId = 0 OR b.Unit = @unitId) AND (@locationId = 0 OR b.Location = @locationId) AND (@assetsFacilityId = 0 OR b.AssetFacilityType = @assetsFacilityId) AND (@partyId = 0 OR b.Party = @partyId) AND (@fileId = 0 OR b.BillId = @fileId) AND (@userId = 0 OR b.CreatedBy = @userId) ORDER BY b.DateOfAgreement;
END
GO
