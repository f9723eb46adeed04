/*
 * Builds the device commands that read and write the backlight setting (BKL) of one terminal, and
 * decodes the replies into an ActionResult. The setting travels as one field: "00" for always off,
 * "FF" for always on, and otherwise the lighting time in seconds as hex. The write builder encodes
 * this field and the read analyzer reverses the mapping. The constructor fills the four inherited
 * dispatch tables keyed "1" to "4", using inherited members for "1" to "3" and the lambdas here
 * for "4". The step-4 builders read the terminal number from the CommandArgs under key "1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using CommandArgs = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.CommandArgs;
using ActionArgs = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionArgs;
using ActionResult = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionResult;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// [バックライト黒ランプ機能]輝度調整 (BKL) 詳細処理
    /// </summary>
    internal class CommandParser1100 : BaseCommandParser
    {
        /// <summary>
        /// 端末種類エラーコード
        /// </summary>
        private static readonly string TERMINAL_TYPE_ERROR_CODE = "ERR,207";

        /// <summary>
        /// [バックライト黒ランプ機能]輝度調整 (BKL) 読取り指令
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadBackLiteCommand = (actionArgs, commandArgs) =>
        {
            // 設定端末番号
            var tenValue = commandArgs["1"].GetValue<string>("TEN");

            // The body is "194,1" followed by the terminal number, so terminal "12" gives
            // "194,1,12"; 811 goes to WrapWith as a second argument alongside SDR rather than into
            // the body.
            var result = new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = BuilderExtension
                        .Container(("194,1", tenValue).Chain(",").WrapWith(Mnemonic.SDR, 811)),
                }
            };
            return result;
        };

        /// <summary>
        /// [バックライト黒ランプ機能]輝度調整 (BKL) 設定指令
        /// <para>この設定内容は、端子列変更より呼び出される想定</para>
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteBackLiteCommand = (actionArgs, commandArgs) =>
        {
            // 輝度調整
            var backlight = actionArgs.GetValue<Constant.BackLight>("BacklightConfiguration");
            // Every branch below assigns this, so the empty start value is never sent.
            string lightingValue = string.Empty;

            if (backlight.Equals(Constant.BackLight.OffAlways))
            {
                lightingValue = "00";
            }
            else if (backlight.Equals(Constant.BackLight.OnAlways))
            {
                lightingValue = "FF";
            }
            else
            {
                // Any other mode, including OnOperating and Undefined, sends LightingSeconds
                // through ToHex(2, false); a seconds value whose text comes out as "00" or "FF" is
                // read back later as always off or always on.
                lightingValue = actionArgs.GetValue<int>("LightingSeconds").ToHex(2, false);
            }

            // 設定端末番号
            var tenValue = commandArgs["1"].GetValue<string>("TEN");

            // Same layout as the read command with the field appended, for example "194,1,12,FF"
            // for always on, wrapped with SDW and 811.
            var result = new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = BuilderExtension
                        .Container((194, 1, tenValue, lightingValue).Chain(",").WrapWith(Mnemonic.SDW, 811)),
                }
            };
            return result;
        };

        /// <summary>
        /// [バックライト黒ランプ機能]輝度調整 (BKL) レスポンス解析
        /// <para>この結果は、端子列変更より呼び出される想定</para>
        /// </summary>
        readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadReadBackLiteResponse = responses =>
        {
            // Undefined and the empty seconds string are only defaults; every path that reaches
            // the success return overwrites both.
            var backlightConfValue = Constant.BackLight.Undefined;
            var lightingSecondsValue = string.Empty;
            var lightingSecList = new List<string>();

            // Every reply must be a success with the SDR mnemonic, and one bad reply fails the
            // whole read before any body is interpreted. An empty sequence skips the loop and then
            // fails the one-body check.
            foreach (var res in responses)
            {
                var (result, mnemonic, rest) = res.Unwrap();
                if (!result)
                {
                    // 「指令失敗」
                    return new ActionResult(false)
                    {
                        Contents = new ErrorMessage(Resources.ReadWriteFail),
                    };
                }

                // 期待しないニーモニック
                if (mnemonic != Mnemonic.SDR)
                {
                    // 「指令失敗」
                    return new ActionResult(false)
                    {
                        Contents = new ErrorMessage(Resources.ReadWriteFail),
                    };
                }

                // The body is kept whole, so the comparisons below need it to be exactly "00" or
                // "FF".
                lightingSecList.Add(rest);
            }

            // 輝度調整リスト 1コマンドであること
            if (lightingSecList.Count == 1)
            {
                // Matching is exact and case-sensitive, so "ff" is not treated as always on and
                // falls through to the seconds branch.
                if (lightingSecList[0] == "00")
                {
                    // 「黒」
                    backlightConfValue = Constant.BackLight.OffAlways;

                    // Both fixed modes report "0" seconds because the field holds no time.
                    lightingSecondsValue = "0";
                }
                else if (lightingSecList[0] == "FF")
                {
                    // 「白」
                    backlightConfValue = Constant.BackLight.OnAlways;

                    lightingSecondsValue = "0";
                }
                else
                {
                    // 「設定秒数」
                    backlightConfValue = Constant.BackLight.OnOperating;

                    // Any other body is read as a big-endian hex number and returned as decimal
                    // text, for example "1E" becomes "30".
                    lightingSecondsValue = lightingSecList[0].ParseHex<int>(Endian.Big).ToString();
                }
            }
            else
            {
                // 「指令失敗」
                return new ActionResult(false)
                {
                    Contents = new ErrorMessage(Resources.ReadWriteFail),
                };
            }
                
            
            // The mode and the decimal seconds string are returned together in a Bundle.
            return new ActionResult(true)
            {
                Contents = new Bundle<Constant.BackLight, string>(backlightConfValue, lightingSecondsValue),
            };
        };

        /// <summary>
        /// [バックライト黒ランプ機能]輝度調整 (BKL) レスポンス解析
        /// <para>この結果は、端子列変更より呼び出される想定</para>
        /// </summary>
        readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteReadBackLiteResponse = responses =>
        {
            // 結果が空
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ErrorMessage(Resources.ReadWriteFail),
                };
            }

            // Only the first reply is examined; the empty check above ensures FirstOrDefault
            // returns an actual reply here.
            var (result, mnemonic, content) = responses.FirstOrDefault().Unwrap();
            if (!result)
            {
                // ReadWriteFail is the default message; only a failure body equal to
                // TERMINAL_TYPE_ERROR_CODE switches it to TerminalTypeIsInvalid.
                string message = Resources.ReadWriteFail;

                // 端末種類が取れない
                if (content.Equals(TERMINAL_TYPE_ERROR_CODE))
                {
                    message = Resources.TerminalTypeIsInvalid;
                }

                // 「指令失敗」or「端末種類が不正です」
                return new ActionResult(false)
                {
                    Contents = new ErrorMessage(message),
                };
            }

            // 期待しないニーモニック
            if (mnemonic != Mnemonic.SDW)
            {
                // 「指令失敗」
                return new ActionResult(false)
                {
                    Contents = new ErrorMessage(Resources.ReadWriteFail),
                };
            }
            
            // A successful write returns no Contents.
            return new ActionResult(true);
        };

        public CommandParser1100()
        {
            // Read steps "1" to "3" use inherited builders; step "4" sends the SDR query above.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeReadBackLiteCommand },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", ParseReadTypeOfTerminalResult },
                { "4", AnalyzeReadReadBackLiteResponse },
            };

            // In the write table, steps "1" to "3" reuse the inherited read builders, so only step
            // "4" sends an SDW write.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeWriteBackLiteCommand },
            };

            // The result parsers follow the same split: inherited read parsers for "1" to "3" and
            // the SDW check for "4".
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", ParseReadTypeOfTerminalResult },
                { "4", AnalyzeWriteReadBackLiteResponse },
            };
        }
    }   
}
