/*
 * Registers delegates for melody-name data under action key "1": one read pair and one write pair.
 * Each command builder returns an empty request list. Each result parser ignores the response and
 * returns a successful ActionResult whose Contents holds a MelodyName list of eight fixed strings.
 * The dictionaries are set in the constructor on fields this class does not declare, so they are
 * filled as soon as the object is built.
 */
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub {
    class CommandParser2110 : BaseCommandParser {
        public CommandParser2110() {
            _readCommandParsers = new System.Collections.Generic.Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                // 着メロ情報読出
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    => {
                        actionArgs.GetValue("MelodyName");
                        // An empty list means no request boxes are produced for key "1" on the
                        // read side.
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _readResultParsers = new System.Collections.Generic.Dictionary<string, System.Func<IEnumerable<string>, ActionResult>> {
                // 着メロ情報読出
                { "1", (IEnumerable<string> response)
                    => {
                        // Eight entries are wrapped in an anonymous object, so consumers must find
                        // them through the property name MelodyName, which comes from the
                        // initializer below.
                        var result = new List<string>() { "着信ﾒﾛﾃﾞｨ9", "着信ﾒﾛﾃﾞｨ10", "着信ﾒﾛﾃﾞｨ11", "着信ﾒﾛﾃﾞｨ12", "着信ﾒﾛﾃﾞｨ13", "着信ﾒﾛﾃﾞｨ14", "着信ﾒﾛﾃﾞｨ15", "着信ﾒﾛﾃﾞｨ16" };
                        return new ActionResult(true, null){
                            Contents = new { MelodyName = result }
                        };
                    }
                }
            };

            _writeCommandParsers = new System.Collections.Generic.Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>> {
                // 着メロ情報書込
                { "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    => {
                        actionArgs.GetValue("MelodyName");
                        // As on the read side, the write action for key "1" yields no request
                        // boxes.
                        return new List<CommandRequestBox>();
                    }
                }
            };

            _writeResultParsers = new System.Collections.Generic.Dictionary<string, System.Func<IEnumerable<string>, ActionResult>> {
                // 着メロ情報書込
                { "1", (IEnumerable<string> response)
                    => {
                        // This has the same shape as the read result, but the first four names end
                        // in 1 to 4 instead of 9 to 12, while the last four, 13 to 16, match.
                        var result = new List<string>() { "着信ﾒﾛﾃﾞｨ1", "着信ﾒﾛﾃﾞｨ2", "着信ﾒﾛﾃﾞｨ3", "着信ﾒﾛﾃﾞｨ4", "着信ﾒﾛﾃﾞｨ13", "着信ﾒﾛﾃﾞｨ14", "着信ﾒﾛﾃﾞｨ15", "着信ﾒﾛﾃﾞｨ16" };
                        return new ActionResult(true, null){
                            Contents = new { MelodyName = result }
                        };
                    }
                }
            };
        }
    }
}
