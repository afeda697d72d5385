using System;

namespace WhoIs
{
    /// <summary>
    /// Entry point of the lookup tool. Arguments decide the query, server, port and comment
    /// filtering, and the server's reply is printed as it comes back.
    /// </summary>
    class Program
    {
        #region ShowHelp
        /// <summary>
        /// Prints the version, usage and option text. It is shown on request and also whenever the
        /// domain or the server ends up empty.
        /// </summary>
        private static void ShowHelp()
        {
            Console.WriteLine("WhoIs 1.0");
            Console.WriteLine("Domain information lookup tool.");
            Console.WriteLine("Copyright © 2007 Example Author");
            Console.WriteLine("<info@lookuptool.example> (www.lookuptool.example)");
            Console.WriteLine("");
            Console.WriteLine("Usage:");
            Console.WriteLine("  WHOIS <Domain> [Server]");
            Console.WriteLine("  WHOIS </d Domain> [/s Server] [/p Port] [/nc]");
            Console.WriteLine("");
            Console.WriteLine("Options:");
            Console.WriteLine("  /d    Specifies the domain (or the query).");
            Console.WriteLine("  /s    Specifies the name of the Whois server.");
            Console.WriteLine("  /p    Port number, default port is 43.");
            Console.WriteLine("  /nc   Don't show lines beginning with \"%\" (comments).");
            Console.WriteLine("");
            Console.WriteLine("The query (domain) can include options for the Whois server. If this");
            Console.WriteLine("option begin with a \"/\" or \"-\" sign, add a space in the front of the");
            Console.WriteLine("line (e.g. \" -T dn domain.tld\").");
        }
        #endregion

        /// <summary>
        /// Options override positional arguments. For example, "WHOIS example.com /s other.server"
        /// queries other.server, because /s wins over the second bare argument.
        /// </summary>
        static void Main(string[] args)
        {
            string sDomain = "";
            // This is the server used when neither /s nor a second bare argument gives one.
            string sServer = "whois.ripe.net";
            string sResponse;
            string[] nonoptions;
            int iPort = 43;
            bool bNoComments = false;

            // check if help is to be shown...
            if (CmdLine.OptionExists(args, "?") || CmdLine.OptionExists(args, "help"))
            {
                ShowHelp();
                return;
            }
            
            // get all non-option args, leaving out the values of /s and /p so that they are not
            // taken as the domain or the server
            string[] positional = (string[])args.Clone();
            bool bValueNext = false;
            for (int i = 0; i < positional.Length; i++)
            {
                string[] arg = { positional[i] };
                if (CmdLine.OptionExists(arg, "s") || CmdLine.OptionExists(arg, "p"))
                    bValueNext = true;
                else if (bValueNext && CmdLine.GetNonOptionArgs(arg).Length > 0)
                {
                    positional[i] = "";
                    bValueNext = false;
                }
            }
            nonoptions = CmdLine.GetNonOptionArgs(positional);

            // domain name: by an option or by the first non-option arg (if there is one)
            if (CmdLine.OptionExists(args, "d"))
            {
                // If /d is the last argument or is followed only by options, this yields "" and
                // the help text is shown further down.
                sDomain = CmdLine.GetNextNonOptionArg(args, "d").Trim();
            }
            else if (nonoptions.Length > 0)
            {
                sDomain = nonoptions[0].Trim();
            }

            // server name: by an option or by the second non-option arg (if there is one)
            if (CmdLine.OptionExists(args, "s"))
            {
                sServer = CmdLine.GetNextNonOptionArg(args, "s").Trim();
            }
            else if (nonoptions.Length > 1)
            {
                sServer = nonoptions[1].Trim();
            }

            // get optional port; if it's invalid, use the default port
            if (CmdLine.OptionExists(args, "p"))
            {
                try
                {
                    // Both a missing value ("") and a non-numeric value throw here, so the port
                    // stays 43. A number outside 0..65535 does not throw here. It fails at connect
                    // time and is reported as a connection error.
                    iPort = Convert.ToInt32(CmdLine.GetNextNonOptionArg(args, "p"));
                }
                catch
                {
                    iPort = 43;
                }
            }

            // no comments?
            bNoComments = CmdLine.OptionExists(args, "nc");

            // show help if no domain or server was specified
            if (sDomain == "" || sServer == "")
            {
                ShowHelp();
                return;
            }

            // look up
            bool bSuccess = INet.WhoisLookup(sDomain, sServer, iPort, out sResponse, bNoComments);
            
            // server error?
            if (!bSuccess)
            {
                // On failure the text is either the connect message or the full exception text.
                Console.WriteLine(sResponse);
                return;
            }

            // show whois response in console
            Console.WriteLine(sResponse);
        }
    }
}
