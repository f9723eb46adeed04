/*
 * Serves a fixed list of fifteen channel rows for read key "1". No request is built, and the
 * result parser looks at the response only by splitting each line before it returns the list. Both
 * write dictionaries are empty, so no write handling is registered.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser3023 : BaseCommandParser
    {
        public CommandParser3023()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                     "1",
                     ( actionArgs,  CommandArgs) =>
                     {
                         return new List<CommandRequestBox>();
                     }
                },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    ( response) =>
                    {
                        // Channel names are strings and can repeat: "0180X" appears twice, with
                        // modes 5 and 8, so any lookup by name must allow duplicates. Modes are
                        // not in list order, and 6 and 8 each appear twice. Every other field is
                        // 10 in every row.
                        var Data = new List<(string channelName, int mode, double frequency11, int fineMode11, double fineFreq11, int fineMode12, double fineFreq12, int bandSpace)>
                        {
                            ("117", 1, 10d, 10, 10d, 10, 10d, 10),
                            ("171", 2, 10d, 10, 10d, 10, 10d, 10),
                            ("177", 3, 10d, 10, 10d, 10, 10d, 10),
                            ("104", 4, 10d, 10, 10d, 10, 10d, 10),
                            ("0180X", 5, 10d, 10, 10d, 10, 10d, 10),
                            ("050", 10, 10d, 10, 10d, 10, 10d, 10),
                            ("070", 8, 10d, 10, 10d, 10, 10d, 10),
                            ("0180X", 8, 10d, 10, 10d, 10, 10d, 10),
                            ("090302", 9, 10d, 10, 10d, 10, 10d, 10),
                            ("0036080X", 12, 10d, 10, 10d, 10, 10d, 10),
                            ("0039090", 14, 10d, 10, 10d, 10, 10d, 10),
                            ("0039080X", 13, 10d, 10, 10d, 10, 10d, 10),
                            ("00399090", 11, 10d, 10, 10d, 10, 10d, 10),
                            ("0091XX", 6, 10d, 10, 10d, 10, 10d, 10),
                            ("0705", 6, 10d, 10, 10d, 10, 10d, 10)
                        };
                        // Split returns at least one element for any non-null line, so this loop
                        // passes such lines. An empty response also reaches the success result.
                        foreach (var line in response)
                        {
                            var parameter = line.Split(',');
                            if (parameter.Length < 1)
                                return new ActionResult(false);
                        }

                        // Contents carries only Data and no page count, unlike the paged table
                        // returned by CommandParser3022.
                        return new ActionResult(true)
                        {
                            Contents = new { Data }
                        };
                    }
                }
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
            };
        }
    }
}
