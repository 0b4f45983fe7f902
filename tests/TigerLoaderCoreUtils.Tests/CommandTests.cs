/*
 * Tests how CommandManager splits script lines into a command name and arguments, and how Command
 * builds its text back. The constructor registers "copy" in the static InfoManager before each
 * test so that lines naming it are accepted. Dispose resets InfoManager so the registration does
 * not reach other tests.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class CommandTests : IDisposable
    {
        public CommandTests()
        {
            InfoManager.AddSupportedCommand("copy");
        }

        public void Dispose()
        {
            InfoManager.Reset();
        }

        [Fact]
        public void CommandManagerSplitsLinesIntoNameAndArguments()
        {
            // In script text these lines are copy "a b" c, then copy "say \"hi\"", then copy "C:\"
            // d. A quoted argument keeps its space, and \" inside quotes gives a literal quote.
            CommandManager manager = new CommandManager(new List<string> { "copy \"a b\" c", "copy \"say \\\"hi\\\"\"", "copy \"C:\\\" d" });

            Assert.Equal("copy", manager.Commands[0].CommandName);
            Assert.Equal(new[] { "a b", "c" }, manager.Commands[0].Arguments);
            Assert.Equal(new[] { "say \"hi\"" }, manager.Commands[1].Arguments);
            // A backslash just before the closing quote stays in the argument and does not escape
            // the quote.
            Assert.Equal(new[] { "C:\\", "d" }, manager.Commands[2].Arguments);
        }

        [Fact]
        public void CommandManagerRejectsUnknownName()
        {
            Exception exc = Assert.Throws<Exception>(() => new CommandManager(new List<string> { "erase x" }));
            Assert.Contains("Failed to get supported command for erase.", exc.Message);
        }

        [Fact]
        public void SettingArgumentsAsStringReplacesArgumentsAndKeepsCommand()
        {
            Command command = new CommandManager(new List<string> { "copy a" }).Commands[0];
            command.ArgumentsAsString = "b \"c d\"";

            Assert.Equal("copy", command.CommandName);
            Assert.Equal(new[] { "b", "c d" }, command.Arguments);
            // FullCommandLine quotes every argument, even one with no space, so b comes back as
            // "b".
            Assert.Equal("copy \"b\" \"c d\"", command.FullCommandLine);

            // Text read from ArgumentsAsString sets the same arguments back.
            command.ArgumentsAsString = command.ArgumentsAsString;
            Assert.Equal(new[] { "b", "c d" }, command.Arguments);
        }
    }
}
