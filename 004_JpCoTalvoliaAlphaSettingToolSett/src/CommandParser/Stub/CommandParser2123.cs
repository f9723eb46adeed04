/*
 * Provides weekday-pattern and schedule delegates under key "1". Both command builders look up
 * PatternEachWeekday, ChangeTimes and SystemModes and return an empty request list. The read
 * result parser ignores the response and builds three lists: seven DayPattern values, plus 80
 * ChangeTime entries and 80 SystemMode entries, each made as eight blocks of ten. Because the
 * blocks have the same length, the two longer lists line up index by index. The write result
 * parser returns success without contents.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub {
    class CommandParser2123 : BaseCommandParser {
        public CommandParser2123() {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
                    => {
                        actionArgs.GetValue("PatternEachWeekday");
                        actionArgs.GetValue("ChangeTimes");
                        actionArgs.GetValue("SystemModes");
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                { "1", (IEnumerable<string> response) => {
                    var DayPattern = new List<string>();
                    var ChangeTime = new List<string>();
                    var SystemMode = new List<string>();

                    // These seven values are added one by one, so their order alone ties each one
                    // to its place in the list.
                    DayPattern.Add("0");
                    DayPattern.Add("1");
                    DayPattern.Add("1");
                    DayPattern.Add("2");
                    DayPattern.Add("4");
                    DayPattern.Add("6");
                    DayPattern.Add("0");

                    // This makes eight blocks of ten, each holding five four-digit values in
                    // rising order followed by five "FFFF" entries, for 80 in all. Block b fills
                    // indexes 10b to 10b+9, so block 2 holds "0900" at index 21.
                    for(var i = 0; i < 8; ++i) {
                        ChangeTime.Add("0000");
                        ChangeTime.Add("0900");
                        ChangeTime.Add("1200");
                        ChangeTime.Add("1330");
                        ChangeTime.Add("1801");
                        ChangeTime.Add("FFFF");
                        ChangeTime.Add("FFFF");
                        ChangeTime.Add("FFFF");
                        ChangeTime.Add("FFFF");
                        ChangeTime.Add("FFFF");
                    }

                    // These are also eight blocks of ten, so SystemMode[k] pairs with
                    // ChangeTime[k]. For example, index 21 pairs "0900" with "0".
                    for(var i = 0; i < 8; ++i) {
                        SystemMode.Add("1");
                        SystemMode.Add("0");
                        SystemMode.Add("2");
                        SystemMode.Add("0");
                        SystemMode.Add("1");
                        SystemMode.Add("0");
                        SystemMode.Add("0");
                        SystemMode.Add("0");
                        SystemMode.Add("0");
                        SystemMode.Add("0");
                    }

                    // The property names come from the locals, and DayPattern has 7 items while
                    // the other two lists have 80 each.
                    return new ActionResult(true, null) {
                        Contents = new {
                            DayPattern,
                            ChangeTime,
                            SystemMode
                        }
                    };
                }}
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
                    => {
                        actionArgs.GetValue("PatternEachWeekday");
                        actionArgs.GetValue("ChangeTimes");
                        actionArgs.GetValue("SystemModes");
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                { "1", (IEnumerable<string> response) => {
                    // This returns success for any response, with no Contents.
                    return new ActionResult(true, null);
                }}
            };
        }
    }
}
