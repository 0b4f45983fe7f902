using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Manages commands. Parses read commands from loader script file.
    /// </summary>
    public class CommandManager
    {
        /// <summary>
        /// Commands.
        /// </summary>
        private BindingList<Command> m_commands = new BindingList<Command>();

        /// <summary>
        /// Creates new instance of the CommandManager class.
        /// Parses commands from commands (string).
        /// </summary>
        /// <param name="commands">Commands that were read from the loader script file as a string.</param>
        public CommandManager(List<string> commands)
        {
            ParseCommands(commands);
        }

        /// <summary>
        /// Parses and creates commands from given list.
        /// </summary>
        /// <param name="commands">List containing read commands as string.</param>
        private void ParseCommands(List<string> commands)
        {
            try
            {
                foreach (string command in commands)
                {
                    m_commands.Add(new Command(command));
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to parse commands. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets commands.
        /// </summary>
        public BindingList<Command> Commands
        {
            get
            {
                return m_commands;
            }
        }
    }
}
