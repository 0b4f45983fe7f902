/*
 * Checks the CRC class on the ASCII check input "123456789" for three 16-bit modes and for the
 * one-byte sum checksum.
 */
using System.Text;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class CRCTests
    {
        private static readonly byte[] m_check = Encoding.ASCII.GetBytes("123456789");

        /// <summary>
        /// Each row gives the expected high and low bytes, and the result puts the high byte first:
        /// CRC16 gives 0xBB3D as { 0xBB, 0x3D }.
        /// </summary>
        [Theory]
        [InlineData(CRC.CRCMode.CRC16, 0xBB, 0x3D)]
        [InlineData(CRC.CRCMode.CRC16_CCITT, 0x29, 0xB1)]
        [InlineData(CRC.CRCMode.CRC16_IBM, 0xAE, 0xE7)]
        public void ComputeChecksumBytesGivesCheckValue(CRC.CRCMode mode, byte high, byte low)
        {
            Assert.Equal(new[] { high, low }, new CRC(mode).ComputeChecksumBytes(m_check, m_check.Length));
        }

        [Fact]
        public void ComputeChecksumByteInvertsTheLowByteOfTheSum()
        {
            // 0x31 + ... + 0x39 = 0x1DD, 0x1DD ^ 0xFF = 0x122.
            Assert.Equal(0x22, new CRC().ComputeChecksumByte(m_check, m_check.Length));
        }
    }
}
