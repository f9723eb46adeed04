/*
 * Assigns empty read and write command and result dictionaries, so neither flow has any sequence
 * key registered.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser1090 : BaseCommandParser
    {
        public CommandParser1090()
        {
            // Every dictionary is empty rather than null, so lookups simply find nothing.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>();
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>();
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>();
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>();
        }
    }
}
