/*
 * Sets up canned handlers for the read and write flows under sequence key "1". Reading sends one
 * request box that holds a single fixed command string. The read result parser ignores the
 * response and returns a fixed tuple of two header strings, 36 item strings, 30 integers and a
 * numeric string. Writing sends one box with no commands, and its result always reports success.
 * No copy dictionaries are assigned in this constructor.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using static System.Tuple;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser1060 : BaseCommandParser
    {
        public CommandParser1060()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    // シーケンス1 依存関係通知グループ情報取得
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        // This is the only builder in this file that puts a command into its box;
                        // the arguments are still ignored.
                        return new List<CommandRequestBox> {
                            new CommandRequestBox{ Commands = new List<string>(){"IDR12-1"} }
                        };
                    }
                },
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    // シーケンス1 依存関係用通知グループ情報取得
                    "1",
                    (response) =>
                    {
                        // The 36 strings form six repeats of the same six-entry block: "123",
                        // "123", then four empty strings.
                        var items = new List<string>{"123", "123", "", "", "", "", 
                            "123", "123", "", "", "", "", 
                            "123", "123", "", "", "", "", 
                            "123", "123", "", "", "", "", 
                            "123", "123", "", "", "", "", 
                            "123", "123", "", "", "", ""};

                        // There are 30 integers. The first 18 are three repeats of 1, 2, 0, 0, 0,
                        // 0, and the last 12 are all 127. Unlike items, this list is not a whole
                        // number of six-entry blocks.
                        var testSettingTable5 = new List<int>
                        {
                            1,
                            2,
                            0,
                            0,
                            0,
                            0,

                            1,
                            2,

                            0,
                            0,
                            0,
                            0,

                            1,
                            2,

                            0,
                            0,
                            0,
                            0,

                            127,
                            127,

                            127,
                            127,
                            127,
                            127,
                            127,
                            127,
                            127,
                            127,
                            127,
                            127,
                        };
                        // This value is kept as a string rather than an int and becomes the last
                        // argument to Create.
                        var timeSettingTable = "36";
                        // The response is never read, so the result is the same on every call.
                        return
                            new ActionResult(true, null)
                            {
                                Contents = Create("101", "IK", "NTT", items, testSettingTable5, timeSettingTable)
                            };
                    }
                },
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    // シーケンス1 依存関係通知グループ情報変更
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        // The arguments are ignored and a single box with an empty command list is
                        // returned.
                        return new List<CommandRequestBox> {
                            new CommandRequestBox{ Commands = new List<string>() }
                        };
                    }
                },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    // 依存関係用通知グループ情報変更
                    "1",
                    (response) =>
                    {
                        // The response is not inspected, so the write flow always succeeds.
                        return new ActionResult(true, null);
                    }
                },
            };
        }
    }
}
