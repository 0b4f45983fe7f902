/*
 * Runs a loader station's preparation of one device from four command-line paths and prints each
 * stage's result. The info file is parsed first so that its supported commands are known when
 * CommandManager checks the script's command lines. The script parser then supplies both the
 * commands and the plus code rules, and the rules are loaded before the flash file is written from
 * the product info's order number and plus code. The product info file is read by ProdInfoManager
 * and again, by path, by SaveEeprom7. Any exception ends the run with its message and the failed
 * exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TigerLoaderCoreUtils.Example
{
    /// <summary>
    /// Prepares one IED as a loader station does, and prints what each step gives.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example.
        /// </summary>
        /// <param name="args">Info file, script file, product info file and output folder.</param>
        /// <returns>ExitCodes.SUCCESS, or ExitCodes.FAILED on an error.</returns>
        public static int Main(string[] args)
        {
            // Too few arguments also land in the catch below, because args[0] to args[3] are
            // indexed without a length check.
            try
            {
                InfoManager.ParseInfo(args[0]);
                foreach (SupportedCommand supportedCommand in InfoManager.SupportedCommands)
                {
                    Console.WriteLine("Supported command: " + supportedCommand.SupportedCommandName);
                }

                ScriptParser parser = new ScriptParser();
                parser.ParseScriptFile(args[1]);
                CommandManager commandManager = new CommandManager(parser.Commands);
                foreach (Command command in commandManager.Commands)
                {
                    Console.WriteLine("Command: " + command.FullCommandLine);
                }

                PlusCodeRuleManager.ParsePlusCodeRules(parser.PlusCodeRules);

                ProdInfoManager prodInfo = new ProdInfoManager();
                prodInfo.ParseProdInfo(args[2]);

                // CreateDirectory does nothing when the folder already exists, so a rerun writes
                // into the same folder.
                Directory.CreateDirectory(args[3]);
                string log;
                FlashGenerator.SaveFlash(Path.Combine(args[3], "flash.txt"), prodInfo.OrderNumber, new List<string> { prodInfo.PlusCode }, out log);
                Console.Write(log);

                EepromGenerator.SaveEeprom7(Path.Combine(args[3], "eeprom7.bin"), args[2]);
                // ContentHex is static, so it is read right after SaveEeprom7 to report the
                // content that call produced.
                Console.WriteLine("EEPROM 7:" + EepromGenerator.ContentHex);

                return ExitCodes.SUCCESS;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
                return ExitCodes.FAILED;
            }
        }
    }
}
