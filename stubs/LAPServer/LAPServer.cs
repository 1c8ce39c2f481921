// Stand-in for the LAP server: not the real server. It listens on loopback (127.0.0.1) and speaks the
// protocol as 017's LAP.LAPservice client implements it: each way a 4-byte big-endian length, then the
// text with byte i rotated by (i+1)%7 bits (left to send, right to read) and a terminating 0 byte.
// Request: clientHost|clientAddress|account|version|timeout|service|command.
// Reply: RetFlags|dataCtl|apiErrno|usrErrno|usrStr|sysErrno|sysErrstr|rpcErrno|rpcErrstr|REstatus|
//        tranTime|tvSec|tvUsec|response (14 tokens).
// Answers STATS (its own counters), DIAG (the request's fields) and MFUIRU/MFUIRB/MFUIRE/MFUIRY (the
// request body after the command word, i.e. "A term staff ..."). An error reply (RetFlags 1, apiErrno
// and usrErrno set, usrStr the text, empty response) is sent for a malformed request, a version other
// than 2, a service not named LAPxx, an MFUIR command with no body, or any other command (e.g. MFUIRX).
// Usage: LAPServer.exe [port]   (default 31882, the port 013's IRSGetData calls)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LAPServer
{
	public static class Server
	{
		static int requests, errors;
		static readonly DateTime started = DateTime.UtcNow;

		public static void Main(string[] args)
		{
			TcpListener listener = Start(args.Length > 0 ? int.Parse(args[0]) : 31882);
			Console.WriteLine("LAP server stand-in listening on {0}", listener.LocalEndpoint);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Listens on 127.0.0.1:port (0 picks a free port) and serves each connection on a pool thread.</summary>
		public static TcpListener Start(int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread t = new Thread(() => {
				while (true) {
					TcpClient c;
					try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
					ThreadPool.QueueUserWorkItem(_ => Serve(c));
				}
			});
			t.IsBackground = true;
			t.Start();
			return listener;
		}

		static void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = client.SendTimeout = 120000;
					NetworkStream ns = client.GetStream();
					int len = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ReadFull(ns, 4), 0));
					if (len <= 0 || len > 1 << 20) return;
					DateTime begin = DateTime.UtcNow;
					string reply = Answer(Unroll(ReadFull(ns, len)), begin);
					byte[] body = Roll(Encoding.ASCII.GetBytes(reply));
					byte[] msg = new byte[4 + body.Length];
					BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)).CopyTo(msg, 0);
					body.CopyTo(msg, 4);
					ns.Write(msg, 0, msg.Length);
					ns.Flush();
				}
				catch (Exception e) { Console.Error.WriteLine("LAP server stand-in: " + e.Message); }
			}
		}

		static string Answer(string request, DateTime begin)
		{
			Interlocked.Increment(ref requests);
			string[] f = request.Split(new[] { '|' }, 7);
			if (f.Length != 7) return Error(-10, "Malformed request", begin);
			if (f[3] != "2") return Error(-11, "Unsupported request version " + f[3], begin);
			if (!f[5].StartsWith("LAP")) return Error(-12, "Unknown service " + f[5], begin);
			string cmd = f[6], word = cmd.Split(' ')[0], body = cmd.Length > word.Length ? cmd.Substring(word.Length + 1) : "";
			switch (word)
			{
				case "STATS":
					return Ok(string.Format("STATS {0} requests={1} errors={2} uptime={3}", f[5], requests, errors,
						(int)(DateTime.UtcNow - started).TotalSeconds), begin);
				case "DIAG":
					return Ok(string.Format("DIAG host={0} address={1} user={2} version={3} timeout={4} service={5}",
						f[0], f[1], f[2], f[3], f[4], f[5]), begin);
				case "MFUIRU": case "MFUIRB": case "MFUIRE": case "MFUIRY":
					if (body.Trim().Length == 0) return Error(-21, word + " request has no body", begin);
					return Ok(body, begin);
				default:
					return Error(-20, "Unknown command " + word, begin);
			}
		}

		static string Ok(string response, DateTime begin) { return Reply(0, response.Length, 0, "", response, begin); }

		static string Error(int errno, string text, DateTime begin)
		{
			Interlocked.Increment(ref errors);
			return Reply(1, 0, errno, text.Replace('|', '/'), "", begin);
		}

		static string Reply(int retFlags, int dataCtl, int errno, string usrStr, string response, DateTime begin)
		{
			DateTime now = DateTime.UtcNow;
			long ticks = (now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
			return string.Join("|", retFlags, dataCtl, errno, errno, usrStr, 0, "", 0, "", 0,
				(int)(now - begin).TotalMilliseconds, ticks / TimeSpan.TicksPerSecond, ticks % TimeSpan.TicksPerSecond / 10, response);
		}

		static byte[] ReadFull(Stream s, int n)
		{
			byte[] b = new byte[n];
			for (int got = 0, r; got < n; got += r)
				if ((r = s.Read(b, got, n - got)) <= 0) throw new EndOfStreamException("request cut short");
			return b;
		}

		// Byte i is rotated by (i+1)%7 bits, as the client's stringRoll/stringUnroll do.
		static byte[] Roll(byte[] text)
		{
			byte[] o = new byte[text.Length + 1];
			for (int i = 0; i < text.Length; i++) o[i] = Rotate(text[i], (i + 1) % 7);
			return o;
		}

		static string Unroll(byte[] data)
		{
			int n = 0;
			for (int i = 0; i < data.Length; i++) { data[i] = Rotate(data[i], 8 - (i + 1) % 7); if (data[i] != 0) n = i + 1; }
			return Encoding.ASCII.GetString(data, 0, n);
		}

		static byte Rotate(byte b, int s) { s &= 7; return (byte)((b << s | b >> (8 - s)) & 0xFF); }
	}
}
