using System;
using System.Text;
using System.IO;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Manages product info items.
    /// This class parses product info file and gets the values of the following:
    /// PLUSCODE
    /// ORDERNUMBER
    /// MAC1
    /// MAC2
    /// IEDHWREVISION
    /// IEDSERIALNUM
    /// IEDPRODDATE
    /// </summary>
    public class ProdInfoManager
    {
        /// <summary>
        /// Name of the plus code info.
        /// </summary>
        private const string m_plusCodeInfoName = "PLUSCODE";

        /// <summary>
        /// Name of the order number info.
        /// </summary>
        private const string m_ordNumInfoName = "ORDERNUMBER";

        /// <summary>
        /// Name of the MAC1 info.
        /// </summary>
        private const string m_mac1InfoName = "MAC1";

        /// <summary>
        /// Name of the MAC2 info.
        /// </summary>
        private const string m_mac2InfoName = "MAC2";

        /// <summary>
        /// Name of the IED HW revision info.
        /// </summary>
        private const string m_iedHwRevisionInfoName = "IEDHWREVISION";

        /// <summary>
        /// Name of the IED serial number info.
        /// </summary>
        private const string m_iedSerialNumInfoName = "IEDSERIALNUM";

        /// <summary>
        /// Name of the IED production date info.
        /// </summary>
        private const string m_iedProdDateInfoName = "IEDPRODDATE";

        /// <summary>
        /// Variable for plus code.
        /// </summary>
        private string m_plusCode = string.Empty;

        /// <summary>
        /// Variable for order number.
        /// </summary>
        private string m_ordNum = string.Empty;

        /// <summary>
        /// Variable for MAC1.
        /// </summary>
        private string m_mac1 = string.Empty;

        /// <summary>
        /// Variable for MAC2.
        /// </summary>
        private string m_mac2 = string.Empty;

        /// <summary>
        /// Variable for IED HW revision.
        /// </summary>
        private string m_iedHwRevision = string.Empty;

        /// <summary>
        /// Variable for IED serial number.
        /// </summary>
        private string m_iedSerialNum = string.Empty;

        /// <summary>
        /// Variable for IED production date.
        /// </summary>
        private string m_iedProdDate = string.Empty;

        /// <summary>
        /// Creates new instance of the ProdInfoManager class.
        /// </summary>
        public ProdInfoManager()
        {
        }

        /// <summary>
        /// Parses product info line to info and value.
        /// </summary>
        /// <param name="prodInfoLine">Product info line which was read from product info file.</param>
        /// <param name="info">Variable for product info.</param>
        /// <param name="value">Variable of the product value.</param>
        private void ParseProductInfo(string prodInfoLine, out string info, out string value)
        {
            try
            {
                // get equals character index.
                int equalIndex = prodInfoLine.IndexOf('=');

                // if equals character index is -1, then the equals character was not found.
                // in that case throw an exception.
                if (equalIndex == -1)
                {
                    throw new Exception("Invalid syntax, equalsign character not found.");
                }

                // get info.
                info = prodInfoLine.Substring(0, equalIndex);

                // get value.
                value = prodInfoLine.Substring(equalIndex + 1, prodInfoLine.Length - (equalIndex + 1));
        
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to parse product info " + prodInfoLine + ". " + exc.Message);
            }
        }

        /// <summary>
        /// Parses product info file.
        /// </summary>
        /// <param name="prodinfo">Product info file path.</param>
        public void ParseProdInfo(string prodinfo)
        {
            try
            {
                // line number.
                int lineNumber = 0;

                // Flag which is used to tell if all the file lines were read.
                bool areAllLinesRead = false;

                try
                {
                    // Check that product info file exists.
                    if (!File.Exists(prodinfo))
                    {
                        throw new Exception("Product info file " + prodinfo + " not found.");
                    }

                    // Open product info file.
                    using FileStream fileStream = new FileStream(prodinfo, FileMode.Open, FileAccess.Read);
                    using StreamReader reader = new StreamReader(fileStream);

                    // Go through all the lines in the file.
                    while (!reader.EndOfStream)
                    {
                        // Increase line number.
                        lineNumber++;

                        // Read a line.
                        string line = reader.ReadLine();

                        if (line.Length != 0)
                        {
                            // If the line is not a commented line.
                            if (!line[0].Equals('#'))
                            {
                                // Variables for info and value.
                                string productInfo = string.Empty;
                                string value = string.Empty;

                                // Parse product info.
                                ParseProductInfo(line, out productInfo, out value);

                                switch (productInfo)
                                {
                                    // Check if info is plus code.
                                    case m_plusCodeInfoName:
                                        m_plusCode = value;
                                        break;
                                    // Check if info is order number.
                                    case m_ordNumInfoName:
                                        m_ordNum = value;
                                        break;
                                    // Check if info is MAC1.
                                    case m_mac1InfoName:
                                        m_mac1 = value;
                                        break;
                                    // Check if info is MAC2.
                                    case m_mac2InfoName:
                                        m_mac2 = value;
                                        break;
                                    // Check if info is IED HW revision.
                                    case m_iedHwRevisionInfoName:
                                        m_iedHwRevision = value;
                                        break;
                                    // Check if info is IED serial number.
                                    case m_iedSerialNumInfoName:
                                        m_iedSerialNum = value;
                                        break;
                                    // Check if info is IED production date.
                                    case m_iedProdDateInfoName:
                                        m_iedProdDate = value;
                                        break;
                                }// switch.
                            }// is not commented line.
                        }// if len > 0.
                    }// while.

                    // all lines read.
                    areAllLinesRead = true;

                    // Close open resources.
                    reader.Close();
                    fileStream.Close();
                }// try.
                catch (Exception exc)
                {
                    // String to build to a error message.
                    string errorString = "Failed to parse script file. ";

                    // Check if the error occcured when reading the first line or
                    // were all the lines read.
                    if (lineNumber == 0 || areAllLinesRead)
                    {
                        errorString += exc.Message;
                    }
                    else
                    {
                        errorString += "Line " + lineNumber + ". " + exc.Message;
                    }
                    // Throw exception.
                    throw new Exception(errorString);
                }// catch.
            }// try.
            catch (Exception exc)
            {
                throw new Exception("Failed to parse product info. " + exc.Message);
            }// catch.
        }// ParseProdInfo.

        public void SaveProdInfo(string filePath, string plusCode, string ordNum, 
            string mac1, string mac2, string iedHwRevision, string iedSerialNum, string iedProdDate)
        {
            try
            {
                // String builer for product info.
                StringBuilder productInfoStringBuilder = new StringBuilder();

                // Add plus code info to the string builder.
                productInfoStringBuilder.AppendLine("PLUSCODE=" + plusCode);

                // Add order number info to the string builder.
                productInfoStringBuilder.AppendLine("ORDERNUMBER=" + ordNum);

                // Add MAC1 info to the string builder.
                productInfoStringBuilder.AppendLine("MAC1=" + mac1);

                // Add MAC2 info to the string builder.
                productInfoStringBuilder.AppendLine("MAC2=" + mac2);

                // Add IED HW revision info to the string builder.
                productInfoStringBuilder.AppendLine("IEDHWREVISION=" + iedHwRevision);

                // Add IED serial number info to the string builder.
                productInfoStringBuilder.AppendLine("IEDSERIALNUM=" + iedSerialNum);

                // Add IED production date info to the string builder.
                productInfoStringBuilder.AppendLine("IEDPRODDATE=" + iedProdDate);

                // Stream writer.
                using StreamWriter streamWriter = File.CreateText(filePath);

                // Write product info to a file.
                streamWriter.Write(productInfoStringBuilder.ToString());

                streamWriter.Close();
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to save product info. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets plus code.
        /// </summary>
        public string PlusCode
        {
            get
            {
                return m_plusCode;
            }
        }

        /// <summary>
        /// Gets order number.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return m_ordNum;
            }
        }

        /// <summary>
        /// Gets MAC1.
        /// </summary>
        public string MAC1
        {
            get
            {
                return m_mac1;
            }
        }

        /// <summary>
        /// Gets MAC2.
        /// </summary>
        public string MAC2
        {
            get
            {
                return m_mac2;
            }
        }

        /// <summary>
        /// Gets IED HW revision.
        /// </summary>
        public string IEDHwRevision
        {
            get
            {
                return m_iedHwRevision;
            }
        }

        /// <summary>
        /// Gets IED serial number.
        /// </summary>
        public string IEDSerialNumber
        {
            get
            {
                return m_iedSerialNum;
            }
        }

        /// <summary>
        /// Gets IED production date.
        /// </summary>
        public string IEDProductionDate
        {
            get
            {
                return m_iedProdDate;
            }
        }
    }
}
