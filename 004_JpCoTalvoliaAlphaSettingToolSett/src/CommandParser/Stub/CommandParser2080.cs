/*
 * Handles a pair of integer box values, Box1 and Box2, under key "1" for both reading and writing.
 * The command delegates fetch both values with GetValue<int> and return an empty request list. The
 * result delegates disregard the response and return the same pair of constants, 1 and 3, in an
 * anonymous object, so reading and writing give equal Contents.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2080 : BaseCommandParser
    {
        public CommandParser2080()
        {
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1",
                    delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        // Box1 is fetched before Box2, and both are requested as int.
                        actionArgs.GetValue<int>("Box1");
                        actionArgs.GetValue<int>("Box2");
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
                        // 0x3 is just 3. The argument names Box1 and Box2 differ from the result
                        // property names boxNumber1 and boxNumber2, so code that maps one onto the
                        // other has to translate the names.
                        int boxNumber1 = 1;
                        int boxNumber2 = 0x3;
                        var valueTupple = new { boxNumber1, boxNumber2 };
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
                        // Same fetches and empty request list as the read command.
                        actionArgs.GetValue<int>("Box1");
                        actionArgs.GetValue<int>("Box2");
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
                        // Same constants and property names as the read result.
                        int boxNumber1 = 1;
                        int boxNumber2 = 0x3;
                        var valueTupple = new { boxNumber1, boxNumber2 };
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
