/*
 * Supplies holiday-information delegates under key "1". The read command builder returns an empty
 * request list, and the read result parser builds ten calendar dates with a paired pattern value
 * for each. The write command builder looks up Holidays and issues no requests, and the write
 * result parser reports success with no contents. Neither result parser reads the response it is
 * given.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub {
    class CommandParser2121 : BaseCommandParser {
        public CommandParser2121() {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                // 休日情報読出
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
                    => {
                        var result = new List<CommandRequestBox>();
                        return result;
                    }
                }
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                // 休日情報読出
                { "1", (IEnumerable<string> response) => {
                    var CalendarDate = new List<int>();
                    var CalendarPattern = new List<int>();
                    // This builds two parallel lists of ten entries that are read together by
                    // index: at position k the date is k+1 and the pattern is twice that, so i = 3
                    // gives date 3 and pattern 6.
                    for (var i = 1; i <= 10; ++i) {
                        CalendarDate.Add(i);
                        CalendarPattern.Add(i * 2);
                    }

                    // The names CalendarDate and CalendarPattern come from the local variable
                    // names, so renaming the locals changes the property names consumers see.
                    return new ActionResult(true, null) {
                        Contents = new {
                            CalendarDate,
                            CalendarPattern
                        }
                    };
                }}
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                // 休日情報書込
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    => {
                        actionArgs.GetValue("Holidays");
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                // 休日情報書込
                { "1", (IEnumerable<string> response)
                    => {
                        // This returns success for any response, including an empty one, and
                        // assigns no Contents.
                        return new ActionResult(true, null);
                    }
                }
            };
        }
    }
}
