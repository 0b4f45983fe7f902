/*
 * Tests SaveEeprom7 by writing a product info file with ProdInfoManager and comparing the binary
 * output with a record built by hand. That record is the byte 83, then a length byte that counts
 * the data plus the two CRC bytes, then the data, then a CRC16_IBM checksum of the data alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class EepromGeneratorTests : TempFolder
    {
        private string WriteProdInfo(string mac1)
        {
            string path = PathOf("prodinfo.txt");
            new ProdInfoManager().SaveProdInfo(path, "AB", "REF615", mac1, "00-21-C1-00-00-02", "A", "1234567890", "2026-12-18");
            return path;
        }

        [Fact]
        public void SaveEeprom7WritesOffsetLengthDataAndCrc()
        {
            string eeprom = PathOf("eeprom7.bin");
            EepromGenerator.SaveEeprom7(eeprom, WriteProdInfo("00-21-C1-00-00-01"));

            // MAC1, MAC2, hardware revision and null, serial number padded to 14 with its null,
            // production date (10 characters) and a closing zero.
            byte[] macs = { 0x00, 0x21, 0xC1, 0x00, 0x00, 0x01, 0x00, 0x21, 0xC1, 0x00, 0x00, 0x02 };
            byte[] data = macs.Concat(Encoding.ASCII.GetBytes("A\0" + "1234567890\0\0\0\0\0" + "2026-12-18\0")).ToArray();
            byte[] crc = new CRC(CRC.CRCMode.CRC16_IBM).ComputeChecksumBytes(data, data.Length);
            // The data is 12 MAC bytes + 2 + 15 + 11 = 40 bytes, so the length byte is 42.
            byte[] expected = new byte[] { 83, (byte)(data.Length + 2) }.Concat(data).Concat(crc).ToArray();

            Assert.Equal(expected, File.ReadAllBytes(eeprom));
        }

        [Fact]
        public void SaveEeprom7RejectsMacThatIsNotHex()
        {
            // The letter G makes the MAC fail to parse, and the error names the whole MAC as it
            // was written.
            Exception exc = Assert.Throws<Exception>(() => EepromGenerator.SaveEeprom7(PathOf("eeprom7.bin"), WriteProdInfo("00-21-G1-00-00-01")));
            Assert.Contains("Failed to parse MAC address 00-21-G1-00-00-01", exc.Message);
        }
    }
}
