-- Rows of KBHelpGen.dit / KBHelpPrv.dit / KBHelpIRS.dit (HelpSystemData\Data). The tables are those of
-- DataVdb.KBFuncs.CreateNewVdb(file, true, 1). A document's file is HelpSystemData\KBHelp\<sFolder><sFile>.
INSERT INTO Docs VALUES (1, 100, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 'InterestNet Help', 'Help\', 'Introduction.pdf', 0);
INSERT INTO Docs VALUES (2, 100, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 'Computing Interest', 'Help\', 'Interest.pdf', 0);
INSERT INTO Docs VALUES (3, 100, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 'Penalties', 'Help\', 'Penalties.pdf', 0);
INSERT INTO Docs VALUES (5, 300, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 'Reference', 'Ref\', '', 0);
INSERT INTO Docs VALUES (6, 300, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 5, 'Day Counter', 'Ref\', 'DayCounter.pdf', 0);
INSERT INTO SeeAlso VALUES (2, 3, 1);
INSERT INTO SeeAlso VALUES (2, 6, 2);
INSERT INTO SeeAlso VALUES (3, 2, 1);
INSERT INTO TextSearch VALUES (1, 'introduction overview help');
INSERT INTO TextSearch VALUES (2, 'interest computation rates underpayment overpayment quarter');
INSERT INTO TextSearch VALUES (3, 'penalty penalties failure to file pay deposit');
INSERT INTO TextSearch VALUES (6, 'day counter days between dates interest');
INSERT INTO SysF1Link VALUES (1400, '3', 2);
INSERT INTO SysF1Link VALUES (1500, '2', 1);
INSERT INTO F1DecScreens VALUES (1400, 'Data File Sanitizer');
INSERT INTO F1DecScreens VALUES (1500, 'Interest Computation');
