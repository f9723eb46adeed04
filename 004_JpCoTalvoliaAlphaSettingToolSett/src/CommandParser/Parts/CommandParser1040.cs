/*
 * Builds the commands and response analyzers for the 1040 setting screen, and registers them in
 * four tables keyed by function number: read commands, read results, write commands and write
 * results. Each builder turns the action and command arguments into CommandRequestBox lists of
 * commands. The analyzer with the same key checks the device responses and returns an ActionResult
 * that either carries typed contents or a failure message. Several entries come from the base
 * parser, and the line-key builder depends on the command arguments already holding the terminal
 * type under key "3".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 1040のCommnadParserクラス
    /// </summary>
    internal class CommandParser1040 : BaseCommandParser
    {
        /// <summary>
        /// 回線キータイプ読込コマンドを作成する
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadLineKeyTypeCommand =
            (actionArgs, commandArgs) =>
        {
            // Both argument entries must be present, because the dictionary indexer throws when a
            // key is missing. The line-key count comes from the terminal type stored under entry
            // "3", not from the device.
            var tenNum = commandArgs["1"].GetValue<string>("TEN");
            var LineKeyQty = commandArgs["3"].GetValue<Constant.TerminalType>("TerminalTypeForCommand").GetLineKeyQuantity();

            List<string> cmds = new List<string>();

            // Builds one LKS request per line key, numbered from 1. For example, a terminal type
            // with 3 line keys gives requests for (tenNum, 1), (tenNum, 2) and (tenNum, 3), each
            // joined with ",". A quantity of zero gives an empty command list.
            for (int i = 0; i < LineKeyQty; i++)
            {
                cmds.Add((tenNum, i + 1).Chain(",").WrapWith(Mnemonic.LKS));
            }

            // All of the per-key requests go into a single box with IgnoreError false, so the
            // analyzer for key "5" gets one response for each key.
            return new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = cmds
                }
            };
        };

        //ターミナルタイプ仕様
        //  実機としての動作
        //   送信		<STX>(実行許可要求) TEN,156(DataID)<ETX>(BCC)
        //
        //   正常応答	<STX>(送信完了通知) 156(DataID)-SDR(変数種)-000(変数番号)-0(データ数)-1048(端末仕様)<ETX>(BCC)
        //   エラー応答	<STX>(エラー通知訂正要求) ComErr<ETX>(BCC)
        //   エラー応答	<STX>(エラー通知要求) ErrMsg#xxx(エラー番号はxxx)<ETX>(BCC)
        /// <summary>
        /// ターミナルタイプ読込結果を解析する
        /// </summary>
        protected readonly Func <IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeExtResponse = responses => 
        {
            // These defaults are only overwritten on the success path.
            string terminalTypeAbbr = string.Empty;
            Constant.TerminalType terminalMode = Constant.TerminalType.Undefined;

            // An empty response set is reported as a read/write failure, not as an invalid
            // terminal type.
            if(responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.ReadWriteFail)
                };
            }
            // Unwrap yields a triple of success flag, mnemonic and value. Only the first response
            // is examined, and any further responses are ignored.
            var parsedResponse = responses.FirstOrDefault().Unwrap();
            var isRight = parsedResponse.Item1;
            var mnemonic = parsedResponse.Item2;
            var value = parsedResponse.Item3;
            if (!isRight)
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.ReadWriteFail)
                };
            }

            // A bad flag or a wrong mnemonic is treated as a communication failure
            // (ReadWriteFail). An empty or unknown value is reported as TerminalTypeIsInvalid, so
            // the caller can tell the two cases apart.
            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.ReadWriteFail)
                };
            }

            if (string.IsNullOrEmpty(value))
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // The value is hex text. It is parsed to uint and mapped to a TerminalType, and a code
            // with no defined type is rejected here before it can be used.
            if (!value.ParseHex<uint>().ToTerminalType().IsExist())
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // The same conversion is repeated to get both the enum and its short name for display.
            terminalMode = value.ParseHex<uint>().ToTerminalType();
            terminalTypeAbbr = value.ParseHex<uint>().ToTerminalType().ToName();

            // A defined type can still be refused when it cannot be used on the "1040" view.
            if (!terminalMode.CanUseOnView("1040"))
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // On success the contents hold the abbreviation first and the enum second.
            return new ActionResult(true)
            {
                Contents = new DoubleInformationContents<string, Constant.TerminalType>
                    (terminalTypeAbbr, terminalMode)
            };
        };


        //回線キータイプ仕様書(json)
        //  Mnemonic
        //(×)LRKY	文字列　5段
        //(×)LRKA	文字列　12段
        //  LRKT(新規追加 バージョン1.3.0)→ LKS
        //  DataExample LKSコマンド 回線キー(LK)フォーマットタイプ取得(読込のみ)

        /// <summary>
        /// 回線キータイプ読込結果を解析する
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadLineKeyTypeResponse = responses =>
        {
            // Unlike the other analyzers, an empty response set here reports
            // TerminalTypeIsInvalid.
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            List<int> lineKeyTypeList = new List<int>();
            // Responses are handled in order. The first bad flag or non-LKS mnemonic aborts the
            // whole read, and any types already collected are dropped.
            foreach (var response in responses.Select((item, idx) => (item, idx)))
            {
                var parsedResponse = response.Item1.Unwrap();
                var isRight = parsedResponse.Item1;
                var mnemonic = parsedResponse.Item2;
                var value = parsedResponse.Item3;
                if (!isRight)
                {
                    return new ActionResult(false)
                    {
                        Contents = new InformationContents<string>(Resources.ReadWriteFail)
                    };
                }

                if (mnemonic != Mnemonic.LKS)
                {
                    return new ActionResult(false)
                    {
                        Contents = new InformationContents<string>(Resources.ReadWriteFail)
                    };
                }

                // The type number is the element at index 1 after Unchain on ",", then again at
                // index 1 after Unchain on "-". It must parse as an int. The list keeps one entry
                // per response, in response order.
                var lkNum = value?.Unchain(",")?.ElementAt(1)?.Unchain("-")?.ElementAt(1);
                lineKeyTypeList.Add(int.Parse(lkNum));
            }

            // The read succeeds if at least one key type, cast through byte to LineKeyType, is in
            // TypeAllowSettings. The byte cast keeps only the low 8 bits, so 258 would be checked
            // as 2. The full list is returned, including types that are not allowed, so index
            // positions still line up with the keys.
            if (lineKeyTypeList.Where(t => Constant.TypeAllowSettings.Contains((Constant.LineKeyType)(byte)t)).ToList().Count == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.ValidLineKeyISNothingOnSpecifiedTerminal)
                };
            }

            return new ActionResult(true)
            {
                Contents = new AlphaToneLineKeyIndexes<List<int>>(lineKeyTypeList)
            };
        };


        /// <summary>
        /// 自動捕捉の設定値を取得するコマンドを作る
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadAutoCaptureCommand =
            (actionArgs, commandArgs) =>
        {
            // The terminal is addressed by the TEN value from argument entry "1", the same as in
            // the other builders here.
            var tenNum = commandArgs["1"].GetValue<string>("TEN");

            // The read request uses the leading fields 156, 10 and TEN with SDR and 811. The write
            // builder uses the same leading fields and 811 with SDW, so both target the same
            // setting.
            string command = (156, 10, tenNum).Chain(",").WrapWith(Mnemonic.SDR, 811);

            return new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = BuilderExtension.Container(new[] { command })
                }
            };
        };

        /// <summary>
        /// 自動捕捉の値取得結果を解析する
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadAutoCaptureResponse = responses =>
        {
            // This list stays empty only if no response reaches the conversion step. In practice
            // any failure returns early, so a success always passes through the conversion.
            List<int> bytes = new List<int>();
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.ReadWriteFail)
                };

            }
            // Every response must pass both checks. One failure rejects the whole read.
            foreach (var response in responses)
            {
                var parsedResponse = response.Unwrap();
                var isRight = parsedResponse.Item1;
                var mnemonic = parsedResponse.Item2;
                var value = parsedResponse.Item3;
                if (!isRight)
                {
                    return new ActionResult(false)
                    {
                        Contents = new InformationContents<string>(Resources.ReadWriteFail)

                    };
                }

                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false)
                    {
                        Contents = new InformationContents<string>(Resources.ReadWriteFail)
                    };
                }

                // ToDecFromLinedUpHex turns the hex text of the value into the int list that
                // becomes the capture orders on success.
                bytes = value.ToDecFromLinedUpHex() as List<int>; // 複数行対応
            }

            return new ActionResult(true)
            {
                Contents = new AlphaToneAutoCaptureOrders<List<int>>(bytes)
            };
        };

        /// <summary>
        /// 自動捕捉の値を設定するコマンドを作る
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteAutoCaptureCommand =
            (actionArgs, commandArgs) =>
        {
            // The orders come from the action argument "LineKeyCaptureOrders". Each value goes
            // through ToHex(2), and the pieces are joined with an empty separator into one payload
            // field.
            var tenNum = commandArgs["1"].GetValue<string>("TEN");
            var autoCaptureBase64 = actionArgs.GetValue<List<int>>("LineKeyCaptureOrders").Select(x => x.ToHex(2)).Chain("");

            // The payload is appended after 156, 10 and TEN, then wrapped as SDW with 811.
            string command = (156, 10, tenNum, autoCaptureBase64).Chain(",").WrapWith(Mnemonic.SDW, 811);

            return new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = BuilderExtension.Container(new[] { command })
                }
            };
        };
        // 仕様書
        //  実機→こちら
        //	送信           <STX> (実行許可要求) TEN,156(DataID)<ETX>(BCC)
        //	正常応答       <STX> (送信完了通知) 156(DataID),SDR(変数種),000(変数番号),00(データ数),<ETX>(BCC)
        //	正常応答       <STX> (送信完了通知) 156(DataID),SDR(変数種),000(変数番号),00(データ数),<ETX>(BCC) ========  自動捕捉番号が無い場合
        //	異常応答       <STX> (送信完了通知) Host ERR#24 <ETX>(BCC)
        //	異常応答       <STX> (送信完了通知) ErrMsg#014 ←条件が違う場合

        //  受けた側
        //	送信       <STX> (実行許可要求) TEN,156(DataID),SDW(変数種),000(変数番号),00000000000000000000000000000000000000000000000000000000000000000000,<ETX>(BCC)
        //	正常応答   <STX> (実行許可訂正要求) TEN,156(DataID)<ETX>(BCC)
        //	正常応答   <STX> (実行許可訂正要求) TEN,156(DataID),SDW(変数種),000(変数番号),00,<ETX>(BCC)
        //  正常応答   <STX> (保存許可訂正要求) TEN,156(DataID)<ETX>(BCC)  ←仕様の∞の回数不明
        //  正常応答   <STX> (保存許可訂正要求) TEN,156(DataID),SDW(変数種),000(変数番号),00,<ETX>(BCC)
        //	異常応答   <STX> (送信完了通知) Host ERR#024 <ETX>(BCC)
        //	異常応答   <STX> (送信完了通知) onDataID <ETX>(BCC)
        //	異常応答   <STX> (送信完了通知) ErrMsg#xxx <ETX>(BCC)←条件が違う場合(xxxは番号・未確認)
        
        
        //自動捕捉の値の設定結果を解析する
        /// <summary>
        /// 自動捕捉設定結果を解析する
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteAutoCaptureResponse = responses =>
        {
            // With no responses there is nothing to confirm, so the write is reported as failed.
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new InformationContents<string>(Resources.ReadWriteFail)
                };
            }
            // Only the flag and the mnemonic are checked, and the returned value is not read.
            // Every response must be an SDW echo for the write to count as done.
            foreach (var response in responses)
            {
                var parsedResponse = response.Unwrap();
                var isRight = parsedResponse.Item1;
                var mnemonic = parsedResponse.Item2;
                if (!isRight)
                {
                    return new ActionResult(false)
                    {
                        Contents = new InformationContents<string>(Resources.ReadWriteFail)
                    };
                }

                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false)
                    {
                        Contents = new InformationContents<string>(Resources.ReadWriteFail)
                    };
                }
            }

            // A successful write carries no contents.
            return new ActionResult(true);
        };


        /// <summary>
        /// 端末名称の読出結果を解析する。名称は基底の解析で読み、TerminalName で返す。
        /// </summary>
        private ActionResult AnalyzeReadTerminalNameResponse(IEnumerable<string> responses)
        {
            // When the base parse fails, its result is returned unchanged, message included.
            // Otherwise the value it stored under "telephoneNumber" is republished as the
            // TerminalName property of an anonymous object.
            var result = ParseReadSignalNumberResult(responses);
            return !result.Result ? result : new ActionResult(true, new
            {
                TerminalName = result.GetValue<string>("telephoneNumber"),
            });
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser1040() : base()
        {

            // 各機能の読込命令の作成関数
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {"1", MakeReadSourceExtensionNumberCommand },
                {"2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                {"3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                {"4", MakeReadPhonebookPhonebookRegisteredNumberOfDigitsCommand },
                {"5", MakeReadLineKeyTypeCommand },
                {"6", MakeReadAutoCaptureCommand }
            };

            // 各機能の読込結果の解析関数
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {"1", ParseReadExtensionNumberResult },
                {"2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                {"3", AnalyzeReadTerminalTypeExtResponse },
                {"4", AnalyzeReadTerminalNameResponse },
                {"5", AnalyzeReadLineKeyTypeResponse },
                {"6", AnalyzeReadAutoCaptureResponse }
            };


            // 各機能の書込命令の作成関数
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {"1", MakeReadSourceExtensionNumberCommand },
                {"2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                {"3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                {"4", MakeWriteAutoCaptureCommand }
            };

            // Keys "1" to "3" share the extension-number, Web-setting and terminal-type analyzers
            // with the read table, so a write action also re-checks that the terminal type is valid
            // for this screen. Write key "4" must stay paired with key "4" in the write command table.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {"1", ParseReadExtensionNumberResult },
                {"2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                {"3", AnalyzeReadTerminalTypeExtResponse },
                {"4", AnalyzeWriteAutoCaptureResponse }
            };

        }
    }
}
