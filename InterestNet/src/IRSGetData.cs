/*
 * Fetches account data for a list of taxpayer periods by sending fixed-column command strings to a
 * remote service and collecting the raw responses into two text buffers. The caller sets the
 * terminal, employee number, server code, endpoint, service center and a caret-separated source
 * string, then calls IRSLAPProcessing. That method parses the source into requests, expands each
 * into one module per tax period, and runs an entity pass and a module pass for each module; each
 * pass tries a DMSDL request first and falls back to a SCAPD request. call_lap sends every string
 * through the web service or a file stub, and before the cutoff date can fall back to the
 * socket-based LAPservice. Flag files under SysData switch on message boxes and stream dumps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using LAP;
using Microsoft.VisualBasic.CompilerServices;
using DataVdb;
using System.Data;
using System.Configuration;

namespace InterestNet
{
    /// <summary>
    /// Holds one acquisition run. The request lists and the two data buffers are only ever added
    /// to, so a second IRSLAPProcessing call on the same instance starts with the first call's
    /// requests and data still present.
    /// </summary>
    public sealed class IRSGetData : IDisposable
    {
	    private bool disposed;

	    /// <summary>
	    /// Application singleton; only its SysData folder is used here, as the root for the flag
	    /// files, stub files, trace file and diagnostic output.
	    /// </summary>
	    private InterestNetSingleton.IntNetAppObj _ind;
	    /// <summary>
	    /// Keys passed to GetDataFromPlap to pick a stub folder: "WS" selects the second line of
	    /// PLAP.TXT and "LAP" the first.
	    /// </summary>
	    private string webservice = "WS";
	    private string lap = "LAP";

        /// <summary>
        /// 0 selects the development LAP host and writes DEV for the web service, 1 selects the
        /// production host; any value but 0 writes PROD. With 3, each request string is trimmed
        /// before it is sent.
        /// </summary>
        private int _serverCode;
        /// <summary>
        /// Address given to the web service client in place of the one in its configuration; also
        /// shown in the diagnostic message boxes.
        /// </summary>
        private string _serverEndpoint;
	    private string _servertablesuffix;
	    /// <summary>
	    /// Must be digits only, and _termID letters or digits only, or IRSLAPProcessing returns
	    /// -7008 or -7009 before any call; both go into every request right after "MFUIRU A ".
	    /// </summary>
	    private string _employeeNumber;
	    private string _termID;
	    /// <summary>
	    /// Caret-separated groups of five fields: TIN, tax type, period from, period to and an
	    /// imfbmf code, e.g. "12-3456789^01^2020-03^2020-12^1". A trailing caret gives an empty
	    /// last field, which ends parsing.
	    /// </summary>
	    private string _sourceString;

	    /// <summary>
	    /// One entry per five-field group of the source string.
	    /// </summary>
	    private List<Request> _requests = new List<Request>();
	    /// <summary>
	    /// One entry per tax period to fetch, built from the requests.
	    /// </summary>
	    private List<ModReq> _modreqs = new List<ModReq>();
	    /// <summary>
	    /// One entry per request TIN; match_flg records whether entity data for it has already been
	    /// obtained.
	    /// </summary>
	    private List<Entities> _endities = new List<Entities>();

	    /// <summary>
	    /// Raw responses from DMSDL calls with status 0, appended in call order; _cfol_alldata
	    /// holds those from SCAPD calls with status 0.
	    /// </summary>
	    private StringBuilder _idrs_alldata;
	    private StringBuilder _cfol_alldata;

	    private int _module_recs;
	    private  int _tr000000_recs;
	    private  int _modval_recs;
	    private  int _tranval_recs;
	    private  int _tinval_recs;
	    private  int _status_recs;
	    private  int _notice_recs;
	    private  int _mfstat_recs;
	    private  int _abstract_recs;
	    private  int _liability_recs;
	    private  int _ret11abstr_recs;
	    private  int _statered_recs;

	    /// <summary>
	    /// Service center id, passed to call_lap as the service name; "LAP" is stripped from it to
	    /// get the web service routing code.
	    /// </summary>
	    private string host;

	    /// <summary>
	    /// Status of the most recent call_lap; it is recreated at the start of each call and
	    /// written out by f_streamoutputtest2.
	    /// </summary>
	    private ICPREC _icprec;

		public IRSGetData()
		{
			// Only the singleton's SysData path is needed from here on.
			_ind = InterestNetSingleton.IntNetAppObj.Instance;
			_idrs_alldata = new StringBuilder();
			_cfol_alldata = new StringBuilder();
        }

        public int ServerCode
        {
            get { return _serverCode; }
            set { _serverCode = value; }
        }
        public string ServerEndpoint
        {
            get { return _serverEndpoint; }
            set { _serverEndpoint = value; }
        }
        public string EmployeeNumber
	    {
		    get
		    {
			    return _employeeNumber;
		    }
		    set
		    {
			    _employeeNumber = value;
		    }
	    }
	    public string TermID
	    {
		    get
		    {
			    return _termID;
		    }
		    set
		    {
			    _termID = value;
		    }
	    }
	    public string SourceString
	    {
		    get
		    {
			    return _sourceString;
		    }
		    set
		    {
			    _sourceString = value;
		    }
	    }

	    /// <summary>
	    /// Sets the same host field that call_lap receives as its service name.
	    /// </summary>
	    public string ServiceSenter
	    {
		    get
		    {
			    return host;
		    }
		    set
		    {
			    host = value;
		    }
	    }
	    /// <summary>
	    /// Empty string when no DMSDL data was collected, otherwise all collected responses joined
	    /// end to end.
	    /// </summary>
	    public string IDRS_AllData
	    {
		    get
		    {
			    if (_idrs_alldata.Length <= 0)
			    {
				    return "";
			    }
			    else
			    {
				    return _idrs_alldata.ToString();
			    }
		    }
	    }

	    /// <summary>
	    /// Empty string when no SCAPD data was collected, otherwise all collected responses joined
	    /// end to end.
	    /// </summary>
	    public string CFOL_Alldata
	    {
		    get
		    {
			    if (_cfol_alldata.Length <= 0)
			    {
				    return "";
			    }
			    else
			    {
				    return _cfol_alldata.ToString();
			    }
		    }
	    }
	    public int module_recs
	    {
		    get
		    {
			    return _module_recs;
		    }
	    }
	    public int tr000000_recs
	    {
		    get
		    {
			    return _tr000000_recs;
		    }
	    }
	    public int modval_recs
	    {
		    get
		    {
			    return _modval_recs;
		    }
	    }
	    public int tranval_recs
	    {
		    get
		    {
			    return _tranval_recs;
		    }
	    }
	    public int tinval_recs
	    {
		    get
		    {
			    return _tinval_recs;
		    }
	    }
	    public int status_recs
	    {
		    get
		    {
			    return _status_recs;
		    }
	    }
	    public int notice_recs
	    {
		    get
		    {
			    return _notice_recs;
		    }
	    }
	    public int mfstat_recs
	    {
		    get
		    {
			    return _mfstat_recs;
		    }
	    }
	    public int abstract_recs
	    {
		    get
		    {
			    return _abstract_recs;
		    }
	    }
	    public int liability_recs
	    {
		    get
		    {
			    return _liability_recs;
		    }
	    }
	    public int ret11abstr_recs
	    {
		    get
		    {
			    return _ret11abstr_recs;
		    }
	    }
	    public int statered_recs
	    {
		    get
		    {
			    return _statered_recs;
		    }
	    }

	    /// <summary>
	    /// Request as parsed from the source string: the string fields are filled first, and the
	    /// numeric fields are then derived from them.
	    /// </summary>
	    private class Request
	    {
		    public string idNo;
		    public string ctaxtype;
		    public string perfrm;
		    public string perto;
		    public string cimfbmf;

		    /// <summary>
		    /// Digits-only TIN, cut at the first non-digit once hyphens are removed.
		    /// </summary>
		    public string id_no;
		    public int taxtype;
		    public int year_from;
		    public int month_from;
		    public int year_to;
		    public int month_to;
		    public int imfbmf;
		    /// <summary>
		    /// Step between generated periods: 3 for tax types 1 and 3, 12 for all others.
		    /// </summary>
		    public int per_months;
	    }

	    /// <summary>
	    /// One tax period of one request, with both request strings prebuilt. idrs_req and cfol_req
	    /// record whether the module pass got data from each source.
	    /// </summary>
	    private class ModReq
	    {
		    public string taxid;
		    public int taxtype;
		    public int taxyear;
		    public int taxmonth;
		    public int imfbmf;
		    public int idrs_req;
		    public int cfol_req;
		    public string idrs_req_str;
		    public string cfol_req_str;
		    /// <summary>
		    /// TIN exactly as given, hyphens included; the hyphen positions and last letter choose
		    /// the padding and flags in the request strings.
		    /// </summary>
		    public string ctaxid;
	    }

	    /// <summary>
	    /// Per-TIN entity record; match_flg becomes 1 once an entity call returns data, so later
	    /// modules of that TIN skip the entity pass.
	    /// </summary>
	    private class Entities
	    {
		    public string id_no;
		    public int match_flg;
		    public override string ToString()
		    {
			    return id_no.ToString();
		    }
	    }

	    /// <summary>
	    /// Error numbers and user string from the last call; the LAP socket path fills them, and
	    /// the stub path resets them to zero and empty.
	    /// </summary>
	    private class ICPREC
	    {
		    public string usr_str;
		    public int api_errno;
		    public int rpc_errno;
		    public int sys_errno;
	    }

        /// <summary>
        /// Returns 0 when every call passed, otherwise a code whose range names the failure: -7008
        /// or -7009 for bad input, -2001 for a failed DMSDL call, -3001 for a failed SCAPD call,
        /// -8001 for a response starting with 'M', -4000 plus an unexpected DMSDL status, or -5000
        /// minus an unexpected SCAPD status. Data collected before an early return stays in the
        /// buffers.
        /// </summary>
        public int IRSLAPProcessing()
        {
            int rtnErr, matching;
            int load_loop, i1, i2, i3, i4, i5, i6, i7, k;
            int counter;
            int data_size, cfol_data_size, idrs_data_cnt, mferr, rtn_lap;
            string ret_str = null;
	        int ret_str_size, idrs_size, cfol_size;
            char[] req_str;
            StringBuilder sbRequest = new StringBuilder();

            // Each DMI_Trace2 call appends to tracer.ftm; the first number tags the step in the
            // run.
            DMI_Trace2(5.000, 0.010, 0.0, 0.0, "START OF DATA AQUISITION FUNCTION...");

            // Checked one character at a time, so an empty employee number or terminal id passes
            // both loops.
            for (i1 = 0; i1 < _employeeNumber.Length; i1++)
            {
                if (!char.IsNumber(EmployeeNumber[i1]))
                {
                    return -7008;
                }
            }
            for (i2 = 0; i2 < _termID.Length; i2++)
            {
                if (!char.IsLetter(_termID[i2]) && !char.IsNumber(_termID[i2]))
                {
                    return -7009;
                }
            }

            // k cycles 0 to 4 through the five fields of a group, and strAddCount indexes the
            // request being filled. Example: "A^01^2020-03^2020-12^1^" splits into six fields; the
            // first five fill one Request and the empty sixth stops the loop.
            string[] rtrn_str = _sourceString.Split(Convert.ToChar('^'));
            k = 0;

            int strAddCount = 0;
            Request rtnreq;
            for (i3 = 0; i3 < rtrn_str.Count(); i3++)
            {
                if (rtrn_str[i3] == "") { break; }
                if (k == 0)
                {
                    rtnreq = new Request();
                    _requests.Add(rtnreq);
                    _requests[strAddCount].idNo = rtrn_str[i3];
                    k++;
                }
                else if (k == 1)
                {
                    _requests[strAddCount].ctaxtype = rtrn_str[i3];
                    k++;
                }
                else if (k == 2)
                {
                    _requests[strAddCount].perfrm = rtrn_str[i3];
                    k++;
                }
                else if (k == 3)
                {
                    _requests[strAddCount].perto = rtrn_str[i3];
                    k++;
                }
                else if (k == 4)
                {
                    _requests[strAddCount].cimfbmf = rtrn_str[i3];
                    k = 0;
                    strAddCount++;
                }
            }

            // Format the input request string and move it into array rtrn_IMF.

            int sch;
            string _formattedTIN;

            foreach (Request req in _requests)
            {
                // Hyphens are removed and only the leading digits kept, e.g. "123-45-6789V"
                // becomes "123456789"; the letter is dropped from id_no but stays in idNo.
                _formattedTIN = req.idNo.Replace("-", "");
                sch = 0;
                for (i4 = 0; i4 < _formattedTIN.Length; i4++)
                {
                    if (!char.IsNumber(_formattedTIN[i4]))
                        break;
                    else
                        sch++;
                }

                req.id_no = _formattedTIN.Substring(0, sch);

                req.taxtype = Convert.ToInt32(req.ctaxtype);
                // Periods are read as a year at characters 0-3 and a month at 5-6, so "2020-03"
                // gives 2020 and 3; the character at index 4 is skipped, whatever it is.
                req.year_from = Convert.ToInt32(req.perfrm.Substring(0, 4));
                req.month_from = Convert.ToInt32(req.perfrm.Substring(5, 2));
                req.year_to = Convert.ToInt32(req.perto.Substring(0, 4));
                req.month_to = Convert.ToInt32(req.perto.Substring(5, 2));
                req.imfbmf = Convert.ToInt32(req.cimfbmf);

                // It just adjusts the interval between dates for the proper
                // number of months.
                if (req.taxtype == 1 || req.taxtype == 3)
                {
                    req.per_months = 3;
                }
                else
                {
                    req.per_months = 12;
                }
            }

            // Build the request strings now.

            i5 = 0;

            int PerMonth = 0, Year = 0, Month = 0;

            // Build the unique entity tin list, also used in modules
            foreach (Request req in _requests)
            {
                // The do-while adds at least one module even when the from period is after the to
                // period. Example with per_months 3 from 2020-03 to 2020-12: months 3, 6, 9 and 12
                // of 2020 are added, then 15 wraps to month 3 of 2021 and the loop stops, giving
                // four modules.
                PerMonth = req.per_months;
                Year = req.year_from;
                Month = req.month_from;
                // Per_months must also be valid.  3, 4-, or 13-month
                // business filers are on their own.
                do
                {
                    _modreqs.Add(new ModReq());

                    _modreqs[i5].taxid = req.id_no;
                    _modreqs[i5].taxtype = req.taxtype;
                    _modreqs[i5].taxyear = Year;
                    _modreqs[i5].taxmonth = Month;

                    _modreqs[i5].imfbmf = req.imfbmf;
                    // The following types are no-brainers, they're all valid on
                    // just MFUIRU with the IMF/IRP bit set
                    if (_modreqs[i5].taxtype == 05 || _modreqs[i5].taxtype == 51 ||
                        _modreqs[i5].taxtype == 52 ||
                        _modreqs[i5].taxtype == 77 || _modreqs[i5].taxtype == 78 ||
                        _modreqs[i5].taxtype == 53)
                    {
                        // Setting imfbmf to 1 here changes both request strings: the padding after
                        // the TIN in DMSDL, and the B letter and longer flag layout in SCAPD.
                        _modreqs[i5].imfbmf = 1;
                    }
                    _modreqs[i5].idrs_req = 0;
                    _modreqs[i5].cfol_req = 0;
                    _modreqs[i5].idrs_req_str = "";
                    _modreqs[i5].cfol_req_str = "";
                    _modreqs[i5].ctaxid = req.idNo;
                    i5++;

                    // One subtraction of 12 is enough because per_months is at most 12.
                    if ((Month = Month + PerMonth) > 12)
                    {
                        Month = Month - 12; Year = Year + 1;
                    }
                } while (Year <= req.year_to && (Year != req.year_to || Month <= req.month_to));
            }

            foreach (Request req in _requests)
            {
                // match_flg starts at 0, so the first module of each TIN runs the entity pass.
                Entities ent = new Entities();
                ent.id_no = req.id_no;
                ent.match_flg = 0;
                if (!_endities.Contains(ent))
                    _endities.Add(ent);
            }

            int entCount = _endities.Count;

            StringBuilder req_line = new StringBuilder();
            // The DMSDL string is built column by column, and the loop bounds name the columns.
            // When ctaxid plus its padding is 12 characters, the text before the first space loop
            // ends at column 32 and the whole string is 240 characters long, so the fixed offsets
            // used in the passes below land on the intended fields.
            foreach (ModReq modd in _modreqs)
            {
                string ctaxid = modd.ctaxid;
                // Create the IDRS module request string

                req_line.Clear();
                req_line.Append("DMSDL");
                req_line.Append(" ");
                req_line.Append(modd.ctaxid);

                // Padding after the TIN, with imfbmf 1: two spaces when there is a hyphen at index
                // 2, one for an eleven-character TIN with hyphens at 3 and 6, none for a
                // twelve-character one ending in V or W. Every other case, including any imfbmf
                // other than 1, gets one space.
                if (modd.imfbmf == 1 && ctaxid[2] == '-')
                    req_line.Append("  ");
                else if (modd.imfbmf == 1 && ctaxid[3] == '-' && ctaxid[6] == '-' && ctaxid.Length == 11)
                    req_line.Append(" ");
                else if (modd.imfbmf != 1 || ctaxid[3] != '-' || ctaxid[6] != '-' || ctaxid.Length != 12 || (ctaxid[11] != Convert.ToChar('V') && ctaxid[11] != Convert.ToChar('W')))
                    req_line.Append(" ");

                req_line.Append(" ");
                req_line.Append("  ");
                req_line.Append("ACT ");
                req_line.Append("        ");

                for (i6 = 33; i6 <= 79; i6++)
                    req_line.Append(" ");

                req_line.Append("TIF  ");
                // Tax type is zero-padded to two digits, so 1 becomes "01"; the period is yyyymm,
                // or six zeros when taxyear is 0 or less.
                req_line.Append(modd.taxtype.ToString().PadLeft(2, '0'));
                req_line.Append("000");

                if (modd.taxyear > 0)
                {
                    req_line.Append(modd.taxyear.ToString().PadLeft(4, '0'));
                    req_line.Append(modd.taxmonth.ToString().PadLeft(2, '0'));
                }
                else
                {
                    req_line.Append("000000");
                }

                for (i7 = 96; i7 <= 159; i7++)
                    req_line.Append(" ");

                // Fixed field at columns 160-173 of the module request; the entity pass overwrites
                // it.
                req_line.Append("50525354596062");

                for (k = 174; k <= 239; k++)
                    req_line.Append(" ");

                modd.idrs_req_str = req_line.ToString();

                // SCAPD string: B for imfbmf 1, else I, then the same eight-character marker that
                // f_testdata_cfol expects at the start of each response record, a one-character
                // flag, the nine-digit taxid, "15", the tax type and the period. These fields end
                // at index 33, so the Y/N flags start at index 34.
                req_line.Clear();
                req_line.Append("SCAPD");

                if (modd.imfbmf == 1)
                    req_line.Append("B");
                else
                    req_line.Append("I");

                req_line.Append("10071115");

                // Flag is 1 for a TIN ending in W, 0 for imfbmf 2 or for imfbmf 1 with a TIN
                // ending in V, and 2 otherwise.
                if (ctaxid.Length > 11 && ctaxid[11] == Convert.ToChar('W'))
                    req_line.Append("1");
                else if (modd.imfbmf == 2 || (modd.imfbmf == 1 && ctaxid.Length > 11 &&
                    ctaxid[11] == Convert.ToChar('V')))
                    req_line.Append("0");
                else
                    req_line.Append("2");

                // PadLeft only pads, so a taxid of more than nine digits lengthens the string and
                // moves every later column.
                req_line.Append(modd.taxid.ToString().PadLeft(9, '0'));
                req_line.Append("15");
                req_line.Append(modd.taxtype.ToString().PadLeft(2, '0'));

                if (modd.taxyear > 0)
                {
                    req_line.Append(modd.taxyear.ToString().PadLeft(4, '0'));
                    req_line.Append(modd.taxmonth.ToString().PadLeft(2, '0'));
                }
                else
                {
                    req_line.Append("000000");
                }

                // For imfbmf 1, 13 N and 4 Y flags and then "000" fill indexes 34-53, and spaces
                // fill 54-83, giving 84 characters.
                if (modd.imfbmf == 1)
                {
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("Y");
                    req_line.Append("Y");
                    req_line.Append("Y");
                    req_line.Append("Y");
                    req_line.Append("000");

                    for (i7 = 54; i7 <= 83; i7++)
                        req_line.Append(" ");
                }
                else
                {
                    // Otherwise 8 N and 4 Y flags fill indexes 34-45 and spaces fill 46-83, again
                    // giving 84 characters.
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("N");
                    req_line.Append("Y");
                    req_line.Append("Y");
                    req_line.Append("Y");
                    req_line.Append("Y");

                    for (i7 = 46; i7 <= 83; i7++)
                        req_line.Append(" ");
                }

                modd.cfol_req_str = req_line.ToString();

            }

            // Request loop, 1 meaning entity, 2 meaning module
            matching = 0;
            // idrs_size and cfol_size only feed trace output; counter numbers the modules in the
            // trace.
            rtn_lap = 0;
            rtnErr = 0;
            mferr = 0;
            data_size = 0;
            cfol_data_size = 0;
            ret_str_size = 0;
            idrs_size = 0;
            cfol_size = 0;
            counter = 0;

            foreach (ModReq modd in _modreqs)
            {
                counter++;

                // find the entity of this module and whether it has already been matched
                for (i7 = 0; i7 < _endities.Count; i7++)
                {
                    if (_endities[i7].id_no == modd.taxid)
                    {
                        matching = _endities[i7].match_flg;
                        break;
                    }
                }

                // Pass 1 fetches entity data, once per TIN; pass 2 fetches the module for this
                // period.
                for (load_loop = 1; load_loop <= 2; load_loop++)
                {
                    if (load_loop == 1)
                    {
                        // the entity request doesn't need to be sent again
                        if (matching == 1)
                            continue;

                        // The entity request is the DMSDL string plus three spaces, with columns
                        // 160-163 set to "0204" and 164-239 blanked, replacing the fixed field
                        // built above. The indexes need idrs_req_str to be at least 237 characters
                        // long.
                        req_str = new char[modd.idrs_req_str.Length + 3];
                        for (i1 = 0; i1 < modd.idrs_req_str.Length; i1++)
                        {
                            req_str[i1] = modd.idrs_req_str[i1];
                        }

                        req_str[160] = '0';
                        req_str[161] = '2';
                        req_str[162] = '0';
                        req_str[163] = '4';

                        for (i2 = 164; i2 <= 239; i2++)
                        {
                            req_str[i2] = Convert.ToChar(' ');
                        }

                        req_str[modd.idrs_req_str.Length] = ' ';
                        req_str[modd.idrs_req_str.Length + 1] = ' ';
                        req_str[modd.idrs_req_str.Length + 2] = ' ';
                    }
                    else
                    {
                        // The module pass sends the prebuilt DMSDL string unchanged.
                        req_str = new char[modd.idrs_req_str.Length];
                        for (i3 = 0; i3 < req_str.Length; i3++)
                        {
                            req_str[i3] = modd.idrs_req_str[i3];
                        }
                    }

                    // Every call sends "MFUIRU A " + terminal id + space + employee number + space
                    // + request. Server code 3 trims the whole string, which also removes the
                    // blank columns at its end.
                    sbRequest = new StringBuilder();
                    sbRequest.Append("MFUIRU A ");
                    sbRequest.Append(_termID);
                    sbRequest.Append(" ");
                    sbRequest.Append(_employeeNumber);
                    sbRequest.Append(" ");
                    for (i4 = 0; i4 < req_str.Length; i4++)
                    {
                        sbRequest.Append(req_str[i4]);
                    }

                    var request_string = "";
                    if (_serverCode == 3) request_string = sbRequest.ToString().Trim();
                    else request_string = sbRequest.ToString();

                    // call_lap returns only 0 or -1, so a failed call here gives -2001.
                    rtn_lap = call_lap(host, modd.ctaxid, modd.taxid, request_string, out ret_str, out ret_str_size, 0L, 0, load_loop);

                    DMI_Trace2(5.6, counter, load_loop, ret_str_size, "value of 'ret_str_size' right after the idrs call_lap");

                    f_streamoutputtest2(modd.taxid, modd.taxyear, modd.taxmonth, modd.taxtype, load_loop, rtn_lap, request_string, ret_str, 5.6, ret_str_size);

                    if (rtn_lap < 0) //'This means error has occured interacting (trying to use) lap service
                    {
                        return -2000 + rtn_lap;
                    }

                    // Look at the stream returned from the call_lap.  Error conditions are split
                    // out from the returns and the commands are put into the appropriate record
                    // structures for returning to the calling program.

                    if (ret_str.Length == 0) { data_size = 40; } // needed to satisfy below switch
                    else
                    {
                        // call function to detect MFUIRU errors
                        mferr = f_testMFUIRUerror(ret_str);
                        // f_testMFUIRUerror returns -1 for any response whose first character is
                        // 'M', so this exits with -8001 after the error text is written to
                        // mfuiru_error.txt.
                        if (mferr < 0) { return -8000 + mferr; }

                        // The status is the two digits at 44-45; a shorter response, or non-digits
                        // there or in the count at 16-19, throws an exception that this method
                        // does not catch.
                        data_size = Convert.ToInt32(ret_str.Substring(44, 2));

                        // some MFUIRU errors have to do with 0080 record
                        // requests, if system isn't a CMU don't flag it.
                        idrs_data_cnt = Convert.ToInt32(ret_str.Substring(16, 4));
                        // In the module pass a count of exactly 80, or above 80 with fourteen
                        // zeros at 101-114, is downgraded to status 40, so this data is not kept
                        // and the SCAPD fallback runs.
                        if (load_loop == 2 && idrs_data_cnt == 80)
                            data_size = 40;
                        if (load_loop == 2 && idrs_data_cnt > 80 && ret_str.Substring(101, 14).Equals("00000000000000"))
                            data_size = 40;
                    }

                    // Statuses 0, 40 and 44 continue; any other dumps the stream and returns -4000
                    // plus the status, e.g. status 12 gives -3988.
                    switch (data_size)
                    {
                        case (0):
                            break;
                        case (40):
                            break;
                        case (44):
                            break;
                        default:
                            // just an error code of some sort, output the stream and the error, get out
                            f_streamoutputtest(modd.taxid, modd.taxyear, modd.taxmonth,
                                    modd.taxtype, load_loop, ret_str, request_string);

                            return -4000 + data_size;
                    }

                    // A nonempty response with status 0 marks the entity as matched, so later
                    // modules of the same TIN skip pass 1; in pass 2 it records that DMSDL data
                    // exists for this module.
                    if (load_loop == 1)
                        _endities[i7].match_flg = (data_size == 0 && ret_str.Length > 0) ? 1 : 0;
                    else
                        modd.idrs_req = (data_size == 0 && ret_str.Length > 0) ? 1 : 0;

                    // Other error, build the CFOL TIF module request, and call again if all is good
                    // up to this point..
                    if ((data_size != 0) || (ret_str.Length == 0))
                    {

                        ret_str_size = 0;
                        ret_str = null;

                        // Redefine the request string if it's IDRS entity module pass

                        if (load_loop == 1)
                        {
                            // For the entity pass the SCAPD string keeps its first 26 characters;
                            // indexes 26-33, the tax type and period, become zeros, and the flags
                            // from 34 become N, Y, then N. This writes up to index 55 for imfbmf 1
                            // and up to 45 otherwise, which needs the 84-character layout built
                            // above.
                            req_str = new char[modd.cfol_req_str.Length];
                            for (i1 = 0; i1 < req_str.Length; i1++)
                            {
                                req_str[i1] = modd.cfol_req_str[i1];
                            }
                            if (modd.imfbmf == 1)
                            {
                                req_str[26] = '0';
                                req_str[27] = '0';
                                req_str[28] = '0';
                                req_str[29] = '0';
                                req_str[30] = '0';
                                req_str[31] = '0';
                                req_str[32] = '0';
                                req_str[33] = '0';
                                req_str[34] = 'N';
                                req_str[35] = 'Y';
                                req_str[36] = 'N';
                                req_str[37] = 'N';
                                req_str[38] = 'N';
                                req_str[39] = 'N';
                                req_str[40] = 'N';
                                req_str[41] = 'N';
                                req_str[42] = 'N';
                                req_str[43] = 'N';
                                req_str[44] = 'N';
                                req_str[45] = 'N';
                                req_str[46] = 'N';
                                req_str[47] = 'N';
                                req_str[48] = 'N';
                                req_str[49] = 'N';
                                req_str[50] = 'N';
                                req_str[51] = '0';
                                req_str[52] = '0';
                                req_str[53] = '0';
                                req_str[54] = ' ';
                                req_str[55] = ' ';
                            }
                            else
                            {
                                req_str[26] = '0';
                                req_str[27] = '0';
                                req_str[28] = '0';
                                req_str[29] = '0';
                                req_str[30] = '0';
                                req_str[31] = '0';
                                req_str[32] = '0';
                                req_str[33] = '0';
                                req_str[34] = 'N';
                                req_str[35] = 'Y';
                                req_str[36] = 'N';
                                req_str[37] = 'N';
                                req_str[38] = 'N';
                                req_str[39] = 'N';
                                req_str[40] = 'N';
                                req_str[41] = 'N';
                                req_str[42] = 'N';
                                req_str[43] = 'N';
                                req_str[44] = 'N';
                                req_str[45] = 'N';
                            }
                        }
                        else
                        {
                            // The module pass sends the prebuilt SCAPD string unchanged.
                            req_str = new char[modd.cfol_req_str.Length];
                            for (i2 = 0; i2 < req_str.Length; i2++)
                            {
                                req_str[i2] = modd.cfol_req_str[i2];
                            }
                        }

                        sbRequest.Clear();
                        sbRequest.Append("MFUIRU A ");
                        sbRequest.Append(_termID);
                        sbRequest.Append(" ");
                        sbRequest.Append(_employeeNumber);
                        sbRequest.Append(" ");
                        for (i3 = 0; i3 < req_str.Length; i3++)
                        {
                            sbRequest.Append(req_str[i3]);
                        }

                        request_string = "";
                        if (_serverCode == 3) request_string = sbRequest.ToString().Trim();
                        else request_string = sbRequest.ToString();

                        //call_lap comes here for CFOL call return
                        rtn_lap = call_lap(host, modd.ctaxid, modd.taxid, request_string, out ret_str, out ret_str_size, 0L, 0, load_loop);

                        DMI_Trace2(5.61, counter, load_loop, ret_str_size, "value of 'ret_str_size' right after the cfol call_lap");

                        f_streamoutputtest2 (modd.taxid, modd.taxyear, modd.taxmonth, modd.taxtype, load_loop, rtn_lap, request_string, ret_str, 5.61, ret_str_size);

                        // A failed SCAPD call gives -3001.
                        if (rtn_lap < 0) {return (-3000 + rtn_lap);}

                        // An empty SCAPD response counts as status 2, which is accepted but keeps
                        // the data out of both buffers.
                        if (ret_str.Length == 0) { cfol_data_size = 2; }
                        else
                        {
                            // call function to detect MFUIRU errors
                            mferr = f_testMFUIRUerror(ret_str);
                            if (mferr < 0) { return -8000 + mferr; }

                            // The SCAPD status is the two digits at 40-41.
                            cfol_data_size = Convert.ToInt32(ret_str.Substring(40, 2));
                        }

                        // Statuses 0 and 2 continue; any other dumps the stream and returns -5000
                        // minus the status, e.g. status 7 gives -5007.
                        switch (cfol_data_size)
                        {
                            case (0):
                                break;
                            case (2):
                                break;
                            default:
                                // just an error code of some sort, output the stream and the error, get out
                                f_streamoutputtest(modd.taxid, modd.taxyear, modd.taxmonth,
                                        modd.taxtype, load_loop, ret_str, request_string);

                                return -5000 - cfol_data_size;
                        }

                        // Same bookkeeping as for DMSDL: status 0 with data marks the entity as
                        // matched in pass 1, or sets cfol_req for the module in pass 2.
                        if (load_loop == 1)
                            _endities[i7].match_flg = (cfol_data_size == 0 && ret_str.Length > 0) ? 1 : 0;
                        else
                            modd.cfol_req = (cfol_data_size == 0 && ret_str.Length > 0) ? 1 : 0;
                    }

                    // exercise here is that you don't want this loading the IDRS and MFUIRU 
                    // strings together one after another.
                    if (Convert.ToBoolean(rtn_lap == 0 && data_size == 0))
                    {
                        f_streamoutputtest(modd.taxid, modd.taxyear, modd.taxmonth,
                            modd.taxtype, load_loop, ret_str, request_string);

                        DMI_Trace2(5.621, counter, load_loop, idrs_size, "current value of 'idrs_size' variable");
                        DMI_Trace2(5.622, counter, load_loop, ret_str_size, "value of 'ret_str_size' returned from call_lap");

                        idrs_size = idrs_size + ret_str_size;

                        DMI_Trace2(5.623, counter, load_loop, idrs_size, "new value of 'idrs_size' variable");

                        _idrs_alldata.Append(ret_str);

                        DMI_Trace2(5.625, counter, load_loop, 0.0, "after the strcat command line");
                    }
                    // Load 'rtrn_cfol' array
                    else if (Convert.ToBoolean(rtnErr == 0 && cfol_data_size == 0))
                    {
                        f_streamoutputtest(modd.taxid, modd.taxyear, modd.taxmonth,
                            modd.taxtype, load_loop, ret_str, request_string);

                        DMI_Trace2(5.631, counter, load_loop, cfol_size, "current value of 'cfol_size' variable");
                        DMI_Trace2(5.632, counter, load_loop, ret_str_size, "value of 'ret_str_size' returned from call_lap");

                        cfol_size = cfol_size + ret_str_size;

                        DMI_Trace2(5.633, counter, load_loop, cfol_size, "new value of 'cfol_size' variable");

                        _cfol_alldata.Append(ret_str);

                        DMI_Trace2(5.635, counter, load_loop, 0.0, "after the strcat command line");
                    }
                }
            }

            DMI_Trace2(5.000, 0.980, 0.0, 0.0, "END OF DATA AQUISITION FUNCTION...");

            // Any earlier error has already returned, so mferr here is 0.
            return mferr;

        }


        /// <summary>
        /// Sends one request string and returns the response in data. It tries the PLAP stub or the
        /// web service first; then, if the cutoff date has not passed and that attempt threw or
        /// gave nothing, it tries the PLAP stub or the LAP socket service. load_loop only chooses
        /// which diagnostic file is written.
        /// </summary>
        private int call_lap(string service, string mstrTaxID, string unformattedTIN, string reqest_string, out string data, out int ret_str_size, long options, int secs, int load_loop)
        {
            _icprec = new ICPREC();
            data = "";
            ret_str_size = 0;

            // host name and port for LAP service
            string host2 = null;             // host name for call to LAP service
            bool LAPrxTimeout = false;
            var lapPort = 31882;             // port to call LAP service
            int ret = 0;                     // result of the web service call
            int retHost = 0;                 // result of the LAP service call

            // Server codes other than 0 and 1 leave host2 null for the socket fallback.
            if (_serverCode == 0) host2 = Properties.Settings.Default.LapHostDev;
            else if (_serverCode == 1) host2 = Properties.Settings.Default.LapHostProd;

            // Read from the endpoints file on every call.
            bool LapCutOffDates = CheckLapCutOffDate();

            try
            {
                // ret becomes -1 only when the web stub file is missing or an exception is caught;
                // an empty web response without an exception leaves ret at 0.
                data = ExistPlap() ? GetDataFromPlap(webservice, reqest_string, ref ret) : CallWebService(service, unformattedTIN, mstrTaxID, reqest_string);
                // When errorws.txt exists each call shows its details and offers to save them. The
                // entity pass deletes both saved files first, so each saved file holds only the
                // latest call of its pass.
                if (ShowErrorWS())
                {
                    // The preview keeps a response of up to 101 characters whole and cuts a longer
                    // one to its first 100.
                    var responseStr = data.Length > 101 ? data.Substring(0, 100) : data;
                    DialogResult boxResult = MessageBox.Show("INFO: WS CALL" + Environment.NewLine +
                       "Service center: " + service.Replace("LAP", "") + Environment.NewLine +
                       "URL: " + _serverEndpoint + Environment.NewLine +
                       "Unformatted TIN: " + unformattedTIN + Environment.NewLine +
                       "Tax ID: " + mstrTaxID + Environment.NewLine +
                       "Request String: " + reqest_string + Environment.NewLine +
                       "Response String: " + responseStr + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                       "Do you want to save the strings to a text file?", "", MessageBoxButtons.YesNo);

                    if (boxResult == DialogResult.Yes)
                    {
                        if (load_loop == 1)
                        {
                             ClearTxtIfExist();
                            File.WriteAllText(_ind.SysData + @"\IRS\ENTITY_STRINGS.txt", "INFO: WS CALL" + Environment.NewLine +
                                "Service center: " + service.Replace("LAP", "") + Environment.NewLine +
                                "URL: " + _serverEndpoint + Environment.NewLine +
                                "Unformatted TIN: " + unformattedTIN + Environment.NewLine +
                                "Tax ID: " + mstrTaxID + Environment.NewLine +
                                "Request String: " + reqest_string + Environment.NewLine +
                                "Response String: " + data);
                        }
                        else
                        {
                            File.WriteAllText(_ind.SysData + @"\IRS\MODULE_STRINGS.txt", "INFO: WS CALL" + Environment.NewLine +
                                "Service center: " + service.Replace("LAP", "") + Environment.NewLine +
                                "URL: " + _serverEndpoint + Environment.NewLine +
                                "Unformatted TIN: " + unformattedTIN + Environment.NewLine +
                                "Tax ID: " + mstrTaxID + Environment.NewLine +
                                "Request String: " + reqest_string + Environment.NewLine +
                                "Response String: " + data);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LAPrxTimeout = true; //hot fixed because whenever exception is returned, we will connect to lap service
                // With ret at -1, the result depends on the fallback below succeeding.
                ret = -1;
                
                if (ShowErrorWS())
                {
                    MessageBox.Show("ERROR: " + ex.Message + Environment.NewLine + "Inner Exception: " + (ex.InnerException == null ? "[null]" : ex.InnerException.ToString()));
                    var responseStr = data.Length > 101 ? data.Substring(0, 100) : data;
                    var boxResult = MessageBox.Show("INFO: WS CALL" + Environment.NewLine +
                        "Service center: " + service.Replace("LAP", "") + Environment.NewLine +
                        "URL: " + _serverEndpoint + Environment.NewLine +
                       "Unformatted TIN: " + unformattedTIN + Environment.NewLine +
                       "Tax ID: " + mstrTaxID + Environment.NewLine +
                       "Request String: " + reqest_string + Environment.NewLine +
                       "Response String: " + responseStr + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                       "Do you want to save the strings to a text file?", "", MessageBoxButtons.YesNo);

                    if (boxResult == DialogResult.Yes)
                    {
                        if (load_loop == 1)
                        {
                             ClearTxtIfExist();
                            File.WriteAllText(_ind.SysData + @"\IRS\ENTITY_STRINGS.txt", "INFO: WS CALL" + Environment.NewLine +
                                "Service center: " + service.Replace("LAP", "") + Environment.NewLine +
                                "URL: " + _serverEndpoint + Environment.NewLine +
                                "Unformatted TIN: " + unformattedTIN + Environment.NewLine +
                                "Tax ID: " + mstrTaxID + Environment.NewLine +
                                "Request String: " + reqest_string + Environment.NewLine +
                                "Response String: " + data);
                        }
                        else
                        {
                            File.WriteAllText(_ind.SysData + @"\IRS\MODULE_STRINGS.txt", "INFO: WS CALL" + Environment.NewLine +
                                "Service center: " + service.Replace("LAP", "") + Environment.NewLine +
                                "URL: " + _serverEndpoint + Environment.NewLine +
                                "Unformatted TIN: " + unformattedTIN + Environment.NewLine +
                                "Tax ID: " + mstrTaxID + Environment.NewLine +
                                "Request String: " + reqest_string + Environment.NewLine +
                                "Response String: " + data);
                        }
                    }
                }
               
            }

            // The fallback runs only while the cutoff date has not passed, and only when the first
            // attempt gave no data or threw.
            if (LapCutOffDates)
            {
                // LAP Service check
                if (data == null || data.Length == 0 || LAPrxTimeout)
                {

                    if (ExistPlap())
                    {
                        // No socket call is made on the stub path, so the status record is reset
                        // to zero and empty.
                        data = GetDataFromPlap(lap, reqest_string, ref retHost);
                        _icprec.api_errno = 0;
                        _icprec.rpc_errno = 0;
                        _icprec.sys_errno = 0;
                        _icprec.usr_str = "";
                    }
                    else
                    {
                        // Socket fallback to host2 on port 31882; it fills _icprec and returns 0
                        // or -2.
                        retHost = CallLapService(host2, lapPort, service, reqest_string, out data);
                    }

                    if (ShowErrorWS())
                    {
			            var responseStr = data.Length > 101 ? data.Substring(0, 100) : data;
                        var boxResult = MessageBox.Show("INFO: LAP CALL" + Environment.NewLine +
                           "Host: " + host2 + Environment.NewLine +
                           "Port: " + lapPort + Environment.NewLine +
                           "Service: " + service + Environment.NewLine +
                           "Request string: " + reqest_string + Environment.NewLine +
                           "Response String: " + responseStr + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                           "Do you want to save the strings to a text file?", "", MessageBoxButtons.YesNo);

                        if (boxResult == DialogResult.Yes)
                        {
                            if (load_loop == 1)
                            {
                                 ClearTxtIfExist();
                                File.WriteAllText(_ind.SysData + @"\IRS\ENTITY_STRINGS.txt", "INFO: LAP CALL" + Environment.NewLine +
                                    "Host: " + host2 + Environment.NewLine +
                                    "Port: " + lapPort + Environment.NewLine +
                                    "Service: " + service + Environment.NewLine +
                                    "Request string: " + reqest_string + Environment.NewLine +
                                    "Response String: " + data);
                            }
                            else
                            {
                                File.WriteAllText(_ind.SysData + @"\IRS\MODULE_STRINGS.txt", "INFO: LAP CALL" + Environment.NewLine +
                                    "Host: " + host2 + Environment.NewLine +
                                    "Port: " + lapPort + Environment.NewLine +
                                    "Service: " + service + Environment.NewLine +
                                    "Request string: " + reqest_string + Environment.NewLine +
                                    "Response String: " + data);
                            }
                        }
                    }
                }
            }

            // Shown only in diagnostic mode after the first attempt failed, to say whether the
            // fallback was allowed.
            if (ShowErrorWS() && ret != 0)
            {
                String lapServiceCutoff = LapCutOffDates ? "on" : "false";
                MessageBox.Show("INFO: Lap service (cut off date): " + lapServiceCutoff);
            }
            
            // Example: the web service threw (ret -1) and, before the cutoff date, the LAP
            // fallback returned 0, so the result is 0; after the cutoff the same failure gives -1.
            return ((ret == 0) || (LapCutOffDates && retHost == 0)) ? 0 : -1;
        }

        /// <summary>
        /// True while the current time is not later than the first LapCutOffDate in the LapCutOff
        /// table of IN_WebServEP.dat. With no rows, FirstOrDefault gives null and
        /// Convert.ToDateTime turns it into DateTime.MinValue, so the result is false.
        /// </summary>
        private bool CheckLapCutOffDate()
        {
            var ds = new DataSet();
            string localPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\IntNet\IRS";
            vdbDataLayer.LoadVDBtoDS(ds, localPath + @"\IN_WebServEP.dat");
            var cDate = ds.Tables["LapCutOff"].AsEnumerable().Select(s => s["LapCutOffDate"]).FirstOrDefault();
            DateTime dt = Convert.ToDateTime(cDate);
            bool LapCutOffDates = (DateTime.Now > dt) ? false : true;

            return LapCutOffDates;
        }

        /// <summary>
        /// Deletes both saved call files; File.Delete does nothing for a file that is not there.
        /// </summary>
        private void ClearTxtIfExist()
        {
            File.Delete(_ind.SysData + @"\IRS\ENTITY_STRINGS.txt");
            File.Delete(_ind.SysData + @"\IRS\MODULE_STRINGS.txt");
        }

        /// <summary>
        /// When PLAP.TXT exists every call reads a canned response from a file in place of the
        /// network.
        /// </summary>
        private bool ExistPlap()
        {
            return File.Exists(_ind.SysData + @"\PLAP.TXT");
        }

        /// <summary>
        /// When errorws.txt exists calls show their request and response in message boxes.
        /// </summary>
        private bool ShowErrorWS()
        {
            return File.Exists(_ind.SysData + @"\errorws.txt");
        }

        private string GetDataFromPlap(string method, string reqest_string, ref int rtnCode)
        {
            var returnData = string.Empty;

            var paths = File.ReadAllLines(_ind.SysData + @"\PLAP.TXT");

            string path = (method == webservice) ? paths[1] : paths[0];

            StringBuilder reqStr = new StringBuilder();
            reqStr.Append(path);
            reqStr.Append(@"\");

            // Replace removes every occurrence of the text, not only the leading one.
            string filename = reqest_string.Replace("MFUIRU A ", "");
            reqStr.Append(filename);

            if (File.Exists(reqStr.ToString()))
            {
                using (StreamReader vcsw = new StreamReader(reqStr.ToString())) returnData = vcsw.ReadToEnd();
            }
            else
                rtnCode = (method == webservice) ? -1 : -2;

            return returnData;
        }   // LAP 0 WS 1

        /// <summary>
        /// Writes the DEV or PROD marker first, then strips "LAP" from the service id to get the
        /// routing code, e.g. "LAP28" gives "28".
        /// </summary>
        private string CallWebService(string service, string unformattedTIN, string mstrTaxID, string reqest_string)
        {
            SetEnvironment();
            string WScenter = service.Replace("LAP", "");
            string resp = GetResponse(WScenter, unformattedTIN, mstrTaxID, reqest_string);
            return resp;
        }

        /// <summary>
        /// Returns 0 only when the response is nonempty and the user, API and system error numbers
        /// are all 0; otherwise it returns -2 and keeps any partial response in data. The numbers
        /// and user string are then copied into _icprec.
        /// </summary>
        private int CallLapService(string host, int port, string service, string reqest_string, out string data)
        {
            // 60 is passed as the last constructor argument, and debug output is switched on.
            var cls = new LAPservice(host, port, service, 60);
            cls.setDebug(true);

            string usr_str = "Worked";
            string usr_str2 = "";

            int usr_errno = 0;
            int api_errno = 0;
            int sys_errno = 0;
            int return_code = 0;
           
            try
            {
                usr_str2 = cls.callLAP(reqest_string);
                usr_str = cls.getUsrStr();
                usr_errno = cls.getUsrErrno();
                api_errno = cls.getApiErrno();
                sys_errno = cls.getSysErrno();
            }
            catch
            {
                // On an exception only the system error number is read; usr_str2 stays empty, so
                // the call counts as failed.
                usr_str = "<Empty>";
                sys_errno = cls.getSysErrno();

            }
            if ((usr_str2 != null) && (usr_str2.Length > 0) &&
                (api_errno == 0) && (sys_errno == 0) &&
                (usr_errno == 0))
            {
                data = usr_str2;
            }
            else
            {
                data = ((usr_str2 != null) && (usr_str2.Length > 0)) ? usr_str2 : "";
                return_code = -2;
                if (return_code != 0)
                {
                    apiUsrErrno.GetError(usr_errno);
                    apiUsrErrno.GetError(api_errno);
                    apiUsrErrno.GetError(sys_errno);
                }
            }

            // The user error number is stored in the rpc_errno field.
            _icprec.api_errno = api_errno;
            _icprec.rpc_errno = usr_errno;
            _icprec.sys_errno = sys_errno;
            _icprec.usr_str = usr_str;

            return return_code;
        }

        /// <summary>
        /// Builds the SOAP headers and body from appSettings values, the user name, the first IPv4
        /// address and one timestamp shared by both headers, then calls GetRawString at
        /// _serverEndpoint and returns RawResponseString. Exceptions pass up to call_lap, which
        /// counts them as a failed attempt.
        /// </summary>
        private string GetResponse(string mstrServiceCenter, string unformattedTIN, string mstrTaxID, string txtRequestString)
        {
            string responseStr;
            try
            {
                // User name is the last folder of the USERPROFILE path.
                string user = Path.GetFileNameWithoutExtension(Environment.GetEnvironmentVariable("USERPROFILE"));
                string readIP = GetIP();
                string endpoint = _serverEndpoint;

                string UserSystemTxt = System.Configuration.ConfigurationManager.AppSettings["UserSystemTxt"];
                string AuthenticationSystemTxt = System.Configuration.ConfigurationManager.AppSettings["AuthenticationSystemTxt"];
                string AuthenticationApplicationTxt = System.Configuration.ConfigurationManager.AppSettings["AuthenticationApplicationTxt"];
                string AuthenticationTransactionTxt = System.Configuration.ConfigurationManager.AppSettings["AuthenticationTransactionTxt"];
                string Version = System.Configuration.ConfigurationManager.AppSettings["Version"];
                string Timeout = System.Configuration.ConfigurationManager.AppSettings["Timeout"];
                string Priority = System.Configuration.ConfigurationManager.AppSettings["Priority"];
                string SourceSystemNm = System.Configuration.ConfigurationManager.AppSettings["SourceSystemNm"];

                // ServicePointManager is process-wide, so this sets TLS 1.2 for every later
                // connection in the process, not only this client.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                string nowTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ");

                InfrastructureContextHeaderType infrastructureContextHeader = new InfrastructureContextHeaderType();
                infrastructureContextHeader.version = Version;

                UserSecurityContextType userSecurityContext = new UserSecurityContextType();
                userSecurityContext.UserSystemTxt = UserSystemTxt;
                userSecurityContext.UserId = user;
                userSecurityContext.AuthenticationSystemTxt = AuthenticationSystemTxt;
                userSecurityContext.AuthenticationApplicationTxt = AuthenticationApplicationTxt; ;
                userSecurityContext.AuthenticationTransactionTxt = AuthenticationTransactionTxt;
                // The digits-only TIN goes into the security header and the hyphenated form into
                // the taxpayer element.
                userSecurityContext.AuthenticationTaxpayerIdentificationNum = unformattedTIN;
                userSecurityContext.SystemTs = nowTime;
                userSecurityContext.SecuritySourceAddressTxt = readIP;

                infrastructureContextHeader.UserSecurityContext = userSecurityContext;

                BusinessContextHeaderType businessContextHeader = new BusinessContextHeaderType();
                SourceSystemDetailType sourceSystemDetail = new SourceSystemDetailType();
                sourceSystemDetail.SourceSystemNm = SourceSystemNm;
                sourceSystemDetail.SourceSystemTs = nowTime;
                businessContextHeader.SourceSystemDetail = sourceSystemDetail;

                GetRawStringType req = new GetRawStringType();
                SimpleTaxpayerType simpleTaxpayerType = new SimpleTaxpayerType();
                simpleTaxpayerType.TaxpayerIdentificationNum = mstrTaxID;
                req.SimpleTaxpayer = simpleTaxpayerType;
                req.RawRequestString = txtRequestString;
                req.Priority = Priority;
                req.Timeout = Timeout;
                req.version = Version;

                ServiceRoutingDetailType serviceRoutingDetailType = new ServiceRoutingDetailType();
                // Routing code is the service center id with "LAP" removed.
                serviceRoutingDetailType.ServiceIDRSRoutingCd = mstrServiceCenter;
                req.ServiceRoutingDetail = serviceRoutingDetailType;

                GetRawStringPortTypeClient wsClient = new GetRawStringPortTypeClient();
                System.ServiceModel.EndpointIdentity spn = EndpointIdentity.CreateSpnIdentity("host");
                EndpointAddress endpointAddress = new EndpointAddress(endpoint);

                // The endpoint from ServerEndpoint replaces the configured address before the
                // call.
                wsClient.Endpoint.Address = endpointAddress;
                GetRawStringResponseType response = wsClient.GetRawString(ref infrastructureContextHeader, ref businessContextHeader, req);
                responseStr = response.RawResponseString;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return responseStr;
        }

        /// <summary>
        /// Writes DEV for server code 0 and PROD for any other code into soappw.txt in the shared
        /// data folder, overwriting it before every web service call.
        /// </summary>
        private void SetEnvironment()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\IntNet\IRS\soappw.txt";

            if (_serverCode == 0)
            {
                File.WriteAllText(path, "DEV");

            }
            else
            {
                File.WriteAllText(path, "PROD");

            }

        }

        /// <summary>
        /// Returns the first IPv4 address of this host, or an empty string if it has none.
        /// </summary>
        private string GetIP()
        {
            string rtnIP = string.Empty;

            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ip in host.AddressList)

            {

                if (ip.AddressFamily == AddressFamily.InterNetwork && rtnIP == "")
                {
                    rtnIP = ip.ToString();
                }
            }

            return rtnIP;
        }

        // Test the request output emanating from MCC, look for a module count which may
        // be used to fine tune the buffer estimate.  Return error distribution until
        // module code is close to cleaning up.

        #region TEST STREAM FUNCTIONS 

        private int f_testdata_cfol(string data, out int mod_cnt)
        {
            // Walks a SCAPD response record by record, each record starting with the same marker
            // used in the SCAPD request, and returns a size estimate with the module count in
            // mod_cnt. Returns -1100 when a record does not start with the marker, or -(1100 +
            // status) when a record's status at offset 40 is not zero, e.g. status 3 gives -1103.
            int ptr, mod_strlen, modules, mod_bytes;
            int mod_size, found_rec, ret_str_cnt;
            int data_size;

            mod_cnt = 0;
            ptr = 0;
            modules = 0;
            ret_str_cnt = 0;
            mod_strlen = 0;
            mod_size = 0;
            data_size = 0;
            mod_bytes = 0;

            while (true)
            {
                if (!data.Substring(ptr, 8).Equals("10071115"))
                {
                    return -1100;
                }

                // The value is discarded; the only effect is an exception when the two characters
                // are not digits.
                Convert.ToInt32(data.Substring(ptr + 31, 2));

                // Records with "00" at offset 31 are not counted as modules and add nothing to the
                // estimate.
                found_rec = (data.Substring(ptr + 31, 2).Equals("00")) ? 1 : 0;

                if (found_rec == 0)
                {
                    modules = modules + 1;
                    mod_size = 0;
                }

                data_size = Convert.ToInt32(data.Substring(ptr + 40, 2));

                if (data_size != 0) { return -(1100 + data_size); }

                // Moves one character at a time to the next marker or the end; the length test
                // keeps Substring from reading past the last seven characters.
                do
                {
                    ptr = ptr + 1;
                    if (ptr >= (data.Length))
                    {
                        if (found_rec == 0)
                        {
                            // Each module adds its length in hundreds, at least 10: a
                            // 2,500-character module adds 25 and a 600-character one adds 10.
                            mod_bytes = ptr - mod_strlen;
                            mod_size = mod_bytes / 100;
                            if (mod_size < 10)
                            {
                                mod_size = 10;
                            }

                            ret_str_cnt = ret_str_cnt + mod_size;
                        }

                        mod_cnt = modules;
                        return ret_str_cnt;
                    }

                } while (data.Length <= ptr + 7 || !data.Substring(ptr, 8).Equals("10071115"));

                if (found_rec == 0)
                {
                    mod_bytes = ptr - mod_strlen;
                    mod_size = mod_bytes / 100;
                    if (mod_size < 10)
                    {
                        mod_size = 10;
                    }

                    ret_str_cnt = ret_str_cnt + mod_size;
                }

                // Start of the next record, used to measure its length.
                mod_strlen = ptr;
            }
        }

        /// <summary>
        /// Walks a DMSDL response as blocks: a block header gives its own length at offset 8 and
        /// the block's total bytes at 16, and sub-records follow, each led by a four-digit length,
        /// until that total is reached. Returns the number of sub-records; mod_cnt counts those
        /// with "5000" at offset 4. Example: header length 40 and total 300 means sub-records from
        /// 40 up to 300.
        /// </summary>
        private int f_testdata_idrs(string data, out int mod_cnt)
        {
            int ptr, ptr_cum;
            int idrs_bytes, rec_len, dup_flg, ret_str_cnt;

            ptr = 0;
            ptr_cum = 0;
            ret_str_cnt = 0;
            mod_cnt = 0;

            do
            {
                rec_len = Convert.ToInt32(data.Substring(ptr + 8, 4));
                idrs_bytes = Convert.ToInt32(data.Substring(ptr + 16, 4));

                ptr_cum = ptr_cum + idrs_bytes;
                ptr = ptr + rec_len;

                // If the sub-record lengths pass the block total, this loop runs on to the end of
                // the data.
                while (ptr < data.Length && ptr != ptr_cum)
                {
                    ret_str_cnt = ret_str_cnt + 1;
                    rec_len = Convert.ToInt32(data.Substring(ptr, 4));
                    dup_flg = (data.Substring(ptr + 4, 4).Equals("5000")) ? 0 : 1;
                    if (dup_flg == 0)
                    {
                        mod_cnt++;
                    }

                    ptr = ptr + rec_len;
                }
            } while (ptr < data.Length);

            return ret_str_cnt;
        }

        private int f_streamoutputtest(string taxid, int taxyear, int taxmonth, int taxtype, int load_loop, string data, string req_str)
        {
            if (!File.Exists(_ind.SysData + @"\imf_streamout.txt"))
            {
                return -1;
            }

            StringBuilder sb = new StringBuilder("IMF_");
            sb.Append(taxid.ToString() + "_");

            if (load_loop == 2)
            {
                sb.Append(taxyear.ToString().PadLeft(4, '0') + "_");
                sb.Append(taxmonth.ToString().PadLeft(2, '0') + "_");
                sb.Append(taxtype.ToString().PadLeft(2, '0'));
            }
            else
            {
                sb.Append("ENTITY");
            }

            // Index 25 is where the request body starts when terminal id and employee number
            // together are 14 characters long (9 + 14 + 2), so a 'D' there is the first letter of
            // DMSDL, while SCAPD puts an 'S' there.
            sb.Append((req_str[25] == 'D') ? "_IDRS" : "_CFOL");
            sb.Append(".txt");

            using (StreamWriter w1 = File.AppendText(_ind.SysData + @"\" + sb.ToString()))
            {
                w1.WriteLine("---------- REQUEST STRING ----------");
                w1.WriteLine(req_str);
                w1.WriteLine("---------- RETURN STREAM ----------");
                w1.WriteLine(data);
            }

            using (StreamWriter w2 = File.AppendText(_ind.SysData + @"\IMF_MODULES_LOADED.txt"))
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.Append(taxid.ToString());

                if (load_loop == 2)
                {
                    sb1.Append(taxyear.ToString().PadLeft(4, '0'));
                    sb1.Append(taxmonth.ToString().PadLeft(2, '0'));
                    sb1.Append(taxtype.ToString().PadLeft(2, '0'));
                }
                else
                {
                    sb1.Append("ENTITY");
                }

                sb1.Append((req_str[25] == 'D') ? "-IDRS" : "-CFOL");
                w2.WriteLine(sb1.ToString());
            }

            return 0;
        }

        /// <summary>
        /// Gated by the same imf_streamout.txt file; appends the _icprec fields, the call_lap
        /// result, the request and the response to IMF_ICPREC.TXT under a heading of the
        /// zero-padded taxid and either the period or ENTITY. Returns -1 when the flag file is
        /// absent and 0 otherwise.
        /// </summary>
        private int f_streamoutputtest2(string taxid, int taxyear, int taxmonth, int taxtype, int load_loop, int ret, string request_string, string data, double stepno, int string_size)
        {
            int ret_size = 0;
            StringBuilder strworks = new StringBuilder();

            if ((data == null) || (data.Length == 0))
            {
                strworks.Append("<<*data=NULL>>");
            }
            else
            {
                strworks.Append(data);
            }

            if (!File.Exists(_ind.SysData + @"\imf_streamout.txt"))
            {
                return -1;
            }

            StringBuilder filename = new StringBuilder();

            filename.Append(taxid.ToString().PadLeft(9, '0') + " ");

            if (load_loop == 2)
            {
                filename.Append(taxyear.ToString().PadLeft(4, '0') + " ");
                filename.Append(taxmonth.ToString().PadLeft(2, '0') + " ");
                filename.Append(taxtype.ToString().PadLeft(2, '0'));
            }
            else
            {
                filename.Append("ENTITY");
            }

            using (StreamWriter w1 = File.AppendText(_ind.SysData + @"\IMF_ICPREC.TXT"))
            {
                w1.WriteLine(filename);
                w1.WriteLine("---------------------------------");

                w1.Write("ICPREC.usr_str:     ");
                w1.WriteLine(_icprec.usr_str);

                w1.Write("ICPREC.api_errno:     ");
                w1.WriteLine(_icprec.api_errno.ToString());

                w1.Write("ICPREC.rpc_errno:     ");
                w1.WriteLine(_icprec.rpc_errno.ToString());

                w1.Write("ICPREC.sys_errno:     ");
                w1.WriteLine(_icprec.sys_errno.ToString());

                w1.Write("call_lap returned:     ");
                w1.WriteLine(ret.ToString());

                w1.Write("request_string:     ");
                w1.WriteLine(request_string);

                w1.Write("data:     ");
                w1.WriteLine(data);
            }

            return ret_size;
        }

        /// <summary>
        /// A response whose first character is 'M' is an error report: the text after its last run
        /// of five spaces, ending just before the final character, is written over mfuiru_error.txt
        /// and -1 is returned. Any other first character returns 0 without touching the file; an
        /// empty string throws at data[0].
        /// </summary>
        private int f_testMFUIRUerror(string data)
        {
            int i, error_size, error_flg, errpos;
            string error_text = "";

            error_size = 0;
            error_flg = 0;
            errpos = 0;

            if (data[0] != Convert.ToChar('M')) { return 0; }

            error_size = data.Length - 1;

            for (i = error_size; i >= 4; i--)
            {
                if (data[i] == ' ' && data[i - 1] == ' ' && data[i - 2] == ' ' &&
                    data[i - 3] == ' ' && data[i - 4] == ' ')
                {
                    errpos = i + 1;
                    // If the run of spaces ends at the last or second-to-last character, the text
                    // is empty and the generic message is used.
                    error_text = (errpos < error_size) ? data.Substring(errpos, error_size - errpos) : "";
                    error_flg++;
                    break;
                }
            }

            if (error_text.Length == 0)
            {
                error_text = "UNSPECIFIED MFUIRU FUNCTION ERROR (COULD NOT PARSE OUT AN ERROR DESCRIPTION FROM THE RETURN STRING)";
            }
            if (File.Exists(_ind.SysData + @"\mfuiru_error.txt"))
            {
                File.Delete(_ind.SysData + @"\mfuiru_error.txt");
            }
            using (StreamWriter w1 = File.AppendText(_ind.SysData + @"\mfuiru_error.txt"))
            {
                w1.Write(error_text);
            }

            return -1;
        }

        #endregion

        #region "MISC FUNCTIONS"

        // Just another way of looking at incoming server codes (and enhance a registration
        // between them).

        private int DefineLAPcode()
        {

            // Reads servertable plus the suffix, splits it on carriage returns and looks for a
            // line whose characters 1 and 2 equal the first two characters of the employee number,
            // character 2 being 'M'. On such a line containing "LAP" the two digits after it are
            // returned, e.g. "LAP17" gives 17; a matching line without it that ends in "10"
            // returns -6, and no match returns -7.
            string serverString = File.ReadAllText(_ind.SysData + @"\servertable" + _servertablesuffix);
            var strConf = serverString.Split('\r');

            if (strConf.Count() == 0)
            {
                return -5;
            }

            int found = 0;
            int server_cd = 0;

            foreach (var str in strConf)
            {
                if (str[1] == _employeeNumber[0] && str[2] == _employeeNumber[1] &&
                    str[2] == Convert.ToChar('M'))
                {
                    found = 1;
                    if (str.Contains("LAP"))
                    {
                        server_cd = Convert.ToInt32(
                            str.Substring(str.IndexOf("LAP") + 3, 2));
                        break;
                    }

                    if (str.Substring(str.Length - 2) == "10")
                    {
                        return -6;
                    }
                }
            }

            if (found == 0)
                return -7;

            return server_cd;
        }

        // Function to return Xray diagnostic text, idea is to programmatically see where
        // system goes since cannot view xray info from other computers.

        private void DMI_Trace2(double code1, double code2, double code3, double code4, string string1)
        {
            // Appends the four numbers, the current time and the text to tracer.ftm in SysData;
            // any exception while writing is swallowed, so the caller carries on.
            var filename = @"tracer.ftm";
            DateTime dt = DateTime.Now;

            try
            {
                StringBuilder strwork;
                strwork = new StringBuilder();

                strwork.Append($"{code1:#.999}" + "    ");
                strwork.Append($"{code2:#.999}" + "    ");
                strwork.Append($"{code3:#.999}" + "    ");
                strwork.Append($"{code4:#.999}" + "    ");

                strwork.Append(dt.ToString() + "    ");
                strwork.Append(string1);

                using (StreamWriter w1 = File.AppendText(_ind.SysData + @"\" + filename)) { w1.Write(strwork.ToString()); }

            }
            catch { }  // Do nothing, just skip on over        
        }


        #endregion

        #region Interface Implementation

        /// <summary>
        /// Dispose(bool) only sets the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
        ~IRSGetData()
        {
            Dispose(false);
        }
        #endregion Interface Implementation

        #region Recn4
        /// <summary>
        /// Lookup tables for choosing a service center and a web service endpoint.
        /// </summary>
        public class IRSWebServiceCenter
        {
            // LAP service centers used by the WS(Web Application Service).
            public DataTable ServiceCenters()
            {
                // Ten rows map a display name to a LAPxx id, the first labelled as the default;
                // call_lap takes such an id as its service and strips "LAP" for the web service.
                DataTable table = new DataTable("ServiceCenters");
                table.Columns.Add("LAPName", typeof(string));
                table.Columns.Add("LAPID", typeof(string));
                table.Rows.Add(new object[] { "Default / Philadelphia", "LAP28" });
                table.Rows.Add(new object[] { "Andover", "LAP08" });
                table.Rows.Add(new object[] { "Atlanta", "LAP07" });
                table.Rows.Add(new object[] { "Austin", "LAP18" });
                table.Rows.Add(new object[] { "Brookhaven", "LAP19" });
                table.Rows.Add(new object[] { "Cincinnati", "LAP17" });
                table.Rows.Add(new object[] { "Fresno", "LAP89" });
                table.Rows.Add(new object[] { "Kansas City", "LAP09" });
                table.Rows.Add(new object[] { "Memphis", "LAP49" });
                table.Rows.Add(new object[] { "Ogden", "LAP29" });

                table.AcceptChanges();
                return table;
            }

            // Get web service endpoints
            public DataTable GetEndpoints()
            {
                // Reads the Endpoints table from the same IN_WebServEP.dat that holds the cutoff
                // date; the indexer returns null if the file has no such table.
                var ds = new DataSet();
                string localPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\IntNet\IRS";
                vdbDataLayer.LoadVDBtoDS(ds, localPath + @"\IN_WebServEP.dat");
                return ds.Tables["Endpoints"];
            }
        }


        #endregion

        // Error checking on LAP
        #region Recn4
        public static class apiUsrErrno
        {
            /// <summary>
            /// Maps LAPservice error numbers to messages; unlisted codes, such as -8, give "Invalid
            /// Error Code".
            /// </summary>
            public static string GetError(int errorCode)
            {
                switch (errorCode)
                {
                    case 0:
                        return "No error";
                    case -50:
                        return "Invalid Host. Host is null.";
                    case -51:
                        return "Invalid Port.";
                    case -1:
                        return "Invalid LAP service. LAP service has to be in format LAPxx";
                    case -2:
                        return "Invalid command string. Command string is null or not a valid MFUIR or STATS";
                    case -3:
                        return "Can't find server. Host is invalid. GetHostByName(Host) returns null.";
                    case -4:
                        return "Connect failed. Can't connect to Host and Port.";
                    case -5:
                        return "Get stream failed. Can't get stream.";
                    case -6:
                        return "Write failed. Can't write to stream";
                    case -7:
                        return "Read failed. Can't read response buffer or response buffer length is zero.";
                    case -9:
                        return "Read conversion failed";
                    default:
                        return "Invalid Error Code";
                }
            }
        }
        #endregion
    }
}
