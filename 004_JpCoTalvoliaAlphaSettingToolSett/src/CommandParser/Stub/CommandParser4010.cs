/*
 * Handles write key "1" with fixed output. The command parser reads the "Pass" string from
 * actionArgs and returns an empty request list. The result parser ignores the response and reports
 * success with two names. No read dictionaries are assigned in this constructor.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser4010 : BaseCommandParser
    {
        public CommandParser4010()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                     "1",
                     ( actionArgs,  CommandArgs) =>
                     {
                         var obj = actionArgs.GetValue<string>("Pass");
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
                        // The response lines are never read, so every input, including an empty
                        // response, gets success and the same two values. The property names Name1
                        // and Name2 come from these locals.
                        var Name1 = "ippan1";
                        var Name2 = "";
                        return new ActionResult(true)
                        {
                            Contents = new { Name1, Name2 }
                        };
                    }
                }
            };
        }
    }
}
