/*
 * Builds the device commands for view "1030" and checks the replies. On read, it fetches a
 * terminal's line-key types and its auto-capture order; on write, it sends the capture order back.
 * The builders make CommandRequestBox lists from two sources: earlier results, looked up by
 * command key in commandArgs, and user values in ActionArgs. Each analyzer unwraps every reply
 * into a flag, a mnemonic and a data element, checks them in a fixed order and returns an
 * ActionResult. That result holds anonymous contents on success, or a ValidationError on failure.
 * The constructor pairs builders and analyzers under the same numbered keys. Later builders read
 * earlier results, so key "3" must run before key "5".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 端末追加キー[1030]の処理クラス
    /// </summary>
    internal class CommandParser1030 : BaseCommandParser
    {
        /// <summary>
        /// Builds one LKS query per line key of the terminal. It reads the TEN from the key "1"
        /// result and the TerminalTypeForCommand value from the key "3" result, so both must
        /// already exist; a missing key throws from the dictionary indexer.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>> MakeReadLineKeyTypeCommand =
            (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs) =>
            {
                var consoleTenBand = commandArgs["1"].GetValue<string>("TEN");
                var terminalType = commandArgs["3"].GetValue<Constant.TerminalType>("TerminalTypeForCommand");
                var quantity = terminalType.GetLineKeyQuantity();
                var lineKeySettingOrders = new List<string>();
                // Key numbers sent are 1-based: with a quantity of 3 and TEN "100", the commands
                // are built from "100" with 1, 2 and 3. A quantity of 0 gives an empty command
                // list.
                for (var key = 0; key < quantity; key++)
                {
                    lineKeySettingOrders.Add((consoleTenBand, key + 1).Chain(",").WrapWith(Mnemonic.LKS, 0));
                }

                // One box holds every LKS command; its replies are parsed by
                // AnalyzeReadLineKeyTypeResponse, which is registered under the same key "5".
                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox()
                    {
                        IgnoreError = false,
                        Commands = lineKeySettingOrders
                    }
                };
            };

        /// <summary>
        /// Reads the auto-capture setting with a single SDR command made of fixed fields and the
        /// TEN from key "1". The reply goes to AnalyzeReadAutoCaptureResponse under key "6".
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>> MakeReadAutoCaptureCommand =
            (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs) =>
            {
                var consoleTenBand = commandArgs["1"].GetValue<string>("TEN");

                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox()
                    {
                        IgnoreError = false,
                        Commands = new[]
                        {
                            $"156,9,{consoleTenBand}".WrapWith(Mnemonic.SDR, 811)
                        }
                    }
                };
            };

        /// <summary>
        /// Writes the capture order with one SDW command that uses the same fixed fields as the
        /// read. The order comes from ActionArgs under LineKeyCaptureOrders, the name
        /// AnalyzeReadAutoCaptureResponse returns. The TEN still comes from the key "1" result.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>> MakeWriteAutoCaptureCommand =
            (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs) =>
            {
                var consoleTenBand = commandArgs["1"].GetValue<string>("TEN");
                // Each number goes through ToHex(2) and the pieces are joined with no separator.
                // If each yields two hex digits, [1, 2, 16] becomes "01", "02", "10" and so
                // "010210".
                var captureOrdersConvertedFromInt = actionArgs.GetValue<List<int>>("LineKeyCaptureOrders")
                    .Select(x => x.ToHex(2))
                    .Chain("");

                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox()
                    {
                        IgnoreError = false,
                        Commands = new[]
                        {
                            $"156,9,{consoleTenBand},{captureOrdersConvertedFromInt}".WrapWith(Mnemonic.SDW, 811)
                        }
                    }
                };
            };

        /// <summary>
        /// Checks the terminal-type reply; only the first reply is examined. The first failing
        /// check returns at once. An empty list, a reply without address information or a non-SDR
        /// mnemonic gives ReadWriteFail. An empty element, an unknown type or a type not usable on
        /// view "1030" gives TerminalTypeIsInvalid.
        /// </summary>
        protected readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeExtResponse
            = (responses) =>
            {
                // Starts as a failed result; each early exit only fills in its ValidationError.
                var ret = new ActionResult(false, null);
                var terminalName = string.Empty;
                var terminalType = default(Constant.TerminalType);

                //レスポンス取得できなかった場合
                if (responses.Count() == 0)
                {
                    ret.Contents = new
                    {
                        ValidationError = Resources.ReadWriteFail
                    };

                    return ret;
                }

                // Unwrap yields a tuple: Item1 tells whether the reply carries address
                // information, Item2 is the mnemonic and Item3 is the data element. The other
                // analyzers read it the same way.
                var parseData = responses.FirstOrDefault().Unwrap();
                var mnemonic = parseData.Item2;
                var element = parseData.Item3;

                // レスポンスにアドレス情報が含まれているかの確認(==WRでないか（WRなら情報がない）)
                if (!parseData.Item1)
                {
                    ret.Contents = new
                    {
                        ValidationError = Resources.ReadWriteFail
                    };

                    return ret;
                }

                // SDR(コマンド指定情報読出）でなければ異常
                if (mnemonic != Mnemonic.SDR)
                {
                    ret.Contents = new
                    {
                        ValidationError = Resources.ReadWriteFail
                    };

                    return ret;
                }

                // レスポンスが空でないことを確認
                if (string.IsNullOrEmpty(element))
                {
                    ret.Contents = new
                    {
                        ValidationError = Resources.TerminalTypeIsInvalid
                    };

                    return ret;
                }

                // 取得した値が存在する端末タイプであることを確認
                if (!element.ParseHex<uint>(Endian.Big).ToTerminalType().IsExist())
                {
                    ret.Contents = new
                    {
                        ValidationError = Resources.TerminalTypeIsInvalid
                    };

                    return ret;
                }

                //この端末で使用可能な形式で存在していることを確認
                terminalType = element.ParseHex<uint>(Endian.Big).ToTerminalType();
                // Both the name and the type come from a big-endian hex parse of the element. A
                // type that exists can still be rejected by CanUseOnView for this view.
                terminalName = element.ParseHex<uint>(Endian.Big).ToTerminalType().ToName();
                if (!terminalType.CanUseOnView("1030"))
                {
                    ret.Contents = new
                    {
                        ValidationError = Resources.TerminalTypeIsInvalid
                    };

                    return ret;
                }

                // TerminalTypeForCommand is the key MakeReadLineKeyTypeCommand later reads from
                // this result; TerminalTypeName is returned for display.
                return new ActionResult(true, new
                {
                    TerminalTypeName = terminalName,
                    TerminalTypeForCommand = terminalType,
                });

            };

        /// <summary>
        /// Turns one LKS reply per line key into a list of type numbers, in reply order. An empty
        /// reply list is reported as TerminalTypeIsInvalid rather than ReadWriteFail. A single
        /// reply without address information, or with another mnemonic, fails the whole read.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadLineKeyTypeResponse
            = (responses) =>
            {
                //レスポンス取得できなかった場合
                if (responses.Count() == 0)
                {
                    return new ActionResult(false, new
                    {
                        ValidationError = Resources.TerminalTypeIsInvalid
                    });
                }

                var lineKeyTypes = new List<int>();
                foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
                {
                    var parseData = item.Unwrap();
                    var mnemonic = parseData.Item2;
                    var element = parseData.Item3;

                    // レスポンスにアドレス情報が含まれているかの確認(==WRでないか（WRなら情報がない）)
                    if (!parseData.Item1)
                    {
                        return new ActionResult(false, new
                        {
                            ValidationError = Resources.ReadWriteFail
                        });
                    }

                    // LKS(ラインキー設定確認）でなければ異常
                    if (mnemonic != Mnemonic.LKS)
                    {
                        return new ActionResult(false, new
                        {
                            ValidationError = Resources.ReadWriteFail
                        });
                    }

                    // The type number is the part after the first "-" in the second
                    // comma-separated field. An element shaped like "100,3-7" gives "3-7" and then
                    // 7.
                    var lineNumber = element?.Unchain(",")?.ElementAt(1)?.Unchain("-")?.ElementAt(1);
                    lineKeyTypes.Add(int.Parse(lineNumber));
                }

                // The read succeeds only if at least one type, cast to byte and then to
                // LineKeyType, is in TypeAllowSettings. In the default unchecked context the byte
                // cast keeps only the low 8 bits, so 257 is checked as 1.
                if(lineKeyTypes.Where(t => Constant.TypeAllowSettings.Contains((Constant.LineKeyType)(byte)t)).ToList().Count == 0)
                {
                    return new ActionResult(false, new
                    {
                        ValidationError = Resources.ValidLineKeyISNothingOnSpecifiedTerminal
                    });
                }

                // Every parsed type is returned, including ones not allowed, so positions still
                // line up with key numbers 1, 2, 3 and so on.
                return new ActionResult(true, new
                {
                    LineKeyNumberTypes = lineKeyTypes,
                });
            };

        /// <summary>
        /// Parses the auto-capture SDR reply into a list of numbers with ToDecFromLinedUpHex. The
        /// list is returned under LineKeyCaptureOrders, the name MakeWriteAutoCaptureCommand reads
        /// from ActionArgs.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadAutoCaptureResponse
            = (responses) =>
            {
                var captureOrders = new List<int>();

                //レスポンス取得できなかった場合
                if (responses.Count() == 0)
                {
                    return new ActionResult(false, new
                    {
                        ValidationError = Resources.ReadWriteFail
                    });
                }

                foreach (var response in responses)
                {
                    var parseData = response.Unwrap();
                    var mnemonic = parseData.Item2;
                    var element = parseData.Item3;

                    // レスポンスにアドレス情報が含まれているかの確認(==WRでないか（WRなら情報がない）)
                    if (!parseData.Item1)
                    {
                        return new ActionResult(false, new
                        {
                            ValidationError = Resources.ReadWriteFail
                        });
                    }

                    if (mnemonic != Mnemonic.SDR)
                    {
                        return new ActionResult(false, new
                        {
                            ValidationError = Resources.ReadWriteFail
                        });
                    }

                    // Each valid reply overwrites captureOrders, so with several replies only the
                    // last list is returned. The as cast yields null unless the returned object is
                    // a List<int>.
                    captureOrders = element.ToDecFromLinedUpHex() as List<int>;
                }

                return new ActionResult(true, new
                {
                    LineKeyCaptureOrders = captureOrders
                });
            };

        /// <summary>
        /// Checks write replies: every reply must carry address information and use the SDW
        /// mnemonic. Success carries null contents, since a write returns no data.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteAutoCaptureResponse
            = (responses) =>
            {
                //レスポンス取得できなかった場合
                if (responses.Count() == 0)
                {
                    return new ActionResult(false, new
                    {
                        ValidationError = Resources.ReadWriteFail
                    });
                }

                foreach (var response in responses)
                {
                    var parseData = response.Unwrap();
                    var mnemonic = parseData.Item2;

                    // レスポンスにアドレス情報が含まれているかの確認(==WRでないか（WRなら情報がない）)
                    if (!parseData.Item1)
                    {
                        return new ActionResult(false, new
                        {
                            ValidationError = Resources.ReadWriteFail
                        });
                    }

                    if (mnemonic != Mnemonic.SDW)
                    {
                        return new ActionResult(false, new
                        {
                            ValidationError = Resources.ReadWriteFail
                        });
                    }
                }

                return new ActionResult(true, null);
            };

        /// <summary>
        /// 端末名称の読出結果を解析する。名称は基底の解析で読み、画面が読む TerminalName で返す。
        /// </summary>
        private ActionResult AnalyzeReadTerminalNameResponse(IEnumerable<string> responses)
        {
            // A failed base result is passed on unchanged, ValidationError included. On success,
            // only the value stored under telephoneNumber is kept.
            var result = ParseReadSignalNumberResult(responses);
            return !result.Result ? result : new ActionResult(true, new
            {
                TerminalName = result.GetValue<string>("telephoneNumber"),
            });
        }

        /// <summary>
        /// Read and write lists share keys "1" to "3", so each write run reads the extension's TEN,
        /// the Web-setting permission and the terminal type before the capture order is written
        /// under "4". Each command key must have a result parser under the same key, or its replies
        /// cannot be checked.
        /// </summary>
        public CommandParser1030() : base()
        {
            // <read>
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeReadPhonebookPhonebookRegisteredNumberOfDigitsCommand },
                { "5", MakeReadLineKeyTypeCommand },
                { "6", MakeReadAutoCaptureCommand },
            };

            // Key "1" supplies the TEN and key "3" the terminal type that builders "5" and "6"
            // consume. Key "6" yields the LineKeyCaptureOrders list that a later write sends back.
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1",	ParseReadExtensionNumberResult },
                { "2",	ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3",	AnalyzeReadTerminalTypeExtResponse },
                { "4",	AnalyzeReadTerminalNameResponse },
                { "5",	AnalyzeReadLineKeyTypeResponse },
                { "6",	AnalyzeReadAutoCaptureResponse },
            };

            // <write>
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeWriteAutoCaptureCommand },
            };

            // Keys "1" to "3" repeat the read checks, including the view "1030" terminal-type
            // check, before key "4" confirms the SDW write.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1",	ParseReadExtensionNumberResult },
                { "2",	ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3",	AnalyzeReadTerminalTypeExtResponse },
                { "4",	AnalyzeWriteAutoCaptureResponse },
            };
        }
    }
}
