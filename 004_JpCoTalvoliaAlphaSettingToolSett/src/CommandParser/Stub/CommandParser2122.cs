/*
 * Provides day-of-week-off delegates under key "1". Both command builders look up DayOfWeekOff and
 * return an empty request list. The read result parser ignores the response and returns a
 * DaysOfTheWeek list of 35 strings. The write result parser returns success and nothing else.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub {
    class CommandParser2122 : BaseCommandParser {
        public CommandParser2122() {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                // 定休日取得
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
                    => {
                        actionArgs.GetValue("DayOfWeekOff");
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                { "1", (IEnumerable<string> response) => {
                    var DaysOfTheWeek = new List<string>();
                    // Five passes over a seven-entry block give 35 flags. Each block is "0" at
                    // both ends and "1" in the five middle places, so indexes 0, 6, 7, 13, 14 and
                    // so on hold "0".
                    for(var i = 0; i < 5; ++i) {
                        DaysOfTheWeek.Add("0");
                        DaysOfTheWeek.Add("1");
                        DaysOfTheWeek.Add("1");
                        DaysOfTheWeek.Add("1");
                        DaysOfTheWeek.Add("1");
                        DaysOfTheWeek.Add("1");
                        DaysOfTheWeek.Add("0");
                    }

                    // The anonymous property name DaysOfTheWeek is taken from the local variable,
                    // so renaming the local renames the property.
                    return new ActionResult(true, null) {
                        Contents = new {
                            DaysOfTheWeek
                        }
                    };
                }}
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                // 定休日取得
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
                    => {
                        actionArgs.GetValue("DayOfWeekOff");
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                { "1", (IEnumerable<string> response) => {
                    // This reports success whatever the response holds and sets no Contents.
                    return new ActionResult(true, null);
                }}
            };
        }
    }
}
