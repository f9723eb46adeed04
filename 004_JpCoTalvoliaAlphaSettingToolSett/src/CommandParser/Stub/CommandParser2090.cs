/*
 * Serves a terminal list under key "1". The read result generates 99 rows of sample data across
 * four parallel string lists, while the write result returns an ActionResult with no Contents set.
 * Both command delegates fetch the TerminalTypes, ExtensionNumbers, TerminalNames and IPAddresses
 * values from the ActionArgs and return an empty request list. Neither result delegate reads the
 * response.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2090 : BaseCommandParser
    {

        public CommandParser2090()
        {
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                 {
                   "1",
                   delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        // Apart from capitalisation, the four names fetched here match the list
                        // names in the read result.
                        actionArgs.GetValue("TerminalTypes");
                        actionArgs.GetValue("ExtensionNumbers");
                        actionArgs.GetValue("TerminalNames");
                        actionArgs.GetValue("IPAddresses");
                        return new List<CommandRequestBox>();
                    }
                }
            };
            this._readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1",
                    delegate (IEnumerable<string> response)
                    {
                        // These are four parallel lists: index i in each describes the same
                        // terminal, so all four must stay the same length.
                        List<string> terminalTypes = new List<string>();
                        List<string> extensionNumbers = new List<string>();
                        List<string> terminalNames = new List<string>();
                        List<string> iPAddresses = new List<string>();
                        // The loop runs for i from 0 to 98, giving 99 entries per list.
                        for (var i = 0; i < 99; i++)
                        {
                            terminalTypes.Add("NX-24IPTEL");
                            // i + "0" is string concatenation, not arithmetic: i = 0 gives "00", i
                            // = 7 gives "70", and i = 12 gives "120".
                            extensionNumbers.Add(i + "0");
                            terminalNames.Add("Test" + i);
                            iPAddresses.Add("102.168." + i + ".10");
                        }
                        // Contents takes its property names from the locals: terminalTypes,
                        // extensionNumbers, terminalNames and iPAddresses.
                        var valueTupple = new { terminalTypes, extensionNumbers, terminalNames, iPAddresses };
                        return new ActionResult(true)
                        {
                            Contents = valueTupple
                        };
                    }
                }
            };
            this._writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1",
                    delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        actionArgs.GetValue("TerminalTypes");
                        actionArgs.GetValue("ExtensionNumbers");
                        actionArgs.GetValue("TerminalNames");
                        actionArgs.GetValue("IPAddresses");
                        return new List<CommandRequestBox>();
                    }
                }
            };
            this._writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1",
                    delegate (IEnumerable<string> response)
                    {
                        // Unlike the read result, nothing is assigned to Contents here, so it
                        // keeps whatever value the ActionResult constructor leaves there.
                        return new ActionResult(true);
                    }
                }
            };
        }
    }
}
