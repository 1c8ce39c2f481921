-- LocalSettings.dit (CommonLocalData\IntNet): the knowledge-base data path ("NoKnowledgeBase": help only) and the
-- window place KB saves on closing.
CREATE TABLE DataPath (DataPath VarChar(250) NOT NULL, SerialNo VarChar(50) NOT NULL, iVer Int NOT NULL, iRel VarChar(25) NOT NULL);
CREATE TABLE ScreenLocation (LocationID Int NOT NULL, Top Int NOT NULL, Left Int NOT NULL, Width Int, Height Int);
INSERT INTO DataPath (DataPath, SerialNo, iVer, iRel) VALUES ('NoKnowledgeBase', '', 0, '');
