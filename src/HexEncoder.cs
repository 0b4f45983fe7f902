using System;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Turns text written as hex digit pairs into bytes.
    /// </summary>
    static class HexEncoder
    {
        /// <summary>
        /// Gets the bytes that a string of hex digit pairs spells, such as "C1" gives 0xC1.
        /// </summary>
        /// <param name="hexString">Hex digit pairs.</param>
        /// <param name="length">Number of bytes returned.</param>
        /// <returns>Bytes spelled by the hex digit pairs.</returns>
        public static byte[] GetBytes(string hexString, out int length)
        {
            try
            {
                byte[] bytes = Convert.FromHexString(hexString);
                length = bytes.Length;
                return bytes;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get bytes of hex string " + hexString + ". " + exc.Message);
            }
        }
    }
}
