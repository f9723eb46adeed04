/*
 * Fills the four lookup tables inherited from BaseCommandParser, two for reads and two for writes,
 * with lambdas keyed by string identifiers. The read side has keys "1" and "2", each with a
 * command builder and a result parser, while the write side has only key "1". Every command
 * builder returns an empty list, so no requests are produced. Every result parser ignores the
 * response lines it receives and returns a successful ActionResult built from fixed values.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    class CommandParser1010 : BaseCommandParser
    {
        public CommandParser1010() : base()
        {
            // Each builder receives the action's arguments and a map of command arguments by key,
            // and returns the requests to send; here each call returns a new empty list.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        actionArgs.GetValue("ExtensionNumbers");
                        actionArgs.GetValue("ExtensionNames");
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
                {
                    "2", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        // The indexer throws KeyNotFoundException when the map has no "1" entry;
                        // the null-conditional operator only covers a "1" entry whose value is
                        // null.
                        CommandArgs["1"]?.GetValue("TEN");
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1", (IEnumerable<string> response) =>
                    {
                        var actions = new List<string>();
                        var sKs = new List<string>();
                        var ledAreas = new List<string>();
                        // The three lists each end with three entries, added in the same order, so
                        // index 0 of LineAvailability, FunctionKey and FkLedArea holds "17", "R"
                        // and an empty string.
                        actions.Add("17");
                        actions.Add("32");
                        actions.Add("101");
                        sKs.Add("R");
                        sKs.Add("S");
                        sKs.Add("K");
                        ledAreas.Add("");
                        ledAreas.Add("");
                        ledAreas.Add("");
                        return new ActionResult(true, null) { Contents = new { LineAvailability = actions, FunctionKey = sKs, FkLedArea = ledAreas, AvailableVolume = "10" } };
                    }
                },
                {
                    "2", (IEnumerable<string> response) =>
                    {
                        // TEN is returned as the integer 10, while key "1" returns AvailableVolume
                        // as the string "10".
                        return new ActionResult(true, null) { Contents = new { TEN = 10, } };
                    }
                },
            };
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        actionArgs.GetValue("ExtensionNumbers");
                        actionArgs.GetValue("ExtensionNames");
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1", (IEnumerable<string> response) =>
                    {
                        // Write results report success with no Contents set.
                        return new ActionResult(true, null);
                    }
                },
            };
        }
    }
}
