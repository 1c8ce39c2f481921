-- IN_WebServEP.dat (CommonLocalData/IntNet/IRS): the IRS web service endpoints the import screen offers, the first
-- with Production 1 chosen; here only this machine's IRS service stand-in. LapCutOff without rows: no LAP cut-off
-- date, so no fallback to the LAP service.
CREATE TABLE [Endpoints] ([Name] VARCHAR(50) NOT NULL, [Endpoint] VARCHAR(255) NOT NULL, [Production] INT NOT NULL);
INSERT INTO [Endpoints] ([Name], [Endpoint], [Production]) VALUES ('Local', 'http://127.0.0.1:8090/GetRawString', 1);
CREATE TABLE [LapCutOff] ([LapCutOffDate] DATETIME);
