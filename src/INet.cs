/*
 * Sends one WHOIS query over TCP and collects the reply. It connects, writes the query as ASCII
 * ending in CRLF, then reads lines until the stream ends. Lines starting with "%" are optionally
 * dropped. Success or failure comes back as the bool, and sResponse holds either the reply or an
 * error text.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;

class INet
{
    public static bool WhoisLookup(string sDomain, string sServer, int iPort, out string sResponse, bool bNoComments)
    {
        sResponse = "";
        bool bSuccess = false;
        TcpClient tcpClient = new TcpClient();

        try
        {
            // init tcp client
            tcpClient.Connect(sServer, iPort);
        }
        catch
        {
            sResponse = "Could not connect to Whois server.";
            return false;
        }

        // the string should end with a CRLF \u000D\u000A
        sDomain += "\r\n";
        Byte[] requestData = Encoding.ASCII.GetBytes(sDomain);

        try
        {
            Stream stream = tcpClient.GetStream();

            // send request to whois server
            stream.Write(requestData, 0, sDomain.Length);

            // read whois response
            StreamReader receiveStream = new StreamReader(tcpClient.GetStream(), Encoding.ASCII);

            StringBuilder sb = new StringBuilder();
            string sLine = null;

            // ReadLine returns null only once the stream ends, so the loop waits for the server to
            // close the connection.
            while ((sLine = receiveStream.ReadLine()) != null)
            {
                // The length check comes first because Substring(0, 1) throws on an empty line, so
                // blank lines are always kept.
                if (!bNoComments || sLine.Length <= 0 || sLine.Substring(0, 1) != "%")
                    sb.Append(sLine + "\r\n");
            }
            
            tcpClient.Close();

            sResponse = sb.ToString().Trim();

            // success
            bSuccess = true;
        }
        catch (Exception e)
        {
            // The exception text replaces any partial reply, and bSuccess stays false.
            sResponse = e.ToString().Trim();
            tcpClient.Close();
        }

        return bSuccess;
    }
}
