/*
 * Builds the stub command set for parser 1030. The constructor fills the four lookup tables
 * inherited from BaseCommandParser with delegates keyed by string ids. Every command builder (read
 * ids 1 to 4, write id 1) ignores its arguments and returns an empty request list. The read result
 * parsers turn response lines into an ActionResult: ids 1 to 3 accept a single comma-free first
 * line, and id 4 gathers two integer columns from every line.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Extend;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    /// <summary>
    /// 仮実装
    /// </summary>
    internal class CommandParser1030 : BaseCommandParser
    {
        /// <summary>
        /// The tables hold data only after this constructor runs. Keys 1 to 4 appear in both read
        /// tables, and key 1 in both write tables.
        /// </summary>
        public CommandParser1030()
        {
            // 読み込みコマンド作成クラス
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {"1", (actionArgs, CommandArgs) =>
                {
                    // ダミーデータが不要のためリストは空に
                    return new List<CommandRequestBox>()
                    {
                    };
                }},
                {"2",  (actionArgs, CommandArgs) =>
                {
                    // ダミーデータが不要のためリストは空に
                    return new List<CommandRequestBox>()
                    {
                    };
                }
                },
                {"3",  (actionArgs, CommandArgs) =>
                {
                    // ダミーデータが不要のためリストは空に
                    return new List<CommandRequestBox>()
                    {
                    };
                }
                },
                {"4",  (actionArgs, CommandArgs) =>
                {
                    // ダミーデータが不要のためリストは空に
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
                        // FirstOrDefault returns null both for an empty response and for a null
                        // first line, and either case gives a failed result. Lines after the first
                        // are never examined.
                        var resultPhoneNumber = response.FirstOrDefault();
                        if (resultPhoneNumber == null)
                        {
                            return new ActionResult(false);
                        }

                        // Exactly one field is required, so any comma fails: "0123" gives one
                        // field and succeeds, while "01,23" gives two and fails. An empty first
                        // line splits into one empty field and is accepted.
                        var group = resultPhoneNumber.Split(',');
                        if (group.Length != 1)
                        {
                            return new ActionResult(false);
                        }

                        return new ActionResult(true)
                        {
                            Contents = new TuppleStub1<string>(group[0])
                        };
                    }
                },
                {"2", response =>
                    {
                        // Same rule as id 1: only the first line counts, and null means failure.
                        var resultActivity = response.FirstOrDefault();
                        if (resultActivity == null)
                        {
                            return new ActionResult(false);
                        }

                        var group = resultActivity.Split(',');
                        if (group.Length != 1)
                        {
                            return new ActionResult(false);
                        }

                        return new ActionResult(true)
                        {
                            Contents = new TuppleStub2<string>(group[0])
                        };
                    }
                },
                {"3", response =>
                    {
                        var resultItem = response.FirstOrDefault();
                        if (resultItem == null)
                        {
                            return new ActionResult(false);
                        }

                        var group = resultItem.Split(',');
                        if (group.Length != 1)
                        {
                            return new ActionResult(false);
                        }

                        return new ActionResult(true)
                        {
                            Contents = new TuppleStub3<string>(group[0])
                        };
                    }
                },
                {"4", response =>
                    {
                        var dataListLink = new List<int>();
                        var dataListTransmitter1 = new List<int>();

                        response.FirstOrDefault();

                        // Each line must split into at least three fields. Field 0 is skipped and
                        // fields after index 2 are ignored. An empty response never enters the
                        // loop and succeeds with two empty lists.
                        foreach (var data in response)
                        {
                            var group = data.Split(',');

                            // 取得した結果が規定より少なかった時点で解析終了
                            if (group.Length < 3)
                            {
                                // One short line fails the whole response, and values already
                                // gathered from earlier lines are discarded.
                                return new ActionResult(false);
                            }

                            // Field 2 goes to dataListLink and field 1 to dataListTransmitter1, so
                            // the line "x,5,7" adds 7 and 5. int.Parse throws on a non-integer
                            // field instead of yielding ActionResult(false).
                            dataListLink.Add(int.Parse(group[2]));
                            dataListTransmitter1.Add(int.Parse(group[1]));
                        }

                        // Contents puts the link list first and the transmitter list second, both
                        // in response line order.
                        return new ActionResult(true)
                        {
                            Contents = new TuppleStub4<List<int>,List<int>>(dataListLink, dataListTransmitter1)
                        };
                    }
                }
            };

            // 書き込みコマンド作成クラス
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {"1", (actionArgs, CommandArgs) =>
                {
                    // ダミーデータが不要のためリストは空に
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
                        //returnに詰める物がないので引数なしのActionResultを都度用意する
                        return new ActionResult(true);
                    }
                }
            };
        }
    }
}
