/*
 * Builds the single write command for the password initialization type (TIK) and checks the
 * device's reply. Only the write tables are filled here, each with one entry under key "1"; this
 * constructor does not assign the read tables. The command sends the fixed target "alluser" with
 * the InitializePasswordType value from the action arguments, wrapped with the PWI mnemonic. The
 * reply check accepts only a successful reply carrying that same PWI mnemonic.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using System.Collections.Generic;
using System.Linq;
using ActionArgs = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionArgs;
using ActionResult = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionResult;
using CommandArgs = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.CommandArgs;
using System;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// [セキュリティ機能]初期化種別(TIK) 詳細処理
    /// </summary>
    internal class CommandParser4050 : BaseCommandParser
    {
        public CommandParser4050()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                    "1", (actionArgs, commandArgs) =>
                    {
                        // 初期化種別対象区分
                        var inputInitialPasswordType = actionArgs.GetValue<int>("InitializePasswordType");

                        // For type 2 the body is "alluser,2"; the value is read as an int and
                        // placed in the body unchanged.
                        var result = new List<CommandRequestBox>()
                        {
                            new CommandRequestBox()
                            {
                                IgnoreError = false,
                                Commands = BuilderExtension
                                    .Container(("alluser", inputInitialPasswordType).Chain(",").WrapWith(Mnemonic.PWI)),
                            }
                        };
                        return result;
                    }
                },
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1", responses =>
                    {
                        // 結果が空
                        if (responses.ToList().Count() == 0)
                        {
                            // An empty reply sequence fails here, before any reply is indexed.
                            return new ActionResult(false)
                            {
                                Contents = new ErrorMessage(Resources.ReadWriteFail),
                            };
                        }

                        // Only the first reply is unwrapped; any further replies are ignored.
                        var (result, mnemonic, _) = responses.ToList()[0].Unwrap();
                        if (!result)
                        {
                            return new ActionResult(false)
                            {
                                Contents = new ErrorMessage(Resources.ReadWriteFail),
                            };
                        }

                        // 期待しないニーモニック
                        if (mnemonic != Mnemonic.PWI)
                        {
                            // 「指令失敗」
                            return new ActionResult(false)
                            {
                                Contents = new ErrorMessage(Resources.ReadWriteFail),
                            };
                        }

                        // At this point result is always true, so this is the success result, with
                        // no Contents set.
                        return new ActionResult(result);
                    }
                },
            };
        }
    }
}
