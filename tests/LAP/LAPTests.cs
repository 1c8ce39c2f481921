/*
 * Runs the LAP client, LAPservice, against a LAPServer started in this process on a free port, and
 * checks its results. A good request echoes back with apiErrno 0, even when the host is null.
 * Rejected commands, a rejected service and an unresolvable host return null with apiErrno -2, -1
 * and -3. A five-character STATS command is sent, and a server error reply fills RetFlags,
 * apiErrno and the user string.
 */
using System;
using System.IO;
using System.Net;
using LAP;
using Xunit;

namespace Tests
{
    public class LAPTests
    {
        // The LAP server stand-in on 127.0.0.1, on a free port.
        static readonly int Port = ((IPEndPoint)LAPServer.Server.Start(0).LocalEndpoint).Port;
        const string Req = "MFUIRU A T1 12345 DMSDL 123-45-6789 TIF  30";

        [Fact]
        public void Main_PrintsResponseAndApiErrno0()
        {
            // Main prints its results, so console output is captured and put back in the finally,
            // even if Main throws.
            var old = Console.Out; var w = new StringWriter();
            Console.SetOut(w);
            try { LAPservice.Main(new[] { "127.0.0.1", Port.ToString(), "LAP28", Req, "60" }); }
            finally { Console.SetOut(old); }
            Assert.Contains("apiErrno 0, User String " + Environment.NewLine + "Returned String: A T1 12345 DMSDL 123-45-6789 TIF  30" + Environment.NewLine, w.ToString());
            Assert.DoesNotContain("Something went wrong", w.ToString());
        }

        [Fact]
        public void NoHost_CallsSettingHost_As013Does()
        {
            var cls = new LAPservice(null, Port, "LAP28", 60);
            Assert.Equal("A T1 12345 DMSDL 123-45-6789 TIF  30", cls.callLAP(Req));
            Assert.Equal(0, cls.getApiErrno());
        }

        [Fact]
        public void RefusedCommandsAndService_RejectedByClient()
        {
            var cls = new LAPservice("127.0.0.1", Port, "LAP28", 60);
            // A command the client does not accept gives null and -2 before anything reaches the
            // server.
            Assert.Null(cls.callLAP("MFUIRX A T1")); Assert.Equal(-2, cls.apiErrno);
            Assert.Null(cls.callLAP("MFUI")); Assert.Equal(-2, cls.apiErrno);
            Assert.Null(cls.callLAP("LA", Req)); Assert.Equal(-1, cls.apiErrno);
            cls.setHost("nohost.invalid");
            Assert.Null(cls.callLAP(Req)); Assert.Equal(-3, cls.apiErrno);
        }

        [Fact]
        public void FiveCharStats_IsSentNotThrown()
        {
            var cls = new LAPservice("127.0.0.1", Port, "LAP28", 60);
            Assert.StartsWith("STATS LAP28 requests=", cls.callLAP("STATS"));
            Assert.Equal(0, cls.apiErrno);
        }

        [Fact]
        public void ServerErrorReply_ParsedIntoErrorFields()
        {
            var cls = new LAPservice("127.0.0.1", Port, "LAP28", 60);
            // A server error still returns an empty string, not null, with the error text in the
            // user string.
            Assert.Equal("", cls.callLAP("MFUIRU"));
            Assert.Equal(1, cls.RetFlags);
            Assert.Equal(-21, cls.apiErrno);
            Assert.Equal("MFUIRU request has no body", cls.getUsrStr());
        }
    }
}
