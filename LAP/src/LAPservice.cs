/*
 * Sends one pipe-delimited command to a LAP server over TCP and parses its pipe-delimited reply
 * into public result fields. callLAP validates and defaults host, port, service, command and
 * timeout, then resolves and connects. It builds a request from the local host name, address and
 * user name, a version, the timeout, the service and the command. stringRoll bit-rotates the
 * request, which is sent behind a four-byte big-endian length. The reply is read by its own length
 * prefix, rotated back by stringUnroll and split into thirteen fields plus a payload. Every call
 * resets the shared result fields first, so concurrent calls on one instance would overwrite each
 * other's results.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
namespace LAP
{
	public class LAPservice
	{
		private const String REQUIRES_VALIDATION = "V";
		/// <summary>
		/// Sent as the fourth request field, after host name, address and user name.
		/// </summary>
		private const String ICPWRP_VERSION = "2";
		private const String ErrorDebugString = "Error: {0} {1}";
		// Mask for unrolling:
		private const int MASK = 0xFF;
		/// <summary>
		/// Separates fields in both the request and the reply.
		/// </summary>
		private const char PIPE_DELIM = '|';
		/// <summary>
		/// Seconds, not milliseconds: callLAP multiplies it by 1000. Left at 0 by the default
		/// constructor, it is replaced by 120 inside callLAP.
		/// </summary>
		public int Timeout;
		// millisec value for timeout when waiting for reply from the socket
		private const int TIMEOUT = 120000;
		// millisec

		public int Port;
		// expected number of life return strings from the server:
		private const int EXPECTED_TOKENS= 14;
		// pipe delimited positions for data returned:
		private const int API_ERRNO_TOKEN = 2;
		private const int SYS_ERRNO_TOKEN = 5;
		private const int SYS_ERRSTR_TOKEN = 6;
		private const int RESP_DATA_TOKEN = 13;

		public bool debug = false;

		//set in call, returned to user to check for service errors:
		public int RetFlags = 0;
		public int dataCtl = 0;
		public int apiErrno = 0;
		public int usrErrno = 0;
		public String usrStr = null;
		public int sysErrno = 0;
		public String sysErrstr = null;
		public int rpcErrno = 0;
		public String rpcErrstr = null;
		public int REstatus = 0;

		// optional returned values if we get enough strings back
		public int tranTime = 0;
		public int tvSec = 0;
		public int tvUsec = 0;
		public String LapResponse = null;

		public string Host ;
		public string Service;

		//constructor
		public LAPservice(){}
		//optional param constructor
		public LAPservice(String Host, int Port, String Service, int Timeout){
			this.Host = Host;
			this.Port = Port;
			this.Service = Service;
			this.Timeout = Timeout;
		}
		//optional param constructor (service is not set)
		public LAPservice(String Host, int Port, int Timeout){
			this.Host = Host;
			this.Port = Port;
			this.Timeout = Timeout;
		}

		// Returns a byte array representing the
		// string str
		private static byte[] StrToByteArray(String str) {
			System.Text.ASCIIEncoding  encoding=new System.Text.ASCIIEncoding();
			return encoding.GetBytes(str);
		}

		// Converts a byte array into a string
		private static String ByteArrayToStr(byte[] barr, int less) {
			System.Text.ASCIIEncoding  encoding=new System.Text.ASCIIEncoding();
			return encoding.GetString(barr, 0, barr.Length-less);
		}
		private static String ByteArrayToStr(byte[] barr) {
			return ByteArrayToStr(barr, 0);
		}

		/** Rolls the bits of characters in a String.  This is done to help
		 *  increase security since otherwise a network sniffer can capture
		 *  and easily determine user and password information.
		 *
		 * A terminating '\0' is appended to the rolled bytes.
		 */
		private static byte[] stringRoll(byte[] lapBytes) {
			// The shift cycles 1,2,3,4,5,6,0,1,… because of the modulo 7, so every seventh byte
			// goes out unchanged; stringUnroll must start at the same phase for the bytes to line
			// up.
			int s = 1;
			byte[] newCb = new byte[lapBytes.Length+1];
			int j = 0;

			for (int i = 0; i < lapBytes.Length; i++) {
				// Rotates the caller's array in place as well as copying it, so requestBytes no
				// longer holds plain ASCII afterwards.
				lapBytes[i] = rotateLeft(lapBytes[i], s);
				newCb[j++] = lapBytes[i];

				s = (s+1) % 7;
			}
			// The terminator is counted in the length prefix the caller sends, so the server
			// receives Length+1 bytes.
			newCb[lapBytes.Length] = 0;

			return newCb;
		}

		/** Left-rotates 8 bits of a byte.
		*/
		private static byte rotateLeft(byte b, int s) {
			// Example with b=0x81 and s=1: i=0x102, the low byte 0x02 is combined with the
			// carried-out bit 0x01 to give 0x03. Masking s with 7 keeps the shift between 0 and 7.
			int i = (b & MASK) << (s & 7);
			return (byte) ((i & MASK) | (i >> 8));
		}

		/** Unrolls the bits of characters in a byte array.
		*/
		private static String stringUnroll(byte[] responseBytes) {
			int s = 1;
			int shorten=0;
			for (int j = 0; j < responseBytes.Length; j++) {
				responseBytes[j] = rotateRight(responseBytes[j], s);
				// Zero stays zero under rotation, so terminators are recognised after unrolling.
				// Example: reply "ab" plus the server's 0 plus the 0 appended by callLAP gives
				// shorten=2 and the string "ab". The count includes every zero byte, and that many
				// bytes are then dropped from the end of the string.
				if(responseBytes[j]==0) shorten++; 
				s = (s+1) % 7;
			}
			return ByteArrayToStr(responseBytes,shorten);
		}
		/** Right-rotates 8 bit of a byte.
		*/
		private static byte rotateRight(byte b, int s) {
			// Rotating right by s equals rotating left by 8-s. Example: rotateRight(0x03,1) is
			// rotateLeft(0x03,7), which gives 0x81 and undoes the example in rotateLeft. With s=0
			// the shift is 8&7=0, so the byte is unchanged.
			return rotateLeft(b, 8-(s&7));
		}

		/**
		 * Accessors
		 */
		public int getApiErrno()
		{
			return apiErrno;
		}

		public int getUsrErrno()
		{
			return usrErrno;
		}

		public String getUsrStr()
		{
			return usrStr;
		}

		public int getTimeout()
		{
			return Timeout;
		}			

		public void setTimeout(int Timeout)
		{
			this.Timeout = Timeout;
		}

		public int getPort()
		{
			return Port;
		}

		public void setPort(int Port)
		{
			this.Port = Port;
		}

		public String getHost()
		{
			return Host;
		}

		public void setHost(String Host)
		{
			this.Host = Host;
		}

		public String getService()
		{
			return Service;
		}

		public void setService(String Service)
		{
			this.Service = Service;
		}

		public int getSysErrno()
		{
			return sysErrno;
		}

		public String getSysErrstr()
		{
			return sysErrstr;
		}

		public int getRpcErrno()
		{
			return rpcErrno;
		}

		public String getRpcErrstr()
		{
			return rpcErrstr;
		}

		public int getTranTime()
		{
			return tranTime;
		}

		public int getTvSec()
		{
			return tvSec;
		}

		public int getTvUsec()
		{
			return tvUsec;
		}

		public void setDebug(bool debug)
		{
			this.debug = debug;
		}

		public String callLAP(String Host, int Port, String service, String cmdString, int timeout)
		{
			if(debug)System.Console.WriteLine("in callLAP()"); 
			
			// Resets every result field, so a failure leaves no values from an earlier call.
			// apiErrno starts at -1 and becomes 0 only when the server's reply sets it. Every
			// error path returns LapResponse while it is still null, so null means failure and
			// usrStr/usrErrno say why.
			RetFlags = 0;
			dataCtl = 0;
			apiErrno = -1;
			usrErrno = 0;
			usrStr = null;
			sysErrno = 0;
			sysErrstr = null;
			rpcErrno = 0;
			rpcErrstr = null;
			REstatus = 0;
			tranTime = 0;
			tvSec = 0;
			tvUsec = 0;
			LapResponse = null;

			// An empty host falls back to the application setting LapHost; -50 only if that is
			// empty too.
			if(Host==null || Host.Length==0) Host = Properties.Settings.Default.LapHost;
			if (Host == null || Host.Length == 0) {
				usrStr = "Invalid Host";
				apiErrno=usrErrno = -50;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				return LapResponse;
			}

			// Port 0, which is the default-constructor value, becomes 31877 before the range
			// check.
			if(Port==0) Port = 31877;
			if(debug) System.Console.WriteLine("IN TEST");
			if (Port < 1200 || Port > 999999) {
				usrStr = "Invalid Port";
				apiErrno = usrErrno = -51;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				return LapResponse;
			}

			if(service==null || service.Length==0 || !service.StartsWith("LAP")){
				usrStr = "Must use a LAP service";
				apiErrno = usrErrno = -1;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				return LapResponse;
			}

			// The command must be at least five characters long and start with STATS, DIAG,
			// MFUIRU, MFUIRB, MFUIRE or MFUIRY. IndexOf limited to the first 5 or 4 characters
			// returns 0 only for a match at the very start.
			if (cmdString==null || cmdString.Length<5 || (cmdString.IndexOf("STATS", 0, 5)!=0 
				&& cmdString.IndexOf("DIAG", 0, 4)!=0
				&& !cmdString.StartsWith("MFUIRU")
				&& !cmdString.StartsWith("MFUIRB")
				&& !cmdString.StartsWith("MFUIRE")
				&& !cmdString.StartsWith("MFUIRY")
				)
				|| cmdString.StartsWith("MFUIRX") 
				)
			{
				usrStr = "Must use valid MFUIR or TEST CMD";
				apiErrno = usrErrno = -2;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				return LapResponse;
			}
			// Out-of-range timeouts are silently replaced rather than rejected. Example: 30
			// becomes 120, so the socket waits 120000 ms.
			if (timeout<60 || timeout > 360) timeout = 120;

			TcpClient client = new TcpClient();

			// open the socket with the given server host on the server port
			if(debug)System.Console.WriteLine("before check Host name");			
			IPHostEntry hostEntry = null;
			// A failed lookup is swallowed here and reported as -3 through the null check.
			try { hostEntry = System.Net.Dns.GetHostByName(Host); } catch (SocketException) { }
			if (hostEntry == null) {
				usrStr = "Cannot find server";
				apiErrno=usrErrno = -3;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				
				return LapResponse;
			}

			try {
				if(debug)System.Console.WriteLine("before Connect");
				client.Connect(Host, Port);
				client.NoDelay = true;
				client.ReceiveTimeout = timeout*1000;
				client.SendTimeout = timeout*1000;
			} catch (Exception e) {
				usrStr = "Connect failed: " + e.ToString();
				apiErrno=usrErrno = -4;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				
				return LapResponse;
			}

			Stream client_in;
			try {
				client_in = client.GetStream();
			} catch (InvalidOperationException ) {
				client.Close();
				usrStr = "GetStream failed";
				apiErrno=usrErrno = -5;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				
				return LapResponse;
			}

			// create the request from the given request params, using the pipes
			// construct the request
			//get user info
			String clientHostName = null;
			String cleintAddress = null;
			String clientAccountName = null;
			clientHostName = Dns.GetHostName();
			// Uses the first address of the local host's own DNS entry as the reported client
			// address.
			cleintAddress = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
			clientAccountName = Environment.UserName;
			StringBuilder request = new StringBuilder(128);
			request.Append(clientHostName + PIPE_DELIM);
			request.Append(cleintAddress + PIPE_DELIM);
			request.Append(clientAccountName + PIPE_DELIM);

			request.Append(ICPWRP_VERSION + PIPE_DELIM);
			String timeoutStr = Convert.ToString(timeout);
			request.Append(timeoutStr + PIPE_DELIM);
			request.Append(service + PIPE_DELIM);
			//request values:
			if(cmdString==null || cmdString.Trim().Length==0) cmdString = " ";
			request.Append(cmdString);	
			             	  
			byte[] requestBytes = StrToByteArray(request.ToString());
			byte[] rollreqmsg = stringRoll(requestBytes);
			// write the request to the server			
			Stream client_out = client.GetStream(); 
			// Converting to network order before BitConverter makes the four length bytes
			// big-endian on the wire, whatever the host's byte order.
			int temporaryhold = System.Net.IPAddress.HostToNetworkOrder(rollreqmsg.Length);
			String strrets = "";
			
			int dataNetHostSize = 0;
			byte[] intbytearray = System.BitConverter.GetBytes(temporaryhold);
			if(debug)System.Console.WriteLine("Before write");
			try {
				client_out.Write(intbytearray,0,4);
				// write the request to the server
				client_out.Write(rollreqmsg,0,rollreqmsg.Length);
				// make sure entire message is flushed to server
				client_out.Flush();
			} catch (Exception e) {
				client_in.Close();
				client.Close();
				usrStr = "write1 failed: " + e.ToString();
				apiErrno=usrErrno = -6;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				
				return LapResponse;
			}
			if(debug)System.Console.WriteLine("before read");
			// read the response from the server
			try {
				int nextbyte = -1;
				byte[] lenbytes = new byte[4];
				int bytes_readlen = client_in.Read(lenbytes,0,4);

				// If fewer than four length bytes arrive, nextbyte stays -1, the loop below never
				// runs, and the call ends with the -7 zero-length error.
				if (4 == bytes_readlen) {

				nextbyte = System.BitConverter.ToInt32(lenbytes, 0);
				nextbyte = System.Net.IPAddress.NetworkToHostOrder(nextbyte);
					if(debug)System.Console.WriteLine("Received dataSize: "+nextbyte);
				}
				// the buffer grows with the data actually received rather than
				// with the announced size
				byte[] chunk = new byte[4096];
				MemoryStream received = new MemoryStream();
				int bytes_read = 0;
				dataNetHostSize = 0;
				// Reads at most the bytes still announced, and stops early if the stream ends
				// (Read returns 0).
				while (nextbyte-dataNetHostSize > 0 && 
				  0 < (bytes_read = client_in.Read(chunk, 0, Math.Min(chunk.Length, nextbyte-dataNetHostSize)))) {
					
					received.Write(chunk, 0, bytes_read);
					dataNetHostSize = dataNetHostSize + bytes_read;
					System.Text.ASCIIEncoding  encoding=new System.Text.ASCIIEncoding();
					strrets = strrets + encoding.GetString(chunk,0,bytes_read);
				}	
				// Appended so stringUnroll always has at least one terminator to trim.
				received.WriteByte(0);
				byte[] responseBytes = received.ToArray();
				strrets = stringUnroll(responseBytes);
			} catch (Exception e) {
				client_in.Close();
				client.Close();
				usrStr = "read failed: " + e.ToString();
				apiErrno=usrErrno = -7;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				
				return LapResponse;
			}
			// close the streams and the socket
			// we are done communicating with the server
			client_in.Close();
			client.Close();

			// Also reached when the reply held only zero bytes, because unrolling trims them all.
			if (strrets.Length==0) {
				usrStr = "zero length response -- timeout";
				apiErrno=usrErrno = -7;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				return LapResponse;
			}
			if(debug)System.Console.WriteLine("callLap returning [" + strrets + "]");

			try 
			{
				int start = 0;
				int next = 0;
				start = 0;
				next = strrets.IndexOf(PIPE_DELIM, start);
				// Reply layout:
				// RetFlags|dataCtl|apiErrno|usrErrno|usrStr|sysErrno|sysErrstr|rpcErrno|rpcErrstr|REstatus|tranTime|tvSec|tvUsec|payload.
				// A missing pipe makes IndexOf return -1, which makes the Substring length
				// negative and throws. Any error, including a non-numeric field, lands in the -9
				// handler.
				RetFlags =Convert.ToInt32(strrets.Substring(start, next-start));
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				dataCtl = Convert.ToInt32(strrets.Substring(start, next-start));
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				apiErrno = Convert.ToInt32(strrets.Substring(start, next-start));
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				usrErrno = Convert.ToInt32(strrets.Substring(start, next-start));
			
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				usrStr = strrets.Substring(start, next-start);

				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				sysErrno = Convert.ToInt32(strrets.Substring(start,next-start));
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				sysErrstr =  strrets.Substring(start,next-start);
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				rpcErrno = Convert.ToInt32(strrets.Substring(start, next-start));
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				rpcErrstr = strrets.Substring(start, next-start);
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				REstatus = Convert.ToInt32(strrets.Substring(start, next-start));
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				tranTime = Convert.ToInt32(strrets.Substring(start, next-start));
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				tvSec = Convert.ToInt32(strrets.Substring(start, next-start));
				
				start = next+1;
				next = strrets.IndexOf(PIPE_DELIM, start);
				tvUsec = Convert.ToInt32(strrets.Substring(start, next-start));
				
				// Everything after the thirteenth pipe is the payload, so pipes inside it are
				// kept.
				LapResponse  = strrets.Substring(next+1);
			}
			catch(Exception e)
			{
				// Fields parsed before the failing one keep their values, but LapResponse stays
				// null.
				usrStr = "read conversion failed: " + e.ToString();
				apiErrno=usrErrno = -9;
				if(debug)System.Console.WriteLine(ErrorDebugString, usrStr, usrErrno);
				return LapResponse;
			}
			if(debug)System.Console.WriteLine("callLap returning");
			return LapResponse ;
		}
	
			
		/// <summary>
		/// Uses the instance's Host, Port, Service and Timeout, so the constructor or setters must
		/// supply them first; zero or empty values get the defaults in the main overload.
		/// </summary>
		public String callLAP(String cmdString)
		{
			return callLAP(Host, Port, Service, cmdString, Timeout);
		}

		public String callLAP(String Service, String cmdString)
		{
			return callLAP(Host, Port, Service, cmdString, Timeout);
		}
		//shared method for testing
		public static void Main(String[] args){
			int Port, Timeout;
			// Arguments are host, port, service, command and timeout in that order. Fewer than
			// five, or a non-numeric port or timeout, throw before any call is made.
			String Host = args[0];
			Port = int.Parse(args[1]);
			String Service = args[2];
			String cmdString = args[3];
			Timeout = int.Parse(args[4]);
			String results = null;
			LAPservice service = new LAPservice();
			results = service.callLAP(Host, Port, Service, cmdString, Timeout);
			// Success needs a non-empty payload and apiErrno 0 as reported by the server.
			if(!(results!=null && results.Length!=0 && service.apiErrno==0))
				Console.WriteLine("Something went wrong");
			
			Console.WriteLine("apiErrno {0}, User String {1}", service.apiErrno, service.usrStr);
			Console.WriteLine("Returned String: {0}",service.LapResponse);
		}
	}

}
