/*
 * Supplies only read delegates under key "1" for table data. Both write dictionaries are empty, so
 * no write action has an entry. The read command builder returns an empty request list. The result
 * parser splits each response line on commas and cuts every field into a two-character LineMode
 * code followed by a two-character CNGTone code.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub {
    class CommandParser3010 : BaseCommandParser {
        public CommandParser3010() {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                // 判定TBL読出
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
                    => {
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                // 判定TBL読出
                { "1", (IEnumerable<string> response) => {
                    var LineMode = new List<string>();
                    var CNGTone = new List<string>();

                    foreach(var r in response) {
                        var rs = r.Split(',');
                        if(rs.Length < 1) {
                            return new ActionResult(false, null);
                        }

                        // Each field must be at least four characters long, because Substring
                        // throws ArgumentOutOfRangeException on anything shorter, including the
                        // single empty field an empty line splits into. For example, "0A1B" adds
                        // "0A" to LineMode and "1B" to CNGTone, and any characters after the
                        // fourth are dropped.
                        for(int i = 0; i < rs.Length; ++i) {
                            LineMode.Add(rs[i].Substring(0, 2));
                            CNGTone.Add(rs[i].Substring(2, 2));
                        }
                    }

                    // Both lists gain one item per field across all lines, so index k in each
                    // refers to the same field.
                    return new ActionResult(true, null) {
                        Contents = new {
                            LineMode,
                            CNGTone
                        }
                    };
                }}
            };

            // No write command builder is registered here, and the write result dictionary below
            // is empty too.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
            };
        }
    }
}
