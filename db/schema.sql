-- ==== approved (approved.DAT, approved.Repository) ====
-- Tables and columns the SQL of approved.DAT and approved.Repository reads or writes (MariaDB, run into database dbo).
-- Text columns are varchar (server default utf8mb4): MariaDB makes nvarchar utf8mb3, which SQL Server's nvarchar is not.

CREATE TABLE tsbApply (
  tsbYear int NOT NULL,
  tsbApplyNo int NOT NULL,
  tsbTSBYear int NULL,
  tsbTrustSubsidyName varchar(200) NULL,
  tsbKindNum varchar(10) NULL,
  tsbKindID varchar(10) NULL,
  tsbPlanCode varchar(20) NULL,
  tsbBgtYear int NULL,
  tsbBgtMonth int NULL,
  tsbBgtUnitNo varchar(6) NULL,
  tsbApplyWordNum varchar(50) NULL,
  tsbLastApplyWordNum varchar(50) NULL,
  tsbMarkDate datetime NULL,
  tsbMarkUnitNo varchar(6) NULL,
  tsbMarkUserNo varchar(10) NULL,
  tsbWorkUnitNo varchar(6) NULL,
  tsbWorkUserNo varchar(10) NULL,
  tsbMoney decimal(19,4) NULL,
  tsbMemo varchar(255) NULL,
  tsbSubMemo varchar(255) NULL,
  tsbCreateDTime datetime NULL,
  tsbCreateUser varchar(20) NULL,
  tsbModifyDTime datetime NULL,
  tsbModifyUser varchar(20) NULL,
  tsbPassFlag varchar(1) NULL,
  tsbPassDTime datetime NULL,
  tsbPassUser varchar(20) NULL,
  IsTransfer varchar(1) NULL,
  IsInterest varchar(1) NULL,
  PRIMARY KEY (tsbYear, tsbApplyNo)
);

CREATE TABLE tsbApplyDtl (
  tsbYear int NOT NULL,
  tsbApplyNo int NOT NULL,
  tsbApplySeq int NOT NULL,
  tsbBgtYear int NULL,
  tsbBgtMonth int NULL,
  tsbOutlayYear int NULL,
  tsbOutlayCode varchar(20) NULL,
  tsbBgtSourceCode varchar(10) NULL,
  tsbAccKind varchar(10) NULL,
  tsbBizCode varchar(20) NULL,
  tsbMoney decimal(19,4) NULL,
  tsbMemo varchar(255) NULL,
  tsbPlanCode varchar(20) NULL,
  tsbBgtDepCode varchar(20) NULL,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbApplySeq)
);

CREATE TABLE tsbDecide (
  tsbYear int NOT NULL,
  tsbApplyNo int NOT NULL,
  tsbDecideNo int NOT NULL,
  tsbDecideDate datetime NULL,
  tsbMarkUnitNo varchar(6) NULL,
  tsbMarkUserNo varchar(10) NULL,
  tsbWorkUnitNo varchar(6) NULL,
  tsbWorkUserNo varchar(10) NULL,
  tsbMoney decimal(19,4) NULL,
  tsbMemo varchar(255) NULL,
  tsbSubMemo varchar(255) NULL,
  tsbCreateDTime datetime NULL,
  tsbCreateUser varchar(20) NULL,
  tsbModifyDTime datetime NULL,
  tsbModifyUser varchar(20) NULL,
  tsbPassFlag varchar(1) NULL,
  tsbPassDTime datetime NULL,
  tsbPassUser varchar(20) NULL,
  tsbDecideFlag varchar(1) NULL,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbDecideNo)
);

CREATE TABLE tsbDecideDtl (
  tsbYear int NOT NULL,
  tsbApplyNo int NOT NULL,
  tsbApplySeq int NOT NULL,
  tsbDecideNo int NOT NULL,
  tsbDecideSeq int NOT NULL,
  tsbBgtKind varchar(10) NULL,
  tsbBgtYear int NULL,
  tsbBgtMonth int NULL,
  tsbPayeeKind varchar(1) NULL,
  tsbPayeeNo varchar(20) NULL,
  tsbPayeeName varchar(100) NULL,
  tsbOutlayYear int NULL,
  tsbOutlayCode varchar(20) NULL,
  tsbBgtSourceCode varchar(10) NULL,
  tsbAccKind varchar(10) NULL,
  tsbBizCode varchar(20) NULL,
  tsbMoney decimal(19,4) NULL,
  tsbMoney1 decimal(19,4) NULL,
  tsbMoneyTotal decimal(19,4) NULL,
  tsbMemo varchar(255) NULL,
  tsbContractDTime datetime NULL,
  tsbPlanCode varchar(20) NULL,
  tsbBgtDepCode varchar(20) NULL,
  tsbHostName varchar(100) NULL,
  tsbCaseKind varchar(10) NULL,
  tsbContractMoney decimal(19,4) NULL,
  inspect varchar(10) NULL,
  acmNo1 int NULL,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbDecideNo, tsbDecideSeq)
);

CREATE TABLE tsbPayee (
  tsbPayeeNo varchar(20) NOT NULL,
  tsbYear int NULL,
  tsbPayeeName varchar(100) NULL,
  tsbPayeeRoleNo varchar(10) NULL,
  tsbPayeePropertyNo varchar(10) NULL,
  tsbCityID varchar(10) NULL,
  tsbCityAreaNo varchar(10) NULL,
  tsbPayeeKind varchar(1) NULL,
  CreateDate datetime NULL,
  StopFlag varchar(1) NULL,
  StopDate datetime NULL,
  PRIMARY KEY (tsbPayeeNo)
);

CREATE TABLE tsbPayeeProperty (
  tsbPayeePropertyNo varchar(10) NOT NULL,
  tsbPayeePropertyName varchar(100) NULL,
  CreateDate datetime NULL,
  StopFlag varchar(1) NULL,
  StopDate datetime NULL,
  PRIMARY KEY (tsbPayeePropertyNo)
);

CREATE TABLE tsbPayeeRole (
  tsbPayeeRoleNo varchar(10) NOT NULL,
  tsbPayeeRoleName varchar(100) NULL,
  CreateDate datetime NULL,
  StopFlag varchar(1) NULL,
  StopDate datetime NULL,
  PRIMARY KEY (tsbPayeeRoleNo)
);

CREATE TABLE tsbCityArea (
  tsbCityID varchar(10) NOT NULL,
  tsbCityAreaNo varchar(10) NOT NULL,
  tsbCityAreaName varchar(50) NULL,
  CreateDate datetime NULL,
  StopFlag varchar(1) NULL,
  StopDate datetime NULL,
  PRIMARY KEY (tsbCityID, tsbCityAreaNo)
);

CREATE TABLE tsbCity (
  tsbCityID varchar(10) NOT NULL,
  tsbCityName varchar(50) NULL,
  CreateDate datetime NULL,
  StopFlag varchar(1) NULL,
  StopDate datetime NULL,
  tsbOrderNo int NULL,
  PRIMARY KEY (tsbCityID)
);

CREATE TABLE tsbPayeeGroupData (
  tsbPayeeNo varchar(20) NOT NULL,
  tsbPayeeGroupNo varchar(10) NOT NULL,
  PRIMARY KEY (tsbPayeeNo, tsbPayeeGroupNo)
);

CREATE TABLE tsbPayeeGroupName (
  tsbPayeeGroupNo varchar(10) NOT NULL,
  tsbPayeeGroupName varchar(100) NULL,
  CreateDate datetime NULL,
  StopFlag varchar(1) NULL,
  StopDate datetime NULL,
  PRIMARY KEY (tsbPayeeGroupNo)
);

CREATE TABLE actMain (
  acmYear int NOT NULL,
  acmNo int NOT NULL,
  acmMoney decimal(19,4) NULL,
  acmKidNum varchar(10) NULL,
  PRIMARY KEY (acmYear, acmNo)
);

CREATE TABLE actVisa (
  acmYear int NOT NULL,
  acmNo int NOT NULL,
  acvNo int NOT NULL,
  acvMoney decimal(19,4) NULL,
  PRIMARY KEY (acmYear, acmNo, acvNo)
);

CREATE TABLE actMain1 (
  acmYear int NOT NULL,
  acmNo int NOT NULL,
  acmNo1 int NOT NULL,
  acmDate datetime NULL,
  acmMonth int NULL,
  acmDay int NULL,
  acmMarkDate datetime NULL,
  acmMarkUnitNo varchar(6) NULL,
  acmMarkUserNo varchar(10) NULL,
  acmMoney decimal(19,4) NULL,
  acmMemo varchar(255) NULL,
  acmCreateUser varchar(20) NULL,
  acmCreateDTime datetime NULL,
  acmModifyDTime datetime NULL,
  acmModifyUser varchar(20) NULL,
  acmPassFlag varchar(1) NULL,
  acmPassDate datetime NULL,
  acmPassDTime datetime NULL,
  acmPassUser varchar(20) NULL,
  acmUnitPassFlag varchar(1) NULL,
  acmUnitPassDate datetime NULL,
  acmUnitPassDTime datetime NULL,
  acmUnitPassUser varchar(20) NULL,
  acmPayName varchar(100) NULL,
  acmKidNum varchar(10) NULL,
  acmWorkUnitNo varchar(6) NULL,
  acmWorkUserNo varchar(10) NULL,
  PRIMARY KEY (acmYear, acmNo, acmNo1)
);

CREATE TABLE actMain2 (
  acmYear int NOT NULL,
  acmNo int NOT NULL,
  acmNo1 int NOT NULL,
  acmNo2 int NOT NULL,
  acmDate datetime NULL,
  acmMonth int NULL,
  acmDay int NULL,
  acmMarkDate datetime NULL,
  acmMarkUnitNo varchar(6) NULL,
  acmMarkUserNo varchar(10) NULL,
  acmMoney decimal(19,4) NULL,
  acmMemo varchar(255) NULL,
  acmCreateUser varchar(20) NULL,
  acmCreateDTime datetime NULL,
  acmModifyDTime datetime NULL,
  acmModifyUser varchar(20) NULL,
  acmPassFlag varchar(1) NULL,
  acmPassDate datetime NULL,
  acmPassDTime datetime NULL,
  acmPassUser varchar(20) NULL,
  acmUnitPassFlag varchar(1) NULL,
  acmUnitPassDate datetime NULL,
  acmUnitPassDTime datetime NULL,
  acmUnitPassUser varchar(20) NULL,
  acmPayName varchar(100) NULL,
  acmProdCaseKind varchar(1) NULL,
  PRIMARY KEY (acmYear, acmNo, acmNo1, acmNo2)
);

CREATE TABLE actVisa1 (
  acmYear int NOT NULL,
  acmNo int NOT NULL,
  acvNo int NOT NULL,
  acmNo1 int NOT NULL,
  acvNo1 int NOT NULL,
  acvBgtYear int NULL,
  acvBgtMonth int NULL,
  acvOutlayYear int NULL,
  acvOutlayCode varchar(20) NULL,
  acvBgtSourceCode varchar(10) NULL,
  acvAccKind varchar(10) NULL,
  acvBizCode varchar(20) NULL,
  acvPrePayFlag varchar(1) NULL,
  acvMoney decimal(19,4) NULL,
  acvMemo varchar(255) NULL,
  acmNoPrv int NULL,
  acvBgtDepCode varchar(20) NULL,
  inspect varchar(10) NULL,
  PRIMARY KEY (acmYear, acmNo, acvNo, acmNo1, acvNo1)
);

CREATE TABLE actVisa2 (
  acmYear int NOT NULL,
  acmNo int NOT NULL,
  acvNo int NOT NULL,
  acmNo1 int NOT NULL,
  acvNo1 int NOT NULL,
  acmNo2 int NOT NULL,
  acvNo2 int NOT NULL,
  acvBgtYear int NULL,
  acvBgtMonth int NULL,
  acvOutlayYear int NULL,
  acvOutlayCode varchar(20) NULL,
  acvBgtSourceCode varchar(10) NULL,
  acvAccKind varchar(10) NULL,
  acvBizCode varchar(20) NULL,
  acvPrePayFlag varchar(1) NULL,
  acvMoney decimal(19,4) NULL,
  acvAdjustMoney decimal(19,4) NULL,
  acvMemo varchar(255) NULL,
  acmNoPrv int NULL,
  acvBgtDepCode varchar(20) NULL,
  inspect varchar(10) NULL,
  PRIMARY KEY (acmYear, acmNo, acvNo, acmNo1, acvNo1, acmNo2, acvNo2)
);

CREATE TABLE actWay (
  acwYear int NOT NULL,
  acwNo int NULL,
  PRIMARY KEY (acwYear)
);

-- ==== web start: menus and code tables (sysMenu, codPlanCode, codDepartName) ====
-- sysMenu: the sign-in stand-in's menus; mnuMode such as 'mod=2&RptMenuID=R01' (mod 2 may choose any work unit).
CREATE TABLE sysMenu (
  PK_MnuNo varchar(20) NOT NULL,
  mnuName nvarchar(50) NULL,
  mnuMode varchar(200) NULL,
  PRIMARY KEY (PK_MnuNo)
);

-- codPlanCode: plan codes per code version (ROC year); plnLevelEnd 99 marks a last-level code.
CREATE TABLE codPlanCode (
  codCodeVer int NOT NULL,
  plnPlanCode varchar(20) NOT NULL,
  plnPlanName nvarchar(100) NULL,
  plnLevel int NULL,
  plnLevelEnd int NULL,
  PRIMARY KEY (codCodeVer, plnPlanCode)
);

-- codDepartName: work units.
CREATE TABLE codDepartName (
  dptCode varchar(6) NOT NULL,
  dptName nvarchar(50) NULL,
  PRIMARY KEY (dptCode)
);

-- ==== Modify modules (codOutlayCodeT, codBgtOriginT, codAccKindNameT, codBizNameT, shareFunction01, DB.LSBAct stand-in) ====
-- Outlay codes by code version (year); oulKind 0 一般 / 1 補助 / 2 委辦 (shareFunction01.OutlayCodeKindEnum); oulBgtDepCode empty = every unit.
CREATE TABLE codOutlayCode (
  codCodeVer int NOT NULL,
  oulOutlayCode varchar(20) NOT NULL,
  oulOutlayName varchar(100) NULL,
  oulKind int NOT NULL DEFAULT 0,
  oulBgtDepCode varchar(20) NULL,
  PRIMARY KEY (codCodeVer, oulOutlayCode)
);

CREATE TABLE codBgtOrigin (
  orgCode varchar(10) NOT NULL,
  orgName varchar(100) NULL,
  PRIMARY KEY (orgCode)
);

CREATE TABLE codAccKindName (
  accKind varchar(10) NOT NULL,
  accKindName varchar(100) NULL,
  PRIMARY KEY (accKind)
);

CREATE TABLE codBizName (
  codCodeVer int NOT NULL,
  BizCode varchar(20) NOT NULL,
  BizName varchar(100) NULL,
  PRIMARY KEY (codCodeVer, BizCode)
);

-- Pre-payments (預撥) and payments (核銷) of a decision: a decision that has any may not be deleted.
CREATE TABLE tsbPrePay (
  tsbYear int NOT NULL,
  tsbApplyNo int NOT NULL,
  tsbDecideNo int NOT NULL,
  tsbPrePayNo int NOT NULL,
  tsbPrePayDate datetime NULL,
  tsbMoney decimal(19,4) NULL,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbDecideNo, tsbPrePayNo)
);

CREATE TABLE tsbPay (
  tsbYear int NOT NULL,
  tsbApplyNo int NOT NULL,
  tsbDecideNo int NOT NULL,
  tsbPayNo int NOT NULL,
  tsbPayDate datetime NULL,
  tsbMoney decimal(19,4) NULL,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbDecideNo, tsbPayNo)
);

-- The accounting system's budget allotted per year, month and outlay code (DB.LSBAct.DAT.CheckBudget stand-in).
CREATE TABLE actBudget (
  abgYear int NOT NULL,
  abgMonth int NOT NULL,
  abgOutlayCode varchar(20) NOT NULL,
  abgMoney decimal(19,4) NULL,
  PRIMARY KEY (abgYear, abgMonth, abgOutlayCode)
);
