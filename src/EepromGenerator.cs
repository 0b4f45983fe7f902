/*
 * Builds a binary EEPROM image from a production-info string and writes it to a file. SaveEeprom7
 * calls GenerateEeprom7, which parses the text with ProdInfoManager, packs two MAC addresses and
 * three text fields into bytes, appends a CRC16_IBM checksum, and then prefixes an offset byte and
 * a length byte. The image is kept in static m_content, so Content, ContentString and ContentHex
 * show the most recent generation and need one to have run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace TigerLoaderCoreUtils
{
    public static class EepromGenerator
    {
        /// <summary>
        /// Convert.ToByte parses this as a decimal string, giving byte value 83, which becomes the
        /// image's first byte.
        /// </summary>
        static string m_offset = "83";
        /// <summary>
        /// This is null until GenerateEeprom7 succeeds, and it is replaced on every later call.
        /// </summary>
        static private byte[] m_content;
        
        private static byte[] GetByteArray(List<byte> bytes)
        {
            try
            {
                byte[] byteArray = new byte[bytes.Count];
                for (int j = 0; j < bytes.Count; j++)
                {
                    byteArray[j] = bytes[j];
                }
                return byteArray;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get byte array. " + ex.Message);
            }
        }
        private static void ParseMACAddress(string macAddress, ref List<byte> bytes)
        {
            try
            {
                // HexEncoder.GetBytes decodes each dash-separated piece, and all the bytes it
                // returns are appended in order.
                foreach (string hexPair in macAddress.Split('-'))
                {
                    byte[] pairBytes = HexEncoder.GetBytes(hexPair, out _);
                    foreach (var macByte in pairBytes)
                    {
                        bytes.Add(macByte);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse MAC address " + macAddress + " to bytes. " + ex.Message);
            }
        }
        /// <summary>
        /// The field takes one byte per character, then an optional zero terminator, then one zero
        /// for each character short of numberOfRequiredCharacters. For example, "ABC" with 14
        /// required and a terminator gives 3 + 1 + 11 = 15 bytes, and longer values are appended
        /// whole.
        /// </summary>
        private static void ConvertToBytes(string value, int numberOfRequiredCharacters, ref List<byte> bytes, bool nullTerminated)
        {
            try
            {
                foreach (var character in value)
                {
                    bytes.Add(Convert.ToByte(character));
                }
                
                if (nullTerminated)
                {
                    bytes.Add(Convert.ToByte(0));
                }
                if (value.Length < numberOfRequiredCharacters)
                { 
                    int numberOfMissingBytes = numberOfRequiredCharacters - value.Length;
                    for (int i = 0; i < numberOfMissingBytes; i++)
                    {
                        bytes.Add(Convert.ToByte(0));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to convert string value " + value + " to bytes. " + ex.Message);
            }
        }
        /// <summary>
        /// The checksum covers every byte collected so far, so bytes added after this call fall
        /// outside it.
        /// </summary>
        private static void CalculateCRC(ref List<byte> bytes)
        { 
            try
            {
                CRC crc = new CRC(CRC.CRCMode.CRC16_IBM);
                byte[] bytesArray = GetByteArray(bytes);
                byte[] crcBytes = crc.ComputeChecksumBytes(bytesArray, bytesArray.Length);
                foreach (byte b in crcBytes)
                {
                    bytes.Add(b);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to calculate CRC. " + ex.Message);
            }
        }
        private static void GenerateEeprom7(string prodInfo)
        {
            try
            {
                ProdInfoManager pim = new ProdInfoManager();
                pim.ParseProdInfo(prodInfo);

                List<byte> dataBytes = new List<byte>();
                
                ParseMACAddress(pim.MAC1, ref dataBytes);
                ParseMACAddress(pim.MAC2, ref dataBytes);
                ConvertToBytes(pim.IEDHwRevision, 1, ref dataBytes, true);
                ConvertToBytes(pim.IEDSerialNumber, 14, ref dataBytes, true);
                ConvertToBytes(pim.IEDProductionDate, 10, ref dataBytes, false);
                // This zero byte follows the unterminated production date and is covered by the
                // CRC.
                dataBytes.Add(Convert.ToByte(0));
                CalculateCRC(ref dataBytes);
                // Offset and length are inserted after the CRC, so they stay outside it. After the
                // offset goes in, Count - 1 is the data-plus-CRC length: 40 bytes gives a length
                // byte of 40, and more than 255 makes Convert.ToByte throw.
                dataBytes.Insert(0, Convert.ToByte(m_offset));
                dataBytes.Insert(1, Convert.ToByte(dataBytes.Count - 1));

                m_content = GetByteArray(dataBytes);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to generate eeprom content. " + ex.Message);
            }
        }
        private static string ContentToString()
        {
            string strBytes = string.Empty;
            foreach (var contentByte in m_content)
            {
                // Each byte becomes the char with the same code, 0 to 255.
                strBytes += (char)contentByte;
            }
            return strBytes;
        }
        public static void SaveEeprom7(string filePath, string prodInfo)
        {
            try
            {
                // The old file is deleted before generation, so if generation throws, no file is
                // left at filePath.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                GenerateEeprom7(prodInfo);
                using BinaryWriter bw = new BinaryWriter(File.Open(filePath, FileMode.Create));
                bw.Write(m_content);
                bw.Close();
            }
            catch (Exception ex)
            {
                // Each level adds its text to the inner message, so the message reads "Failed to
                // save eeprom7. Failed to generate eeprom content. …".
                throw new Exception("Failed to save eeprom7. " + ex.Message);
            }
        }

        private static string ContentToHex()
        {
            string strBytes = string.Empty;
            int numberOfBytesPerLine = 0;
            foreach (var contentByte in m_content)
            {
                numberOfBytesPerLine++;
                strBytes += " 0x" + contentByte.ToString("X2");
                // Each line holds eight " 0xHH" entries, and a final partial line gets no newline.
                if (numberOfBytesPerLine == 8)
                {
                    strBytes += Environment.NewLine;
                    numberOfBytesPerLine = 0;
                }
            }
            return strBytes;
        }
        public static byte[] Content
        {
            get { return m_content; }
        }
        public static string ContentString
        {
            get { return ContentToString(); }
        }
        public static string ContentHex
        {
            get { return ContentToHex(); }
        }
    }
}
