/*
 * Checks how CmdLine tells options from bare arguments, calling its static methods on small
 * argument arrays and asserting only their results.
 */
using Xunit;

namespace WhoIs.Tests
{
    /// <summary>
    /// The option rules that every job of the program rests on.
    /// </summary>
    public class CmdLineTests
    {
        [Fact]
        public void OptionsTakeAnyPrefixAndIgnoreCaseByDefault()
        {
            Assert.True(CmdLine.OptionExists(new[] { "-nc" }, "nc"));
            Assert.True(CmdLine.OptionExists(new[] { "--nc" }, "nc"));
            Assert.True(CmdLine.OptionExists(new[] { "/NC" }, "nc"));
            Assert.False(CmdLine.OptionExists(new[] { "nc" }, "nc"));
            // With the trailing true, "/NC" no longer matches "nc" while "/nc" still does, so the
            // match becomes case-sensitive.
            Assert.False(CmdLine.OptionExists(new[] { "/NC" }, "nc", true));
            Assert.True(CmdLine.OptionExists(new[] { "/nc" }, "nc", true));
        }

        [Fact]
        public void NonOptionArgsKeepTheirOrderAndSkipOptionsAndEmptyArgs()
        {
            string[] args = { "example.com", "/p", "", "4343", "--nc", "server" };

            // "4343" is kept even though it follows "/p", so these assertions expect no option
            // values to be removed.
            Assert.Equal(new[] { "example.com", "4343", "server" }, CmdLine.GetNonOptionArgs(args));
        }

        [Fact]
        public void NextNonOptionArgIsTheFirstBareArgAfterTheOption()
        {
            // "/nc" sits between "/S" and "server" and is skipped.
            Assert.Equal("server", CmdLine.GetNextNonOptionArg(new[] { "example.com", "/S", "/nc", "server" }, "s"));
            // Case-sensitive here, "/S" does not match "s", giving "".
            Assert.Equal("", CmdLine.GetNextNonOptionArg(new[] { "example.com", "/S", "server" }, "s", true));
            // With no argument after the option, the result is "" rather than null.
            Assert.Equal("", CmdLine.GetNextNonOptionArg(new[] { "example.com", "/s" }, "s"));
        }
    }
}
