-- TPSInternalData.dat (CommonCentralData/GALDANEX): the tables only GALDANEX (the transcript processing
-- plug-in) reads. OCRErrors: text the scan misreads (ErrorString) and what replaces it (Corrstring), in
-- ErrorNo order; none listed. pipecodes: the labels of the values on a transaction line (sLabel) and the
-- value code each is stored under (ValCD, its form in StaticINData ValCodes); none listed.
CREATE TABLE [OCRErrors] ([ErrorNo] INT NOT NULL, [ErrorString] VARCHAR(60) NOT NULL, [Corrstring] VARCHAR(60) NOT NULL);
CREATE TABLE [pipecodes] ([ValCD] INT NOT NULL, [sLabel] VARCHAR(40) NOT NULL);
