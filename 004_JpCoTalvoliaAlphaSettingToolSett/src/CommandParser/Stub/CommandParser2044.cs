/*
 * Handles key "1" for both reading and writing ProcessTypes. Both command builders fetch the
 * ProcessTypes value and return an empty request list. The read parser ignores the response and
 * returns ten fixed strings, and the write parser returns a bare success.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2044 : BaseCommandParser
    {
        public CommandParser2044()
        {
            _readCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        // Fetches ProcessTypes as a single string through GetValue<string>.
                        var args = actionArgs.GetValue<string>("ProcessTypes");

                        return new List<CommandRequestBox>();
                    }
                }
            };
            _readResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // The ten values are "0", "0", "0", "1", "1", "1", "0", "0", "0", "1", so
                        // indexes 3 to 5 and 9 hold "1".
                        return new ActionResult(true, null)
                        {
                            Contents = new { processTypes = new List<string>() { "0", "0", "0", "1", "1", "1", "0", "0", "0", "1" } }
                        };
                    }
                }
            };
            _writeCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        // The write builder fetches the same ProcessTypes key as the read builder.
                        var args = actionArgs.GetValue<string>("ProcessTypes");

                        return new List<CommandRequestBox>();
                    }
                }
            };
            _writeResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // On a write, Contents stays unset.
                        return new ActionResult(true, null);
                    }
                }
            };
        }
    }
}
