/*
 * Checks that SaveProdInfo writes seven values that ParseProdInfo reads back into its properties,
 * and that a malformed line is reported with its line number.
 */
using System;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class ProdInfoManagerTests : TempFolder
    {
        [Fact]
        public void SaveProdInfoWritesValuesThatParseProdInfoReadsBack()
        {
            string path = PathOf("prodinfo.txt");
            // The arguments are, in order, plus code, order number, MAC1, MAC2, hardware revision,
            // serial number and production date, as the comparison below shows.
            new ProdInfoManager().SaveProdInfo(path, "AB", "ORD1", "00-21-C1-00-00-01", "00-21-C1-00-00-02", "A", "SN1", "2026-12-18");

            ProdInfoManager manager = new ProdInfoManager();
            manager.ParseProdInfo(path);
            Assert.Equal(new[] { "AB", "ORD1", "00-21-C1-00-00-01", "00-21-C1-00-00-02", "A", "SN1", "2026-12-18" },
                new[] { manager.PlusCode, manager.OrderNumber, manager.MAC1, manager.MAC2, manager.IEDHwRevision, manager.IEDSerialNumber, manager.IEDProductionDate });
        }

        [Fact]
        public void ParseProdInfoRejectsLineWithoutEqualsWithItsLineNumber()
        {
            Exception exc = Assert.Throws<Exception>(() => new ProdInfoManager().ParseProdInfo(Write("prodinfo.txt", "# comment", "PLUSCODE=AB", "BROKEN")));
            Assert.Contains("Line 3. ", exc.Message);
            Assert.Contains("equalsign character not found.", exc.Message);
        }
    }
}
