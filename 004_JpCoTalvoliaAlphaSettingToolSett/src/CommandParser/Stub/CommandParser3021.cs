/*
 * Registers a read result parser and a write result parser under key "1", leaving both
 * command-builder dictionaries empty. The read parser expects each response line to hold six
 * comma-separated numbers and spreads them into six parallel lists. The lists alternate a
 * double-typed value with an int-typed level for the TA, PD and Reverse groups. The write parser
 * returns success without looking at the response.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub {
    class CommandParser3021 : BaseCommandParser {
        public CommandParser3021() {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                // 判定TBL サイン検出時間読出
                { "1", (IEnumerable<string> response) => {
                    var TATypes = new List<double>();
                    var TALevels = new List<int>();
                    var PDTypes = new List<double>();
                    var PDLevels = new List<int>();
                    var ReverseTypes = new List<double>();
                    var ReverseLevels = new List<int>();

                    // An empty response yields six empty lists and a successful result.
                    foreach(var r in response) {
                        var rs = r.Split(',');
                        // A line with any other field count fails the whole result at once, and
                        // values gathered from earlier lines are dropped.
                        if(rs.Length != 6) {
                            return new ActionResult(false, null);
                        }

                        // The parse calls with no format provider use the current culture and
                        // throw FormatException on text that is not a number, such as "0.5" in a
                        // level field. For example, the line "1.5,3,2.0,4,0.5,1" adds 1.5 and 3 to
                        // the TA lists, 2.0 and 4 to the PD lists, and 0.5 and 1 to the Reverse
                        // lists.
                        TATypes.Add(double.Parse(rs[0]));
                        TALevels.Add(int.Parse(rs[1]));
                        PDTypes.Add(double.Parse(rs[2]));
                        PDLevels.Add(int.Parse(rs[3]));
                        ReverseTypes.Add(double.Parse(rs[4]));
                        ReverseLevels.Add(int.Parse(rs[5]));
                    }

                    return new ActionResult(true, null) {
                        Contents = new {
                            TATypes,
                            TALevels,
                            PDTypes,
                            PDLevels,
                            ReverseTypes,
                            ReverseLevels
                        }
                    };
                }}
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>> {
                // 判定TBL サイン検出時間書込
                { "1", (IEnumerable<string> response) => {
                    // This reports success for any response and sets no Contents.
                    return new ActionResult(true, null);
                }}
            };
        }
    }
}
