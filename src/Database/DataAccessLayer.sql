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
    SELECT b.*, af.AssetsFacilityType AS AssetsFacilityTypeName, z.ZoneName, u.UnitName, l.UnitLocationName, pa.Party AS PartyName FROM BillMaster b LEFT JOIN AssetsFacilityType af ON af.AssetsFacilityTypeId = b.AssetFacilityType LEFT JOIN Zone z ON z.ZoneId = b.Zone LEFT JOIN Unit u ON u.UnitId = b.Unit LEFT JOIN UnitLocation l ON l.UnitLocationId = b.Location LEFT JOIN Party pa ON pa.PartyId = b.Party WHERE b.DateOfAgreement >= @fromdate AND b.DateOfAgreement < DATEADD(DAY, 1, @todate) AND (@zoneId = 0 OR b.Zone = @zoneId) AND (@unitId = 0 OR b.Unit = @unitId) AND (@locationId = 0 OR b.Location = @locationId) AND (@assetsFacilityId = 0 OR b.AssetFacilityType = @assetsFacilityId) AND (@partyId = 0 OR b.Party = @partyId) AND (@fileId = 0 OR b.BillId = @fileId) ORDER BY b.DateOfAgreement;
END
GO
