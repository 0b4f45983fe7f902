using System;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// CRC16 checksum.
    /// </summary>
    public class CRC
    {
        /// <summary>
        /// CRC modes.
        /// </summary>
        public enum CRCMode
        {
            /// <summary>
            /// Base CRC16.
            /// </summary>
            CRC16 = 0,
            /// <summary>
            /// CCITT CRC16.
            /// </summary>
            CRC16_CCITT,
            /// <summary>
            /// IBM CRC16.
            /// </summary>
            CRC16_IBM
        }
        /// <summary>
        /// Initial crc values.
        /// </summary>
        public enum InitialCRCValue
        {
            /// <summary>
            /// All 0 initial value.
            /// </summary>
            ZEROS = 0x0000,
            /// <summary>
            /// Non zero initial value 1.
            /// </summary>
            NONZERO_1 = 0xffff,

            NONZERO_2 = 0x1D0F
        }
        /// <summary>
        /// CRC mode variable
        /// </summary>
        private CRCMode m_CRCMode;
        /// <summary>
        /// CRC polynomial variable.
        /// </summary>
        private ushort m_polynomial;
        /// <summary>
        /// CRC table.
        /// </summary>
        private ushort[] m_table;
        /// <summary>
        /// CRC initial value.
        /// </summary>
        private ushort m_initialValue;

        /// <summary>
        /// Creates new instance of the CRC class in CRC16 mode.
        /// </summary>
        public CRC() : this(CRCMode.CRC16) { }

        /// <summary>
        /// Create new instance of the CRC class.
        /// </summary>
        /// <param name="crcMode">CRC mode.</param>
        public CRC(CRCMode crcMode)
        {
            m_CRCMode = crcMode;
            switch (crcMode)
            {
                case CRCMode.CRC16:
                    m_polynomial = 0xA001;
                    m_table = new ushort[256];
                    CreateCRCTable();
                    break;
                case CRCMode.CRC16_CCITT:
                    m_polynomial = 0x1021;
                    m_table = new ushort[256];
                    CreateCRCTable(InitialCRCValue.NONZERO_1);
                    break;
                case CRCMode.CRC16_IBM:
                    m_polynomial = 0x8005;
                    m_table = new ushort[256];
                    CreateCRCTable(InitialCRCValue.NONZERO_1);
                    break;
                default:
                    throw new Exception("CRC mode missing.");

            }
        }

        /// <summary>
        /// Creates CRC table for CRC16 base.
        /// </summary>
        private void CreateCRCTable()
        {
            ushort value;
            ushort temp;
            for (ushort i = 0; i < m_table.Length; ++i)
            {
                value = 0;
                temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (ushort)((value >> 1) ^ m_polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                m_table[i] = value;
            }
        }

        /// <summary>
        /// Creates CRC table for CCITT and IBM.
        /// </summary>
        /// <param name="initialValue">CCITT and IBM requires initial value.</param>
        private void CreateCRCTable(InitialCRCValue initialValue)
        {
            // Store initial value.
            m_initialValue = (ushort)initialValue;

            ushort value;
            ushort temp;
            for (int i = 0; i < m_table.Length; ++i)
            {
                value = 0;
                temp = (ushort)(i << 8);
                for (int j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x8000) != 0)
                    {
                        value = (ushort)((value << 1) ^ m_polynomial);
                    }
                    else
                    {
                        value <<= 1;
                    }
                    temp <<= 1;
                }
                m_table[i] = value;
            }
        }

        /// <summary>
        /// Computes checksum.
        /// </summary>
        /// <param name="bytes">Bytes where CRC16 is computed.</param>
        /// <param name="length">How many bytes are used in computation.</param>
        /// <returns>Checksum.</returns>
        private ushort ComputeChecksum(byte[] bytes, int length)
        {
            ushort crc = 0;
            switch (m_CRCMode)
            {
                case CRCMode.CRC16:
                    {
                        crc = 0;
                        for (int i = 0; i < length; ++i)
                        {
                            byte index = (byte)(crc ^ bytes[i]);
                            crc = (ushort)((crc >> 8) ^ m_table[index]);
                        }
                    }
                    break;
                case CRCMode.CRC16_CCITT:
                case CRCMode.CRC16_IBM:
                    {
                        crc = m_initialValue;
                        for (int i = 0; i < length; ++i)
                        {
                            crc = (ushort)((crc << 8) ^ m_table[(crc >> 8) ^ (0xff & bytes[i])]);
                        }
                    }
                    break;
            }
            return crc;
        }

        /// <summary>
        /// Computes checksum as a byte array.
        /// </summary>
        /// <param name="bytes">Bytes where CRC16 is computed.</param>
        /// <param name="length">How many bytes are used in computation.</param>
        /// <returns>Checksum as a byte array.</returns>
        public byte[] ComputeChecksumBytes(byte[] bytes, int length)
        {
            try
            {
                ushort crc = ComputeChecksum(bytes, length);
                return new byte[] { (byte)(crc >> 8), (byte)(crc & 0xff) };
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to compute crc. " + exc.Message);
            }
        }

        /// <summary>
        /// Computes crc as one byte. This crc mode is used with module image
        /// software uploads.
        /// </summary>
        /// <param name="bytes">Bytes.</param>
        /// <param name="length">Length.</param>
        /// <returns>Calculated checksum as one byte.</returns>
        public byte ComputeChecksumByte(byte[] bytes, int length)
        {
            try
            {
                int sum = 0;
                for (int i = 0; i < length; ++i)
                {
                    if (bytes[i] < 0)
                    {
                        sum += bytes[i] + 256;
                    }
                    else
                    {
                        sum += bytes[i];
                    }
                }
                return (byte)(sum ^ 0xFF);
                
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to compute crc. " + exc.Message);
            }
        }
    }
}
