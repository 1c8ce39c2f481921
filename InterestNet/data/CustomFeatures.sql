-- CustomFeatures.dat (CommonCentralData): the features (IntNetAppObj.Features) of each custom code, the
-- code GoyanurB.DLK gives a licence serial (0 when the serial is not listed). The standard editions have
-- no extra features, so no rows are shipped.
CREATE TABLE [DecCustom] ([CustCode] INT NOT NULL, [Feature] INT NOT NULL, [FeatDesc] VARCHAR(100) NOT NULL);
ALTER TABLE [DecCustom] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([CustCode], [Feature]);
