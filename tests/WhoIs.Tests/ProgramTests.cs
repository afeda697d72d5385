using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace WhoIs.Tests
{
    /// <summary>
    /// Runs the program's entry point with real arguments, pointed at the whois server stand-in on
    /// a free loopback port.
    /// </summary>
    public class ProgramTests
    {
        private static readonly string sPort = StartStandIn();

        /// <summary>
        /// Starts the stand-in on a free loopback port for the rest of the test run.
        /// </summary>
        private static string StartStandIn()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() => WhoisServer.Program.Serve(listener)) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
        }

        /// <summary>
        /// Runs the program as it starts and returns what it printed.
        /// </summary>
        private static string Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            TextWriter previousOutput = Console.Out;

            Console.SetOut(output);
            try
            {
                typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(previousOutput);
            }
            return output.ToString();
        }

        [Theory]
        [InlineData("/?")]
        [InlineData("-help")]
        [InlineData("--help")]
        [InlineData("")]
        [InlineData("/d")]
        [InlineData("example.com /s")]
        public void HelpIsShownOnRequestOrForEmptyDomainOrServer(string sArgs)
        {
            string sOutput = Run(sArgs.Split(' ', StringSplitOptions.RemoveEmptyEntries));

            Assert.StartsWith("WhoIs 1.0", sOutput);
            Assert.Contains("Usage:", sOutput);
        }

        [Fact]
        public void PositionalLookupPrintsTheServersReply()
        {
            string sOutput = Run("example.com", "127.0.0.1", "/p", sPort);

            Assert.StartsWith("% Whois server stand-in", sOutput);
            Assert.Contains("domain:     example.com", sOutput);

            // the values of /s and /p given before the domain are not taken as the domain
            Assert.Contains("domain:     example.com", Run("/s", "127.0.0.1", "/p", sPort, "example.com"));
        }

        [Fact]
        public void OptionsWinOverThePositionalDomain()
        {
            string sOutput = Run("example.net", "/d", "example.org", "/s", "127.0.0.1", "/p", sPort);

            Assert.Contains("domain:     example.org", sOutput);
            Assert.DoesNotContain("example.net", sOutput);
        }

        [Fact]
        public void NoCommentsDropsPercentLinesAndKeepsTheRecord()
        {
            string sOutput = Run("example.com", "127.0.0.1", "/p", sPort, "/nc");

            Assert.StartsWith("domain:     example.com", sOutput);
            Assert.DoesNotContain("%", sOutput);
        }

        [Fact]
        public void FailedConnectionIsReported()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string sClosedPort = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();

            Assert.Equal("Could not connect to Whois server." + Environment.NewLine,
                Run("example.com", "127.0.0.1", "/p", sClosedPort));
        }
    }
}
