/*
 * Handles a single boolean setting, Islist, for reading and writing under key "1". The command
 * delegates fetch Islist as a bool and return an empty request list, so no request box is built.
 * The result delegates take nothing from the response and always report boxIslist as true, so the
 * read and write results cannot be told apart.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2070 : BaseCommandParser
    {
        public CommandParser2070()
        {
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1",
                    delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        // The generic overload requests the value as bool, unlike the non-generic
                        // GetValue used for the calendar and terminal values.
                        actionArgs.GetValue<bool>("Islist");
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
                        // True is the only value this result can carry; the response sequence is
                        // never read, so an empty or null one gives the same result.
                        bool boxIslist = true;
                        // Contents exposes a single property named boxIslist, taken from the
                        // local's name.
                        var valueTupple = new { boxIslist };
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
                        // Identical to the read command delegate.
                        actionArgs.GetValue<bool>("Islist");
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
                        // Identical to the read result, including the constant true.
                        bool boxIslist = true;
                        var valueTupple = new { boxIslist };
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
