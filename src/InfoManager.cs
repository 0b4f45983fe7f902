/*
 * Keeps a process-wide list of supported script command names, fills it from an info file and
 * writes it back out. ParseInfo reads the file line by line, follows bracketed section headers and
 * passes each line of the commands section to AddSupportedCommand, then sorts the list with
 * CommandComparer. SaveInfo builds the file in one StringBuilder through Initialize,
 * AddSupportedCommands and SaveInfoFile. The list is static, so every caller sees the same entries
 * until Reset clears them. Command resolves names against this list, so it must be filled before
 * any command is parsed.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace TigerLoaderCoreUtils
{
    public static class InfoManager
    {
        #region Enums

        /// <summary>
        /// Names are compared in lowercase when parsing but written in their declared casing, so a
        /// saved "[Commands]" reads back as "commands".
        /// </summary>
        private enum Sections
        {
            Commands
        }

        #endregion

        #region Properties

        public static List<SupportedCommand> SupportedCommands
        {
            get
            {
                return m_supportedCommands;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created empty by the static constructor and never reassigned, so the reference returned
        /// by SupportedCommands stays the same for the whole process.
        /// </summary>
        private static List<SupportedCommand> m_supportedCommands;

        #endregion

        #region Constructors

        static InfoManager()
        {
            m_supportedCommands = new List<SupportedCommand>();
        }

        #endregion

        #region Private methods

        private static void Initialize(ref StringBuilder sb)
        {
            try
            {
                sb.AppendLine("### TIGERSWLOAD INFO ###");
                // AppendLine of a newline writes two line breaks, leaving one blank line after the
                // header. The header starts with '#', so ParseInfo skips it.
                sb.AppendLine(Environment.NewLine);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to initialize info. " + e.Message);
            }
        }

        private static string BuildSection(string sectionName)
        {
            try
            {
                return "[" + sectionName + "]";
            }
            catch (Exception e)
            {
                throw new Exception("Failed to build section. " + e.Message);
            }
        }

        private static string GetSectionName(string sectionLine)
        {
            try
            {
                // Drops the first and last characters and lowercases the rest, so "[Commands]"
                // gives "commands". The last character is dropped whatever it is, and a line
                // shorter than two characters makes Substring throw.
                return sectionLine.Substring(1, sectionLine.Length - 2).ToLower();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get section name out of section line. " + e.Message);
            }
        }

        private static Sections GetSection(string sectionName)
        {
            try
            {
                // String.Equals is ordinal, so this relies on the name already being lowercased.
                // The exception for an unknown name is caught below and wrapped again with a
                // prefix.
                if (sectionName.Equals(Sections.Commands.ToString().ToLower()))
                {
                    return Sections.Commands;
                }
                else
                {
                    throw new Exception("Section name " + sectionName + " not recognized.");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get section. " + e.Message);
            }
        }

        private static void AddSupportedCommands(ref StringBuilder sb)
        {
            try
            {
                sb.AppendLine("# SUPPORTED SCRIPT COMMANDS #");
                // Writes "[Commands]" from the enum name. Names then follow one per line in
                // current list order, which is sorted only if ParseInfo was the last thing to
                // change the list.
                sb.AppendLine(BuildSection(Sections.Commands.ToString()));
                sb.AppendLine("");

                foreach (SupportedCommand supportedCommand in m_supportedCommands)
                {
                    sb.AppendLine(supportedCommand.SupportedCommandName);
                }

                sb.AppendLine(Environment.NewLine);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to add supported commands. " + e.Message);
            }
        }

        private static void SaveInfoFile(string filePath, StringBuilder sb)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                using StreamWriter sw = File.CreateText(filePath);
                sw.Write(sb.ToString());
                sw.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save info file. " + e.Message);
            }
        }

        #endregion

        #region Public methods

        public static void SaveInfo(string filePath)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The same builder passes through the three steps in this order: header, commands
                // section, file write. A failure in any step is reported with the file path.
                Initialize(ref sb);
                AddSupportedCommands(ref sb);
                SaveInfoFile(filePath, sb);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save info to file " + filePath + ". " + e.Message);
            }
        }

        public static void ParseInfo(string filePath)
        {
            // Counts every line read, blanks and comments included, so it equals the 1-based line
            // in the file. It stays 0 when the file is missing, and the catch then leaves out the
            // line prefix.
            Int32 lineNumber = 0;
            Boolean parsed = false;

            try
            {
                if (!File.Exists(filePath))
                {
                    throw new Exception("Info file " + filePath + " not found.");
                }

                using FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                using StreamReader streamReader = new StreamReader(fileStream);
                Boolean commandsSectionFound = false;

                while (!streamReader.EndOfStream)
                {
                    // Increase line number count
                    lineNumber++;

                    String line = streamReader.ReadLine();

                    // Continue if row length is zero
                    if (line.Length == 0)
                    {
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
                        // Each header clears the flag before it is checked, so only lines under a
                        // commands header are collected. Lines before the first header are
                        // ignored.
                        commandsSectionFound = false;

                        Sections sectionFound = GetSection(GetSectionName(line));

                        switch (sectionFound)
                        {
                            case Sections.Commands:
                                commandsSectionFound = true;
                                break;
                            default:
                                throw new Exception("Section not recognized.");
                        }

                        continue;
                    }

                    // Add commands
                    if (commandsSectionFound)
                    {
                        // Lines are stored exactly as read, spaces included, and appended to
                        // whatever the list already holds. Call Reset first to reload without
                        // duplicates.
                        AddSupportedCommand(line);
                        continue;
                    }

                    continue;
                }

                // Set before the streams close and the sort runs, so a failure in either is
                // reported without a line number. The list is sorted only here, so commands added
                // later through AddSupportedCommand stay at the end until the next parse.
                parsed = true;

                // Close fileStream and streamReader
                streamReader.Close();
                fileStream.Close();

                // Sort commands by name in ascending order
                m_supportedCommands.Sort(new CommandComparer(CommandComparer.Order.Ascending));
            }
            catch (Exception e)
            {
                String str = "Failed to parse info file. ";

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

        /// <summary>
        /// Appends without checking for duplicate or empty names.
        /// </summary>
        public static void AddSupportedCommand(String commandName)
        {
            try
            {
                SupportedCommand sCommand = new SupportedCommand(commandName);
                m_supportedCommands.Add(sCommand);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to add new supported command. " + e.Message);
            }
        }

        public static SupportedCommand GetSupportedCommand(String commandName)
        {
            try
            {
                foreach (SupportedCommand supportedCommand in m_supportedCommands)
                {
                    // The comparison is ordinal and case-sensitive, and with duplicates the first
                    // entry in list order wins. A name that is not in the list throws, which is
                    // how Command rejects unknown commands.
                    if (supportedCommand.SupportedCommandName.Equals(commandName))
                    {
                        return supportedCommand;
                    }
                }

                throw new Exception("Corresponding supported command not found.");
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get supported command for " + commandName + ". " + e.Message);
            }
        }

        public static void Reset()
        {
            try
            {
                m_supportedCommands.Clear();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to reset InfoManager. " + e.Message);
            }
        }

        #endregion
    }
}
