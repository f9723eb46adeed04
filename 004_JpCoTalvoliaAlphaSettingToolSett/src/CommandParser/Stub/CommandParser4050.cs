/*
 * Handles write key "1" by reading an integer "Type" from actionArgs and returning no requests.
 * The result parser reports success with OldType for any response. No read dictionaries are
 * assigned in this constructor.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser4050 : BaseCommandParser
    {
        public CommandParser4050()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                     "1",
                     ( actionArgs,  CommandArgs) =>
                     {
                         var obj = actionArgs.GetValue<int>("Type");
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
                        // OldType is always 0. Neither the response lines nor the Type value read
                        // by the command parser have any bearing on it.
                        var OldType = 0;

                        return new ActionResult(true)
                        {
                            Contents = new { OldType }
                        };
                    }
                }
            };
        }
    }
}
