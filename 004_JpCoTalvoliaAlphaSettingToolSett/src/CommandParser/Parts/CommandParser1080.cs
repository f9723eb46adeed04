/*
 * Builds the telephone-system command strings for the 1080 view and checks each reply, as two step
 * sequences keyed "1" to "6". Each builder in a `_…CommandParsers` dictionary is paired with the
 * analyzer under the same key in the matching `_…ResultParsers` dictionary. Builders read values
 * from earlier steps: the TEN from commandArgs["1"], the terminal type from commandArgs["3"], and
 * the ATE and LKS replies and the new lamp values from actionArgs. The read sequence fetches the
 * ATE line and one LKS line per line key. The write sequence sends those lines back with the lamp
 * fields replaced.
 */
using System.Collections.Generic;
using System.Linq;
using static Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants.Constant;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// Inherits builders and analyzers for steps 1–4 from BaseCommandParser and adds the ATE and
    /// LKS steps. The constructor fills the four dictionaries that drive both sequences.
    /// </summary>
    class CommandParser1080 : BaseCommandParser
    {
        /// <summary>
        /// AT回線キーランプ設定を取得するコマンドを作成する
        /// </summary>
        private readonly System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadAteCommand = (actionArgs, commandArgs) =>
        {
            // Assumes step 1 stored a "TEN" value under key "1". A missing key makes the
            // dictionary indexer throw rather than yield an empty command.
            var ten = commandArgs["1"].GetValue<string>("TEN");

            #region コマンド作成
            // AT回線キーランプ設定を取得するコマンド
            #endregion

            return new List<CommandRequestBox>
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = new[] { ten.WrapWith(Mnemonic.ATE) }.Container(),
                }
            };
        };

        /// <summary>
        /// 回線キーランプ点灯パターンを取得するコマンドを作成する
        /// </summary>
        private readonly System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadLineKeyLampCommand = (actionArgs, commandArgs) =>
        {
            var ten = commandArgs["1"].GetValue<string>("TEN");
            // The number of LKS queries comes from the terminal type stored under step "3", not
            // from any reply, so a type with no line keys gives an empty command list.
            var lampQuantity = commandArgs["3"].GetValue<TerminalType>("TerminalTypeForCommand").GetLineKeyQuantity();

            #region コマンド作成
            var commands = new List<string>();

            // Line-key numbers are 1-based. For a quantity of 3 the loop emits commands for keys
            // 1, 2 and 3, each chained to the TEN with a comma.
            for (int i = 0; i < lampQuantity; i++)
            {
                commands.Add((ten, i + 1).Chain(",").WrapWith(Mnemonic.LKS));
            }
            #endregion

            return new List<CommandRequestBox>
            {
                new CommandRequestBox()
                {
                    // All LKS queries go in one box, so their replies reach
                    // AnalyzeReadLineKeyLampResponse together, one per key, in loop order.
                    IgnoreError = false,
                    Commands = commands
                }
            };
        };

        /// <summary>
        /// AT応答を設定するコマンドを作成する
        /// </summary>
        private readonly System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteAteCommand = (actionArgs, commandArgs) =>
        {
            // 参照・書込みシーケンスの一つ前のシーケンス
            // ATEをReadしてデータを受け取りそれを再生成・配布
            var readResults = actionArgs.GetValue<string>("ATEResponse");

            // 内線用回線キーランプデータ
            var extLineKey = actionArgs.GetValue<int>("ExtensionOfLineKeyLampData");

            #region コマンド作成
            // The ATE reply is edited by position. Field 21 must exist, so a reply with fewer than
            // 22 comma fields throws IndexOutOfRangeException.
            var result = readResults.Split(',');

            // Puts the extension lamp value into field 21 at dash-delimited position 13. The other
            // sub-fields keep the values that were read, so only that one setting changes.
            result[21] = result[21].ReplaceWithDelimiters(extLineKey.ToString(), 13, "-");

            // Rejoining with commas gives back the original field layout. The whole line is then
            // sent as the parameter of a single ATE write.
            readResults = string.Join(",", result);
            #endregion 

            return new List<CommandRequestBox>
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    // ATE<コマンドの返信>+0
                    Commands = new [] { readResults.WrapWith(Mnemonic.ATE) }.Container()
                }
            };
        };

        /// <summary>
        /// 回線キーランプデータを設定するコマンドを作成する
        /// </summary>
        private readonly System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteLineKeyLampCommand = (actionArgs, commandArgs) =>
        {
            var ten = commandArgs["1"].GetValue<string>("TEN");
            // lampNumbers is indexed by the key number taken from each received LKS line minus
            // one. It needs an entry for each key 1–4 that is kept below.
            var lampNumbers = actionArgs.GetValue<List<int>>("LineKeyLampDatas");

            // 回線キーランプ点灯パターンを取得するコマンド+０
            var receivedCommandParamsOfLineKeys = actionArgs.GetValue<List<string>>("ReceivedCommandParamsOfLineKeys");

            #region コマンド作成
            // Each received line must have at least two comma fields, and the second must have at
            // least two dash sub-fields. Otherwise ToList()[1] or ElementAt(1) throws before any
            // command is built.
            var lineKeysNormal = receivedCommandParamsOfLineKeys
                // 7／8モードでは使用しないものを除外
                .Where(res =>
                {
                    // The second dash sub-field of comma field 1 is parsed as a decimal byte. A
                    // value above 255 or a non-number throws instead of being filtered out.
                    byte lineKeyNumber = res.Unchain(",").ToList()[1].Unchain("-").ElementAt(1).ParseDec<byte>();
                    if (lineKeyNumber < 1 || lineKeyNumber > 4)
                        return false;
                    return true;
                })
                .ToList();

            // For each kept line, the first dash sub-field of field 1 selects the lamp value. For
            // example, "2" picks lampNumbers[1]. That value goes into position 14, and comma field
            // 0 is set to the current TEN, so each command targets the extension just read.
            var customizedConfigs = lineKeysNormal
                .Select(x =>
                {
                    // receivedCommandParamsOfLineKeysのなかに、回線キーが1から4の回線を抽出(7cmは回線キーの１番目に7cmの回線が入っているため)
                    var tmp = x.Unchain(",").ToList().ElementAt(1).Unchain("-").ElementAt(0);

                    x = x.ReplaceWithDelimiters(ten, 0, ",");

                    // コンフィグの設定データの配列をreceivedCommandParamsOfLineKeyの配列で入れ替える
                    return x.ReplaceWithDelimiters($"{lampNumbers[int.Parse(tmp) - 1]}", 14, ",", "-");
                })
                .ToList();
            #endregion 

            return new List<CommandRequestBox>
            {
                new CommandRequestBox()
                {
                    // One LKS write per kept line, all in one box. Their replies are checked
                    // together by AnalyzeWriteLineKeyLampResponse.
                    IgnoreError = false,
                    // LKS<コマンドの返信>+0
                    Commands =  customizedConfigs.Select(x => x.WrapWith(Mnemonic.LKS))
                }
            };
        };

        /// <summary>
        /// ターミナルタイプ拡張情報の応答を解析する
        /// </summary>
        protected readonly System.Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeExtResponse = (responses) =>
        {
            // These defaults are only placeholders; every failure path returns before they are
            // used.
            var responseOfTerminalTypeExt = string.Empty;
            var terminalTypeForCommand = TerminalType.Undefined;

            // Count() enumerates the responses. An empty set is reported as a read/write failure,
            // not as an invalid type.
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.ReadWriteFail),
                };
            }

            // Only the first response is examined; any further responses are ignored.
            var checkResponseResult = responses.FirstOrDefault().Unwrap();
            var isExistMnemonic = checkResponseResult.Item1;
            var recivedMnemonic = checkResponseResult.Item2;
            var response = checkResponseResult.Item3;

            if (!isExistMnemonic)
            {
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.ReadWriteFail),
                };
            }

            // The reply must carry the SDR mnemonic; an ATE or LKS reply here counts as a failure.
            if (recivedMnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.ReadWriteFail),
                };
            }

            // ターミナルタイプ情報をコンパイラに渡す処理
            if (string.IsNullOrEmpty(response))
            {
                // An empty payload cannot be parsed as hex, so it is rejected here with the
                // invalid-type message.
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.TerminalTypeIsInvalid),
                };
            }

            // 想定通りの長さになっているかチェックし、チェックが通ったらターミナルタイプに紐づく名前を持ってくる。
            if (!response.ParseHex<uint>(Endian.Big).ToTerminalType().IsExist())
            {
                // The type lookup works on the payload read as a big-endian hex uint. Values that
                // map to no known terminal type stop here.
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.TerminalTypeIsInvalid),
                };
            }

            // The same big-endian parse is repeated for the type and then for its name, so both
            // come from identical input.
            terminalTypeForCommand = response.ParseHex<uint>(Endian.Big).ToTerminalType();

            responseOfTerminalTypeExt = response.ParseHex<uint>(Endian.Big).ToTerminalType().ToName();

            // A known type can still be refused if it is not enabled for view "1080". This check
            // is what stops both sequences for unsupported models.
            if (!terminalTypeForCommand.CanUseOnView("1080"))
            {
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.TerminalTypeIsInvalid),
                };
            }

            // On success the content is the name and the type, which later steps read as the
            // type used for commands.
            return new ActionResult(true)
            {
                Contents = new TerminalTypeExtResult(responseOfTerminalTypeExt, terminalTypeForCommand),
            };
        };

        /// <summary>
        /// AT応答の応答を解析する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, ActionResult> AnalyzeAteResponse = (responses) =>
        {
            // No replies means the ATE read failed, and the step reports ReadWriteFail.
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.ReadWriteFail),
                };
            }

            var response = string.Empty;

            // Every reply must be ATE. Only the last one's content survives the loop, because
            // response is overwritten each pass.
            foreach (var result in responses)
            {
                var checkResponseResult = result.Unwrap();

                var isExistMnemonic = checkResponseResult.Item1;
                var recivedMnemonic = checkResponseResult.Item2;
                var responseContent = checkResponseResult.Item3;

                if (!isExistMnemonic)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }

                if (recivedMnemonic != Mnemonic.ATE)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }

                // Comma field 12 is replaced with an empty string before the content is kept. This
                // edited text is what AteResult carries, not the raw reply.
                response = responseContent.ReplaceWithDelimiters("", 12, ",");
            }

            // The extension lamp value is taken to be the final character of the edited text. An
            // empty string makes Substring throw, and a non-digit makes int.Parse throw.
            var testOfLastIndex = response.Length - 1;

            var extLineKey = int.Parse(response.Substring(testOfLastIndex, 1));

            return new ActionResult(true)
            {
                Contents = new AteResult(response, extLineKey),
            };
        };

        /// <summary>
        /// 回線キーランプ点灯パターンの応答を解析する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, ActionResult> AnalyzeReadLineKeyLampResponse = (responses) =>
        {
            // Unlike the other analyzers, an empty LKS reply set reports an invalid terminal type
            // instead of ReadWriteFail.
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.TerminalTypeIsInvalid),
                };
            }


            // The three lists stay index-aligned, with one entry added per reply in reply order.
            var lineType = new List<int>();
            var customizedConfigs = new List<int>();
            var results = new List<string>();

            // 回線キーの数だけ解析を行う
            foreach (var (res, index) in responses.Select((item, idx) => (item, idx)))
            {
                var resultOfCommandParams = res;

                // Any reply without a mnemonic, or with one other than LKS, aborts the whole step.
                // No partial result is returned.
                var checkResponseResult = resultOfCommandParams.Unwrap();

                var isExistMnemonic = checkResponseResult.Item1;
                var recivedMnemonic = checkResponseResult.Item2;
                var response = checkResponseResult.Item3;

                if (!isExistMnemonic)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }

                if (recivedMnemonic != Mnemonic.LKS)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }

                // The line type is the second dash sub-field of comma field 1. A missing field
                // leads to an exception rather than a skipped entry.
                var lineKeyField = response?.Unchain(",")?.ElementAt(1);
                var tmp = lineKeyField?.Unchain("-")?.ElementAt(1);
                lineType.Add(int.Parse(tmp));

                // 拡張回線キーランプデータの欄を解析する
                var tmp1 = lineKeyField.Unchain("-").ElementAt(13);

                // Values above 2 become 0. For example, "5" is stored as 0, while "1" and "2" are
                // kept. The field must parse as an integer, or int.Parse throws.
                if (int.Parse(tmp1) > 2) { tmp1 = "0"; }

                customizedConfigs.Add(int.Parse(tmp1));
                // 応答する
                results.Add(response);
            }

            return new ActionResult(true)
            {
                Contents = new LineKeyLampResult(lineType, customizedConfigs, results),
            };
        };

        /// <summary>
        /// 回線キーランプデータを設定する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, ActionResult> AnalyzeWriteLineKeyLampResponse = (responses) =>
        {
            // 受信データがない場合は、処理を中止する
            if (responses.Count() == 0)
            {
                // An empty reply set is treated as a failed write.
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.ReadWriteFail),
                };
            }

            // Only the mnemonic of each reply is checked; its content is ignored. Any one non-LKS
            // reply fails the whole step.
            foreach (var result in responses)
            {
                var checkResponseResult = result.Unwrap();

                var isExistMnemonic = checkResponseResult.Item1;
                var recivedMnemonic = checkResponseResult.Item2;

                if (!isExistMnemonic)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }

                if (recivedMnemonic != Mnemonic.LKS)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }
            }

            return new ActionResult(true);
        };

        /// <summary>
        /// AT応答を設定する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, ActionResult> AnalyzeWriteAteResponse = (responses) =>
        {
            // 受信データがない場合は、処理を中止する
            if (responses.Count() == 0)
            {
                // With no replies there is nothing to confirm, so the write counts as failed.
                return new ActionResult(false, null)
                {
                    Contents = new MessageResult<string>(Resources.ReadWriteFail),
                };
            }

            // Success only requires every reply to come back as ATE; its payload is not compared
            // with what was sent.
            foreach (var result in responses)
            {
                var checkResponseResult = result.Unwrap();

                var isExistMnemonic = checkResponseResult.Item1;
                var recivedMnemonic = checkResponseResult.Item2;

                if (!isExistMnemonic)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }

                if (recivedMnemonic != Mnemonic.ATE)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new MessageResult<string>(Resources.ReadWriteFail),
                    };
                }
            }

            return new ActionResult(true);
        };

        public CommandParser1080()
        {
            // The read sequence runs steps 1–6. Steps 5 and 6 rely on the TEN from step 1 and the
            // terminal type from step 3 being present in commandArgs.
            _readCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // 内線番号から端末番号(TEN)を取得するコマンドを作成する
                { "1", MakeReadSourceExtensionNumberCommand},
                // Web設定の可否を取得するコマンドを作成する
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand},

                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand},

                { "4", MakeReadPhonebookPhonebookRegisteredNumberOfDigitsCommand},

                // AT回線キーランプ設定を取得するコマンドを作成する
                { "5", MakeReadAteCommand},
                // 回線キーランプ点灯パターンを取得するコマンドを作成する
                { "6", MakeReadLineKeyLampCommand},
            };

            // Step 3's reply is analyzed as an SDR terminal-type reply, which also applies the
            // view-1080 check. Step 4 uses the inherited signal-number analyzer.
            _readResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                // 端末番号(TEN)の応答を解析する
                { "1", ParseReadExtensionNumberResult},
                // Web設定の可否の応答を解析する
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult},
                // ターミナルタイプ拡張情報を解析する
                { "3", AnalyzeReadTerminalTypeExtResponse},

                { "4", ParseReadSignalNumberResult},

                // AT応答の応答を解析する
                { "5", AnalyzeAteResponse},
                // 回線キーランプ応答を解析する
                { "6", AnalyzeReadLineKeyLampResponse},
            };

            // The write sequence first reads the TEN, the Web-setting permission and the extended
            // type again, so the model check runs before anything is written.
            _writeCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // 内線番号から端末番号(TEN)を取得するコマンドを作成する
                { "1", MakeReadSourceExtensionNumberCommand},
                // Web設定の可否を取得するコマンドを作成する
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand},
                // ターミナルタイプ拡張情報を取得するコマンドを作成する
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand},

                // AT応答を設定するコマンドを作成する
                { "4", MakeWriteAteCommand},
                // 回線キーランプデータを設定するコマンドを作成する
                { "5", MakeWriteLineKeyLampCommand},
            };

            // Write steps 1–3 reuse the read analyzers, so an unsupported or invalid terminal type
            // fails at step 3 before the ATE and LKS writes are built.
            _writeResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                // 端末番号(TEN)の応答を解析する
                { "1", ParseReadExtensionNumberResult},
                // Web設定の可否の応答を解析する
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult},
                // ターミナルタイプ拡張情報の応答を解析する
                { "3", AnalyzeReadTerminalTypeExtResponse},

                // AT応答を設定する
                { "4", AnalyzeWriteAteResponse},
                // 回線キーランプデータを設定する
                { "5", AnalyzeWriteLineKeyLampResponse},
            };
        }
    }
}
