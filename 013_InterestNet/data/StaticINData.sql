-- StaticINData.dat (CommonCentralData): static decode tables, read only. Tax types are the IRS master file
-- tax (MFT) codes of the returns (the estimated-tax and deposit lists in IntNetAppObj use them), with the
-- due date of the return as months and day after the end of the tax period. Penalty numbers are those of
-- PenaltyType; run methods are those CommonSettingsUtil toggles. Tables without rows here are left empty.
CREATE TABLE [TaxType] ([TaxType] INT NOT NULL, [sDesc] VARCHAR(50) NOT NULL, [DueMonth] INT NOT NULL, [DueDay] INT NOT NULL, [JurCD] INT NOT NULL);
ALTER TABLE [TaxType] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([TaxType]);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (1, 'Form 941', 1, 30, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (2, 'Form 1120', 4, 15, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (5, 'Form 1041', 4, 15, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (6, 'Form 1065', 3, 15, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (10, 'Form 940', 1, 31, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (11, 'Form 943', 1, 31, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (16, 'Form 945', 1, 31, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (30, 'Form 1040', 4, 15, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (34, 'Form 990-T', 5, 15, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (44, 'Form 990-PF', 5, 15, 1);
INSERT INTO [TaxType] ([TaxType], [sDesc], [DueMonth], [DueDay], [JurCD]) VALUES (67, 'Form 990', 5, 15, 1);
CREATE TABLE [DecPenalty] ([PenCD] INT NOT NULL, [sDesc] VARCHAR(60) NOT NULL);
ALTER TABLE [DecPenalty] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([PenCD]);
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (100001, 'Failure to File (IRC 6651(a)(1))');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (100002, 'Failure to Pay (IRC 6651(a)(2))');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (100003, 'Failure to Pay (IRC 6651(a)(3))');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (101001, 'Estimated Tax Penalty - Corporate');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (101002, 'Estimated Tax Penalty - Individual');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (102001, 'Accuracy-Related Penalty (IRC 6662)');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (103005, 'Fraud Penalty (IRC 6663)');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (104001, 'Failure to Deposit - Form 941');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (104002, 'Failure to Deposit - Form 943');
INSERT INTO [DecPenalty] ([PenCD], [sDesc]) VALUES (104003, 'Failure to Deposit - Form 945');
CREATE TABLE [DecRunMeth] ([RMNo] INT NOT NULL, [sDesc] VARCHAR(100) NOT NULL, [Comments] VARCHAR(250) NOT NULL);
ALTER TABLE [DecRunMeth] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([RMNo]);
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (1, 'Calendar interest with no 7 day test', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (7, '7 day test of each single tran without netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (8, '7 day test of each single tran with netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (9, '7 day test by batch without netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (10, '7 day test by batch with netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (11, 'Total interest based on principal with netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (12, 'Total interest based on principal without netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (13, 'Total interest based on CB making the dates with netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (14, 'Total interest based on CB making the dates without netting', '');
INSERT INTO [DecRunMeth] ([RMNo], [sDesc], [Comments]) VALUES (15, 'Total interest based on FF making the dates without netting', '');
-- Exclusion codes: the transaction exclusion screen needs the row of code 0 (not excluded).
CREATE TABLE [DecExclude] ([ExclCD] INT NOT NULL, [ExclDesc] VARCHAR(60) NOT NULL);
ALTER TABLE [DecExclude] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ExclCD]);
INSERT INTO [DecExclude] ([ExclCD], [ExclDesc]) VALUES (0, '');
-- Module status codes as AATModNetStat sets them from the underpayment and overpayment states (code 2 is not set).
CREATE TABLE [ModStatus] ([ModStat] INT NOT NULL, [StatDesc] VARCHAR(60) NOT NULL, [AbbrDesc] VARCHAR(20) NOT NULL);
ALTER TABLE [ModStatus] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ModStat]);
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (0, 'Closed', 'C');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (1, 'Unsettled', 'U');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (3, 'Open', 'O');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (4, 'Underpayment Closed, Overpayment Open', 'C/O');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (5, 'Underpayment Open, Overpayment Closed', 'O/C');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (6, 'Underpayment Use, Overpayment Open', 'U/O');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (7, 'Underpayment Open, Overpayment Use', 'O/U');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (8, 'Use', 'U/U');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (9, 'Underpayment Closed, Overpayment Use', 'C/U');
INSERT INTO [ModStatus] ([ModStat], [StatDesc], [AbbrDesc]) VALUES (10, 'Underpayment Use, Overpayment Closed', 'U/C');
