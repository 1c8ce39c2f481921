/*
 * Builds a report title from a report number and, for some reports, a pen number. Client text is
 * added only to the penalty and credit-designation titles. A combination that no case matches
 * leaves the result null, so the final ToString call throws NullReferenceException; callers must
 * pass a listed pair.
 */
namespace InterestNet
{
    public static class FTDRepTitles
    {
        public static string RepTitle(int repNo, int penNo, string clientData)
        {
            // clientData must not be null, because Length is read directly. Empty text adds
            // nothing, and other text gets a " - " separator, so "ABC" becomes " - ABC".
            string _clientData = clientData.Length > 0 ? " - " + clientData : "";
            object oRet = null;
            switch (repNo)
            {
                // Report numbers 10 and 11 share one title. For example, repNo 10 with clientData
                // "ABC" gives "Failure to Deposit Penalty - FTD - ABC".
                case 10:
                case 11:
                    oRet = "Failure to Deposit Penalty - FTD" + _clientData;
                    break;
                case 20:
                    oRet = "FTD Explanation Codes";
                    break;
                case 40:
                    oRet = "CP 568 Letter";
                    break;
                case 50:
                    oRet = "CP 207 Letter";
                    break;
                // From here on, the title also depends on penNo, and only 104001, 104002 and
                // 104003 are matched.
                case 100:
                    switch (penNo)
                    {
                        case 104001:
                            oRet = "Form 941 Designation Letter";
                            break;
                        case 104002:
                            oRet = "Form 943 Designation Letter";
                            break;
                        case 104003:
                            oRet = "Form 945 Designation Letter";
                            break;
                    }
                    break;
                // This is the only penNo-dependent group that appends the client text.
                case 110:
                    switch (penNo)
                    {
                        case 104001:
                            oRet = "Form 941 FTD Credit Designations Report " + _clientData;
                            break;
                        case 104002:
                            oRet = "Form 943 FTD Credit Designations Report" + _clientData;
                            break;
                        case 104003:
                            oRet = "Form 945 FTD Credit Designations Report" + _clientData;
                            break;
                    }
                    break;
                case 201:
                    switch (penNo)
                    {
                        case 104001:
                            oRet = "Form 941";
                            break;
                        case 104002:
                            oRet = "Form 943";
                            break;
                        case 104003:
                            oRet = "Form 945";
                            break;
                    }
                    break;
                case 202:
                    switch (penNo)
                    {
                        case 104001:
                            oRet = "Form 941 Schedule B";
                            break;
                        case 104002:
                            oRet = "Form 943 Schedule A";
                            break;
                        case 104003:
                            oRet = "Form 945 Schedule A";
                            break;
                    }
                    break;
                // For penNo 104002 the title is an empty string, which is not null, so the call
                // returns "" instead of throwing.
                case 203:
                    if (penNo == 104001)
                    { oRet = "Payment Voucher"; }
                    else if (penNo == 104002)
                    { oRet = ""; }
                    else if (penNo == 104003)
                    { oRet = "Payment Voucher"; }
                    break;
            }

            // oRet is an object that is only ever given strings, so ToString returns that string.
            return oRet.ToString();
        }
    }

}
