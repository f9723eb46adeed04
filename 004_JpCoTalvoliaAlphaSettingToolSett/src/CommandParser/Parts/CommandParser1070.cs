/*
 * Builds the device commands that read and write the headset lock setting (LIT) of one terminal,
 * and turns the device's replies into an ActionResult. The constructor fills the four dispatch
 * tables inherited from BaseCommandParser, keyed "1" to "4". Keys "1" to "3" map to inherited
 * members, and key "4" maps to the lambdas defined here. The step-4 builders take the terminal
 * number from the CommandArgs stored under key "1", so that entry must hold a TEN value when they
 * run. Each builder returns one request box, and each analyzer returns a failed result carrying
 * ReadWriteFail for any unusable reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using CommandArgs = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.CommandArgs;
using ActionArgs = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionArgs;
using ActionResult = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionResult;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// [ヘッドセット]施錠指定 (LIT) 詳細処理
    /// </summary>
    internal class CommandParser1070 : BaseCommandParser
    {
        /// <summary>
        /// [ヘッドセット]施錠指定 (LIT) 読取り指令
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadHeadSetCommand = (actionArgs, commandArgs) =>
        {
            // 設定端末番号
            var tenValue = commandArgs["1"].GetValue<string>("TEN");

            // Builds one request box whose body joins 811, 157, 4 and the terminal number with
            // commas and wraps it with the SDR mnemonic; for terminal "12" the body is
            // "811,157,4,12".
            var result = new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = BuilderExtension
                        .Container((811, 157, 4, tenValue).Chain(",").WrapWith(Mnemonic.SDR)),
                }
            };
            return result;
        };

        /// <summary>
        /// [ヘッドセット]施錠指定 (LIT) 設定指令
        /// <para>この設定内容は、端子列変更より呼び出される想定</para>
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteHeadSetCommand = (actionArgs, commandArgs) =>
        {
            // 設定端末番号
            var tenValue = commandArgs["1"].GetValue("TEN");

            // ヘッドセット施錠指定
            var isUseValue = actionArgs.GetValue<int>("IsUse");

            // Uses the same body as the read command with the lock value appended, padded on the
            // left to two digits: IsUse 1 gives "811,157,4,12,01". PadLeft never shortens, so 123
            // stays "123".
            var result = new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = BuilderExtension
                        .Container((811, 157, 4, tenValue.ToString(), isUseValue.ToString().PadLeft(2, '0')).Chain(",").WrapWith(Mnemonic.SDW)),
                }
            };
            return result;
        };

        /// <summary>
        /// [ヘッドセット]施錠指定 (LIT) レスポンス解析
        /// <para>この結果は、端子列変更より呼び出される想定</para>
        /// </summary>
        readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadHeadSetLiteResponse = responses =>
        {
            // Starts empty and is replaced only by the two-character slice below, so a missing or
            // short body ends in the error branch.
            var headSetUseValue = string.Empty;

            // 結果が空
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ErrorMessage(Resources.ReadWriteFail),
                };
            }

            // Only the last reply is unwrapped; any earlier replies in the sequence are not
            // examined.
            var (result, mnemonic, rest) = responses.Last().Unwrap();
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

            // Takes the first two characters of the reply body, matching the two-digit padding
            // used when writing; a body shorter than two characters gives the error result below.
            headSetUseValue = rest?.Length >= 2 ? rest.Substring(0, 2) : string.Empty;

            // ヘッドセット施錠指定が取れない
            if (string.IsNullOrEmpty(headSetUseValue))
            {
                // 「指令失敗」
                return new ActionResult(false)
                {
                    Contents = new ErrorMessage(Resources.ReadWriteFail),
                };
            }

            // On success the raw two-character text, such as "01", is passed on in a HeadSetUse
            // without being converted to a number.
            return new ActionResult(true)
            {
                Contents = new HeadSetUse(headSetUseValue),
            };
        };

        /// <summary>
        /// [ヘッドセット]施錠指定 (LIT) レスポンス解析
        /// <para>この結果は、端子列変更より呼び出される想定</para>
        /// </summary>
        readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteHeadSetLiteResponse = responses =>
        {
            // 結果が空
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new ErrorMessage(Resources.ReadWriteFail),
                };
            }

            // Every reply is checked, so a single failed reply, or one whose mnemonic is not SDW,
            // fails the whole write even when the others succeeded.
            foreach (var res in responses)
            {
                var (result, mnemonic, _) = res.Unwrap();
                if (!result)
                {
                    // 「指令失敗」
                    return new ActionResult(false)
                    {
                        Contents = new ErrorMessage(Resources.ReadWriteFail),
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
            }

            // Success carries no Contents; only the flag reports that the write was accepted.
            return new ActionResult(true);
        };

        public CommandParser1070()
        {
            // Read steps "1" to "3" use the inherited builders, and step "4" sends the SDR query
            // defined above.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeReadHeadSetCommand },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", ParseReadTypeOfTerminalResult },
                { "4", AnalyzeReadHeadSetLiteResponse },
            };

            // In the write table, steps "1" to "3" reuse the inherited read builders, so only step
            // "4" sends an SDW write.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeWriteHeadSetCommand },
            };

            // Steps "1" to "3" keep the inherited read parsers; only step "4" switches to the SDW
            // check.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", ParseReadTypeOfTerminalResult },
                { "4", AnalyzeWriteHeadSetLiteResponse },
            };
        }
    }
}
