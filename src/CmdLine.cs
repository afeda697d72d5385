using System;

/// <summary>
/// Option lookup is case-insensitive by default. An option is any argument starting with "/", "-"
/// or "--", and its name is whatever follows that prefix.
/// </summary>
class CmdLine
{
    /// <summary>
    /// This function returns all non-option parameters.
    /// It returns the array of non-option parameters as an array of strings.
    /// </summary>
    /// <param name="args">The command-line options</param>
    /// <returns>Returns all non-option parameters.</returns>
    public static string[] GetNonOptionArgs(string[] args)
    {
        string[] names = new string[0];

        for (int i = 0; i < args.Length; i++)
        {
            if (args[i].Length >= 1)
            {
                // not a parameter
                if (!(args[i][0] == '/' || args[i][0] == '-'))
                {
                    Array.Resize(ref names, names.Length + 1);
                    names[names.Length - 1] = args[i];
                }
            }
        }
        return names;
    }

    /// <summary>
    /// This function will check if a command-line option did exist.
    /// </summary>
    /// <param name="args">The command-line options</param>
    /// <param name="sOption">The name of the option that should be check for.</param>
    /// <returns>Returns true if the option did exist.</returns>
    public static bool OptionExists(string[] args, string sOption)
    {
        return OptionExists(args, sOption, false);
    }

    /// <summary>
    /// This function will check if a command-line option did exist.
    /// </summary>
    /// <param name="args">The command-line options</param>
    /// <param name="sOption">The name of the option that should be check for.</param>
    /// <param name="bCaseSensitive">Specifies if the option field is case sensitive.</param>
    /// <returns>Returns true if the option did exist.</returns>
    public static bool OptionExists(string[] args, string sOption, bool bCaseSensitive)
    {
        string sTest;

        for (int i = 0; i < args.Length; i++)
        {
            if (args[i].Length >= 1)
            {
                // check if its an option parameter or not (e.g., "-s" or "--server", or "/s")
                if (args[i][0] == '-')
                {
                    // For "-x" this is "x". For "--x" the check below replaces it with "x", so
                    // "-help" and "--help" both match "help".
                    sTest = args[i].Substring(1);
                    if (args[i].Length > 1)
                        if (args[i][1] == '-')
                            sTest = args[i].Substring(2);
                }
                else if (args[i][0] == '/')
                    sTest = args[i].Substring(1);
                else
                    continue;

                // check if the option matches the wanted option
                if (bCaseSensitive)
                {
                    if (sTest == sOption)
                        return true;
                }
                else
                {
                    // Both sides are lowered with the current culture before they are compared.
                    if (sTest.ToLower() == sOption.ToLower())
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// This function will retrieve the next non-option argument after the specified
    /// option.
    /// </summary>
    /// <param name="args">The command-line options</param>
    /// <param name="sOption">Specifies the option field to start looking after.</param>
    /// <returns>Returns the string equivelent of the value, or an empty string if it was not found.</returns>
    public static string GetNextNonOptionArg(string[] args, string sOption)
    {
        return GetNextNonOptionArg(args, sOption, false);
    }

    /// <summary>
    /// This function will retrieve the next non-option argument after the specified
    /// option.
    /// </summary>
    /// <param name="args">The command-line options</param>
    /// <param name="sOption">Specifies the option field to start looking after.</param>
    /// <param name="bCaseSensitive">Specifies if the option is case sensitive.</param>
    /// <returns>Returns the string equivelent of the value, or an empty string if it was not found.</returns>
    public static string GetNextNonOptionArg(string[] args, string sOption, bool bCaseSensitive)
    {
        bool bOptionFound = false;
        string sTest;

        for (int i = 0; i < args.Length; i++)
        {
            if (args[i].Length >= 1)
            {
                // check if its an option parameter or not (e.g., "-s" or "--server", or "/s")
                if (args[i][0] == '-')
                {
                    sTest = args[i].Substring(1);
                    if (args[i].Length > 1)
                        if (args[i][1] == '-')
                            sTest = args[i].Substring(2);
                }
                else if (args[i][0] == '/')
                    sTest = args[i].Substring(1);
                else
                {
                    // A bare argument seen before the option is found is ignored, so a leading
                    // domain is never taken as the option's value.
                    if (bOptionFound)
                        return args[i];
                    else
                        continue;
                }

                // check if the option matches the wanted option
                if (bCaseSensitive)
                {
                    if (sTest == sOption)
                        bOptionFound = true;
                }
                else
                {
                    if (sTest.ToLower() == sOption.ToLower())
                        bOptionFound = true;
                }
            }
        }

        return "";
    }
}
