/*
 * Reads a script file into four lists of raw lines, one per section, and writes back a script
 * holding only the swload section. ParseScriptFile tracks the most recent section header and
 * appends each following line to that section's list. The static name properties expose the
 * lowercase header names it recognizes. SaveScriptFile writes each selected Command's
 * FullCommandLine under a [swload] header and overwrites the target file. The Exist properties
 * report whether a section produced at least one line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    public class ScriptParser
    {
        #region Properties

        public static String ProductionSectionName
        {
            get
            {
                return m_productionSectionName;
            }
        }
        public static String SwLoadSectionName
        {
            get
            {
                return m_swloadSectionName;
            }
        }
        public static String PlusCodeRulesSectionName
        {
            get
            {
                return m_plusCodeRulesSectionName;
            }
        }
        public static String TUTSettingsSectionName
        {
            get
            {
                return m_tutSettingsSectionName;
            }
        }
        /// <summary>
        /// Lists are returned live and only grow. ParseScriptFile never clears them, so parsing a
        /// second file with the same instance appends to the first file's lines.
        /// </summary>
        public List<String> Production
        {
            get
            {
                return m_production;
            }
        }
        public List<String> Commands
        {
            get
            {
                return m_commands;
            }
        }
        public Boolean CommandsExist
        {
            get
            {
                return IsThereCommands();
            }
        }
        public List<String> PlusCodeRules
        {
            get
            {
                return m_plusCodeRules;
            }
        }
        public Boolean PlusCodeRulesExist
        {
            get
            {
                return IsTherePlusCodeRules();
            }
        }
        public List<String> TUTSettings
        {
            get
            {
                return m_tutSettings;
            }
        }
        public Boolean TUTSettingsExist
        {
            get
            {
                return IsThereTUTSettings();
            }
        }
        #endregion

        #region Constants

        /// <summary>
        /// These names are lowercase because GetSectionName lowercases the header text before the
        /// switch compares it. So [SWLoad] and [swload] both select the swload section.
        /// </summary>
        private const String m_productionSectionName = "production";
        private const String m_swloadSectionName = "swload";
        private const String m_plusCodeRulesSectionName = "pluscoderules";
        private const String m_tutSettingsSectionName = "tut";

        #endregion

        #region Fields
        private List<String> m_production = new List<String>();
        private List<String> m_commands = new List<String>();
        private List<String> m_plusCodeRules = new List<String>();
        private List<String> m_tutSettings = new List<String>();
        #endregion

        #region Constructors
        public ScriptParser()
        {
        }
        #endregion

        #region Private methods

        private String GetSectionName(String sectionLine)
        {
            try
            {
                // Keeps everything between the first and last characters and lowercases it, so
                // "[TUT]" gives "tut". A trailing space moves the cut: "[tut] " gives "tut]",
                // which is rejected as unsupported.
                return sectionLine.Substring(1, sectionLine.Length - 2).ToLower();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get section name out of section line. " + e.Message);
            }
        }

        private Boolean IsThereCommands()
        {
            // True once the section has produced at least one line, so a header with nothing under
            // it counts as absent.
            if (m_commands.Count < 1)
            {
                return false;
            }

            return true;
        }

        private Boolean IsTherePlusCodeRules()
        {
            if (m_plusCodeRules.Count < 1)
            {
                return false;
            }

            return true;
        }

        private Boolean IsThereTUTSettings()
        {
            if (m_tutSettings.Count < 1)
            {
                return false;
            }

            return true;
        }

        private void AddCommands(BindingList<Command> commands, ref StringBuilder sb)
        {
            try
            {
                // The header is always written, so an empty or fully unselected list still
                // produces a file holding only [swload].
                sb.AppendLine("[swload]");

                foreach (Command command in commands)
                {
                    if (command.Selected)
                    {
                        sb.AppendLine(command.FullCommandLine);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to add commands. " + e.Message);
            }
        }

        private void SaveFile(String filePath, StringBuilder sb)
        {
            try
            {
                // CreateText replaces an existing file. The output holds no production,
                // pluscoderules or tut sections.
                using StreamWriter sw = File.CreateText(filePath);
                sw.Write(sb.ToString());
                sw.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save script file. " + e.Message);
            }
        }

        #endregion

        #region Public methods
        public void ParseScriptFile(String filePath)
        {
            Int32 lineNumber = 0;
            Boolean parsed = false;

            try
            {
                if (!File.Exists(filePath))
                {
                    throw new Exception("Script file " + filePath + " not found.");
                }

                using FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                using StreamReader streamReader = new StreamReader(fileStream);

                // Helper variables
                Boolean productionSectionFound = false;
                Boolean swloadSectionFound = false;
                Boolean plusCodeRulesSectionFound = false;
                Boolean tutSectionFound = false;


                // lineNumber counts every physical line, so error messages point at the 1-based
                // line in the file. It is 0 only when the file is missing.
                while (!streamReader.EndOfStream)
                {
                    // Increase line number count
                    lineNumber++;

                    String line = streamReader.ReadLine();

                    // Continue if row length is zero
                    if (line.Length == 0)
                    {
                        // Only a truly empty line is skipped. A line of spaces is stored in the
                        // current section, and a comment needs '#' in the first column.
                        continue;
                    }

                    // Continue if row is a comment
                    if (line[0].Equals('#'))
                    {
                        continue;
                    }

                    // If row is a section, search for possible matches
                    if (line[0].Equals('['))
                    {
                        // Initial reset helper variables
                        productionSectionFound = false;
                        swloadSectionFound = false;
                        plusCodeRulesSectionFound = false;
                        tutSectionFound = false;

                        String lineSectionName = GetSectionName(line);

                        // All four flags were cleared just before this switch, so at most one is
                        // set and lines go to the section named by the latest header. Lines before
                        // the first header match no flag and are dropped.
                        switch (lineSectionName)
                        {
                            case m_productionSectionName:
                                productionSectionFound = true;
                                break;
                            case m_swloadSectionName:
                                swloadSectionFound = true;
                                break;
                            case m_plusCodeRulesSectionName:
                                plusCodeRulesSectionFound = true;
                                break;
                            case m_tutSettingsSectionName:
                                tutSectionFound = true;
                                break;
                            default:
                                // Thrown inside the try, so the message is prefixed with the line
                                // number of the unsupported header.
                                throw new Exception("Section " + lineSectionName + " not supported.");
                        }

                        continue;
                    }

                    // Parse from production section
                    if (productionSectionFound)
                    {
                        // Lines are stored exactly as read, with no splitting or validation.
                        m_production.Add(line);
                        continue;
                    }

                    // Parse from swload section
                    if (swloadSectionFound)
                    {
                        m_commands.Add(line);
                        continue;
                    }

                    // Parse from pluscoderules section
                    if (plusCodeRulesSectionFound)
                    {
                        m_plusCodeRules.Add(line);
                        continue;
                    }

                    if (tutSectionFound)
                    {
                        m_tutSettings.Add(line);
                        continue;
                    }
                }

                // Set after the loop, so an error while closing the streams is reported without a
                // line number.
                parsed = true;

                // Close fileStream and streamReader
                streamReader.Close();
                fileStream.Close();
            }
            catch (Exception e)
            {
                String str = "Failed to parse script file. ";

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

        public void SaveScriptFile(BindingList<Command> commands, String filePath)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // For example, two selected commands produce "[swload]" followed by one fully
                // quoted command line each, such as copy "a b" "c".
                AddCommands(commands, ref sb);
                SaveFile(filePath, sb);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save script file. " + e.Message);
            }
        }

        #endregion
    }
}
