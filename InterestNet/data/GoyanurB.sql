-- GoyanurB.DLK (CommonCentralData): serial numbers that are blocked, and the custom code of a serial
-- (its features in CustomFeatures.dat). None are shipped.
CREATE TABLE [SerialBlocked] ([Serial] VARCHAR(12) NOT NULL);
ALTER TABLE [SerialBlocked] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([Serial]);
CREATE TABLE [CustomCode] ([Serial] VARCHAR(12) NOT NULL, [Custcode] INT NOT NULL);
ALTER TABLE [CustomCode] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([Serial]);
