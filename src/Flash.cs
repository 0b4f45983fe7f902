using System;
using System.Collections.Generic;
using System.Text;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Flash content.
    /// </summary>
    public class Flash
    {
        /// <summary>
        /// Order number line.
        /// </summary>
        private const string m_orderNumberLine = "LD0.LPHD1.PhyNam.eOrdNum=";

        /// <summary>
        /// Last line of the flash content.
        /// </summary>
        private const string m_lastLine = "LD0.LLN0.NamPlt.eFD=WRITE";

        /// <summary>
        /// Order number.
        /// </summary>
        private string m_orderNumber = string.Empty;

        /// <summary>
        /// Options.
        /// </summary>
        private List<string> m_options = new List<string>();

        /// <summary>
        /// Cretates new instance of the Flash class.
        /// </summary>
        public Flash() { }

        /// <summary>
        /// Creates new instance of the Flash class.
        /// </summary>
        /// <param name="flashContent">Flash content.</param>
        public Flash(string flashContent)
        {
            ParseFlashContent(flashContent);
        }

        /// <summary>
        /// Parses flash content.
        /// </summary>
        /// <param name="flashContent">Flash content.</param>
        private void ParseFlashContent(string flashContent)
        {
            try
            {
                // line separator.
                string lineSeparator = String.Concat("\n", "\r");

                // Split lines.
                string[] lines = flashContent.Split(lineSeparator.ToCharArray());

                // Go through each line.
                foreach (string line in lines)
                {
                    // Check that line isn't empty.
                    if (line.Length != 0)
                    {
                        // Check if the line is order number line.
                        if (line.Contains(m_orderNumberLine))
                        {
                            // Save order number.
                            m_orderNumber = line.Substring(line.IndexOf('=') + 1);
                            continue;
                        }
                        else
                        {
                            // Check if the last line.
                            if (line.Contains(m_lastLine))
                            {
                                break;
                            }
                            else
                            {
                                // Save line as an option.
                                m_options.Add(line);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to parse flash content. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets flash content as from flash object.
        /// </summary>
        /// <returns>Flash content.</returns>
        private string GetFlashContent()
        {
            try
            {
                // Flash content to string.
                StringBuilder contentBuilder = new StringBuilder();

                // Add order number.
                contentBuilder.AppendLine(m_orderNumberLine + m_orderNumber);

                // Add options.
                foreach (string option in m_options)
                {
                    contentBuilder.AppendLine(option);
                }

                // Add last line.
                contentBuilder.AppendLine(m_lastLine);

                // Return result.
                return contentBuilder.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get flash content. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets or sets order number.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return m_orderNumber;
            }
            set
            {
                m_orderNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets options.
        /// </summary>
        public List<string> Options
        {
            get
            {
                return m_options;
            }
            set
            {
                m_options = value;
            }
        }

        /// <summary>
        /// Gets flash content.
        /// </summary>
        public string Content
        {
            get
            {
                return GetFlashContent();
            }
        }
    }
}
