-- DMI.SAC (CommonCentralData): when the interest rates and the system data were last updated (the
-- licence never dates itself before the rates' update), and the update site per licence kind (DV: test,
-- LV: live; IN: single, SL: site licence), on this machine. Each stamp is its table's one row, keyed by itself so
-- that an update rewrites it in place.
CREATE TABLE [Interest_Update_TimeStamp] ([Year] INT NOT NULL, [Month] INT NOT NULL, [Day] INT NOT NULL, [Hour] INT NOT NULL, [Min] INT NOT NULL, [Sec] INT NOT NULL);
ALTER TABLE [Interest_Update_TimeStamp] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([Year], [Month], [Day], [Hour], [Min], [Sec]);
INSERT INTO [Interest_Update_TimeStamp] ([Year], [Month], [Day], [Hour], [Min], [Sec]) VALUES (2025, 12, 1, 0, 0, 0);
CREATE TABLE [IRSData_Update_TimeStamp] ([Year] INT NOT NULL, [Month] INT NOT NULL, [Day] INT NOT NULL, [Hour] INT NOT NULL, [Min] INT NOT NULL, [Sec] INT NOT NULL);
ALTER TABLE [IRSData_Update_TimeStamp] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([Year], [Month], [Day], [Hour], [Min], [Sec]);
INSERT INTO [IRSData_Update_TimeStamp] ([Year], [Month], [Day], [Hour], [Min], [Sec]) VALUES (2025, 12, 1, 0, 0, 0);
CREATE TABLE [Security_Access_Codes] ([Site_CD] VARCHAR(4) NOT NULL, [Site_Uri] VARCHAR(250) NOT NULL, [Site_UserName] VARCHAR(50) NOT NULL, [Site_PW] VARCHAR(50) NOT NULL, [Site_DownLoad_Dir] VARCHAR(250) NOT NULL);
ALTER TABLE [Security_Access_Codes] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([Site_CD]);
INSERT INTO [Security_Access_Codes] ([Site_CD], [Site_Uri], [Site_UserName], [Site_PW], [Site_DownLoad_Dir]) VALUES ('DVIN', 'http://127.0.0.1:8080', '', '', 'updates');
INSERT INTO [Security_Access_Codes] ([Site_CD], [Site_Uri], [Site_UserName], [Site_PW], [Site_DownLoad_Dir]) VALUES ('LVIN', 'http://127.0.0.1:8080', '', '', 'updates');
INSERT INTO [Security_Access_Codes] ([Site_CD], [Site_Uri], [Site_UserName], [Site_PW], [Site_DownLoad_Dir]) VALUES ('DVSL', 'http://127.0.0.1:8080', '', '', 'updates');
INSERT INTO [Security_Access_Codes] ([Site_CD], [Site_Uri], [Site_UserName], [Site_PW], [Site_DownLoad_Dir]) VALUES ('LVSL', 'http://127.0.0.1:8080', '', '', 'updates');
