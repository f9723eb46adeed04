/*
 * Handles write key "1" in the same way as CommandParser4020. It reads "ChangePass", builds no
 * requests, and reports success with a constant OldPass value. The constant differs from the one
 * in CommandParser4020. No read dictionaries are assigned here.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser4040 : BaseCommandParser
    {
        public CommandParser4040()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                     "1",
                     ( actionArgs,  CommandArgs) =>
                     {
                         var obj = actionArgs.GetValue<string>("ChangePass");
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
                        // The value is fixed, so it never depends on the response lines or on the
                        // ChangePass string. The property name OldPass comes from this local, the
                        // same name CommandParser4020 uses.
                        var OldPass = "hotel";
                        return new ActionResult(true)
                        {
                            Contents = new { OldPass }
                        };
                    }
                }
            };
        }
    }
}
