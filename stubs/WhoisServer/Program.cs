// Stand-in for a real whois server: it answers WhoIs on loopback from records.txt beside it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace WhoisServer
{
    /// <summary>
    /// Listens on 127.0.0.1, reads one query line a connection, answers it from records.txt and
    /// closes the connection.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Starts the stand-in on the port given as the first argument, or on port 43.
        /// </summary>
        static void Main(string[] args)
        {
            int iPort = args.Length > 0 ? Convert.ToInt32(args[0]) : 43;
            TcpListener listener = new TcpListener(IPAddress.Loopback, iPort);

            listener.Start();
            Console.WriteLine("Whois server stand-in listening on 127.0.0.1:" + iPort);
            Serve(listener);
        }

        /// <summary>
        /// Serves connection after connection on a started listener, until the process ends.
        /// </summary>
        public static void Serve(TcpListener listener)
        {
            string sRecordsFile = Path.Combine(AppContext.BaseDirectory, "records.txt");

            while (true)
            {
                using (TcpClient tcpClient = listener.AcceptTcpClient())
                {
                    NetworkStream stream = tcpClient.GetStream();
                    string sQuery = new StreamReader(stream, Encoding.ASCII).ReadLine() ?? "";
                    byte[] replyData = Encoding.ASCII.GetBytes(Answer(sQuery, File.ReadAllText(sRecordsFile)));

                    stream.Write(replyData, 0, replyData.Length);
                }
            }
        }

        /// <summary>
        /// Builds the reply to a query: comment lines, a blank line and the record whose first line
        /// names the query, or a comment line saying that no entries were found.
        /// </summary>
        private static string Answer(string sQuery, string sRecords)
        {
            sQuery = sQuery.Trim();

            foreach (string sBlock in sRecords.Replace("\r\n", "\n").Split("\n\n"))
            {
                string sRecord = sBlock.Trim('\n');
                string sFirstLine = sRecord.Split('\n')[0];
                string sName = sFirstLine.Substring(sFirstLine.IndexOf(':') + 1).Trim();

                if (sRecord != "" && string.Equals(sName, sQuery, StringComparison.OrdinalIgnoreCase))
                {
                    return "% Whois server stand-in\r\n% Information related to '" + sName + "'\r\n\r\n"
                        + sRecord.Replace("\n", "\r\n") + "\r\n";
                }
            }

            return "% No entries found for '" + sQuery + "'.\r\n";
        }
    }
}
