/*
 * Tests IEDInfoManager with four records: a general one, a CPU one, and two slot 0 module records
 * that differ only in data point and value. Each test gets a fresh manager from the constructor.
 * Records are compared as "info;category;data point;value" strings, so a save and parse round trip
 * is checked field by field.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class IEDInfoManagerTests : TempFolder
    {
        private const string m_xggio = "LD0/XGGIO130$EX$EEName$eArtNum";
        private readonly IEDInfoManager m_manager = new IEDInfoManager();

        public IEDInfoManagerTests()
        {
            m_manager.AddIEDInfo(new IEDInfo(InfoName.Vendor, InfoCategory.GeneralInfo, "LD0/LLN0$vendor", "Maker"));
            m_manager.AddIEDInfo(new IEDInfo(InfoName.SerialNumber, InfoCategory.CPUIdentifier, "LD0/CPU$serial", "SN1"));
            m_manager.AddIEDInfo(new IEDInfo(InfoName.ModuleBOM, InfoCategory.Slot0XGGIO130Identifier, m_xggio, "ART1"));
            m_manager.AddIEDInfo(new IEDInfo(InfoName.ModuleBOM, InfoCategory.Slot0XAGGIO130Identifier, "LD0/XAGGIO130$eArtNum", "ART2"));
        }

        private static string[] Values(IEDInfoManager manager, InfoCategory category)
        {
            // This layout matches the four semicolon-separated pieces the file parser expects, as
            // the bad.txt case below shows.
            return manager.GetIEDInfos(category).Select(i => i.Info + ";" + i.Category + ";" + i.DataPoint + ";" + i.Value).ToArray();
        }

        [Fact]
        public void SaveIEDInfosToFileWritesRecordsThatParseBack()
        {
            string path = PathOf("infos.txt");
            m_manager.SaveIEDInfosToFile(path);

            IEDInfoManager parsed = new IEDInfoManager();
            parsed.ParseIEDInfosFromFile(path);
            Assert.Equal(Values(m_manager, InfoCategory.All), Values(parsed, InfoCategory.All));

            // A line with only three pieces is rejected, and the error gives both counts.
            Exception exc = Assert.Throws<Exception>(() => parsed.ParseIEDInfosFromFile(Write("bad.txt", "Vendor;GeneralInfo;LD0/LLN0$vendor")));
            Assert.Contains("Expecting 4 pieces but found 3 pieces.", exc.Message);
        }

        [Fact]
        public void GetIEDInfosFiltersByCategoryAndPicksSlot0SetByDataPointValue()
        {
            Assert.Equal(new[] { "SerialNumber;CPUIdentifier;LD0/CPU$serial;SN1" }, Values(m_manager, InfoCategory.CPUIdentifier));
            // No record holds Slot0Identifier. Asking for it returns one record of the slot 0 set,
            // here the XGGIO130 one while its value is an ordinary value.
            Assert.Equal("ART1", m_manager.GetIEDInfos(InfoCategory.Slot0Identifier).Single().Value);

            // GetIEDInfo finds a record by data point. Setting its value to "No such variable."
            // makes the slot 0 query return the XAGGIO130 record instead.
            m_manager.GetIEDInfo(m_xggio).Value = "No such variable.";
            Assert.Equal("ART2", m_manager.GetIEDInfos(InfoCategory.Slot0Identifier).Single().Value);
        }

        [Fact]
        public void SaveIEDInfoWritesEachSectionWithItsRecords()
        {
            string path = PathOf("report.txt");
            m_manager.SaveIEDInfo(path);
            string[] lines = File.ReadAllLines(path);

            // Every section header is written even when no record falls under it, and always in
            // this order.
            Assert.Equal(new[] { "[GENERAL INFO]", "[LHMI IDENTIFIERS]", "[CPU IDENTIFIERS]", "[SLOT0 IDENTIFIERS]", "[SLOT1 IDENTIFIERS]",
                "[SLOT2 IDENTIFIERS]", "[SLOT3 IDENTIFIERS]", "[SLOT4 IDENTIFIERS]" }, lines.Where(l => l.StartsWith("[")));
            // A record's line sits two lines below its header as "Label: value", with the name
            // spelled out in words, such as ModuleBOM giving "Module BOM".
            Assert.Equal("Vendor: Maker", lines[Array.IndexOf(lines, "[GENERAL INFO]") + 2]);
            Assert.Equal("Serial number: SN1", lines[Array.IndexOf(lines, "[CPU IDENTIFIERS]") + 2]);
            Assert.Equal("Module BOM: ART1", lines[Array.IndexOf(lines, "[SLOT0 IDENTIFIERS]") + 2]);
        }
    }
}
