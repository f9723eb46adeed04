/*
 * Registers read and write handlers under key "1" for a date-time value paired with an integer
 * action type. Each command delegate fetches DateTime through the non-generic GetValue and
 * ActionType as an int, then returns an empty request list. Each result delegate ignores the
 * response and returns an ActionResult whose Contents is an anonymous object with a DateTime
 * string and an int ActionType.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2060 : BaseCommandParser
    {
        public CommandParser2060()
        {
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1",
                    delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        actionArgs.GetValue("DateTime");
                        actionArgs.GetValue<int>("ActionType");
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
                        // DateTime is kept as a string in year/month/day hour:minute:second form,
                        // not as a System.DateTime; ActionType is 1 here versus 0 in the write
                        // result.
                        var valueTupple = new { DateTime = "2020/05/01 12:34:56", ActionType = 1 };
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
                        // Same two fetches as the read command, again yielding no request boxes.
                        actionArgs.GetValue("DateTime");
                        actionArgs.GetValue<int>("ActionType");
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
                        // Same property names and types as the read result, so both paths give the
                        // same anonymous shape; only the year part of the string and ActionType
                        // differ.
                        var valueTupple = new { DateTime = "2022/05/01 12:34:56", ActionType = 0 };
                        return new ActionResult(true)
                        {
                            Contents = valueTupple
                        };
                    }
                }
            };
        }

    }
}
