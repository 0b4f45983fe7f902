/*
 * Tests parsing and saving of the info file that lists supported commands in the static
 * InfoManager. Dispose resets it so that commands do not carry into other tests.
 */
using System;
using System.Linq;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class InfoManagerTests : TempFolder
    {
        public override void Dispose()
        {
            InfoManager.Reset();
            base.Dispose();
        }

        private static string[] Names()
        {
            return InfoManager.SupportedCommands.Select(c => c.SupportedCommandName).ToArray();
        }

        [Fact]
        public void ParseInfoLoadsSortedCommandsThatSaveInfoWritesBack()
        {
            // Lines starting with '#' and blank lines are skipped, and names are kept sorted:
            // write, erase, copy becomes copy, erase, write.
            InfoManager.ParseInfo(Write("info.txt", "# header", "[Commands]", "", "write", "# comment", "erase", "copy"));
            Assert.Equal(new[] { "copy", "erase", "write" }, Names());

            string saved = PathOf("saved.txt");
            InfoManager.SaveInfo(saved);
            // The reset here means the second parse starts empty, so the check shows only what the
            // saved file holds.
            InfoManager.Reset();
            InfoManager.ParseInfo(saved);
            Assert.Equal(new[] { "copy", "erase", "write" }, Names());
        }

        [Fact]
        public void ParseInfoRejectsUnknownSectionWithItsLineNumber()
        {
            Exception exc = Assert.Throws<Exception>(() => InfoManager.ParseInfo(Write("info.txt", "[Commands]", "copy", "[Other]")));
            // The error gives the 1-based line number and the section name in lower case, so
            // "[Other]" is reported as other.
            Assert.Contains("Line 3. ", exc.Message);
            Assert.Contains("Section name other not recognized.", exc.Message);
        }
    }
}
