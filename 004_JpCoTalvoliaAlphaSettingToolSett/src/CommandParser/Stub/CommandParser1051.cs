/*
 * Builds a stub command set for parser 1051 whose result parsers return fixed sample data instead
 * of parsing a response. The read and write command builders for id 1 call
 * actionArgs.GetValue("ExtensionNumver") and discard the value. Every builder here returns an
 * empty request list. Read id 1 and write id 1 each return four parallel lists of three entries,
 * and write id 2 reports success with no contents.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Extend;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    /// <summary>
    /// Unlike 1030 and 1040, it has one read id and two write ids.
    /// </summary>
    internal class CommandParser1051 : BaseCommandParser
    {
        /// <summary>
        /// The read tables get only key 1, while the write tables get keys 1 and 2.
        /// </summary>
        public CommandParser1051()
        {
            // 読み込みコマンド作成クラス
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {"1", (actionArgs, CommandArgs) =>
                    {
                        // ExtensionNumberを用いた内部番号設定方法を仮定
                        actionArgs.GetValue("ExtensionNumver");

                        // Returned whatever GetValue produced, so actionArgs has no effect on the
                        // request list.
                        return new List<CommandRequestBox>()
                        {
                        };
                    }
                }
            };
            // 読み込みコマンド実行結果解析クラス
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {"1", response =>
                    {
                        // 取得データを想定してDataforMoreを作成
                        var intNumberList = new List<int>();
                        // The response argument is never read, so every call gives the same
                        // contents.
                        var intStringList = new List<string>();
                        var intValueList = new List<int>();
                        var intNonDisplayList = new List<int>();

                        // All four lists get three entries. Position 2 in each gives 2, "テスト3", 5
                        // and 5.
                        intNumberList.Add(0);
                        intNumberList.Add(1);
                        intNumberList.Add(2);

                        intStringList.Add("テスト1");
                        intStringList.Add("テスト2");
                        intStringList.Add("テスト3");

                        intValueList.Add(1);
                        intValueList.Add(1);
                        intValueList.Add(5);

                        intNonDisplayList.Add(1);
                        intNonDisplayList.Add(1);
                        intNonDisplayList.Add(5);

                        // The tuple order is numbers, strings, values, then the non-display list.
                        return new ActionResult(true)
                        {
                            Contents = new TuppleStub5<List<int>, List<string>, List<int>, List<int>>(intNumberList, intStringList, intValueList, intNonDisplayList)
                        };
                    }
                }
            };

            // 書き込みコマンド作成クラス
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {"1", (actionArgs, CommandArgs) =>
                    {
                        // ExtensionNumberを用いた内部番号設定方法を仮定
                        actionArgs.GetValue("ExtensionNumver");

                        return new List<CommandRequestBox>()
                        {
                        };
                    }
                },
                {"2", (actionArgs, CommandArgs) =>
                    {
                        // Write id 2 does not read actionArgs at all.
                        return new List<CommandRequestBox>()
                        {
                        };
                    }
                }
            };
            // 書き込みコマンド実行結果解析クラス
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {"1", response =>
                    {
                        // 取得データを想定してDataforMoreを作成
                        var intNumberList = new List<int>();
                        var intStringList = new List<string>();
                        var intValueList = new List<int>();
                        var intNonDisplayList = new List<int>();

                        // The write sample reuses the numbers 0 to 2. It gives the same string
                        // three times, values 2, 3 and 4, and 4 in every non-display slot.
                        intNumberList.Add(0);
                        intNumberList.Add(1);
                        intNumberList.Add(2);

                        intStringList.Add("テスト書込み");
                        intStringList.Add("テスト書込み");
                        intStringList.Add("テスト書込み");

                        intValueList.Add(2);
                        intValueList.Add(3);
                        intValueList.Add(4);

                        intNonDisplayList.Add(4);
                        intNonDisplayList.Add(4);
                        intNonDisplayList.Add(4);

                        return new ActionResult(true)
                        {
                            Contents = new TuppleStub5<List<int>, List<string>, List<int>, List<int>>(intNumberList, intStringList, intValueList, intNonDisplayList)
                        };
                    }
                },
                {"2", response =>
                    {
                        // Succeeds for any response and sets no Contents.
                        return new ActionResult(true);
                    }
                }
            };
        }
    }
}
