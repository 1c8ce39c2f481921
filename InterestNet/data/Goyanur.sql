-- Goyanur.DLK (CommonCentralData): licence data read by LicenseProcessing. SerialMaster lists the serial
-- numbers keys are issued for (none are shipped: no key is made here); License holds the licence
-- agreement shown for each edition (LicCode = the system version, Ver1).
CREATE TABLE [SerialMaster] ([Serial] VARCHAR(12) NOT NULL);
ALTER TABLE [SerialMaster] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([Serial]);
CREATE TABLE [License] ([LicCode] INT NOT NULL, [LicAgrmt] VARCHAR(4000) NOT NULL);
ALTER TABLE [License] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([LicCode]);
INSERT INTO [License] ([LicCode], [LicAgrmt]) VALUES (0, 'END USER LICENSE AGREEMENT - InterestNet Free.  This software is licensed, not sold.  You may install and use it to compute interest for your own records.  It is provided as is, without warranty of any kind.');
INSERT INTO [License] ([LicCode], [LicAgrmt]) VALUES (3, 'END USER LICENSE AGREEMENT - InterestNet Large Corp.  This software is licensed, not sold, for use by the licensee named on the licence key.  It is provided as is, without warranty of any kind.');
INSERT INTO [License] ([LicCode], [LicAgrmt]) VALUES (5, 'END USER LICENSE AGREEMENT - InterestNet IRS Systems.  This software is licensed, not sold, for use by the licensee named on the licence key.  It is provided as is, without warranty of any kind.');
INSERT INTO [License] ([LicCode], [LicAgrmt]) VALUES (7, 'END USER LICENSE AGREEMENT - InterestNet Unlimited.  This software is licensed, not sold, for use by the licensee named on the licence key.  It is provided as is, without warranty of any kind.');
INSERT INTO [License] ([LicCode], [LicAgrmt]) VALUES (8, 'END USER LICENSE AGREEMENT - InterestNet Pro.  This software is licensed, not sold, for use by the licensee named on the licence key.  It is provided as is, without warranty of any kind.');
