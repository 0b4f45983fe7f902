/*
 * Builds the text of a flash file from an order number and option codes, and writes or reads such
 * files. GenerateFlashContent fills a Flash object, stores its Content in the static m_content and
 * logs each step. SaveFile then writes whatever m_content holds, so every SaveFlash overload sets
 * that field before writing. Because the field is static, Content returns the last generated or
 * supplied text to all callers. ParseFlashContent reads a file back on its own and leaves
 * m_content unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace TigerLoaderCoreUtils
{
    public static class FlashGenerator
    {
        #region Properties
        public static String Content
        {
            get
            {
                return m_content;
            }
        }
        #endregion

        #region Fields
        private static String m_content = String.Empty;
        #endregion

        #region Private methods

        /// <summary>
        /// log collects lines that each end in "\n". When an exception is thrown the catch
        /// rethrows, so the log built so far never reaches the caller.
        /// </summary>
        private static void GenerateFlashContent(String orderNumber, List<String> plusCodes, List<String> unidentifiedPlusCodeValues, out String log)
        {
            log = String.Empty;

            try
            {
                log += "Generating flash content...\n";

                Flash flash = new Flash();

                flash.OrderNumber = orderNumber;

                log += "Appended order number: " + orderNumber + "\n";

                foreach (String plusCode in plusCodes)
                {
                    // An empty result from PlusCodeRuleManager is logged as having no matching
                    // rule, and that code is skipped rather than treated as an error.
                    List<String> values = PlusCodeRuleManager.GetPlusCodeRuleValues(plusCode);

                    if (values.Count == 0)
                    {
                        log += "Plus code " + plusCode + " ignored because matching plus code rule was not found.\n";
                        continue;
                    }

                    log += "Plus code " + plusCode + " found from the plus code rules, appending values...\n";

                    foreach (String val in values)
                    {
                        // Values go in by plus-code order, then rule order within each code. For
                        // example, codes A and B with values A1, A2 and B1 give the options A1,
                        // A2, B1.
                        flash.Options.Add(val);
                        log += "Appended plus code value: " + val + "\n";
                    }
                }

                // Unidentified values are appended after every rule value, in the order given. The
                // overload without them passes an empty list.
                foreach (String unPlusVal in unidentifiedPlusCodeValues)
                {
                    flash.Options.Add(unPlusVal);
                    log += "Appended unidentified plus code value: " + unPlusVal + "\n";
                }

                // m_content changes only after both loops finish, so a failure part way through
                // leaves the previous content in place.
                m_content = flash.Content;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to generate flash content. " + e.Message);
            }
        }

        private static void SaveFile(String fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                // Writes m_content exactly as stored, adding no line break of its own.
                using StreamWriter sw = File.CreateText(fileName);
                sw.Write(m_content);
                sw.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save file. " + e.Message);
            }
        }

        #endregion

        #region Public methods
        public static void SaveFlash(String fileName, String orderNumber, List<String> plusCodes, out String log)
        {
            try
            {
                GenerateFlashContent(orderNumber, plusCodes, new List<String>(), out log);
                SaveFile(fileName);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save flash file. " + e.Message);
            }
        }
        public static void SaveFlash(String fileName, String orderNumber, List<String> plusCodes, List<String> unidentifiedPlusCodeValues, out String log)
        {
            try
            {
                GenerateFlashContent(orderNumber, plusCodes, unidentifiedPlusCodeValues, out log);
                SaveFile(fileName);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save flash file. " + e.Message);
            }
        }
        public static void SaveFlash(String fileName, String content)
        {
            try
            {
                // Replaces the stored content before writing, so Content returns this text
                // afterwards even if the write fails.
                m_content = content;
                SaveFile(fileName);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save flash file. " + e.Message);
            }
        }
        public static String ParseFlashContent(String filePath, out String log)
        {
            log = String.Empty;
            Int32 lineNumber = 0;
            Boolean parsed = false;

            try
            {
                log += "Parsing flash content from file " + filePath + "\n";

                if (!File.Exists(filePath))
                {
                    throw new Exception("Flash file not found.");
                }

                // Create a string builder
                StringBuilder sb = new StringBuilder();

                using FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                using StreamReader streamReader = new StreamReader(fileStream);

                while (!streamReader.EndOfStream)
                {
                    // Increase line number count
                    lineNumber++;

                    String line = streamReader.ReadLine();

                    // Add line if row length is not zero
                    if (line.Length != 0)
                    {
                        // Blank lines are dropped and each kept line is written again with
                        // Environment.NewLine. So "a", "", "b" comes back as "a" and "b", each
                        // ending in a newline.
                        sb.AppendLine(line);
                    }
                }

                // Close fileStream and streamReader
                streamReader.Close();
                fileStream.Close();

                log += "Flash content parsed successfully.\n";

                return sb.ToString();
            }
            catch (Exception e)
            {
                String str = "Failed to parse flash file. ";

                // lineNumber is 0 only when the file was missing, so any error raised after
                // reading began carries the prefix "Line n.".
                if (lineNumber == 0 || parsed)
                {
                    str += e.Message;
                }
                else
                {
                    str += "Line " + lineNumber.ToString() + ". " + e.Message;
                }

                throw new Exception(str);
            }
        }
        #endregion
    }
}
