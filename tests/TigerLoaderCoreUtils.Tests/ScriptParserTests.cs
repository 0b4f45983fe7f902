/*
 * Tests how ScriptParser sorts script lines into sections and saves commands, and how
 * ProductionScriptManager wraps production lines. Dispose resets InfoManager because one test
 * registers commands there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class ScriptParserTests : TempFolder
    {
        public override void Dispose()
        {
            InfoManager.Reset();
            base.Dispose();
        }

        [Fact]
        public void ParseScriptFilePutsEachLineUnderItsSection()
        {
            ScriptParser parser = new ScriptParser();
            // Section names are matched regardless of case, so [SWLoad] and [swload] both feed
            // Commands, and the repeated section appends to the list. The comment before the first
            // section is skipped.
            parser.ParseScriptFile(Write("script.txt", "# comment", "[Production]", "prepare", "[SWLoad]", "copy a",
                "[PlusCodeRules]", "A=\"X=1\"=\"a\"", "[TUT]", "port=1", "[swload]", "erase b"));

            Assert.Equal(new[] { "prepare" }, parser.Production);
            Assert.Equal(new[] { "copy a", "erase b" }, parser.Commands);
            Assert.Equal(new[] { "A=\"X=1\"=\"a\"" }, parser.PlusCodeRules);
            Assert.Equal(new[] { "port=1" }, parser.TUTSettings);
        }

        [Fact]
        public void ParseScriptFileRejectsUnsupportedSectionWithItsLineNumber()
        {
            string path = Write("script.txt", "[swload]", "copy a", "[Other]");
            Exception exc = Assert.Throws<Exception>(() => new ScriptParser().ParseScriptFile(path));
            // The message gives the line number and the section name in lower case.
            Assert.Contains("Line 3. Section other not supported.", exc.Message);
            // The failed parse closes the file, so it can be opened alone again.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void SaveScriptFileWritesSelectedCommandsThatParseBack()
        {
            InfoManager.AddSupportedCommand("copy");
            InfoManager.AddSupportedCommand("erase");
            CommandManager manager = new CommandManager(new List<string> { "copy \"a b\" c", "erase x" });
            // A command marked as not selected is left out of the saved file.
            manager.Commands[1].Selected = false;

            string path = PathOf("saved.txt");
            ScriptParser saver = new ScriptParser();
            saver.SaveScriptFile(manager.Commands, path);
            // The saved file holds only the [swload] header and the selected commands, with every
            // argument quoted.
            Assert.Equal(new[] { "[swload]", "copy \"a b\" \"c\"" }, File.ReadAllLines(path));

            ScriptParser parser = new ScriptParser();
            parser.ParseScriptFile(path);
            // Parsing and splitting again gives the same name and arguments, so the quoting
            // survives the round trip.
            Command command = new CommandManager(parser.Commands).Commands.Single();
            Assert.Equal("copy", command.CommandName);
            Assert.Equal(new[] { "a b", "c" }, command.Arguments);
        }

        [Fact]
        public void ProductionScriptManagerKeepsProductionLinesInOrder()
        {
            ScriptParser parser = new ScriptParser();
            parser.ParseScriptFile(Write("script.txt", "[production]", "first", "second"));

            ProductionScriptManager manager = new ProductionScriptManager(parser.Production);
            // Each production line becomes one entry in file order, with its text in ScriptLine.
            Assert.Equal(new[] { "first", "second" }, manager.ProductionScriptLines.Select(l => l.ScriptLine));
        }
    }
}
