/*
 * Fills the inherited parser tables with key "1" for reads and keys "1" and "2" for writes. No
 * command builder yields a request box. The read and write "1" result parsers ignore the response
 * and return four lists in Contents, each holding three items. Write key "2" returns a successful
 * ActionResult and leaves Contents unset.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2041 : BaseCommandParser
    {
        public CommandParser2041()
        {
            // Only key "1" is registered for reads, while the write table below also holds key
            // "2".
            _readCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        // Fetches the value stored under the key "ExtensionNumver", spelled as
                        // written, as a string.
                        var args = actionArgs.GetValue<string>("ExtensionNumver");

                        return new List<CommandRequestBox>();
                    }
                }
            };
            _readResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // The four lists are filled one Add at a time and each ends with three
                        // items: modelNums 0, 1, 2, three name strings, types 1, 1, 5 and flags 1,
                        // 1, 5.
                        var modelNums = new List<int>();
                        var names = new List<string>();
                        var types = new List<int>();
                        var flags = new List<int>();
                        modelNums.Add(0);
                        modelNums.Add(1);
                        modelNums.Add(2);
                        names.Add("テスト1");
                        names.Add("テスト2");
                        names.Add("テスト3");
                        types.Add(1);
                        types.Add(1);
                        types.Add(5);
                        flags.Add(1);
                        flags.Add(1);
                        flags.Add(5);
                        // An anonymous type takes its property names from the local variables, so
                        // Contents exposes modelNums, names, types and flags.
                        return new ActionResult(true, null)
                        {
                            Contents = new { modelNums, names, types, flags }
                        };
                    }
                }
            };
            _writeCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        var args = actionArgs.GetValue<string>("ExtensionNumver");

                        return new List<CommandRequestBox>();
                    }
                },
                { "2", (actionArgs, commandArgs) =>
                    {

                        return new List<CommandRequestBox>();
                    }
                }
            };
            _writeResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // These lists have the same shape as the read result, but types run 2, 3,
                        // 4, every flag is 4 and all three names are the same string.
                        var modelNums = new List<int>();
                        var names = new List<string>();
                        var types = new List<int>();
                        var flags = new List<int>();
                        modelNums.Add(0);
                        modelNums.Add(1);
                        modelNums.Add(2);
                        names.Add("テスト書込み");
                        names.Add("テスト書込み");
                        names.Add("テスト書込み");
                        types.Add(2);
                        types.Add(3);
                        types.Add(4);
                        flags.Add(4);
                        flags.Add(4);
                        flags.Add(4);
                        return new ActionResult(true, null)
                        {
                            Contents = new { modelNums, names, types, flags }
                        };
                    }
                },
                { "2", response =>
                    {
                        // Unlike key "1", key "2" leaves Contents unset.
                        return new ActionResult(true, null);
                    }
                }
            };
        }
    }
}
