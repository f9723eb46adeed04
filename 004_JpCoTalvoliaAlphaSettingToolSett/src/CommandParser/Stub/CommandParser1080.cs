/*
 * Registers four read sequences ("1"–"4") and one write sequence ("1"), and every command builder
 * returns an empty list of request boxes. Read sequences 1–3 share one rule: take the first
 * response line, split it on commas, and succeed only if exactly one field results. That field is
 * then returned as Contents. Sequence 4 walks every response line and collects two integer lists
 * from fixed field positions. The write result parser reports success without inspecting the
 * response.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Tuple;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser1080 : BaseCommandParser
    {
        public CommandParser1080()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    // シーケンス1 着信音の読込
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        // All four read builders ignore their arguments and produce no request
                        // boxes.
                        return new List<CommandRequestBox>();
                    }
                },
                {
                    // シーケンス2 全着信音の初期化
                    "2",
                    (actionArgs, CommandArgs) =>
                    {
                        return new List<CommandRequestBox>();
                    }
                },
                {
                    // シーケンス3 共通着信音の読込
                    "3",
                    (actionArgs, CommandArgs) =>
                    {
                        return new List<CommandRequestBox>();
                    }
                },
                {
                    // シーケンス4 着信音バリアント情報
                    "4",
                    (actionArgs, CommandArgs) =>
                    {
                        return new List<CommandRequestBox>();
                    }
                }
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    // シーケンス1 着信音の読込
                    "1",
                    (response) =>
                    {
                        // On an empty response, FirstOrDefault yields null and the
                        // null-conditional operator leaves split null, which the next check turns
                        // into a failure. Any lines after the first are ignored.
                        var split = response.FirstOrDefault()?.Split(',');

                        if (split == null)
                        {
                            // 取得失敗
                            return new ActionResult(false, null);
                        }

                        // Exactly one field is required. "5" gives ["5"] and succeeds, while "5,6"
                        // gives two fields and fails.
                        if (split.Length != 1)
                        {
                            // 取得失敗
                            return new ActionResult(false, null);
                        }

                        return
                            new ActionResult(true, null)
                            {
                                Contents = Create(split[0])
                            };
                    }
                },
                {
                    // シーケンス2 全着信音の初期化
                    "2",
                    (response) =>
                    {
                        // This applies the same first-line, single-field rule as sequence 1.
                        var split = response.FirstOrDefault()?.Split(',');

                        if (split == null)
                        {
                            // 取得失敗
                            return new ActionResult(false, null);
                        }

                        if (split.Length != 1)
                        {
                            // 取得失敗
                            return new ActionResult(false, null);
                        }

                        return
                            new ActionResult(true, null)
                            {
                                Contents = Create(split[0])
                            };
                    }
                },
                {
                    // シーケンス3 共通着信音の読込
                    "3",
                    (response) =>
                    {
                        // This applies the same first-line, single-field rule as sequences 1 and
                        // 2.
                        var split = response.FirstOrDefault()?.Split(',');

                        if (split == null)
                        {
                            // 取得失敗
                            return new ActionResult(false, null);
                        }

                        if (split.Length != 1)
                        {
                            // 取得失敗
                            return new ActionResult(false, null);
                        }

                        return
                            new ActionResult(true, null)
                            {
                                Contents = Create(split[0])
                            };
                    }
                },
                {
                    // シーケンス4 着信音バリアント情報
                    "4",
                    (response) =>
                    {
                        // These two lists stay parallel: each response line adds one entry to
                        // each, in response order.
                        var switchValueDatas = new List<int>();
                        var groupValueDatas = new List<int>();

                        // An empty response skips the loop and returns success with two empty
                        // lists.
                        foreach (var item in response)
                        {
                            var split2 = item.Split(',');
                            // A single short line fails the whole parse, discarding the values
                            // already collected. Fields beyond the third are ignored.
                            if (split2.Length < 3)
                            {
                                // 取得失敗
                                return new ActionResult(false, null);
                            }
                            // スイッチ回路動作
                            switchValueDatas.Add(int.Parse(split2[2]));
                            // 群2値データ
                            groupValueDatas.Add(int.Parse(split2[1]));
                        }

                        // The switch list comes first in Contents even though it is read from the
                        // third field, after the group values in the second.
                        return
                            new ActionResult(true, null)
                            {
                                Contents = Create(switchValueDatas, groupValueDatas)
                            };
                    }
                }
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    // シーケンス1 着信音の設定
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        // The arguments are ignored and no request boxes are produced for the
                        // write sequence.
                        return new List<CommandRequestBox>();
                    }
                }
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                // 着信音の設定
                {
                    // シーケンス1 着信音の設定
                    "1",
                    (response) =>
                    {

                        // The response is not checked, so writing always reports success.
                        return new ActionResult(true, null);
                    }
                },
            };
        }

    }
}
