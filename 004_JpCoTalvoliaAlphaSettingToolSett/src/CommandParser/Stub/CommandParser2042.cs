/*
 * Supplies read and copy handlers under key "1" and leaves both write tables empty. Both command
 * builders return one CommandRequestBox with an empty Commands list, rather than no boxes. The
 * read parser ignores the response and generates ten group labels and 19,800 line tuples. All
 * tuples match except for their id, apart from index 3, which differs in every field except id,
 * extensionNumber1, extensionNumber2 and extensionNumber4. The copy parser returns a bare success.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2042 : BaseCommandParser
    {
        public CommandParser2042()
        {
            _readCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {

                        // The returned list holds one box whose Commands list is empty, so the
                        // list count is one, not zero.
                        return new List<CommandRequestBox>() { new CommandRequestBox() { Commands = new List<string>() } };
                    }
                }
            };
            _readResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // Holds ten labels in fixed order: a distinct first entry, then nine group
                        // labels numbered 1 through 9.
                        var timeDatas = new List<string>() { "指定なし","グループ1","グループ2","グループ3","グループ4","グループ5","グループ6","グループ7","グループ8","グループ9" };
                        // Named elements give each of the sixteen tuple fields a readable name in
                        // code. C# does not keep these names at runtime, so reflection sees only
                        // Item1 to Item7 and Rest.
                        var lineDatas = new List<(string id, string name, string furig, string time, string action1, string action2, string action3, string action4, string extensionNumber1,
                            string extensionNumber2, string extensionNumber3, string extensionNumber4, string icon1, string icon2, string icon3iconImage, string icon4iconImage)>();

                        // i runs from 0 to 19799, so the ids run "0" through "19799" and each
                        // matches its list index.
                        for (int i = 0; i < 19800; i++)
                        {
                            var d = (id: $"{i}", name: "name", furig: "furigana", time: "1", action1: "*#1", action2: "*#2", action3: "*#3",
                                action4: "*#4", extensionNumber1: "1", extensionNumber2: "2", extensionNumber3: "0", extensionNumber4: "1",
                                icon1: "icon1", icon2: "icon2", icon3iconImage: "icon3", icon4iconImage: "icon4");
                            // Only index 3 gets the alternate tuple, which keeps its id but
                            // changes values such as time to "9" and extensionNumber3 to "2".
                            if (3 == i)
                            {
                                d = (id: $"{i}", name: "names", furig: "ccccs", time: "9", action1: "*#12", action2: "*#22", action3: "*#32",
                                action4: "*#42", extensionNumber1: "1", extensionNumber2: "2", extensionNumber3: "2", extensionNumber4: "1",
                                icon1: "icon6", icon2: "icon7", icon3iconImage: "icon8", icon4iconImage: "icon9");
                            }
                            lineDatas.Add(d);
                        }

                        // Contents exposes count, timeDatas and lineDatas, and count is the fixed
                        // string "101".
                        return new ActionResult(true, null)
                        {
                            Contents = new { count = "101", timeDatas, lineDatas }
                        };
                    }
                }
            };
            // With this table empty, this parser has no write handler under any key.
            _writeCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {

            };
            _writeResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {

            };
            // The copy builder mirrors the read builder and returns one box with an empty Commands
            // list.
            _copyCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {

                        return new List<CommandRequestBox>() { new CommandRequestBox() { Commands = new List<string>() } };
                    }
                }
            };
            _copyResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // The copy result carries no Contents.
                        return new ActionResult(true, null);
                    }
                }
            };
        }
    }
}
