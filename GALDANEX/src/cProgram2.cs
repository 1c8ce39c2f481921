/*
 * Parses the first-page header of a transcript text into rows of the dataset from
 * App.InitProgram2DataSet, then asks the user to confirm what was read. Go splits the text into
 * lines and, for each line beginning "PAGE NO-0001", walks forward through the account, type, name
 * and address lines, checking the gap between each pair. On a bad gap it shows a message, records
 * the error through FpS and the parent form's status string, and returns a stop string. The
 * address block between CAFirst and CALast is split into name, street, city line and an optional
 * location address according to how many lines it holds, with GetCycleCityStateZip cutting each
 * city line. Go returns "OK" only when nothing failed and the user accepted the report or the form
 * skips that check.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX
{
    /// <summary>
    /// Description of Program2.
    /// </summary>
    class cProgram2
      {
        /// <summary>
        /// Index of the file being parsed. It stays -1 until Go stores its argument, and is passed
        /// on as FileNumber+1 so error records count files from one.
        /// </summary>
        private int FileNumber = -1;
        private cConfiguration UC;
        private Form1Main ParentForm; 
        /// <summary>
        /// Index in the split lines of the account-number line, kept so it can be written as the
        /// last column of the dataset row.
        /// </summary>
        private int RunDateLine;
        /// <summary>
        /// Replaced with a fresh dataset on every Go call, so rows from an earlier call do not
        /// carry over.
        /// </summary>
        public DataSet Program2DataSet;
        /// <summary>
        /// Index of the first line after the TAX MODULE / ENTITY / REQUESTED marker, which is where
        /// the company name line starts.
        /// </summary>
        private int CAFirst;
        /// <summary>
        /// Index of the line just above the TC07X / TCO7X / PRIOR NAME CONTROL marker, which is the
        /// last line of the client address block.
        /// </summary>
        private int CALast;

        /// <summary>
        /// Only stores the parent form and the configuration; all parsing state is set later by Go.
        /// </summary>
        public cProgram2(Form1Main parentform, cConfiguration uc)
        {  
            //cConfigurations                                                        
            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// Returns "OK" on success, otherwise "STOP" or "Stop" after showing a message. TextFile is
        /// only read: Split builds a separate array, so edits made to str below never reach the
        /// caller's string.
        /// </summary>
        public String Go(int fileNumber, ref string TextFile, UIErrSp FpS, String Tin)
        {
            // Split the Text into an Array
            
            FileNumber = fileNumber;
            
            // Splitting on '\n' alone leaves any '\r' at the end of each line, which is why later
            // trims include '\r' or trim the whole line.
            char[] delimiterChars = { '\n' };
            // Each step below works on indexes into this array, and the loop index i is moved
            // forward by the steps, so one pass covers the whole text.
            string[] str = TextFile.Split(delimiterChars);

            int i;
            int p;
            // Holds a label for the current stage; the outer catch puts it into the exception
            // message so the user can see where parsing stopped.
            string currentLine = "";
            bool page1Found = false;

            // This gets the datastucture that holds all of the dataset info.
            this.Program2DataSet = App.InitProgram2DataSet();

            // Main Processing
            try
            {                
                // Step 1 - Search (pass 1)
                for (i = 0; i < str.Length; i++)
                {
                    // Every line is compared after trimming, so leading spaces before "PAGE
                    // NO-0001" do not prevent a match. Each matching line adds one row to
                    // tbltemp2.
                    currentLine = "Searching for \"PAGE NO-0001\"";
                    if (App.TPSSubstring(str[i].Trim(), 0, 12) == "PAGE NO-0001")
                    {
                        page1Found = true;
                        string strLineTrim = str[i].Trim(); 
                        p = 0;                        
                        // Reads the page number digits from the trimmed header. For "PAGE NO-0001"
                        // the piece at offset 8 with length 4 is "0001", giving 1 for the row and
                        // "0001" for the messages.
                        string strLineTrimPagination = App.TPSSubstring(strLineTrim, 8, 4); 
                        int pageOfTranscript = App.VALInt(strLineTrimPagination);
                        string pageStrOfTranscript = strLineTrimPagination.Trim();

                        // Search for Tax ID and Trim it
                        currentLine = "Searching for \"ACCOUNT NO\"";
                        // A result of -1 means "ACCOUNT NO" was not found, which is handled as a
                        // name-and-address error.
                        int indicatorAccountNoFound = App.CheckForTextAround(ref str, i, "ACCOUNT NO", str.Length - 1);
                        if (indicatorAccountNoFound == -1)
                        {
                            MessageBox.Show(UC.ParentHandle, "There is some sort of problem in the name and address portion of the first page.  Correct the 1st page of the text file to the address portion so that it matches the transcript exactly. If problems persist, please contact QUAMERA for assistance.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            // The error record carries line positions found by App.HoneOn around
                            // the page header and the "FZ>" text, the file number counted from one
                            // and the page number.
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_UnKnownProblemClientAddress, "", App.HoneOn(str, "PAGE NO-0001", i, 4), App.HoneOn(str,"FZ>",i,4), FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);                            
                            return "STOP";
                        }
    
                        // The account line may sit at most three lines below the page line. For
                        // example, a page header at index 10 with the account at 14 gives p = 4
                        // and stops.
                        p = indicatorAccountNoFound - i;
                        if (p > 3)
                        {
                            MessageBox.Show(UC.ParentHandle, "There are more than 2 lines between the page number and account number on page " + pageStrOfTranscript + ".  This needs to be researched as it may result in loading incorrect information.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            
                            int j = App.HoneOn(str, "ACCOUNT NO", i, 4);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_TooManyLinesPageNoToAccNo, "", j, 0, FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);
                            return "STOP";
                        }
                        
                        // The Tax ID is the 12 characters after the first "NO" in the untrimmed
                        // account line, trimmed.
                        string TaxID = App.TPSSubstring(str[indicatorAccountNoFound], str[indicatorAccountNoFound].IndexOf("NO") + 2, 12).Trim();

                        // Get Run Date
                        string RunDate = App.TPSSubstring(str[indicatorAccountNoFound].Trim(), str[indicatorAccountNoFound].Trim().Length - 10, 10);
                        RunDateLine = indicatorAccountNoFound;

                        p = 0;
                        
                        // Step 1b - After the Tax ID... look for the string "TYP"
                        currentLine = "Searching for string \"TYP\"";
                        // The TYP search starts on the account line itself.
                        int parsedIndicatorTYPPositiveOneFoundPage1 = indicatorAccountNoFound;
                        int indicatorTYPFound = App.CheckForTextAround(ref str, parsedIndicatorTYPPositiveOneFoundPage1, "TYP", str.Length - 1);
                        if (indicatorTYPFound == -1)
                        {
                            MessageBox.Show(UC.ParentHandle, "There is some sort of problem in the name and address portion of the first page.  Correct the 1st page of the text file to the address portion so that it matches the transcript exactly. If problems persist, please contact QUAMERA for assistance.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_UnKnownProblemClientAddress, "", indicatorAccountNoFound, 0, FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);
                            return "STOP";
                        }
                        
                       
                        // As with the account line, TYP may be at most three lines below the
                        // account line.
                        p = indicatorTYPFound -  parsedIndicatorTYPPositiveOneFoundPage1;
                        if (p > 3)
                        {
                            MessageBox.Show(UC.ParentHandle, "There are more than 2 lines between the account number and the type on page " + pageStrOfTranscript + ".  This needs to be researched as it may result in loading incorrect information.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // The error position is located from two lines below the account line.
                            int j = App.HoneOn(str, "TYP-", parsedIndicatorTYPPositiveOneFoundPage1 + 2, 3);
                            
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_CantFindTYP, "page " + pageStrOfTranscript, j, 0, FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);
                            return "STOP";
                        }
                        
                        // if we don't return above (above is just for error checking), the
                        // TYP has been found. the following section parses out which type it is.
                        i = indicatorTYPFound;
                        string TaxPayerType = "";
                        // The taxpayer type is the single character four places after the start of
                        // "TYP". For "TYP-B" the index is 0, so position 4 gives "B". If the line
                        // is too short, the type stays empty.
                        int TYPPositionInString = str[i].IndexOf("TYP");
                        if (TYPPositionInString != -1)
                        {
                            if (TYPPositionInString + 4 <= str[i].Trim().Length)
                            {
                                TaxPayerType = App.TPSSubstring(str[i], TYPPositionInString + 4, 1);
                            }
                            else
                            {
                                TaxPayerType = "";
                            }
                        }
                        else 
                        {
                            TaxPayerType = ""; 
                        }                        


                        // Step 2 - Initialize Client (Company) Address Variables
                        currentLine = "Searching for Company Name";
                        p = 0;							//line counter
                              
                        int foundLinesCompanyName = 0;
                        int TYPPositiveOneFoundPage1 = i;
                        

                        int parsedLineOfTAXMODULE = 0;
                        // Scans forward from the TYP line to the first line containing TAX MODULE,
                        // ENTITY or REQUESTED. The company name line is the one after it.
                        for (int c = TYPPositiveOneFoundPage1; c < str.Length; c++)
                        {
                            //IF ENTITY EXISTS, THEN ACT ACCORDING TO THE LAST ROW WE CAN SEE
                            if (str[c].IndexOf("TAX MODULE") != -1 || str[c].IndexOf("ENTITY") != -1 || str[c].IndexOf("REQUESTED") != -1)
                            {
                                parsedLineOfTAXMODULE = c;
                                // This distance stays 0 when no marker is found, and also when the
                                // marker is on the TYP line itself; both cases reach the error
                                // below.
                                foundLinesCompanyName = parsedLineOfTAXMODULE - TYPPositiveOneFoundPage1;
                                p = foundLinesCompanyName;
                                i = parsedLineOfTAXMODULE;                                 
                                CAFirst = i + 1;
                                break;
                            }                                                    
                        }

                        if (foundLinesCompanyName == 0)
                        {
                            MessageBox.Show(UC.ParentHandle, "There is some sort of problem in the name and address portion of the first page.  Correct the 1st page of the text file to the address portion so that it matches the transcript exactly. If problems persist, please contact QUAMERA for assistance.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_UnKnownProblemClientAddress, "", indicatorAccountNoFound, 0, FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);
                            return "Stop";
                        }

                        //Advance 1 line to next line so to not overwrite which ones were found lines above and below.
                        i++;
                        
                        // p becomes the marker distance plus one, so any distance above 3 stops.
                        // For example, TYP at 20 and TAX MODULE at 22 gives p = 3, which passes.
                        p++;
                        if (p > 4)
                        {
                            MessageBox.Show(UC.ParentHandle, "There are more than 3 lines between the type and the address on page " + pageStrOfTranscript + ". This needs to be researched as it may result in loading incorrect information.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_TooManyLinesPageNoToAccNo, "", indicatorAccountNoFound, 0, FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);

                            return "Stop";
                        }

                        //As is, it doesn't take a search for the last indicator for the client information.
                        //IF PRIOR NAME CONTROL IS FOUND AT THE STARTING OF THE LINE, AND TC07X, then THIS IS THE LAST LINE.

                        p = 0;							//line counter

                        // Padding with five spaces guarantees that the IndexOf below finds a run
                        // of spaces, so a name with no trailing gap is taken whole. This changes
                        // the entry in str.
                        str[i] = str[i] + "     ";
                        // The company name is the text before the first run of five spaces.
                        string companyNameLine = App.TPSSubstring(str[i], 0, str[i].IndexOf("     "));
                        string LocationAddressONOEINFirstClientAddressLineConcatTEMP = companyNameLine.Trim(' ', '\r', '\n');
                        currentLine = "Checking if company name contains leading digits";
                        // Drops a leading pattern of four digits, a space, one digit and a space.
                        // For example, "1234 5 NAME" becomes "NAME".
                        if (App.IsNumeric(App.TPSSubstring(LocationAddressONOEINFirstClientAddressLineConcatTEMP, 0, 4)) && App.IsNumeric(App.TPSSubstring(LocationAddressONOEINFirstClientAddressLineConcatTEMP, 5, 1)) && App.TPSSubstring(LocationAddressONOEINFirstClientAddressLineConcatTEMP, 4, 1) == " " && App.TPSSubstring(LocationAddressONOEINFirstClientAddressLineConcatTEMP, 6, 1) == " ")
                        {
                            LocationAddressONOEINFirstClientAddressLineConcatTEMP = App.TPSSubstring(LocationAddressONOEINFirstClientAddressLineConcatTEMP, 7);
                        }

                        p = 0;
                        
                        int foundLinesAddressEnd = 0; int indexStartingLastClientAddressLine = 0; int parsedLastLineClientAddress = 0;
                        // Scans from the company name line for the first line that starts at
                        // column 0 with TC07X, TCO7X or PRIOR NAME CONTROL. The count of lines
                        // before it selects the address layout.
                        for (int c = i; c < str.Length; c++)
                        {
                            if (str[c].IndexOf("TC07X") == 0 || str[c].IndexOf("TCO7X") == 0 || str[c].IndexOf("PRIOR NAME CONTROL") == 0)
                            {
                                indexStartingLastClientAddressLine = c;
                                parsedLastLineClientAddress = indexStartingLastClientAddressLine - 0;
                                // p counts the lines from the company name line up to the end
                                // marker. For example, CAFirst 23 and a marker at 27 gives p = 4
                                // and CALast = 26.
                                foundLinesAddressEnd = parsedLastLineClientAddress - i;
                                p = foundLinesAddressEnd;
                                i = parsedLastLineClientAddress;
                                CALast = i - 1;
                                break;
                            }
                        }

                        // A count of 0 means either no end marker was found or the marker is on
                        // the name line itself.
                        if (foundLinesAddressEnd == 0)
                        {
                            MessageBox.Show(UC.ParentHandle, "There is some sort of problem in the name and address portion of the first page.  Correct the 1st page of the text file to the address portion so that it matches the transcript exactly. If problems persist, please contact QUAMERA for assistance.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_UnKnownProblemClientAddress, "", indicatorAccountNoFound, 0, FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);
                            return "Stop";
                        }

                        // Counts above 8 stop here, so the switch below only ever sees 1 to 8.
                        // Counts of 1 and 2 match no case, and the row is then added with the
                        // address fields empty.
                        if (foundLinesAddressEnd > 8)
                        {
                            MessageBox.Show(UC.ParentHandle, "There are more than 7 lines between the company name and the end of the address.  This needs to be corrected as it may result in loading incorrect information.", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_TooManyLinesPageNoToAccNo, "", indicatorAccountNoFound, 0, FileNumber+1, Convert.ToInt32(pageStrOfTranscript));
                            ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);
                            return "Stop";
                        }

                        // Step 3

                            string line1 = "";
                            string line2 = "";
                            string line3 = "";
                            string line4 = "";
                            string line5 = "";
                            string line6 = "";
                            string line7 = "";
                            string line8 = "";
                            string line9 = "";
                            string line10 = "";
                            string line11 = "";

                            // line1 is the company name line and line2 onward follow it. All eight
                            // are read whatever p is, so at least eight lines must exist from
                            // CAFirst, or the indexing throws and the outer catch reports it.
                            line1 = str[CAFirst];
                            line2 = str[CAFirst+1];
                            line3 = str[CAFirst+2];
                            line4 = str[CAFirst+3];
                            line5 = str[CAFirst+4];
                            line6 = str[CAFirst+5];
                            line7 = str[CAFirst+6];
                            line8 = str[CAFirst+7];
                            line9 = str[CALast];

                            string LocationAddressONOEIN = "";
                            string LocationAddressONOEINFirstClientAddressLine = "";
                            string LocationAddressONOEINCycleClientAddressLine = "";
                            string LocationAddressONOEINCityClientAddressLine = "";
                            string LocationAddressONOEINStateClientAddressLine = "";
                            string LocationAddressONOEINZipClientAddressLine = "";
                            string LocationAddressONOEINSecondClientAddressLine = "";
                            string LocationAddressFirstLine = "";
                            string LocationAddressCity = "";
                            string LocationAddressState = "";
                            string LocationAddressZip = "";

                            // These comma positions are shared by the location-address parsing in
                            // cases 5 to 8.
                            int commaIndex1=0;
                            int commaIndex2=0;

                        currentLine = " Parsing address,";
                      
                        switch (p)
                        {
                            
                            // Three lines: name, one street line and one city line. The street is
                            // the text of line2 before the first run of seven spaces, or the whole
                            // line if there is none.
                            case 3:          //1_Address_Line
                                    currentLine += " Case 3, getting 1 address line";
                               
                                    int FirstSpace = line2.IndexOf("       ") > -1 ? line2.IndexOf("       ") : line2.Length;
                                    LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line2, 0, FirstSpace).Trim();
                                    LocationAddressONOEINSecondClientAddressLine = "";
                                    // A failed city-line parse has already shown its own message,
                                    // so it just returns.
                                    if (!GetCycleCityStateZip(line3, ref LocationAddressONOEINCycleClientAddressLine, ref LocationAddressONOEINCityClientAddressLine, ref LocationAddressONOEINStateClientAddressLine, ref LocationAddressONOEINZipClientAddressLine))
                                    {
                                        return "Stop";
                                    }
                                    break;

                            // Four lines. If line2 does not start with '%', it is a second name
                            // line joined onto the name and line3 is the only street. Otherwise
                            // line2 and line3 are two street lines. The city line is line4.
                            case 4:          //2_Address_Lines
                                                currentLine += " Case 4, getting 2 address lines";

                                                int LastSpace = 0;
                                                if (App.Left(line2, 1) != "%")
                                                {
                                                    LocationAddressONOEINFirstClientAddressLineConcatTEMP = LocationAddressONOEINFirstClientAddressLineConcatTEMP + " " + line2.Trim();
                                                    LastSpace = line3.IndexOf("       ") > -1 ? line3.IndexOf("       ") : line3.Length;
                                                    LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line3, 0, LastSpace).Trim();
                                                    LocationAddressONOEINSecondClientAddressLine = "";
                                                }
                                                else
                                                {
                                                    LastSpace = line2.IndexOf("       ") > -1 ? line2.IndexOf("       ") : line2.Length;
                                                    LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line2, 0, LastSpace).Trim();
                                                    LastSpace = line3.IndexOf("       ") > -1 ? line3.IndexOf("       ") : line3.Length;
                                                    LocationAddressONOEINSecondClientAddressLine = App.TPSSubstring(line3, 0, LastSpace).Trim(); 
                                                }
                                                // Unlike the other cases, a failed parse here leaves
                                                // the switch instead of returning, so the row is
                                                // still added with whatever fields were filled.
                                                if (!GetCycleCityStateZip(line4, ref LocationAddressONOEINCycleClientAddressLine, ref LocationAddressONOEINCityClientAddressLine, ref LocationAddressONOEINStateClientAddressLine, ref LocationAddressONOEINZipClientAddressLine))
                                                {
                                                    break;
                                                }
                                                break;

                            // Five lines: name, street, city line, then a location street line and
                            // a location city line, used only when line5 ends with "LOCATION
                            // ADDRESS".
                            case 5:          //1_Address_Line
                                            currentLine += " Case 5, getting one address line";
                                            LastSpace = 0;

                                            LastSpace = line2.IndexOf("       ") > -1 ? line2.IndexOf("       ") : line2.Length;
                                            LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line2, 0, LastSpace).Trim();
                                            LocationAddressONOEINSecondClientAddressLine = "";
                                    
                                            if (!GetCycleCityStateZip(line3, ref LocationAddressONOEINCycleClientAddressLine, ref LocationAddressONOEINCityClientAddressLine, ref LocationAddressONOEINStateClientAddressLine, ref LocationAddressONOEINZipClientAddressLine))
                                            {                                               
                                                return "Stop";
                                            }
                                            line5 = line5.Trim();
                                            //Changes (Location address added to the middle of the file)
                                            if (App.TPSSubstring(line5, line5.Length - 16, 16) == "LOCATION ADDRESS")
                                            {
                                                // The cut is at the first five-space run.
                                                LocationAddressFirstLine = App.TPSSubstring(line4, 0, line4.IndexOf("     ") > -1 ? line4.IndexOf("     ") : line4.Length).Trim();
                                                // The location city line is the text before
                                                // "LOCATION", minus the one character just before
                                                // it.
                                                LocationAddressONOEIN = App.TPSSubstring(line5, 0, line5.IndexOf("LOCATION") - 1).Trim();

                                                commaIndex1 = LocationAddressONOEIN.LastIndexOf(',');
                                                // Finds the comma before the last one. When there is
                                                // no comma at all, both indexes come out equal or
                                                // close enough that the difference is not 3, so the
                                                // space split below is used.
                                                commaIndex2 = LocationAddressONOEIN.LastIndexOf(',', commaIndex1 - 1 > 0 ? commaIndex1 - 1 : 0);
                                                // A difference of 3 means exactly two characters lie
                                                // between the last two commas. For
                                                // "ANYTOWN,XX,12345": commaIndex1 = 10 and
                                                // commaIndex2 = 7, so LocationAddressState gets
                                                // "12345", LocationAddressZip gets "XX" and
                                                // LocationAddressCity gets "ANYTOWN".
                                                if(commaIndex1 - commaIndex2 == 3)
                                                {
                                                    LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, commaIndex1 + 1).Trim();
                                                    LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, commaIndex2 + 1, commaIndex1 - commaIndex2 - 1);
                                                    LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, commaIndex2).Trim();                                                   
                                                }
                                                else
                                                {
                                                    // Splits on the last two spaces instead. For
                                                    // "ANYTOWN XX 12345": space1 = 10 and space2 = 7,
                                                    // giving the same three values as the comma form.
                                                    int space1 = LocationAddressONOEIN.LastIndexOf(' ');
                                                    int space2 = LocationAddressONOEIN.LastIndexOf(' ', space1 - 1);
                                                    LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, space1 + 1).Trim();
                                                    LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, space2 + 1, space1 - space2 - 1);
                                                    LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, space2).Trim();
                                                }
                                                // Whichever split was used, the value after the last
                                                // separator is cut to at most five characters.
                                                LocationAddressState = App.TPSSubstring(LocationAddressState, 0, 5);
                                            }

                                            break;

                            // Six lines, using the same '%' test on line2 as case 4, this time on
                            // the trimmed line. line4 is the city line, line5 the location street
                            // and line6 the location city line, which is read without checking for
                            // "LOCATION ADDRESS".
                            case 6:          //2_Address_Lines & 2_Names_Lines

                                            currentLine += " Case 6, Company name takes up 2 lines";
                                            LastSpace = 0;

                                            if (App.Left(line2.Trim(), 1) != "%")
                                            {
                                                currentLine += " '%' detected, getting company name and only one line of address,";
                                                LocationAddressONOEINFirstClientAddressLineConcatTEMP = LocationAddressONOEINFirstClientAddressLineConcatTEMP + " " + line2.Trim();
                                                LastSpace = line3.IndexOf("       ") > -1 ? line3.IndexOf("       ") : line3.Length;
                                                LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line3, 0, LastSpace).Trim();
                                                LocationAddressONOEINSecondClientAddressLine = "";
                                            }
                                            else
                                            {
                                                currentLine += " '%' NOT detected, getting two lines of address,";
                                                LastSpace = line2.IndexOf("       ") > -1 ? line2.IndexOf("       ") : line2.Length;
                                                LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line2, 0, LastSpace).Trim();
                                                LastSpace = line3.IndexOf("       ") > -1 ? line3.IndexOf("       ") : line3.Length;
                                                LocationAddressONOEINSecondClientAddressLine = App.TPSSubstring(line3, 0, LastSpace).Trim();
                                            }

                                            if (!GetCycleCityStateZip(line4, ref LocationAddressONOEINCycleClientAddressLine, ref LocationAddressONOEINCityClientAddressLine, ref LocationAddressONOEINStateClientAddressLine, ref LocationAddressONOEINZipClientAddressLine))
                                            {                                                
                                                return "Stop";
                                            }
                                            LocationAddressFirstLine = App.TPSSubstring(line5, 0, line5.IndexOf("     ") > -1 ? line5.IndexOf("     ") : line5.Length).Trim();
                                            // The location city line is parsed with the same
                                            // comma-or-space rule as in case 5.
                                            LocationAddressONOEIN = App.TPSSubstring(line6, 0, line6.IndexOf("LOCATION") - 1).Trim();

                                            commaIndex1 = LocationAddressONOEIN.LastIndexOf(',');
                                            commaIndex2 = LocationAddressONOEIN.LastIndexOf(',', commaIndex1 - 1 > 0 ? commaIndex1 - 1 : 0);
                                            if (commaIndex1 - commaIndex2 == 3)
                                            {
                                                LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, commaIndex1 + 1).Trim();
                                                LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, commaIndex2 + 1, commaIndex1 - commaIndex2 - 1);
                                                LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, commaIndex2).Trim();
                                            }
                                            else
                                            {
                                                int space1 = LocationAddressONOEIN.LastIndexOf(' ');
                                                int space2 = LocationAddressONOEIN.LastIndexOf(' ', space1 - 1);
                                                LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, space1 + 1).Trim();
                                                LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, space2 + 1, space1 - space2 - 1);
                                                LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, space2).Trim();
                                            }
                                            LocationAddressState = App.TPSSubstring(LocationAddressState, 0, 5);
                                     break;
                            
                            // Seven lines: line2 is always joined onto the name, line3 and line4
                            // are the two street lines, line5 is the city line, and line6 and
                            // line7 hold the location address.
                            case 7:          //2_Address_Lines & 2_Names_Lines

                                            currentLine = "Case 7,";
                                            LastSpace = 0;

                                            currentLine += " getting two name and two address lines";
                                                LocationAddressONOEINFirstClientAddressLineConcatTEMP = LocationAddressONOEINFirstClientAddressLineConcatTEMP + " " + line2.Trim();
                                                LastSpace = line3.IndexOf("       ") > -1 ? line3.IndexOf("       ") : line3.Length;
                                                LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line3, 0, LastSpace).Trim();

                                                LastSpace = line4.IndexOf("       ") > -1 ? line4.IndexOf("       ") : line4.Length;
                                                LocationAddressONOEINSecondClientAddressLine = App.TPSSubstring(line4, 0, LastSpace).Trim();
                                            
                                             if (!GetCycleCityStateZip(line5, ref LocationAddressONOEINCycleClientAddressLine, ref LocationAddressONOEINCityClientAddressLine, ref LocationAddressONOEINStateClientAddressLine, ref LocationAddressONOEINZipClientAddressLine))
                                             {
                                                 return "Stop";
                                             }
                                            LocationAddressFirstLine = App.TPSSubstring(line6, 0, line6.IndexOf("     ") > -1 ? line6.IndexOf("     ") : line6.Length).Trim();
                                            LocationAddressONOEIN = App.TPSSubstring(line7, 0, line7.IndexOf("LOCATION") - 1).Trim();

                                            commaIndex1 = LocationAddressONOEIN.LastIndexOf(',');
                                            commaIndex2 = LocationAddressONOEIN.LastIndexOf(',', commaIndex1 - 1 > 0 ? commaIndex1 -1 : 0);
                                            if (commaIndex1 - commaIndex2 == 3)
                                            {
                                                LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, commaIndex1 + 1).Trim();
                                                LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, commaIndex2 + 1, commaIndex1 - commaIndex2 - 1);
                                                LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, commaIndex2).Trim();
                                            }
                                            else
                                            {
                                                int space1 = LocationAddressONOEIN.LastIndexOf(' ');
                                                int space2 = LocationAddressONOEIN.LastIndexOf(' ', space1 - 1);
                                                LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, space1 + 1).Trim();
                                                LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, space2 + 1, space1 - space2 - 1);
                                                LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, space2).Trim();
                                            }
                                            LocationAddressState = App.TPSSubstring(LocationAddressState, 0, 5);
                                     break;

                            // Eight lines: line2 is joined onto the name, line3 and line4 are
                            // joined into the first street line, line5 is the second street line,
                            // line6 is the city line, and line7 and line8 hold the location
                            // address.
                            case 8:          //2_Address_Lines & 2_Names_Lines

                                                currentLine = "Case 8,";
                                                LastSpace = 0;

                                                currentLine += " getting two name and two address lines";
                                                LocationAddressONOEINFirstClientAddressLineConcatTEMP = LocationAddressONOEINFirstClientAddressLineConcatTEMP + " " + line2.Trim();
                                                LastSpace = line3.IndexOf("       ") > -1 ? line3.IndexOf("       ") : line3.Length;
                                                LocationAddressONOEINFirstClientAddressLine = App.TPSSubstring(line3, 0, LastSpace).Trim();
                                                LocationAddressONOEINFirstClientAddressLine = LocationAddressONOEINFirstClientAddressLine + " " + line4.Trim();
                                                LastSpace = line5.IndexOf("       ") > -1 ? line5.IndexOf("       ") :line5.Length;
                                                LocationAddressONOEINSecondClientAddressLine = App.TPSSubstring(line5, 0, LastSpace).Trim();
                                        
                                        if (!GetCycleCityStateZip(line6, ref LocationAddressONOEINCycleClientAddressLine, ref LocationAddressONOEINCityClientAddressLine, ref LocationAddressONOEINStateClientAddressLine, ref LocationAddressONOEINZipClientAddressLine))
                                        {                                           
                                            return "Stop";
                                        }


                                        //CHANGES(Location address added to the middle of the file)
                                        LocationAddressFirstLine = App.TPSSubstring(line7, 0, line7.IndexOf("     ") > -1 ? line7.IndexOf("     ") : line7.Length).Trim();
                                        LocationAddressONOEIN = App.TPSSubstring(line8, 0, line8.IndexOf("LOCATION") - 1).Trim();


                                        commaIndex1 = LocationAddressONOEIN.LastIndexOf(',');
                                        commaIndex2 = LocationAddressONOEIN.LastIndexOf(',', commaIndex1 - 1 > 0 ? commaIndex1 - 1 : 0);
                                        if (commaIndex1 - commaIndex2 == 3)
                                        {
                                            LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, commaIndex1 + 1).Trim();
                                            LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, commaIndex2 + 1, commaIndex1 - commaIndex2 - 1);
                                            LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, commaIndex2).Trim();
                                        }
                                        else
                                        {
                                            int space1 = LocationAddressONOEIN.LastIndexOf(' ');
                                            int space2 = LocationAddressONOEIN.LastIndexOf(' ', space1 - 1);
                                            LocationAddressState = App.TPSSubstring(LocationAddressONOEIN, space1 + 1).Trim();
                                            LocationAddressZip = App.TPSSubstring(LocationAddressONOEIN, space2 + 1, space1 - space2 - 1);
                                            LocationAddressCity = App.TPSSubstring(LocationAddressONOEIN, 0, space2).Trim();
                                        }
                                        LocationAddressState = App.TPSSubstring(LocationAddressState, 0, 5);

                                             break;
                        }
                        
                        currentLine="Adding Company info to DataSet ";
                        // Values are added in the column order of tbltemp2, so adding or moving a
                        // column means changing this argument list to match.
                        DataRowCollection rows = this.Program2DataSet.Tables["tbltemp2"].Rows;
                        // An empty cycle becomes "0" before the number conversion, so that column
                        // always gets a number written as text. The second-to-last value is a
                        // fixed 0, and the last is the account line index.
                        rows.Add(pageOfTranscript, TaxID, RunDate, TaxPayerType, LocationAddressONOEINFirstClientAddressLineConcatTEMP, LocationAddressONOEINFirstClientAddressLine, LocationAddressONOEINSecondClientAddressLine, LocationAddressONOEINCityClientAddressLine, LocationAddressONOEINStateClientAddressLine, LocationAddressONOEINZipClientAddressLine, (App.VALInt(LocationAddressONOEINCycleClientAddressLine == "" ? "0" : LocationAddressONOEINCycleClientAddressLine)).ToString(), LocationAddressFirstLine, "", LocationAddressCity, LocationAddressZip, LocationAddressState, 0, RunDateLine);
                            
                    }
                }

                // Step 1 -- Finish Search
                if (!page1Found)
                {
                    MessageBox.Show(UC.ParentHandle, "PAGE NO-0001 is not found.  Please correct text file before proceeding. ", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Stop";
                }

                // UPDATE SUMMARY PANEL
                ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);


                // Load Toolbar
                ParentForm.DoProgressBar2(99, 100);
                ParentForm.RTBLineCountUpDate();

                // When the form skips the client check, the step is marked with zero errors
                // without asking the user.
                if (!ParentForm.SkipClientInfo)
                {
                    currentLine = "Reporting Error";
                    // The report is built from the rows just added and is registered in
                    // App.Reports before it is shown.
                    Report oReport = ShowClientInfoReport(this.Program2DataSet);

                    // The report is passed as the owner of the Yes/No prompt, so the question
                    // appears over it.
                    DialogResult dlgResult = MessageBox.Show(oReport, "Is the Taxpayer information correct?  Press the YES button to continue processing or press the NO button to halt and correct the text file.", "Tax ID Check", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (dlgResult == DialogResult.No)
                    {
                        // A No answer records an error at the line after the first "TAX MODULE"
                        // match, with the page set to 1.
                        FpS.ErrSet(UIErrSp.ErrTag.ErrTag_UserDeclaresAddressIncorrect, "", App.HoneOn(str,"TAX MODULE",0,10) + 1,App.HoneOn(str,"FZ>",0,20), fileNumber+1, 1);
                        ParentForm.UserStatusString = FpS.Update(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, App.Data.ErrorDataSet);
                                         
                        return "STOP";
                    }

                    // The step is marked with zero errors only after the user confirms with Yes.
                    App.UserProgress.SetStepErrors(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, 0);
                }
                else
                {
                    App.UserProgress.SetStepErrors(Tin, UIErrSp.ErrGrp.Grp3ClientAddress, 0);
                }
            }
            catch (Exception ex)
            {                
                // currentLine names the stage that was running when the exception happened, for
                // example " Parsing address, Case 4, getting 2 address lines".
                string msg = "Exception Error: " + currentLine + "\n\n" + ex.Message;                
                MessageBox.Show(UC.ParentHandle, msg, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Stop";                
            }
            return "OK";
        }
    
        /// <summary>
        /// Builds the client header report from the given dataset under the client address error
        /// group and adds it to App.Reports, so it is tracked with the other reports.
        /// </summary>
        private Report ShowClientInfoReport(DataSet ds)
        {
            Report rpt = new Report(ParentForm, ds, "Reports\\ReportClientInfo.rpt", "Client Header Info", UIErrSp.ErrGrp.Grp3ClientAddress);
            App.Reports.Add(rpt);
            return rpt;
        }              

        /// <summary>
        /// Splits a city line into cycle, city, state and zip through the ref arguments. It returns
        /// false only after catching an exception and showing a message; any outputs set before the
        /// failure keep their new values.
        /// </summary>
        private bool GetCycleCityStateZip(String line, ref String cycle, ref String city, ref String state, ref String zip)
        {
            string trimline = "", strErrorExtraInformation = "";

            try
            {
                strErrorExtraInformation = strErrorExtraInformation + " Checking for cycle,";
                trimline = line.Trim();
                // The first six characters of the trimmed line are checked as a possible cycle
                // number.
                trimline = App.TPSSubstring(trimline, 0, 6);

                // A six-digit value above 100000, or "000000", counts as a cycle, so 100000 itself
                // does not. For "123456ANYTOWN     XX 12345-6789" the cycle is "123456".
                if (App.IsNumeric(trimline) && (App.VALInt(trimline) > 100000 || trimline == "000000"))
                {
                    cycle = trimline;
                    
                    strErrorExtraInformation = strErrorExtraInformation + " Getting City,";
                    // The city is the text from offset 6 of the untrimmed line up to the first run
                    // of five spaces, which gives "ANYTOWN" in the example.
                    city = App.TPSSubstring(line, 6, line.IndexOf("     ") - 6).Trim();

                    strErrorExtraInformation = strErrorExtraInformation + " Getting State,";
                    trimline = App.TPSSubstring(line, line.IndexOf("     ")).Trim();
                    // After the space run, the first two characters are the state and the text
                    // from offset 3 is the zip, which gives "XX" and "12345-6789" in the example.
                    state = App.TPSSubstring(trimline, 0, 2);

                    strErrorExtraInformation = strErrorExtraInformation + " Getting Zip Code,";
                    zip = App.TPSSubstring(trimline, 3).Trim();
                }
                else
                {
                    // With no cycle, the city is the text from the start of the line up to the
                    // first run of five spaces, and the state and zip are taken the same way as
                    // above.
                    cycle = "";

                    strErrorExtraInformation = strErrorExtraInformation + " Getting City,";
                    city = App.TPSSubstring(line, 0, line.IndexOf("     ")).Trim();

                    strErrorExtraInformation = strErrorExtraInformation + " Getting State,";
                    trimline = App.TPSSubstring(line, line.IndexOf("     ")).Trim();
                    state = App.TPSSubstring(trimline, 0, 2);

                    strErrorExtraInformation = strErrorExtraInformation + " Getting Zip Code,";
                    zip = App.TPSSubstring(trimline, 3).Trim();
                }

                // The zip is cut to at most five characters, so "12345-6789" becomes "12345".
                zip = App.TPSSubstring(zip, 0, 5);
                return true;
            }
            catch (Exception ex)
            {
                string msg = "Exception Error: " + strErrorExtraInformation + "\n\n" + ex.Message;
                MessageBox.Show(UC.ParentHandle, msg, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
} //namespace
