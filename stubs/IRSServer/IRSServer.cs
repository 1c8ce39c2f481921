// Stand-in for the IRS GetRawString web service: not the real service. It answers the requests 013's
// IRSGetData posts through the IRSService client stand-in (the raw request string as the body) with
// IDRS text in the form IRSGetData checks and passes on to DMIGetData, taken from master-file text
// kept in a folder on this machine:
//     <folder>/<TIN, 9 digits>.txt   one record a line: its type (4 characters) and its fields, e.g.
//     0200 entity:      TIN (12, as written, e.g. 66-1231231), name
//     5000 module:      TIN (12), MFT (2), tax period yyyymm (6), return due date yyyymmdd (8)
//     5200 transaction of the module above: code (3), date yyyymmdd (8), amount (15), cycle (6), DLN (14)
// An IDRS request (DMSDL <TIN> ... TIF  <MFT>000<yyyymm>) is answered with one block: an 80-character
// header (its length at 8, the block's length at 16, the response code at 44) and the records asked
// for, each with its length (4 digits) in front: for the entity request (0204 at 160 of the request
// body) the file's 02xx records, for a module request the 5000 record of that MFT and period and the
// records below it. Response code 00, or 40 (no TIF data) with the header alone when the file or
// the module is not there. CFOL requests (SCAPD) get an empty answer: no CFOL data here.
// Usage: IRSServer.exe <folder> [address]   (address default: the IRSServiceAddress setting)
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Collections.Generic;

namespace IRSServer
{
	public static class Server
	{
		public static void Main(string[] args)
		{
			string folder = args.Length > 0 ? args[0] : "MasterFile";
			string address = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["IRSServiceAddress"];
			HttpListener listener = Start(folder, address);
			Console.WriteLine("IRS service stand-in answering at {0} from {1}", listener.Prefixes.First(), Path.GetFullPath(folder));
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}

		/// <summary>Answers each request posted to the address (a prefix ending in "/" is made of it) on a pool thread.</summary>
		public static HttpListener Start(string folder, string address)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(address.TrimEnd('/') + "/");
			listener.Start();
			listener.BeginGetContext(Serve, Tuple.Create(listener, folder));
			return listener;
		}

		static void Serve(IAsyncResult ar)
		{
			var state = (Tuple<HttpListener, string>)ar.AsyncState;
			HttpListenerContext c;
			try { c = state.Item1.EndGetContext(ar); } catch (Exception) { return; }
			state.Item1.BeginGetContext(Serve, state);
			try
			{
				string request;
				using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) request = r.ReadToEnd();
				byte[] body = Encoding.UTF8.GetBytes(Answer(state.Item2, request));
				c.Response.ContentType = "text/plain; charset=utf-8";
				c.Response.ContentLength64 = body.Length;
				c.Response.OutputStream.Write(body, 0, body.Length);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("IRS service stand-in: " + e.Message);
				c.Response.StatusCode = 400;
			}
			c.Response.Close();
		}

		/// <summary>The IDRS answer to one raw request string.</summary>
		public static string Answer(string folder, string request)
		{
			int at = request.IndexOf("DMSDL ");
			if (at < 0)
				return "";
			string body = request.Substring(at);
			string tin = new string(body.Substring(6).TrimStart().Split(' ')[0].Where(char.IsDigit).ToArray());
			int tif = body.IndexOf("TIF  ");
			if (tin.Length != 9 || tif < 0 || body.Length < tif + 16)
				throw new FormatException("not an IDRS request: " + request);
			string mft = body.Substring(tif + 5, 2), period = body.Substring(tif + 10, 6);
			bool entity = body.Length >= 164 && body.Substring(160, 4) == "0204";

			string file = Path.Combine(folder, tin + ".txt");
			var records = new List<string>();
			bool inModule = false;
			foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
			{
				if (line.Length < 4) continue;
				string type = line.Substring(0, 4);
				if (type.StartsWith("02") || type == "5000")
					inModule = type == "5000" && line.Length >= 24 && line.Substring(16, 2) == mft && line.Substring(18, 6) == period;
				if (entity ? type.StartsWith("02") : inModule)
					records.Add(type == "5000" ? line.PadRight(32) : type == "5200" ? line.PadRight(50) : line);
			}

			var recs = new StringBuilder();
			foreach (string r in records)
				recs.Append((r.Length + 4).ToString("0000")).Append(r);
			var head = new StringBuilder("DMSDL".PadRight(8));
			head.Append("0080").Append("0000").Append((80 + recs.Length).ToString("0000"));
			head.Append(tin).Append(mft).Append(period).Append(' ', 44 - 20 - 17);
			head.Append(records.Count > 0 ? "00" : "40").Append(' ', 80 - 46);
			return head.ToString() + recs;
		}
	}
}
