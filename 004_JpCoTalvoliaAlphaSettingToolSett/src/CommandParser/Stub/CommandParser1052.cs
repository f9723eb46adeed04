/*
 * Sets up canned handlers for the read and copy flows, each under the single sequence key "1". The
 * command builders ignore their arguments and return one request box with an empty command list.
 * The result parsers never read the response and always report success. The read result carries a
 * fixed list of ten labels and 200 generated sixteen-field rows. Both write dictionaries are left
 * empty, so no write sequence is registered.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using static System.Tuple;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser1052 : BaseCommandParser
    {
        public CommandParser1052()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // cc1000 通知グループ情報
                // cc1001 通知グループ情報変更
                // cc1002 通知グループ情報削除
                {
                    // シーケンス1 依存関係通知グループ情報取得
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        // The arguments are not consulted, so every call yields the same single
                        // box with no commands.
                        return new List<CommandRequestBox> {
                            new CommandRequestBox{ Commands = new List<string>() }
                        };
                    }
                },
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                // cc1000 通知グループ情報
                // cc1001 通知グループ情報変更
                // cc1002 通知グループ情報削除
                {
                    // シーケンス1 依存関係用通知グループ情報取得
                    "1",
                    (response) =>
                    {
                        // There are ten labels in a fixed order: one unnumbered entry followed by
                        // the nine numbered ones. They are passed through unchanged as the second
                        // part of Contents.
                        var list3 = new List<string>{ "指定なし", "グループ1", "グループ2", "グループ3", "グループ4", "グループ5", "グループ6", "グループ7", "グループ8", "グループ9"};
                        // Each row is a sixteen-string value tuple; the odd local name is kept as
                        // it stands.
                        var XListXStringXString = new List<(string, string, string, string, string, string, string, string, string, string, string, string, string, string, string, string)>();
                        // This produces exactly 200 rows, with i running from 0 to 199.
                        for (int i = 0; i < 200; i++)
                        {
                            // The first field is i + 800 as text, so i = 0 gives "800" and i = 199
                            // gives "999". The other fifteen fields are identical for every row
                            // except the one replaced below.
                            var tuple = ((i + 800).ToString(),
                                "name",
                                "furigana",
                                "1",
                                "*#1", "*#2", "*#3",
                                "*#4", "1", "2", "0", "1", "icon1", "icon2", "icon3", "icon4");

                            // Only the row with i = 3 (key "803") is overwritten. The list
                            // therefore holds 199 identical rows apart from their keys, plus this
                            // single different row.
                            if (i == 3)
                            {
                                tuple = ((i + 800).ToString(),
                                    "names",
                                    "ccccs",
                                    "9",
                                    "*#12", "*#22", "*#32",
                                    "*#42", "1", "2", "2", "1", "icon6", "icon7", "icon8", "icon9");
                            }

                            XListXStringXString.Add(tuple);
                        }

                        // The response argument is never inspected, so this parser succeeds even
                        // on an empty or null response.
                        return
                            new ActionResult(true, null)
                            {
                                Contents = Create("101", list3, XListXStringXString)
                            };
                    }
                },
            };

            // The two write dictionaries are created empty, so a lookup for any write sequence key
            // finds no entry.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>();

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>();

            _copyCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    // シーケンス1 依存関係用番号情報取得
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        // This has the same shape as the read builder: one box with an empty
                        // command list, whatever the arguments.
                        return new List<CommandRequestBox> {
                            new CommandRequestBox{ Commands = new List<string>() }
                        };
                    }
                },
            };
            _copyResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                // コピー経由
                {
                    // シーケンス1 依存関係用番号情報取得
                    "1",
                    (response) =>
                    {
                        // Success is reported with no Contents set, so callers of the copy flow
                        // get no data back from this sequence.
                        return new ActionResult(true, null);
                    }
                },
            };
        }
    }
}
