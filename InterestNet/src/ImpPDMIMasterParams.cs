/*
 * Carries six public values together with no logic, so callers fill and read the fields directly.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace InterestNet
{
    public class ImpPDMIMasterParams
    {
        public string IRSQuery;

        public string EmployeeNumber;

        public string TerminalSessionID;

        public int CallCode;

        public int ServerCode;

        public string ServerEndpoint;
    }
}
