/*
 * Builds the inherited read and write lookup tables for the single key "1", all in the
 * constructor. Each command builder returns an empty request list, so no request box is produced.
 * Each result parser ignores the response lines and returns a one-element horyuSound list: "02"
 * after a read and "04" after a write.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2030 : BaseCommandParser
    {
        public CommandParser2030()
        {
            // Each key maps to a function that turns ActionArgs and the CommandArgs dictionary
            // into request boxes. An action whose key is not "1" has no entry in this table.
            _readCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        // Fetches the value stored under "HoryuSound" as a string.
                        var args = actionArgs.GetValue<string>("HoryuSound");

                        return new List<CommandRequestBox>();
                    }
                }
            };
            // The response argument is never inspected, so any input, empty or not, yields the
            // same result.
            _readResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        return new ActionResult(true, null)
                        {
                            Contents = new { horyuSound = new List<string>() { "02", } }
                        };
                    }
                }
            };
            _writeCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        var args = actionArgs.GetValue<string>( "HoryuSound");

                        return new List<CommandRequestBox>();
                    }
                }
            };
            // The write result carries "04" where the read result carries "02", so the two results
            // differ in Contents.
            _writeResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        return new ActionResult(true, null)
                        {
                            Contents = new { horyuSound = new List<string>() { "04", } }
                        };
                    }
                }
            };
        }
    }
}
