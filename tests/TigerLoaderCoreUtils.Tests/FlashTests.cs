/*
 * Tests how the flash text file is written and read. SaveFlash writes the order number line first,
 * then the values of the rule that each plus code matches, in plus code order, then the
 * unidentified values, and last the eFD=WRITE line. A plus code with no rule is only logged.
 * Dispose clears the static plus code rules after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class FlashTests : TempFolder
    {
        public override void Dispose()
        {
            PlusCodeRuleManager.Reset();
            base.Dispose();
        }

        [Fact]
        public void SaveFlashWritesOrderNumberRuleValuesUnidentifiedValuesAndLastLine()
        {
            PlusCodeRuleManager.ParsePlusCodeRules(new List<string> { "A=\"A1;A2\"=\"a\"", "B=\"B1\"=\"b\"" });
            string path = PathOf("flash.txt");
            string log;
            FlashGenerator.SaveFlash(path, "ORD1", new List<string> { "B", "C", "A" }, new List<string> { "U1" }, out log);

            // B1 comes before A1 because the output follows the plus code list and not the rule
            // order. The value "A1;A2" is split into two lines.
            Assert.Equal(new[] { "LD0.LPHD1.PhyNam.eOrdNum=ORD1", "B1", "A1", "A2", "U1", "LD0.LLN0.NamPlt.eFD=WRITE" }, File.ReadAllLines(path));
            Assert.Contains("Plus code C ignored because matching plus code rule was not found.", log);

            // The overload that takes content writes that text as given and replaces the earlier
            // file.
            FlashGenerator.SaveFlash(path, "given content");
            Assert.Equal("given content", File.ReadAllText(path));
        }

        [Fact]
        public void ParseFlashContentDropsBlankLinesAndFlashReadsIt()
        {
            string log;
            string content = FlashGenerator.ParseFlashContent(Write("flash.txt", "LD0.LPHD1.PhyNam.eOrdNum=ORD1", "", "X=1", "Y=2", "LD0.LLN0.NamPlt.eFD=WRITE"), out log);
            // The kept lines are joined with the platform newline, and the content ends with one.
            Assert.Equal(string.Join(Environment.NewLine, "LD0.LPHD1.PhyNam.eOrdNum=ORD1", "X=1", "Y=2", "LD0.LLN0.NamPlt.eFD=WRITE", ""), content);

            Flash flash = new Flash(content);
            Assert.Equal("ORD1", flash.OrderNumber);
            // Options holds the lines between the order number line and the closing line.
            Assert.Equal(new[] { "X=1", "Y=2" }, flash.Options);

            Exception exc = Assert.Throws<Exception>(() => FlashGenerator.ParseFlashContent(PathOf("missing.txt"), out log));
            Assert.Contains("Flash file not found.", exc.Message);
        }
    }
}
