/*
 * Builds the device command requests and parses their responses for the "1010" view, as numbered
 * steps stored in four lookup tables that the constructor fills. Reading runs steps "1" to "4":
 * extension number, Web setting flag, terminal type and then terminal name. Writing shares steps
 * "1" to "3", then writes the name with SDW and sends an ATE command. Each builder after step "1"
 * first checks the previous step's entry in commandArgs for a BusinessError value and returns no
 * request if one is set. The line number and terminal code come from earlier steps' entries, while
 * the action arguments supply only the extension number and the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <inheritdoc/>
    internal class CommandParser1010 : BaseCommandParser
    {
        /// <summary>
        /// 拡張番号取得コマンドを生成する。
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadExtensionNumberCommand =
        (actionArgs, commandArgs) =>
        {
            // ACTIONエリアから拡張番号を取得する
            var extensionNumber = actionArgs?.GetValue<string>("ExtensionNumber");

            // Builds one SDR request for record 0x191 from the dial-hex form of the extension
            // number joined with "1-4,1". No earlier step is checked, because this builder is
            // registered as step "1".
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // リクエストは1件なので常時false
                    IgnoreError = false,
                    // このメソッドはリクエストパートを返すメソッドのため、絶対に1件返る。
                    // SDR,0x191 @拡張番号,1-4,1
                    Commands = new[] {
                        (extensionNumber.ToDialHex(), "1-4,1").Chain(",").WrapWith(Mnemonic.SDR, 0x191)
                    }.Container()
                },
            };
        };

        /// <summary>
        /// Web設定値取得コマンドを生成する。
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadWebSettingCommand =
        (actionArgs, commandArgs) =>
        {
            // ビジネスエラーを含めた置数は1なので有効以外処理スキップ
            if (!string.IsNullOrEmpty(commandArgs["1"]?.GetValue<string>("BusinessError")))
            {
                // A non-empty BusinessError on step "1" yields an empty sequence, not null. The
                // indexer needs key "1" to be present; the null-conditional only covers a null
                // entry.
                return Enumerable.Empty<CommandRequestBox>();
            }

            // コマンド引数から回線番号を取り出す
            var LN = commandArgs["1"]?.GetValue<string>("TEN");

            // The line number from step "1"'s TEN value is passed unchanged, giving arguments like
            // "188,1,<LN>" for record 0x32B.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // リクエストは1件なので常時false
                    IgnoreError = false,
                    // このメソッドはリクエストパートを返すメソッドのため、絶対に1件返る。
                    // SDR,0x32B 188,1,LN @Web設定値
                    Commands = new[] {
                        ("188,1", LN).Chain(",").WrapWith(Mnemonic.SDR, 0x32B)
                    }.Container()
                },
            };
        };

        /// <summary>
        /// ACT状態取得コマンドを生成する。
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTerminalTypeCommand =
        (actionArgs, commandArgs) =>
        {
            // ビジネスエラーを含めた置数は2なので有効以外処理スキップ
            if (!string.IsNullOrEmpty(commandArgs["2"]?.GetValue<string>("BusinessError")))
            {
                // Skips when step "2", the Web-setting step, carries a BusinessError value. The
                // line number is still read from step "1".
                return Enumerable.Empty<CommandRequestBox>();
            }

            // コマンド引数から回線番号を取り出す
            var LN = commandArgs["1"]?.GetValue<string>("TEN");

            // Only this builder zero-pads the line number to three characters: "7" becomes "007"
            // and "1234" stays "1234". A null LN throws at PadLeft.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // リクエストは1件なので常時false
                    IgnoreError = false,
                    // このメソッドはリクエストパートを返すメソッドのため、絶対に1件返る。
                    // SDR,0x088 1,1,LN @ACT状態
                    Commands = new[] {
                        ("1,1", LN.PadLeft(3, '0')).Chain(",").WrapWith(Mnemonic.SDR, 0x088)
                    }.Container()
                },
            };
        };

        /// <summary>
        /// 名称取得コマンドを生成する。
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTerminalNameCommand =
        (actionArgs, commandArgs) =>
        {
            // ビジネスエラーを含めた置数は3なので有効以外処理スキップ
            if (!string.IsNullOrEmpty(commandArgs["3"]?.GetValue<string>("BusinessError")))
            {
                // Skips when step "3" has a BusinessError value. The terminal-type analyzer
                // returns business-error contents for an empty or disallowed type.
                return Enumerable.Empty<CommandRequestBox>();
            }

            // コマンド引数から回線番号を取り出す
            var LN = commandArgs["1"]?.GetValue<string>("TEN");

            // Uses the same record 0x088 as the terminal-type read, but with "2,29" instead of
            // "1,1" and with the line number unpadded.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // リクエストは1件なので常時false
                    IgnoreError = false,
                    // このメソッドはリクエストパートを返すメソッドのため、絶対に1件返る。
                    // SDR,0x088 2,29,LN @名称
                    Commands = new[] {
                        ("2,29", LN).Chain(",").WrapWith(Mnemonic.SDR, 0x088)
                    }.Container()
                },
            };
        };

        /// <summary>
        /// 名称設定コマンドを生成する。
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteTerminalNameCommand =
        (actionArgs, commandArgs) =>
        {
            // ビジネスエラーを含めた置数は3なので有効以外処理スキップ
            if (!string.IsNullOrEmpty(commandArgs["3"]?.GetValue<string>("BusinessError")))
            {
                // In the write flow this builder takes the place of the step "4" name read, so it
                // uses the same gate, step "3".
                return Enumerable.Empty<CommandRequestBox>();
            }

            // コマンド引数から回線番号を取り出す
            var LN = commandArgs["1"]?.GetValue<string>("TEN");

            // ACTIONエリアから拡張名称を取得し、SJIS変換する
            var extensionName = actionArgs?.GetValue<string>("ExtensionName");
            // A null or empty name becomes an empty string, so ToSJISCodes is called only on real
            // text. An empty name leaves the command ending in a bare comma, e.g. "2,29,<LN>,".
            extensionName = !string.IsNullOrEmpty(extensionName) ? extensionName.ToSJISCodes() : string.Empty;

            // IgnoreError is set to true here, unlike the read builders. The response is still
            // checked by AnalyzeWriteTerminalNameResponse.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // エラーは無視する
                    IgnoreError = true,
                    // このメソッドはリクエストパートを返すメソッドのため、絶対に1件返る。
                    // SDW,0x088 2,29,LN,$extensionName
                    Commands = new[] {
                        (("2,29", LN).Chain(",") + "," + extensionName).WrapWith(Mnemonic.SDW, 0x088)
                    }.Container()
                },
            };
        };

        /// <summary>
        /// ATE名称設定コマンドを生成する。
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteTerminalNameAteCommand =
        (actionArgs, commandArgs) =>
        {
            // ビジネスエラーを含めた置数は4なので有効以外処理スキップ
            if (!string.IsNullOrEmpty(commandArgs["4"]?.GetValue<string>("BusinessError")))
            {
                // Skips when step "4", which in the write flow is the name write, has a
                // BusinessError value.
                return Enumerable.Empty<CommandRequestBox>();
            }

            // コマンド引数から回線番号と端末コードを取り出す
            var LN = commandArgs["1"]?.GetValue<string>("TEN");
            // The terminal code comes from step "3"'s entry, while the line number still comes
            // from step "1".
            var terminalCode = commandArgs["3"]?.GetValue<string>("TerminalCode");

            // ACTIONエリアから拡張番号を取得する
            var extensionNumber = actionArgs?.GetValue<string>("ExtensionNumber");
            // Replace removes every '0' character, not only leading ones, so a dial-hex string
            // such as "1020" would become "12".
            extensionNumber = extensionNumber.ToDialHex().Replace("0", "");

            // Builds an ATE command with index 0. Its fields, joined by commas, are the line
            // number, the terminal code, empty padding fields, the stripped extension number and
            // more empty fields.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // エラーは無視する
                    IgnoreError = true,
                    // このメソッドはリクエストパートを返すメソッドのため、絶対に1件返る。
                    // LN,terminalCode,,,,,,,,,extensionNumber,,,,,,,,, @ATE装着
                    Commands = new[] {
                        (LN, terminalCode, ",,,,,,,,", extensionNumber, ",,,,,,,,").Chain(",").WrapWith(Mnemonic.ATE, 0)
                    }.Container()
                },
            };
        };

        /// <summary>
        /// 拡張番号取得コマンドの取得結果を解析する。
        /// </summary>
        /// <param name="responses">コマンド取得結果</param>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadExtensionNumberResponse =
        responses =>
        {
            // リクエスト件数チェック
            if (responses.Count() == 0)
            {
                // An empty sequence fails with ReadWriteFail before FirstOrDefault could yield
                // null. Only the first response is used below; any others are ignored.
                return new ActionResult (false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // 初期化
            var result = string.Empty;

            // Unwrap splits the raw response into a validity flag, the mnemonic and the payload
            // text.
            var (valid, mnemonic, content) = responses.FirstOrDefault().Unwrap();

            // 取得結果が空文字の場合
            if (!valid)
            {
                // An invalid response is reported here with a true flag and a business-error
                // message saying no extension number exists. The other analyzers return false for
                // an invalid response.
                return new ActionResult(true)
                {
                    Contents = new ActionBusinessErrorContents<string>(Resources.ExtensionNumberIsNothing)
                };
            }

            // SDRの取得以外想定はありえないが保険。
            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult (false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // 内線エラーチェック
            if (!content.Unchain<string>("/").ElementAtOrDefault(1).ParseHex<uint>(Endian.Big).IsBasicExtensionNumber())
            {
                // The payload is "/"-separated. Its second field, read as big-endian hex, must
                // pass IsBasicExtensionNumber; otherwise a false result with a reserved-number
                // business error is returned.
                return new ActionResult(false)
                {
                    Contents = new ActionBusinessErrorContents<string>(Resources.ExtensionNumberIsReservedNumber)
                };
            }

            // 4番目の要素を取り出す
            result = content.Unchain<string>("/").ElementAtOrDefault(3);

            // 取得値が空文字の場合はエラー
            if (string.IsNullOrEmpty(result))
            {
                // A payload with fewer than four "/" fields makes ElementAtOrDefault return null,
                // and this check turns that into ReadWriteFail.
                return new ActionResult (false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // 16進→リトルエンディアンの数値変換して更に文字列に変換
            result = result.ParseHex<int>(Endian.Little).ToString();

            // The fourth field is read little-endian, so hex byte pairs count from the lowest
            // byte. For example, "3412" would give 0x1234 and the string "4660".
            return new ActionResult(true)
            {
                Contents = new ActionSuccessContents<string>(result)
            };
        };

        /// <summary>
        /// Web設定値取得コマンドの取得結果を解析する。
        /// </summary>
        /// <param name="responses">コマンド取得結果</param>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadWebSettingResponse =
        responses =>
        {
            // リクエスト件数チェック
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            var (valid, mnemonic, content) = responses.FirstOrDefault().Unwrap();

            if (!valid)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }


            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // Web設定可否
            if (!content.ToChecksFromHex(BitOrder.Asc).ElementAt(7))
            {
                // The payload is expanded into flags with BitOrder.Asc, and the eighth flag (index
                // 7) decides whether Web data setting is allowed. ElementAt throws if fewer than
                // eight flags result. A cleared flag gives a business error rather than
                // ReadWriteFail.
                return new ActionResult(false)
                {
                    Contents = new ActionBusinessErrorContents<string> (Resources.WebDataSettingIsBanned)
                };
            }

            // Success carries no contents; this step only confirms that Web setting is permitted.
            return new ActionResult (true);
        };

        /// <summary>
        /// ACT状態取得コマンドの取得結果を解析する。
        /// </summary>
        /// <param name="responses">コマンド取得結果</param>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeResponse =
        responses =>
        {
            // リクエスト件数チェック
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // 初期化
            var result = string.Empty;

            var (valid, mnemonic, content) = responses.FirstOrDefault().Unwrap();

            if (!valid)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }


            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // 取得値が空文字だったらここに落ちてほしい
            if (content.Equals(string.Empty))
            {
                // An empty payload is a business error here, not ReadWriteFail, so it is treated
                // like a terminal type the view does not allow.
                return new ActionResult(false)
                {
                    Contents = new ActionBusinessErrorContents<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // Only terminal types allowed on the "1010" view pass. Others give a business error
            // that makes later steps skip.
            if (!content.ParseHex<uint>(Endian.Big).ToTerminalType().CanUseOnView("1010"))
            {
                return new ActionResult(false)
                {
                    Contents = new ActionBusinessErrorContents<string>(Resources.TerminalTypeIsInvalid)
                };
            }

            // 取得結果が空文字の場合
            if (string.IsNullOrEmpty(content))
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // 16進→10進数変換して更に文字列に変換
            result = Convert.ToInt32(content, 16).ToString();

            // Convert.ToInt32 with base 16 turns e.g. "1A" into 26, stored as "26". Non-hex text
            // throws FormatException, and more than eight hex digits throw OverflowException.
            return new ActionResult(true)
            {
                Contents = new TerminalTypeSuccessContents<string>(result)
            };
        };

        /// <summary>
        /// 名称取得コマンドの取得結果を解析する。
        /// </summary>
        /// <param name="responses">コマンド取得結果</param>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalNameResponse =
        responses =>
        {
            // リクエスト件数チェック
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // 初期化
            var result = string.Empty;

            var (valid, mnemonic, content) = responses.FirstOrDefault().Unwrap();

            if (!valid)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }


            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            if (string.IsNullOrEmpty(content))
            {
                // A valid SDR response with an empty payload counts as a read failure, not as an
                // empty name.
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // The payload is decoded from Shift_JIS codes and trailing NUL padding is trimmed,
            // e.g. "ABC\0\0" becomes "ABC". NULs inside the text stay.
            result = content.FromSJISCodes().TrimEnd("\0".ToCharArray());

            // Uses a name-specific contents type, just as the terminal-type analyzer uses
            // TerminalTypeSuccessContents.
            return new ActionResult(true)
            {
                Contents = new TerminalNameSuccessContents<string>(result)
            };
        };

        /// <summary>
        /// 名称設定コマンドの取得結果を解析する。
        /// </summary>
        /// <param name="responses">コマンド取得結果</param>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteTerminalNameResponse =
        responses =>
        {
            // リクエスト件数チェック
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            // The payload is discarded; only validity and the SDW mnemonic decide success.
            var (valid, mnemonic, _) = responses.FirstOrDefault().Unwrap();

            if (!valid)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }


            if (mnemonic != Mnemonic.SDW)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            return new ActionResult(true);
        };

        /// <summary>
        /// ATE名称設定コマンドの取得結果を解析する。
        /// </summary>
        /// <param name="responses">コマンド取得結果</param>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteTerminalNameAteResponse =
        responses =>
        {
            // リクエスト件数チェック
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            var (valid, mnemonic, _) = responses.FirstOrDefault().Unwrap();

            if (!valid)
            {
                // An invalid ATE response returns WriteAteFailContents instead of the generic
                // ReadWriteFail message. A wrong mnemonic below still gets the generic one.
                return new ActionResult(false)
                {
                    Contents = new WriteAteFailContents()
                };
            }


            if (mnemonic != Mnemonic.ATE)
            {
                return new ActionResult(false)
                {
                    Contents = new ActionFailContents<string>(Resources.ReadWriteFail)
                };
            }

            return new ActionResult(true);
        };

        /// <summary>
        /// コマンド生成処理と結果解析処理を登録する。
        /// </summary>
        public CommandParser1010()
        {
            // The read and write tables register the same builders and analyzers for steps "1" to
            // "3". These keys are the same strings the builders use to index commandArgs.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadExtensionNumberCommand },
                { "2", MakeReadWebSettingCommand },
                { "3", MakeReadTerminalTypeCommand },
                { "4", MakeReadTerminalNameCommand },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzeReadExtensionNumberResponse },
                { "2", AnalyzeReadWebSettingResponse },
                { "3", AnalyzeReadTerminalTypeResponse },
                { "4", AnalyzeReadTerminalNameResponse },
            };

            // Write step "4" replaces the name read with the SDW name write, and step "5" adds the
            // ATE command, gated on step "4".
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadExtensionNumberCommand },
                { "2", MakeReadWebSettingCommand },
                { "3", MakeReadTerminalTypeCommand },
                { "4", MakeWriteTerminalNameCommand },
                { "5", MakeWriteTerminalNameAteCommand },
            };

            // Each write key pairs a builder with the analyzer for the command it sends. For
            // example, "5" pairs the ATE builder with the analyzer that expects Mnemonic.ATE.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzeReadExtensionNumberResponse },
                { "2", AnalyzeReadWebSettingResponse },
                { "3", AnalyzeReadTerminalTypeResponse },
                { "4", AnalyzeWriteTerminalNameResponse },
                { "5", AnalyzeWriteTerminalNameAteResponse },
            };
        }
    }
}
