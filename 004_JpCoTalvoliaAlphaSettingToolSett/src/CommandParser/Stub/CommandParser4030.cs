/*
 * Handles write key "1". The command parser reads "InitialPass" as a string array and returns an
 * empty request list. The result parser returns a fixed array of twelve strings as InitialPass for
 * any response. No read dictionaries are assigned in this constructor.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser4030 : BaseCommandParser
    {
        public CommandParser4030()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                     "1",
                     ( actionArgs,  CommandArgs) =>
                     {
                         var obj = actionArgs.GetValue<string[]>("InitialPass");
                         return new List<CommandRequestBox>();
                     }
                },
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    ( response) =>
                    {
                        // The twelve entries follow one pattern numbered 1 to 12. The array is
                        // rebuilt on each call, so a caller that changes it does not affect later
                        // results. It does not echo the array passed in through actionArgs.
                        var InitialPass = new[] { "ippan1", "ippan2", "ippan3", "ippan4", "ippan5", "ippan6", "ippan7", "ippan8", "ippan9", "ippan10", "ippan11", "ippan12" };
                        return new ActionResult(true)
                        {
                            Contents = new { InitialPass }
                        };
                    }
                }
            };
        }
    }
}
