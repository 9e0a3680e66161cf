-- Data the rest of the system would hold, loaded at the start (scripts/db.sh) after db/schema.sql. Sections: -- ==== <module> ====

-- ==== web start: menus, code tables, applications, decisions, payees ====
-- Menus of the sign-in stand-in: M01 mode 2 (any work unit, marks passed), M02 mode 1 (own unit only).
INSERT INTO sysMenu (PK_MnuNo, mnuName, mnuMode) VALUES
('M01', N'核定作業(管理)', 'mod=2&RptMenuID=R01'),
('M02', N'核定作業', 'mod=1&RptMenuID=R02');

INSERT INTO codDepartName (dptCode, dptName) VALUES
('A01', N'企劃處'),
('A02', N'工務處'),
('A03', N'會計室');

INSERT INTO codPlanCode (codCodeVer, plnPlanCode, plnPlanName, plnLevel, plnLevelEnd) VALUES
(114, '1', N'一般行政', 1, 1),
(114, '11', N'行政業務', 2, 99),
(115, '1', N'一般行政', 1, 1),
(115, '11', N'行政業務', 2, 99),
(115, '12', N'資訊業務', 2, 99),
(115, '2', N'補助計畫', 1, 1),
(115, '21', N'地方補助', 2, 99),
(115, '22', N'社團補助', 2, 99);

-- Approved applications (tsbPassFlag '1', kind 'Case') of year 115; 13 is not approved, 14 another kind, 115 of year 114.
INSERT INTO tsbApply (tsbYear, tsbApplyNo, tsbTSBYear, tsbTrustSubsidyName, tsbKindNum, tsbKindID, tsbPlanCode, tsbBgtYear, tsbBgtMonth,
  tsbBgtUnitNo, tsbApplyWordNum, tsbLastApplyWordNum, tsbMarkDate, tsbMarkUnitNo, tsbMarkUserNo, tsbWorkUnitNo, tsbWorkUserNo, tsbMoney,
  tsbMemo, tsbSubMemo, tsbCreateDTime, tsbCreateUser, tsbPassFlag, tsbPassDTime, tsbPassUser, IsTransfer, IsInterest) VALUES
(115, 1, 115, N'社區活動補助', 'Case', '1', '21', 115, 1, 'A01', '1150001', '', '2026-01-05', 'A01', N'王小明', 'A01', N'王小明', 100000, N'社區活動', NULL, '2026-01-05', N'王小明', '1', '2026-01-06', N'林主任', '0', '0'),
(115, 2, 115, N'道路修繕補助', 'Case', '1', '21', 115, 1, 'A02', '1150002', '1140015', '2026-01-12', 'A02', N'陳大同', 'A02', N'陳大同', 250000, N'道路修繕', NULL, '2026-01-12', N'陳大同', '1', '2026-01-13', N'林主任', '0', '0'),
(115, 3, 115, N'資訊設備採購', 'Case', '1', '12', 115, 2, 'A01', '1150003', '', '2026-02-03', 'A01', N'王小明', 'A01', N'王小明', 80000, N'設備採購', NULL, '2026-02-03', N'王小明', '1', '2026-02-04', N'林主任', '0', '0'),
(115, 4, 115, N'社團年會補助', 'Case', '1', '22', 115, 2, 'A02', '1150004', '', '2026-02-10', 'A02', N'陳大同', 'A02', N'陳大同', 60000, N'社團年會', NULL, '2026-02-10', N'陳大同', '1', '2026-02-11', N'林主任', '0', '0'),
(115, 5, 115, N'行政業務委辦', 'Case', '1', '11', 115, 3, 'A01', '1150005', '', '2026-03-02', 'A01', N'王小明', 'A01', N'王小明', 45000, N'委辦', NULL, '2026-03-02', N'王小明', '1', '2026-03-03', N'林主任', '0', '0'),
(115, 6, 115, N'橋樑檢測補助', 'Case', '1', '21', 115, 3, 'A02', '1150006', '', '2026-03-09', 'A02', N'陳大同', 'A02', N'陳大同', 300000, N'橋樑檢測', NULL, '2026-03-09', N'陳大同', '1', '2026-03-10', N'林主任', '0', '0'),
(115, 7, 115, N'文化節活動補助', 'Case', '1', '22', 115, 3, 'A01', '1150007', '', '2026-03-16', 'A01', N'王小明', 'A01', N'王小明', 120000, N'文化節', NULL, '2026-03-16', N'王小明', '1', '2026-03-17', N'林主任', '0', '0'),
(115, 8, 115, N'排水改善補助', 'Case', '1', '21', 115, 4, 'A02', '1150008', '', '2026-04-01', 'A02', N'陳大同', 'A02', N'陳大同', 500000, N'排水改善', NULL, '2026-04-01', N'陳大同', '1', '2026-04-02', N'林主任', '0', '0'),
(115, 9, 115, N'網站維護委辦', 'Case', '1', '12', 115, 4, 'A01', '1150009', '', '2026-04-07', 'A01', N'王小明', 'A01', N'王小明', 70000, N'網站維護', NULL, '2026-04-07', N'王小明', '1', '2026-04-08', N'林主任', '0', '0'),
(115, 10, 115, N'志工訓練補助', 'Case', '1', '22', 115, 4, 'A02', '1150010', '', '2026-04-14', 'A02', N'陳大同', 'A02', N'陳大同', 30000, N'志工訓練', NULL, '2026-04-14', N'陳大同', '1', '2026-04-15', N'林主任', '0', '0'),
(115, 11, 115, N'環境清潔補助', 'Case', '1', '21', 115, 5, 'A01', '1150011', '', '2026-05-04', 'A01', N'王小明', 'A01', N'王小明', 90000, N'環境清潔', NULL, '2026-05-04', N'王小明', '1', '2026-05-05', N'林主任', '0', '0'),
(115, 12, 115, N'公文系統委辦', 'Case', '1', '11', 115, 5, 'A01', '1150012', '', '2026-05-11', 'A01', N'王小明', 'A01', N'王小明', 55000, N'公文系統', NULL, '2026-05-11', N'王小明', '1', '2026-05-12', N'林主任', '0', '0'),
(115, 13, 115, N'未核准案件', 'Case', '1', '21', 115, 5, 'A01', '1150013', '', '2026-05-18', 'A01', N'王小明', 'A01', N'王小明', 10000, N'未核准', NULL, '2026-05-18', N'王小明', '0', NULL, NULL, '0', '0'),
(115, 14, 115, N'其他類案件', 'Other', '1', '21', 115, 5, 'A01', '1150014', '', '2026-05-18', 'A01', N'王小明', 'A01', N'王小明', 10000, N'其他類', NULL, '2026-05-18', N'王小明', '1', '2026-05-19', N'林主任', '0', '0'),
(114, 1, 114, N'前年度案件', 'Case', '1', '11', 114, 6, 'A01', '1140001', '', '2025-06-02', 'A01', N'王小明', 'A01', N'王小明', 20000, N'前年度', NULL, '2025-06-02', N'王小明', '1', '2025-06-03', N'林主任', '0', '0');

-- Application detail lines: one per application, 2 has two.
INSERT INTO tsbApplyDtl (tsbYear, tsbApplyNo, tsbApplySeq, tsbBgtYear, tsbBgtMonth, tsbOutlayYear, tsbOutlayCode, tsbBgtSourceCode,
  tsbAccKind, tsbBizCode, tsbMoney, tsbMemo, tsbPlanCode, tsbBgtDepCode) VALUES
(115, 1, 1, 115, 1, 115, '41', '1', '1', '01', 100000, N'社區活動', '21', 'A01'),
(115, 2, 1, 115, 1, 115, '41', '1', '1', '01', 150000, N'道路修繕一', '21', 'A02'),
(115, 2, 2, 115, 1, 115, '41', '1', '1', '01', 100000, N'道路修繕二', '21', 'A02'),
(115, 3, 1, 115, 2, 115, '31', '1', '1', '02', 80000, N'設備採購', '12', 'A01'),
(115, 4, 1, 115, 2, 115, '41', '1', '1', '03', 60000, N'社團年會', '22', 'A02'),
(115, 5, 1, 115, 3, 115, '21', '1', '1', '02', 45000, N'委辦', '11', 'A01'),
(115, 6, 1, 115, 3, 115, '41', '1', '1', '01', 300000, N'橋樑檢測', '21', 'A02'),
(115, 7, 1, 115, 3, 115, '41', '1', '1', '03', 120000, N'文化節', '22', 'A01'),
(115, 8, 1, 115, 4, 115, '41', '1', '1', '01', 500000, N'排水改善', '21', 'A02'),
(115, 9, 1, 115, 4, 115, '21', '1', '1', '02', 70000, N'網站維護', '12', 'A01'),
(115, 10, 1, 115, 4, 115, '41', '1', '1', '03', 30000, N'志工訓練', '22', 'A02'),
(115, 11, 1, 115, 5, 115, '41', '1', '1', '01', 90000, N'環境清潔', '21', 'A01'),
(115, 12, 1, 115, 5, 115, '21', '1', '1', '02', 55000, N'公文系統', '11', 'A01'),
(115, 13, 1, 115, 5, 115, '41', '1', '1', '01', 10000, N'未核准', '21', 'A01'),
(115, 14, 1, 115, 5, 115, '41', '1', '1', '01', 10000, N'其他類', '21', 'A01'),
(114, 1, 1, 114, 6, 114, '21', '1', '1', '02', 20000, N'前年度', '11', 'A01');

-- Decisions: 1 (passed), 2 (two decisions, the second not passed), 3 (not passed, decided by A01 for an A01 case),
-- 4 (an A02 application decided by A01), 5 and 6 (not passed). 7..12 have no decision yet.
INSERT INTO tsbDecide (tsbYear, tsbApplyNo, tsbDecideNo, tsbDecideDate, tsbMarkUnitNo, tsbMarkUserNo, tsbWorkUnitNo, tsbWorkUserNo,
  tsbMoney, tsbMemo, tsbSubMemo, tsbCreateDTime, tsbCreateUser, tsbModifyDTime, tsbModifyUser, tsbPassFlag, tsbPassDTime, tsbPassUser, tsbDecideFlag) VALUES
(115, 1, 1, '2026-01-20', 'A01', N'王小明', 'A01', N'王小明', 100000, N'社區活動核定', NULL, '2026-01-20', N'王小明', NULL, NULL, '1', '2026-01-21', N'林主任', '1'),
(115, 2, 1, '2026-01-25', 'A02', N'陳大同', 'A02', N'陳大同', 150000, N'道路修繕第一次核定', NULL, '2026-01-25', N'陳大同', NULL, NULL, '1', '2026-01-26', N'林主任', '1'),
(115, 2, 2, '2026-02-20', 'A02', N'陳大同', 'A02', N'陳大同', 100000, N'道路修繕第二次核定', NULL, '2026-02-20', N'陳大同', NULL, NULL, '0', NULL, NULL, '1'),
(115, 3, 1, '2026-02-18', 'A01', N'王小明', 'A01', N'王小明', 80000, N'設備採購核定', NULL, '2026-02-18', N'王小明', NULL, NULL, '0', NULL, NULL, '1'),
(115, 4, 1, '2026-02-24', 'A01', N'王小明', 'A01', N'王小明', 60000, N'社團年會核定', NULL, '2026-02-24', N'王小明', NULL, NULL, '0', NULL, NULL, '1'),
(115, 5, 1, '2026-03-12', 'A01', N'王小明', 'A01', N'王小明', 45000, N'委辦核定', NULL, '2026-03-12', N'王小明', NULL, NULL, '0', NULL, NULL, '1'),
(115, 6, 1, '2026-03-20', 'A02', N'陳大同', 'A02', N'陳大同', 300000, N'橋樑檢測核定', NULL, '2026-03-20', N'陳大同', NULL, NULL, '0', NULL, NULL, '1');

INSERT INTO tsbDecideDtl (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq, tsbBgtKind, tsbBgtYear, tsbBgtMonth, tsbPayeeKind,
  tsbPayeeNo, tsbPayeeName, tsbOutlayYear, tsbOutlayCode, tsbBgtSourceCode, tsbAccKind, tsbBizCode, tsbMoney, tsbMoney1, tsbMoneyTotal,
  tsbMemo, tsbContractDTime, tsbPlanCode, tsbBgtDepCode, tsbHostName, tsbCaseKind, tsbContractMoney, inspect, acmNo1) VALUES
(115, 1, 1, 1, 1, '1', 115, 1, '1', 'P001', N'東區社區發展協會', 115, '41', '1', '1', '01', 100000, 0, 100000, N'社區活動', '2026-01-20', '21', 'A01', N'東區社區發展協會', '1', 100000, NULL, 1),
(115, 2, 1, 1, 1, '1', 115, 1, '1', 'P002', N'大同營造有限公司', 115, '41', '1', '1', '01', 150000, 0, 150000, N'道路修繕一', '2026-01-25', '21', 'A02', N'大同營造有限公司', '1', 150000, NULL, 1),
(115, 2, 2, 2, 2, '1', 115, 1, '1', 'P002', N'大同營造有限公司', 115, '41', '1', '1', '01', 100000, 0, 100000, N'道路修繕二', '2026-02-20', '21', 'A02', N'大同營造有限公司', '1', 100000, NULL, 2),
(115, 3, 1, 1, 1, '1', 115, 2, '1', 'P003', N'資通科技股份有限公司', 115, '31', '1', '1', '02', 80000, 0, 80000, N'設備採購', '2026-02-18', '12', 'A01', N'資通科技股份有限公司', '1', 80000, NULL, 1),
(115, 4, 1, 1, 1, '1', 115, 2, '1', 'P004', N'青年志工協會', 115, '41', '1', '1', '03', 60000, 0, 60000, N'社團年會', '2026-02-24', '22', 'A02', N'青年志工協會', '1', 60000, NULL, 1),
(115, 5, 1, 1, 1, '1', 115, 3, '1', 'P003', N'資通科技股份有限公司', 115, '21', '1', '1', '02', 45000, 0, 45000, N'委辦', '2026-03-12', '11', 'A01', N'資通科技股份有限公司', '1', 45000, NULL, 1),
(115, 6, 1, 1, 1, '1', 115, 3, '1', 'P002', N'大同營造有限公司', 115, '41', '1', '1', '01', 300000, 0, 300000, N'橋樑檢測', '2026-03-20', '21', 'A02', N'大同營造有限公司', '1', 300000, NULL, 1);

-- Accounting rows of the decisions (actMain2: acmNo1 0, acmNo2 = tsbDecideSeq; actMain1: acmNo1 = tsbDecideSeq).
INSERT INTO actMain2 (acmYear, acmNo, acmNo1, acmNo2, acmDate, acmMonth, acmDay, acmMarkDate, acmMarkUnitNo, acmMarkUserNo, acmMoney, acmMemo,
  acmPassFlag, acmPassDate, acmPassDTime, acmPassUser, acmUnitPassFlag, acmPayName) VALUES
(115, 1, 0, 1, '2026-01-20', 1, 20, '2026-01-20', 'A01', N'王小明', 100000, N'社區活動', '1', '2026-01-21', '2026-01-21', N'林主任', '1', N'東區社區發展協會'),
(115, 2, 0, 1, '2026-01-25', 1, 25, '2026-01-25', 'A02', N'陳大同', 150000, N'道路修繕一', '1', '2026-01-26', '2026-01-26', N'林主任', '1', N'大同營造有限公司'),
(115, 2, 0, 2, '2026-02-20', 2, 20, '2026-02-20', 'A02', N'陳大同', 100000, N'道路修繕二', '0', NULL, NULL, NULL, '0', N'大同營造有限公司'),
(115, 3, 0, 1, '2026-02-18', 2, 18, '2026-02-18', 'A01', N'王小明', 80000, N'設備採購', '0', NULL, NULL, NULL, '0', N'資通科技股份有限公司'),
(115, 4, 0, 1, '2026-02-24', 2, 24, '2026-02-24', 'A01', N'王小明', 60000, N'社團年會', '0', NULL, NULL, NULL, '0', N'青年志工協會'),
(115, 5, 0, 1, '2026-03-12', 3, 12, '2026-03-12', 'A01', N'王小明', 45000, N'委辦', '0', NULL, NULL, NULL, '0', N'資通科技股份有限公司'),
(115, 6, 0, 1, '2026-03-20', 3, 20, '2026-03-20', 'A02', N'陳大同', 300000, N'橋樑檢測', '0', NULL, NULL, NULL, '0', N'大同營造有限公司');

INSERT INTO actMain1 (acmYear, acmNo, acmNo1, acmDate, acmMonth, acmDay, acmMarkDate, acmMarkUnitNo, acmMarkUserNo, acmMoney, acmMemo,
  acmPassFlag, acmPassDate, acmPassDTime, acmPassUser, acmUnitPassFlag, acmPayName, acmWorkUnitNo, acmWorkUserNo) VALUES
(115, 1, 1, '2026-01-20', 1, 20, '2026-01-20', 'A01', N'王小明', 100000, N'社區活動', '1', '2026-01-21', '2026-01-21', N'林主任', '1', N'東區社區發展協會', 'A01', N'王小明'),
(115, 2, 1, '2026-01-25', 1, 25, '2026-01-25', 'A02', N'陳大同', 150000, N'道路修繕一', '1', '2026-01-26', '2026-01-26', N'林主任', '1', N'大同營造有限公司', 'A02', N'陳大同'),
(115, 2, 2, '2026-02-20', 2, 20, '2026-02-20', 'A02', N'陳大同', 100000, N'道路修繕二', '0', NULL, NULL, NULL, '0', N'大同營造有限公司', 'A02', N'陳大同'),
(115, 3, 1, '2026-02-18', 2, 18, '2026-02-18', 'A01', N'王小明', 80000, N'設備採購', '0', NULL, NULL, NULL, '0', N'資通科技股份有限公司', 'A01', N'王小明'),
(115, 4, 1, '2026-02-24', 2, 24, '2026-02-24', 'A01', N'王小明', 60000, N'社團年會', '0', NULL, NULL, NULL, '0', N'青年志工協會', 'A01', N'王小明'),
(115, 5, 1, '2026-03-12', 3, 12, '2026-03-12', 'A01', N'王小明', 45000, N'委辦', '0', NULL, NULL, NULL, '0', N'資通科技股份有限公司', 'A01', N'王小明'),
(115, 6, 1, '2026-03-20', 3, 20, '2026-03-20', 'A02', N'陳大同', 300000, N'橋樑檢測', '0', NULL, NULL, NULL, '0', N'大同營造有限公司', 'A02', N'陳大同');

-- Payees the decisions pay, with the role, property, city and group codes they name.
INSERT INTO tsbPayeeRole (tsbPayeeRoleNo, tsbPayeeRoleName, CreateDate, StopFlag) VALUES
('R1', N'民間團體', '2025-01-01', '0'),
('R2', N'廠商', '2025-01-01', '0');
INSERT INTO tsbPayeeProperty (tsbPayeePropertyNo, tsbPayeePropertyName, CreateDate, StopFlag) VALUES
('1', N'法人', '2025-01-01', '0');
INSERT INTO tsbCity (tsbCityID, tsbCityName, CreateDate, StopFlag, tsbOrderNo) VALUES
('C01', N'臺北市', '2025-01-01', '0', 1),
('C02', N'新北市', '2025-01-01', '0', 2);
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName, CreateDate, StopFlag) VALUES
('C01', '01', N'中正區', '2025-01-01', '0'),
('C02', '01', N'板橋區', '2025-01-01', '0');
INSERT INTO tsbPayeeGroupName (tsbPayeeGroupNo, tsbPayeeGroupName, CreateDate, StopFlag) VALUES
('G1', N'社區團體', '2025-01-01', '0'),
('G2', N'工程廠商', '2025-01-01', '0');
INSERT INTO tsbPayee (tsbPayeeNo, tsbYear, tsbPayeeName, tsbPayeeRoleNo, tsbPayeePropertyNo, tsbCityID, tsbCityAreaNo, tsbPayeeKind, CreateDate, StopFlag) VALUES
('P001', 115, N'東區社區發展協會', 'R1', '1', 'C01', '01', '1', '2025-01-01', '0'),
('P002', 115, N'大同營造有限公司', 'R2', '1', 'C02', '01', '1', '2025-01-01', '0'),
('P003', 115, N'資通科技股份有限公司', 'R2', '1', 'C01', '01', '1', '2025-01-01', '0'),
('P004', 115, N'青年志工協會', 'R1', '1', 'C02', '01', '1', '2025-01-01', '0');
INSERT INTO tsbPayeeGroupData (tsbPayeeNo, tsbPayeeGroupNo) VALUES
('P001', 'G1'),
('P002', 'G2'),
('P003', 'G2'),
('P004', 'G1');

-- ==== tsbCityT, tsbPayeeRoleT, tsbPayeeGroupNameT: more payees for Payee.aspx / Payee2.aspx (14 in all, 2 pages of 10) ====
INSERT INTO tsbPayeeRole (tsbPayeeRoleNo, tsbPayeeRoleName, CreateDate, StopFlag) VALUES
('R3', N'地方政府', '2025-01-01', '0');
INSERT INTO tsbPayeeProperty (tsbPayeePropertyNo, tsbPayeePropertyName, CreateDate, StopFlag) VALUES
('2', N'機關', '2025-01-01', '0');
INSERT INTO tsbCity (tsbCityID, tsbCityName, CreateDate, StopFlag, tsbOrderNo) VALUES
('C03', N'臺中市', '2025-01-01', '0', 3);
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName, CreateDate, StopFlag) VALUES
('C01', '02', N'大安區', '2025-01-01', '0'),
('C03', '01', N'西屯區', '2025-01-01', '0');
INSERT INTO tsbPayeeGroupName (tsbPayeeGroupNo, tsbPayeeGroupName, CreateDate, StopFlag) VALUES
('G3', N'公部門', '2025-01-01', '0');
INSERT INTO tsbPayee (tsbPayeeNo, tsbYear, tsbPayeeName, tsbPayeeRoleNo, tsbPayeePropertyNo, tsbCityID, tsbCityAreaNo, tsbPayeeKind, CreateDate, StopFlag) VALUES
('P005', 115, N'臺北市政府', 'R3', '2', 'C01', '01', '1', '2025-01-01', '0'),
('P006', 115, N'新北市政府', 'R3', '2', 'C02', '01', '1', '2025-01-01', '0'),
('P007', 115, N'臺中市政府', 'R3', '2', 'C03', '01', '1', '2025-01-01', '0'),
('P008', 115, N'西區社區發展協會', 'R1', '1', 'C01', '02', '2', '2025-01-01', '0'),
('P009', 115, N'板橋社區發展協會', 'R1', '1', 'C02', '01', '2', '2025-01-01', '0'),
('P010', 115, N'中港社區發展協會', 'R1', '1', 'C03', '01', '2', '2025-01-01', '0'),
('P011', 115, N'安泰營造有限公司', 'R2', '1', 'C01', '02', '3', '2025-01-01', '0'),
('P012', 115, N'中興工程股份有限公司', 'R2', '1', 'C03', '01', '3', '2025-01-01', '0'),
('P013', 115, N'長青志工協會', 'R1', '1', 'C03', '01', '2', '2025-01-01', '0'),
('P014', 115, N'宏達資訊有限公司', 'R2', '1', 'C02', '01', '3', '2025-01-01', '1');
INSERT INTO tsbPayeeGroupData (tsbPayeeNo, tsbPayeeGroupNo) VALUES
('P005', 'G3'),
('P006', 'G3'),
('P007', 'G3'),
('P008', 'G1'),
('P009', 'G1'),
('P010', 'G1'),
('P011', 'G2'),
('P012', 'G2'),
('P013', 'G1');

-- ==== Modify modules: outlay codes, budget origins, account kinds, business codes, the accounting system's signed rows and budget ====
-- Outlay codes: a line's dropdown offers its code and the codes that start with it (oulKind 0 一般, 1 補助, 2 委辦; 4103 for unit A02 only).
INSERT INTO codOutlayCode (codCodeVer, oulOutlayCode, oulOutlayName, oulKind, oulBgtDepCode) VALUES
(114, '21', N'委辦費', 2, NULL), (114, '31', N'設備及投資', 0, NULL), (114, '41', N'補助及捐助', 1, NULL),
(115, '21', N'委辦費', 2, NULL), (115, '2101', N'資訊委辦', 2, NULL), (115, '31', N'設備及投資', 0, NULL), (115, '3101', N'資訊設備', 0, NULL),
(115, '41', N'補助及捐助', 1, NULL), (115, '4101', N'對地方政府之補助', 1, NULL), (115, '4102', N'對民間團體之補助', 1, NULL),
(115, '4103', N'對社團之補助', 1, 'A02'), (115, '0251', N'委辦費(研究)', 2, NULL), (115, '28', N'研究計畫', 0, NULL), (115, '281', N'專題研究', 0, NULL);

INSERT INTO codBgtOrigin (orgCode, orgName) VALUES ('1', N'公務預算'), ('2', N'基金預算');
INSERT INTO codAccKindName (accKind, accKindName) VALUES ('1', N'歲出'), ('2', N'歲入');
INSERT INTO codBizName (codCodeVer, BizCode, BizName) VALUES
(114, '01', N'社區發展'), (114, '02', N'行政資訊'), (114, '03', N'社團輔導'),
(115, '01', N'社區發展'), (115, '02', N'行政資訊'), (115, '03', N'社團輔導');

-- The accounting system's signed rows of each approved application (actMain / actVisa, one per application line).
INSERT INTO actMain (acmYear, acmNo, acmMoney, acmKidNum) SELECT tsbYear, tsbApplyNo, tsbMoney, 'TCase' FROM tsbApply WHERE tsbPassFlag = '1';
INSERT INTO actVisa (acmYear, acmNo, acvNo, acvMoney)
SELECT D.tsbYear, D.tsbApplyNo, D.tsbApplySeq, D.tsbMoney FROM tsbApplyDtl D JOIN tsbApply A ON A.tsbYear = D.tsbYear AND A.tsbApplyNo = D.tsbApplyNo WHERE A.tsbPassFlag = '1';

-- Budget allotted in January of year 115 per outlay code (budget checks of Modify.aspx).
INSERT INTO actBudget (abgYear, abgMonth, abgOutlayCode, abgMoney) VALUES
(115, 1, '21', 1000000), (115, 1, '2101', 300000), (115, 1, '31', 500000), (115, 1, '3101', 200000), (115, 1, '41', 3000000),
(115, 1, '4101', 1000000), (115, 1, '4102', 1000000), (115, 1, '4103', 500000), (115, 1, '0251', 300000), (115, 1, '28', 300000), (115, 1, '281', 300000);

-- A pre-payment of application 1's decision and a payment of application 2's first decision: neither decision may be deleted.
INSERT INTO tsbPrePay (tsbYear, tsbApplyNo, tsbDecideNo, tsbPrePayNo, tsbPrePayDate, tsbMoney) VALUES (115, 1, 1, 1, '2026-02-01', 50000);
INSERT INTO tsbPay (tsbYear, tsbApplyNo, tsbDecideNo, tsbPayNo, tsbPayDate, tsbMoney) VALUES (115, 2, 1, 1, '2026-03-01', 150000);
