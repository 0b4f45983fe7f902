/*
 * Splits one script line into a command name and a list of arguments, and rebuilds text from them
 * for saving. The constructor runs ParseCommand on the whole line and resolves the first word
 * through InfoManager.GetSupportedCommand, so that list must be loaded first or construction
 * throws. Setting ArgumentsAsString runs the same parser in arguments-only mode and keeps the
 * command already resolved. FullCommandLine and ArgumentsAsString rebuild their text from the
 * stored arguments on every read.
 */
using System;
using System.Collections.Generic;

namespace TigerLoaderCoreUtils
{
    public class Command
    {
        #region Properties

        public SupportedCommand SupportedCmd
        {
            get
            {
                return m_supportedCommand;
            }
            set
            {
                m_supportedCommand = value;
            }
        }
        public String FullCommandLine
        {
            get
            {
                return GetFullCommandLine();
            }
        }
        public String CommandName
        {
            get
            {
                return m_supportedCommand.SupportedCommandName;
            }
        }
        /// <summary>
        /// Returns the live list. Each parse replaces it rather than clearing it, so a reference
        /// taken earlier keeps the old values.
        /// </summary>
        public List<String> Arguments
        {
            get
            {
                return m_arguments;
            }
        }
        public String ArgumentsAsString
        {
            get
            {
                return GetArgumentsAsString();
            }
            set
            {
                SetArguments(value);
            }
        }
        public Boolean Selected
        {
            get
            {
                return m_selected;
            }
            set
            {
                m_selected = value;
            }
        }

        #endregion

        #region Fields

        private SupportedCommand m_supportedCommand;
        private List<String> m_arguments = new List<string>();
        /// <summary>
        /// Commands start selected, and ScriptParser writes only selected commands when saving.
        /// </summary>
        private Boolean m_selected = true;
        #endregion

        #region Constructors

        public Command(String command)
        {
            ParseCommand(command, false);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Walks the text one character at a time. Before the first space, characters form the
        /// command name. After it, a space outside quotes ends an argument, a quote opens or closes
        /// a quoted argument, and any other character is collected. For example, copy "a b" c gives
        /// the name "copy" and the arguments "a b" and "c". Empty pieces, such as the space after a
        /// closing quote, are not added.
        /// </summary>
        private void ParseCommand(String command, Boolean containsOnlyParameters)
        {
            try
            {
                String commandName = String.Empty;
                // In arguments-only mode parsing starts in the argument state, so no name is
                // collected or resolved.
                Boolean parametersReached = containsOnlyParameters;
                List<String> arguments = new List<String>();

                // Helper variables
                String tempParameter = String.Empty;
                Boolean quotesOpen = false;
                Boolean saveParameter = false;

                // Loop each character
                for (Int32 charCounter = 0; charCounter < command.Length; charCounter++)
                {
                    // Should not parse parameters
                    if (!parametersReached)
                    {
                        // Add characters until first empty space occurs
                        // Then, parameters are expected
                        if (command[charCounter].Equals(' '))
                        {
                            parametersReached = true;
                            continue;
                        }
                        else
                        {
                            commandName += command[charCounter];
                            continue;
                        }
                    }

                    // Should parse parameters
                    else
                    {
                        if (command[charCounter].Equals('"'))
                        {
                            // A backslash before a quote makes that quote literal: the collected
                            // backslash is removed and the quote is kept. So "a \"hi\"" gives the
                            // argument a "hi". The one exception is a backslash right after a
                            // colon, as in "C:\": there the quote still closes the argument and
                            // the backslash stays.
                            if (charCounter > 0 && command[charCounter - 1].Equals('\\'))
                            {
                                if (charCounter < 2 || !command[charCounter - 2].Equals(':'))
                                {
                                    tempParameter = tempParameter.Substring(0, tempParameter.Length - 1);
                                    tempParameter += command[charCounter];
                                    continue;
                                }
                            }

                            if (quotesOpen)
                            {
                                saveParameter = true;
                                quotesOpen = false;
                            }
                            else
                            {
                                quotesOpen = true;
                            }
                        }
                        else if (command[charCounter].Equals(' ') && !quotesOpen)
                        {
                            saveParameter = true;
                        }
                        else
                        {
                            tempParameter += command[charCounter];

                            // The last character saves the pending argument, so an unquoted final
                            // argument is kept without a trailing space.
                            if (charCounter + 1 == command.Length)        // This is the last step.
                            {
                                saveParameter = true;
                            }
                        }

                        if (saveParameter)
                        {
                            if (!tempParameter.Equals(String.Empty))
                            {
                                arguments.Add(tempParameter);
                            }

                            // This step has been completed --->
                            // Reset helper variables
                            saveParameter = false;
                            tempParameter = String.Empty;
                        }
                    }
                }

                // An escaped quote as the last character skips the save above, so the pending
                // argument is saved here.
                if (!tempParameter.Equals(String.Empty))
                {
                    arguments.Add(tempParameter);
                }

                if (!containsOnlyParameters)
                {
                    // The name is resolved only after the whole line is scanned. An unknown name
                    // throws here, before m_arguments is assigned, so the previous arguments
                    // remain.
                    m_supportedCommand = InfoManager.GetSupportedCommand(commandName);
                }

                m_arguments = arguments;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to parse command line " + command + ". " + e.Message);
            }
        }

        private String GetFullCommandLine()
        {
            try
            {
                String complete = m_supportedCommand.SupportedCommandName + " ";

                for (int i = 0; i < m_arguments.Count; i++)
                {
                    // Every argument is wrapped in quotes and separated by single spaces, so copy
                    // with "a b" and "c" gives copy "a b" "c". With no arguments the result is the
                    // name followed by one space. A quote inside an argument is written as \", so
                    // that it parses back as part of the argument.
                    String argument = m_arguments[i].Replace("\"", "\\\"");
                    if (i == m_arguments.Count - 1)
                    {
                        complete += "\"" + argument + "\"";
                    }
                    else
                    {
                        complete += "\"" + argument + "\"" + " ";
                    }
                }

                return complete;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get full command line. " + e.Message);
            }
        }

        private void SetArguments(String argumentsAsString)
        {
            try
            {
                ParseCommand(argumentsAsString, true);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to set arguments. " + e.Message);
            }
        }

        private String GetArgumentsAsString()
        {
            try
            {
                String args = String.Empty;

                for (int i = 0; i < m_arguments.Count; i++)
                {
                    // Arguments are joined with spaces, and one with a space in it is wrapped in
                    // quotes, so "a b" and "c" give "a b" c, which the setter parses back the same.
                    String argument = m_arguments[i].Contains(" ") ? "\"" + m_arguments[i] + "\"" : m_arguments[i];
                    if (i == m_arguments.Count - 1)
                    {
                        args += argument;
                    }
                    else
                    {
                        args += argument + " ";
                    }
                }

                return args;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get arguments. " + e.Message);
            }
        }

        #endregion
    }
}
