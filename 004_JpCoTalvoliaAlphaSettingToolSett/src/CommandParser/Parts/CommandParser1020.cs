/*
 * Builds device command requests and reads their replies for the 1020 system, for read, write and
 * copy operations. The constructor fills six base-class tables that map step keys "1" to "6" to
 * command builders and to response analyzers, pairing builders and analyzers under the same key.
 * Builders return one CommandRequestBox with IgnoreError false that holds SDR or LKS mnemonic
 * commands. Analyzers unwrap each reply into an ok flag, a mnemonic and an argument string, then
 * return an ActionResult that holds either an error message resource or the parsed values. The
 * copy terminal-type builder stores the source terminal type in an instance field that the copy
 * analyzer later compares against, so on one instance that builder must run before that analyzer.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using static Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants.Constant;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 1020の通信モジュールを操作する.
    /// システム名	： 1020
    /// </summary>
    class CommandParser1020 : BaseCommandParser
    {
        /// <summary>
        /// Terminal type of the copy source, taken from actionArgs by
        /// MakeReadTerminalTypeCommandForCopy. AnalyzeCopyTerminalTypeExtResponse compares its line
        /// key count with the count of the type read back, so before the builder runs the
        /// comparison uses the field's default value.
        /// </summary>
        private TerminalType _originTerminalType;

        /// <summary>
        /// Copy step 3 builder: it takes the extension number TEN from commandArgs["1"], keeps the
        /// source terminal type for the later analysis, and issues one SDR 136 request whose
        /// arguments are 1, 1 and the extension, joined with commas.
        /// </summary>
        protected IEnumerable<CommandRequestBox> MakeReadTerminalTypeCommandForCopy(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            var extensionNumber = commandArgs["1"].GetValue<string>("TEN");
            // Kept in a field rather than returned, because the analyzer paired with this builder
            // receives only the responses.
            _originTerminalType = actionArgs.GetValue<TerminalType>("TerminalTypeForCommand");

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false, //エラーを見逃さず処理を中断する。
                    Commands = BuilderExtension.Container(new[]
                    {
                        //端末種別を読み出す
                        (1, 1, extensionNumber).Chain(",").WrapWith(Mnemonic.SDR, 136)
                    })
                }
            };
        }

        /// <summary>
        /// [取得]ボタンを押下して発行した端末種別拡張読み出しコマンドの戻り値を解析する
        /// </summary>
        /// <param name="responses"></param>
        /// <returns></returns>
        protected ActionResult AnalyzeReadTerminalTypeExtResponse(IEnumerable<string> responses)
        {
            var terminalTypeText = string.Empty;
            var terminalType = TerminalType.Undefined;

            //レスポンスが空の場合→端末種別を読み出せず
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            // Only the first response is examined and any further ones are ignored; it is
            // deconstructed into the ok flag, the mnemonic and the argument text.
            var (isResponseOk, mnemonic, args) = responses.FirstOrDefault().Unwrap();

            // レスポンスがOK→端末種別を読み出し成功
            // レスポンスがNG→端末種別を読み出せない
            if (!isResponseOk)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            // 戻りコードのチェック （受信したメッセージ（から、電話機情報 SDR（ポートNo1（外線１，ポートNo.２（外線２）
            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            //取得した値が空の場合→①取得した端末種別が不明（①、②共通）
            if (string.IsNullOrEmpty(args))
            {
                // An empty payload after a good SDR reply means the terminal type is unknown, so
                // this reports TerminalTypeIsInvalid rather than the ReadWriteFail used for reply
                // failures.
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            //未定義の端末種別が取得できたら、エラー
            if (!args.ParseHex<uint>(Endian.Big).ToTerminalType().IsExist())
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // The hex text is read big-endian into a uint and mapped to a TerminalType; this
            // repeats the conversion made for the IsExist check, so both steps see the same value.
            terminalType = args.ParseHex<uint>(Endian.Big).ToTerminalType();
            terminalTypeText = terminalType.ToName();

            //端末種別が存在したが対応外の場合→①対応外の端末種別（①、②共通）
            if (!terminalType.CanUseOnView("1020"))
            {
                // A known type that CanUseOnView rejects for "1020" fails with the same message as
                // an unknown one.
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // On success the contents carry both the display name from ToName and the TerminalType
            // itself.
            return new ActionResult(true)
            {
                Contents = new ActionOkResult<string, TerminalType>(terminalTypeText, terminalType)
            };
        }

        /// <summary>
        /// [コピー]ボタンを押下して発行した端末種別読み出しコマンドの戻り値を解析する
        /// </summary>
        /// <param name="responses"></param>
        /// <returns></returns>
        protected ActionResult AnalyzeCopyTerminalTypeExtResponse(IEnumerable<string> responses)
        {
            var terminalTypeInText = string.Empty;
            var terminalType = TerminalType.Undefined;

            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            // As in the read analyzer, only the first response counts, and the same four early
            // checks come before the copy-specific one.
            var (isResponseOk, mnemonic, terminalTypeInTextTemp) = responses.FirstOrDefault().Unwrap();

            // レスポンスがOK→端末種別を読み出し成功
            // レスポンスがNG→端末種別を読み出せない
            if (!isResponseOk)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            // 戻りコードのチェック （受信したメッセージ（から、電話機情報 SDR（ポートNo1（外線１，ポートNo.２（外線２）
            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            //取得した値が空の場合→①取得した端末種別が不明（①、②共通）
            if (string.IsNullOrEmpty(terminalTypeInTextTemp))
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            //端末種別の取得に失敗したらエラー
            if (!terminalTypeInTextTemp.ParseHex<uint>(Endian.Big).ToTerminalType().IsExist())
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            terminalType = terminalTypeInTextTemp.ParseHex<uint>(Endian.Big).ToTerminalType();
            terminalTypeInText = terminalType.ToName();

            // Source and destination must have the same line key count for the copy. For example,
            // a source type with 4 keys and a destination type with 6 fails even when both types
            // are allowed on the 1020 view.
            var originLineKeyQuantity =
                _originTerminalType.GetLineKeyQuantity();
            var lineKeyQuantity =
                terminalType.GetLineKeyQuantity();

            //対応外の端末種別、またはコピー元と回線キー数が違うならエラーにする
            if (!terminalType.CanUseOnView("1020") || (originLineKeyQuantity != lineKeyQuantity))
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            return new ActionResult(true)
            {
                Contents = new ActionOkResult<string, TerminalType>(terminalTypeInText, terminalType)
            };
        }

        //1020の音名称 読出し
        private readonly Func<
        ActionArgs,
        IDictionary<string, CommandArgs>,
        IEnumerable<CommandRequestBox>> MakeReadSoundNameCommand =
        (actionArgs, commandArgs) =>
        {
            // This ignores both arguments and always issues the same single SDR 145 request with
            // the comma-joined arguments 8, "1-8" and 1. It is a field-initialized delegate, and
            // C# field initializers may not refer to this, so it cannot touch instance state; the
            // same holds for the delegate fields below.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false, //エラーを見逃さず処理を中断する。
                    Commands = BuilderExtension.Container(new[]
                    {
                        //通話中、着信１～４
                        (8, "1-8", 1).Chain(",").WrapWith(Mnemonic.SDR, 145)
                    })
                }
            };
        };

        //1020の回線キー 読出し
        private readonly Func<
        ActionArgs,
        IDictionary<string, CommandArgs>,
        IEnumerable<CommandRequestBox>> MakeReadLineKeySoundCommand =
        (actionArgs, commandArgs) =>
        {
            //外線番号
            var extensionNumber = commandArgs["1"].GetValue<string>("TEN");

            //コピー元となるTerminalType
            var terminalType =
                commandArgs["3"].GetValue<TerminalType>("TerminalTypeForCommand");

            //回線キーの個数
            var quantity = terminalType.GetLineKeyQuantity();

            //回線キー番号リスト
            var keyNumbers = new List<string>();

            //回線キー番号は1～quantity
            for (int i = 0; i < quantity; i++)
            {
                // Issues one LKS request per line key, numbered from 1: for a type with 3 keys and
                // extension "201" the arguments are "201",1 then "201",2 then "201",3. A quantity
                // of 0 gives an empty command list. The terminal type here comes from
                // commandArgs["3"], not from actionArgs as in the copy builder.
                keyNumbers.Add((extensionNumber, (i + 1)).Chain(",").WrapWith(Mnemonic.LKS));
            }

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false, //エラーを見逃さず処理を中断する。
                    Commands = keyNumbers
                }
            };
        };

        //1020の回線キー書込み
        private readonly Func<
        ActionArgs,
        IDictionary<string, CommandArgs>,
        IEnumerable<CommandRequestBox>> MakeWriteLineKeySoundCommand =
        (actionArgs, commandArgs) =>
        {
            //外線番号
            var ten = commandArgs["1"].GetValue<string>("TEN");

            //回線キー
            var soundNumbers = actionArgs
                                    .GetValue<List<int>>("SoundNumberOfLineKeys");

            // 装置から受信した回線キーのうち種別が1～4のものだけを分解してリスト化する

            var keyNumbers = actionArgs
                                .GetValue<List<string>>("ReceivedCommandParamsOfLineKeys")
                                .Where(res =>
                                {
                                    // Keeps only entries whose dash element 1 inside comma field 1
                                    // parses to 1 through 4. An entry with fewer fields makes
                                    // ElementAt throw instead of being skipped.
                                    var keyType = res.Unchain(",")
                                                     .ToList()
                                                     .ElementAt(1)
                                                     .Unchain("-")
                                                     .ElementAt(1)
                                                     .ParseDec<byte>();

                                    if (keyType >= 1 && keyType <= 4)
                                    {
                                        return true;
                                    }

                                    return false;
                                })
                                .ToList()
                                .Select(x =>
                                {
                                    // convert is the dash-separated field that supplies the key
                                    // number (element 0) and the value read into key (element 5).
                                    var convert = x.Unchain(",")
                                                   .ToList()
                                                   .ElementAt(1);

                                    // The starting text is the received entry, with ten passed for
                                    // position 0 of the comma fields, so each command is addressed
                                    // with the extension from commandArgs["1"].
                                    string result = StringConvertExtension.ReplaceWithDelimiters(x, ten, 0, new[] { ","});
                                    // Element 0 of the dash list is the line key number. It is
                                    // used as a 1-based index into soundNumbers, which holds one
                                    // tone per line key in key order, as the read returns them.
                                    var type = convert.Unchain("-")
                                                      .ElementAt(0);
                                    var key = convert.Unchain("-")
                                                     .ElementAt(5);

                                    //key==0の場合、着信音が未選択なら1で初期化
                                    if (byte.Parse(key) == 0)
                                    {
                                        // There are four cases, set by key and by s =
                                        // soundNumbers[type - 1]. Key 0 and s 0 writes "1" at
                                        // position 9. Key 0 and s non-zero writes s at 9 and "7"
                                        // at 6. Key non-zero and s 0 writes "1" at 9 and "0" at 6.
                                        // Key non-zero and s non-zero writes only s at 9. For
                                        // example, type "2", key "0" and soundNumbers [3, 5] give
                                        // 5 at 9 and 7 at 6. A type of "0", or one larger than
                                        // soundNumbers.Count, throws ArgumentOutOfRangeException.
                                        if (soundNumbers[int.Parse(type) - 1] == 0)
                                            result = result.ReplaceWithDelimiters("1", 9, new[] { ",", "-" });
                                        else
                                        {
                                        result = result.ReplaceWithDelimiters(
                                            $"{soundNumbers[int.Parse(type) - 1]}", 9, new[] { ",", "-" })
                                            .ReplaceWithDelimiters("7", 6, new[] { ",", "-" });
                                        }
                                    }
                                    else
                                    {
                                        // With a non-zero key and a tone selected, position 6 is
                                        // left as received.
                                        if (soundNumbers[int.Parse(type) - 1] == 0)
                                        result = result.ReplaceWithDelimiters("1", 9, new[] { ",", "-" })
                                                                              .ReplaceWithDelimiters("0", 6, new[] { ",", "-" });
                                        else
                                            result = result.ReplaceWithDelimiters(
                                            $"{soundNumbers[int.Parse(type) - 1]}", 9, new[] { ",", "-" });
                                    }

                                    return result;
                                })
                                .ToList();

            // Each kept entry becomes one LKS command; if no entry has a type of 1 to 4, the box
            // carries no commands.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false, //エラーを見逃さず処理を中断する。
                    Commands = keyNumbers.Select(x => x.WrapWith(Mnemonic.LKS))
                }
            };
        };

        //1020の音名称読み出し返り値解析
        private readonly Func<IEnumerable<string>, ActionResult>
        AnalyzeReadSoundNameResponse =
        responses =>
        {
            //レスポンスが空の場合→回線キーを読み出せない
            if (responses.Count() == 0)
            {
                // An empty reply list fails before the loop, so the OK result below always follows
                // at least one checked response.
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            // This is overwritten on each pass, so the result holds only the names from the last
            // response, although every response must still be OK with mnemonic SDR.
            List<string> maybeSoundNames = default;
            foreach (var res in responses)
            {
                var (isResponseOk, mnemonic, args) = res.Unwrap();

                // レスポンスがOK→回線キーを読み出し成功
                // レスポンスがNG→回線キーを読み出せない
                if (!isResponseOk)
                {
                    return new ActionResult(false)
                    {
                        Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                    };
                }

                // 戻りコードのチェック 
                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false)
                    {
                        Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                    };
                }

                // Names are separated by "/"; each is decoded with FromSJISCodes, stripped of NUL
                // characters and trimmed, so a decoded "ABC\0\0 " becomes "ABC". A null args
                // leaves the list null, and that null is returned inside the OK result.
                maybeSoundNames = args?.Unchain("/")
                                       ?.Select(x => x.FromSJISCodes().Replace("\0", "").Trim())
                                       ?.ToList();
            }

            return new ActionResult(true)
            {
                Contents = new ActionOkResult<List<string>>(maybeSoundNames)
            };
        };

        //1020の回線キー読み出し返り値解析
        private readonly Func<IEnumerable<string>, ActionResult>
        AnalyzeReadLineKeySoundResponse =
        responses =>
        {
            //レスポンスが空の場合→回線キーを読み出せない
            if (responses.Count() == 0)
            {
                // Unlike the other analyzers, an empty reply list reports TerminalTypeIsInvalid
                // here.
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // The three lists gain one entry per response and stay index-aligned: entry i of each
            // list describes response i.
            var typeBytes = new List<int>();
            var lineKeyBytes = new List<int>();
            var keyNumbers = new List<string>();
            foreach (var (res, idx) in responses.Select((item, idx) => (item, idx)))
            {
                var (isResponseOk, mnemonic, args) = res.Unwrap();

                // レスポンスがOK→回線キーを読み出し成功
                // レスポンスがNG→回線キーを読み出せない
                if (!isResponseOk)
                {
                    return new ActionResult(false)
                    {
                        Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                    };
                }

                // 戻りコードのチェック 
                if (mnemonic != Mnemonic.LKS)
                {
                    return new ActionResult(false)
                    {
                        Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                    };
                }

                // The line key type is dash element 1 inside comma field 1, the same field
                // MakeWriteLineKeySoundCommand filters on.
                var param = args?.Unchain(",")
                                 ?.ElementAt(1)
                                 ?.Unchain("-")
                                 ?.ElementAt(1);
                typeBytes.Add(int.Parse(param));

                //回線キーの状態(0:表示, 1:非表示)
                var isVisible = args?.Unchain(",")
                .ElementAt(1)
                .Unchain("-")
                .ElementAt(5);

                //回線キーで選択されている着信音
                var maybeLineKeySound = args?.Unchain(",")
                                        .ElementAt(1)
                                        .Unchain("-")
                                        .ElementAt(8);
                // A "0" in dash element 5 forces the reported tone to 0, and so does any tone
                // above 24. For example, element 5 "1" with tone "30" gives 0, and with tone "12"
                // gives 12.
                if (isVisible.Equals("0"))
                {
                    maybeLineKeySound = "0";
                }
                
                if(int.Parse(maybeLineKeySound) > 24)
                {
                    maybeLineKeySound = "0";
                }

                lineKeyBytes.Add(int.Parse(maybeLineKeySound));
                // The raw argument text is kept as is, in the comma and dash layout that the write
                // builder parses.
                keyNumbers.Add(args);
            }

            //条件
            //①送信した回線キー番号に対応する回線キー種別が1から4の数字以外(未設定)
            if (typeBytes.Where(t => TypeAllowSettings.Contains(((LineKeyType)(Int16)((byte)t)))).ToList().Count == 0)
            {
                // This fails only when no response has a type in TypeAllowSettings, so one allowed
                // key is enough. Each type is cast to byte before the LineKeyType conversion, so a
                // value such as 257 is checked as 1.
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ValidLineKeyISNothingOnSpecifiedTerminal)
                };
            }
            // The contents hold type codes, tone numbers and raw arguments, in that order.
            return new ActionResult(true)
            {
                Contents = new ActionOkResult<List<int>, List<int>, List<string>>(typeBytes, lineKeyBytes, keyNumbers)
            };
        };

        //1020のの回線キー書き込み返り値解析
        private readonly Func<IEnumerable<string>, ActionResult>
        AnalyzeWriteLineKeySoundResponse =
        responses =>
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                };
            }

            // Every response must be OK with mnemonic LKS; the first one that is not ends the
            // check with ReadWriteFail.
            foreach (var response in responses)
            {
                var (isResponseOk, mnemonic, _) = response.Unwrap();

                // レスポンスがOK→回線キーを書き込み成功
                // レスポンスがNG→回線キーを書き込み失敗
                if (!isResponseOk)
                {
                    return new ActionResult(false)
                    {
                        Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                    };
                }

                // 戻りコードのチェック 
                if (mnemonic != Mnemonic.LKS)
                {
                    return new ActionResult(false)
                    {
                        Contents = new ActionErrorResult<string>(Resources.ReadWriteFail)
                    };
                }
            }

            // A successful write carries no contents.
            return new ActionResult(true);
        };

        public CommandParser1020()
        {
            // Field initializers run before this body, so the delegate fields used here are
            // already set. The tables are keyed by the strings "1" upward.
            _readCommandParsers = new Dictionary<string,
                                    Func<ActionArgs, IDictionary<string, CommandArgs>,
                                    IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadDestinationExtensionNumberCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeReadPhonebookPhonebookRegisteredNumberOfDigitsCommand },
                { "5", MakeReadSoundNameCommand },
                { "6", MakeReadLineKeySoundCommand }
            };
            // Key 3 pairs the phonebook signal-type builder above with the terminal type analyzer,
            // and keys 1 and 2 share one extension-number analyzer.
            _readResultParsers = new Dictionary<string,
                                    Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadExtensionNumberResult },
                { "3", AnalyzeReadTerminalTypeExtResponse },
                { "4", ParseReadSignalNumberResult },
                { "5", AnalyzeReadSoundNameResponse },
                { "6", AnalyzeReadLineKeySoundResponse }
            };
            // Write steps 1 to 3 reuse the read builders and analyzers; only step 4 writes,
            // through MakeWriteLineKeySoundCommand.
            _writeCommandParsers = new Dictionary<string,
                                     Func<ActionArgs, IDictionary<string, CommandArgs>,
                                     IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadDestinationExtensionNumberCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeWriteLineKeySoundCommand }
            };
            _writeResultParsers = new Dictionary<string,
                                    Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadExtensionNumberResult },
                { "3", AnalyzeReadTerminalTypeExtResponse },
                { "4", AnalyzeWriteLineKeySoundResponse }
            };
            // Compared with the read table, the copy table swaps the two extension reads,
            // destination first and then source. Step 3 uses the copy terminal-type builder, which
            // sets _originTerminalType for AnalyzeCopyTerminalTypeExtResponse under key 3 of
            // _copyResultParsers.
            _copyCommandParsers = new Dictionary<string,
                                    Func<ActionArgs, IDictionary<string, CommandArgs>,
                                    IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadDestinationExtensionNumberCommand },
                { "2", MakeReadSourceExtensionNumberCommand },
                { "3", MakeReadTerminalTypeCommandForCopy },
                { "4", MakeWriteLineKeySoundCommand }
            };
            _copyResultParsers = new Dictionary<string,
                                    Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadExtensionNumberResult },
                { "3", AnalyzeCopyTerminalTypeExtResponse },
                { "4", AnalyzeWriteLineKeySoundResponse }
            };
        }
    }
}
