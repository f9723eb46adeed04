/*
 * Builds the device command strings that read and write the contents of a terminal's one-touch
 * keys, and turns each batch of responses into an ActionResult. The constructor registers command
 * builders and result parsers by step key in four dictionaries: six keys for reading and four for
 * writing. The result parser under key "3" returns TerminalTypeForCommand, and the line-key
 * builder reads it back from commandArgs["3"] to know how many LKS queries to send. Key contents
 * move as text with [Ln] and [Cnxx] tags. Two static helpers convert that text to and from bytes,
 * so the 36-entry list that is read back and the one that is written use the same slot order.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    using Common.Constants;

    using CommandParser.Utils;

    using static CommandParser.Utils.CollectionExtension;
    using static CommandParser.Utils.StringConvertExtension;

    class CommandParser1060 : BaseCommandParser
    {
        /// <summary>
        /// Sends one LKS query per line key of the terminal, all in a single box with IgnoreError
        /// off. The key count comes from the TerminalTypeForCommand value stored under key "3". If
        /// the terminal type reports zero keys, the box holds no commands.
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadLineKeyOneTouchCommand = (actionArgs, commandArgs) =>
        {
            var ten = commandArgs["1"].GetValue<string>("TEN");
            var lineKeyQuantity = commandArgs["3"].GetValue<Constant.TerminalType>("TerminalTypeForCommand").GetLineKeyQuantity();
            var commands = new List<string>();

            // Line keys are numbered from 1. For example, a quantity of 3 chains (ten, 1), (ten,
            // 2) and (ten, 3) with commas, and each is wrapped as LKS.
            for (var i = 0; i < lineKeyQuantity; i++)
            {
                commands.Add(
                  // LKS,Ten
                  (ten, i + 1).Chain(",").WrapWith(Mnemonic.LKS)
                );
            }

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false,
                    Commands = commands
                }
            };
        };

        /// <summary>
        /// Reads key slots 1 to 36 in six SDR blocks of six. Each uses the same 0xA3 and 811 values
        /// as the SDW write, so blocks line up with the write step's addresses.
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadLineKeyOneTouchContentCommand = (actionArgs, commandArgs) =>
        {
            var ten = commandArgs["1"].GetValue<string>("TEN");
            var commands = new List<string>();

            // i takes 0, 6, 12, 18, 24 and 30, giving the addresses "1-6", "7-12" and so on up to
            // "31-36".
            for (var i = 0; i < 3 * 12; i += 6)
            {
                var addr = $"{i + 1}-{i + 6}";

                commands.Add(
                  // SDR,Addr,Ten
                  (0xA3, addr, ten).Chain(",").WrapWith(Mnemonic.SDR, 811)
                );
            }

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false,
                    Commands = commands
                }
            };
        };

        /// <summary>
        /// Encodes the first 36 strings of OneTouchKeyDatas, one per slot, into six SDW writes. The
        /// list needs at least 36 entries, or the indexer throws. Any entries past 36 are ignored.
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteOneTouchContentCommand = (actionArgs, commandArgs) =>
        {
            var ten = commandArgs["1"].GetValue<string>("TEN");
            var oneTouchKeyDatasList = actionArgs.GetValue<List<string>>("OneTouchKeyDatas");
            var listSum = new List<string>();
            var result = new List<string>();

            // 6キーずつ計6回
            for (var i = 0; i < 36; i++)
            {
                // Each slot becomes its 64-character hex form, which is padded even when the key
                // is empty.
                var strHexDatas = CnvOneTStringToHex(oneTouchKeyDatasList[i]);
                listSum.Add(strHexDatas);

                // A block is flushed after every sixth key (i = 5, 11, ..., 35). For i = 11, addr
                // is 11 - 6 + 2 = 7 to 12, i.e. "7-12", the same range the read step uses.
                // Clearing listSum keeps each SDW at exactly six values.
                if ((i + 1) % 6 == 0)
                {
                    // 6データ毎
                    var addr = $"{i - 6 + 2}-{i + 1}";

                    result.Add(
                      // SDW,Addr,Ten,Data1,Data2,Data3,...,Data6
                      (0xA3, addr, ten).Chain(",").Buffer().ChainToString(",", "/", listSum.ToArray()).WrapWith(Mnemonic.SDW, 811)
                    );

                    listSum.Clear();
                }
            }

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false,
                    Commands = result
                }
            };
        };

        /// <summary>
        /// Looks only at the first response. Empty input, a failed unwrap or a non-SDR mnemonic are
        /// reported as ReadWriteFail, while payload problems are reported as TerminalTypeIsInvalid.
        /// On success, Contents carries the type name as Value, its OneTouchKeys, and
        /// TerminalTypeForCommand for later steps.
        /// </summary>
        protected readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeExtResponse = responses =>
        {
            var value = string.Empty;
            var terminalType = Constant.TerminalType.Undefined;

            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail }
                };
            }

            var (success, mnemonic, chained) = responses.FirstOrDefault().Unwrap();

            if (!success)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail }
                };
            }

            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail }
                };
            }

            if (string.IsNullOrEmpty(chained))
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.TerminalTypeIsInvalid }
                };
            }

            // The payload is read as a big-endian hex uint and mapped to a terminal type. Codes
            // that map to no existing type are rejected here, before any property of the type is
            // used.
            if (!chained.ParseHex<uint>(Endian.Big).ToTerminalType().IsExist())
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.TerminalTypeIsInvalid }
                };
            }

            terminalType = chained.ParseHex<uint>(Endian.Big).ToTerminalType();
            value = chained.ParseHex<uint>(Endian.Big).ToTerminalType().ToName();

            // Even a known type is rejected unless CanUseOnView allows it for view "1060".
            if (!terminalType.CanUseOnView("1060"))
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.TerminalTypeIsInvalid }
                };
            }

            return new ActionResult(true, null)
            {
                Contents = new { Value = value, OneTouchKeys = terminalType.OneTouchKeys(), TerminalTypeForCommand = terminalType }
            };
        };

        /// <summary>
        /// Checks every LKS response and takes a line-key type number from each. The result holds
        /// ListChained, with one type per response in response order, and ListProhibit.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadLineKeyOneTouchResponse = responses =>
        {
            // An empty response list is reported as TerminalTypeIsInvalid here, not ReadWriteFail
            // as in the other parsers.
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.TerminalTypeIsInvalid }
                };
            }

            var listChained = new List<int>();
            var listProhibit = new List<int>();

            foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
            {
                var (success, mnemonic, chained) = item.Unwrap();

                if (!success)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }

                if (mnemonic != Mnemonic.LKS)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }

                // The second comma field is split on "-". For chained "a,b-c-d", lineKeyData is
                // "b-c-d" and describe is "c". The value is parsed as decimal, so the text "127"
                // matches 0x7F.
                var lineKeyData = chained?.Unchain<string>(",")?.ElementAt(1);
                var describe = lineKeyData?.Unchain<string>("-")?.ElementAt(1);

                // For types 127 and 126, the number in the third "-" field is also recorded in
                // ListProhibit. The type itself is still added to ListChained below.
                if (int.Parse(describe) == 0x7F || int.Parse(describe) == 0x7E)
                {
                    var chainedForIndividual = lineKeyData?.Unchain<string>("-")?.ElementAt(2);
                    listProhibit.Add(int.Parse(chainedForIndividual));
                }

                listChained.Add(int.Parse(describe));
            }

            //  割付なしリストが存在するか判定
            if (listChained.Where(t => Constant.AllowEdit.Contains((Constant.LineKeyType)(byte)t)).ToList().Count == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.ValidOneTouchKeyOnSpecifiedTerminal }
                };
            }

            return new ActionResult(true, null)
            {
                Contents = new { ListChained = listChained, ListProhibit = listProhibit }
            };
        };

        /// <summary>
        /// Decodes every "/"-separated piece of each SDR response and appends the results in
        /// response order. With the six block reads from key "6", that yields the slot 1 to 36
        /// order that MakeWriteOneTouchContentCommand expects.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadLineKeyOneTouchContentResponse = responses =>
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail }
                };
            }

            var listRst = new List<string>();

            foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
            {
                var (success, mnemonic, chained) = item.Unwrap();

                if (!success)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }

                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }

                // 変換
                var result = new List<string>();

                // FromBytes turns each piece into bytes, and CnvHexToOneTString turns those bytes
                // into the tagged text of one key.
                foreach (var b in chained?.Unchain<string>("/")?.Select(x => x.FromBytes()))
                {
                    var str = CnvHexToOneTString(b);
                    result.Add(str);
                }

                listRst.AddRange(result);
            }

            return new ActionResult(true, null)
            {
                Contents = new { OneTouchKeyDatas = listRst }
            };
        };

        /// <summary>
        /// Only checks that every response unwrapped successfully as SDW, stopping at the first
        /// that did not. On success no Contents are set.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteOneTouchContentResponse = responses =>
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail }
                };
            }

            foreach (var res in responses)
            {
                var (success, mnemonic, _) = res.Unwrap();

                if (!success)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }

                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }
            }

            return new ActionResult(true, null);
        };

        /// <summary>
        /// Decodes one key's bytes into tagged text, appending one fragment per byte in order. This
        /// is the inverse of the tag handling in CnvOneTStringToHex.
        /// </summary>
        private static string CnvHexToOneTString(IEnumerable<byte> oneTouch)
        {
            var datas = oneTouch.ToList();

            var hexToChar = string.Empty;

            for (var i = 0; i < datas.Count; i++)
            {
                var hex = datas[i];
                var tmpHex = string.Empty;

                // The special-character table is checked first, so its entries override the
                // numeric ranges below.
                if (Constant.OneTouchSpecialCharacter.ContainsKey(hex))
                {
                    tmpHex = Constant.OneTouchSpecialCharacter[hex];
                    hexToChar += tmpHex;
                }
                else if (hex >= 0x01 && hex <= 0x09)
                {
                    // Appends the byte's decimal value, so 0x07 becomes "7".
                    hexToChar += hex;
                }
                else if (hex >= 0x11 && hex <= 0x34)
                {
                    // 0x11 to 0x34 become [L1] to [L36] with no zero padding. For example, 0x1C
                    // becomes [L12].
                    tmpHex = $"[L{hex - 0x10}]";
                    hexToChar += tmpHex;
                }
                else
                {
                    // C1 to C3 each cover 40 codes with a two-digit number: 0x36 becomes [C101],
                    // 0x62 becomes [C205] and 0xAD becomes [C340]. A byte matched by no rule, such
                    // as 0x00 when the table lacks it, 0x0A to 0x10, 0x35, 0xD0 to 0xDF, or 0xE6
                    // and above, adds nothing.
                    if (hex >= 0x36 && hex <= 0x5D)
                    {
                        var calc = hex - 0x35;
                        tmpHex = calc.ToString("D2");
                        hexToChar += $"[C1{tmpHex}]";
                    }

                    if (hex >= 0x5E && hex <= 0x85)
                    {
                        var calc = hex - 0x5D;
                        tmpHex = calc.ToString("D2");
                        hexToChar += $"[C2{tmpHex}]";
                    }

                    if (hex >= 0x86 && hex <= 0xAD)
                    {
                        var calc = hex - 0x85;
                        tmpHex = calc.ToString("D2");
                        hexToChar += $"[C3{tmpHex}]";
                    }

                    // C4 is split into two runs: 0xAE to 0xCF give [C401] to [C434], and 0xE0 to
                    // 0xE5 continue as [C435] to [C440].
                    if (hex >= 0xAE && hex <= 0xCF)
                    {
                        tmpHex = (hex - 0xAD).ToString("D2");
                        hexToChar += $"[C4{tmpHex}]";
                    }

                    if (hex >= 0xE0 && hex <= 0xE5)
                    {
                        hexToChar += $"[C4{hex - 0xE0 + 35}]";
                    }
                }
            }

            return hexToChar;
        }

        /// <summary>
        /// Encodes tagged text back into bytes, written as two hex digits each, and pads the result
        /// to at least 64 characters.
        /// </summary>
        private static string CnvOneTStringToHex(string str)
        {
            // 変数初期化
            var hexString = string.Empty;
            // An empty or null key is returned as the zero byte formatted by ToHex at width 64.
            if (string.IsNullOrEmpty(str))
            {
                // 文字がない場合は未登録
                hexString = ((byte)0x00).ToHex(64);

                return hexString;
            }

            while (!string.IsNullOrEmpty(str))
            {
                // Special strings are tried in the table's enumeration order. The first one that
                // str begins with wins, and its whole length is consumed.
                var searchPair = Constant.OneTouchSpecialCharacter.FirstOrDefault(sp => str.IndexOf(sp.Value) == 0);

                if (!string.IsNullOrEmpty(searchPair.Value))
                {
                    var hex = searchPair.Key.ToHex(2);
                    hexString += hex;

                    str = str.Remove(0, searchPair.Value.Count());
                }
                else
                {
                    var firstStr = str.FirstOrDefault().ToString();

                    // A "[" starts a tag only when the regex matches within the first six
                    // characters; "[C140]" is the longest tag at six. Otherwise the "[" is encoded
                    // as a plain character below.
                    if (firstStr == "[")
                    {
                        // 文字列数チェック
                        var length = str.Length >= 6 ? 6 : str.Length;
                        var tmpStr = str.Substring(0, length);

                        // []で囲まれた文字列を抽出
                        Regex regex = new Regex(@"^\[(L[0-9]{1,2}|C[1-4][0-9]{1,2})\]", RegexOptions.Compiled);
                        var match = regex.Match(tmpStr);
                        byte tmpHex = 0;
                        // value holds the tag including both brackets, and is empty when the text
                        // does not start with a complete L or C tag. The ranges below strip "[L"
                        // or "[Cn" and the closing "]", and the whole tag length is then removed
                        // from str.
                        var value = match.Value.ToCharArray().Select(c => c.ToString()).ToList();

                        if (value.ElementAtOrDefault(1) == "L")
                        {
                            // The digits between "[L" and "]" are offset by 0x10. For example,
                            // "[L12]" gives 12 + 0x10 = 0x1C, and "[L36]" gives 0x34.
                            tmpHex = (byte)(byte.Parse(string.Join("", value.GetRange(2, value.Count - 3).ToArray())) + 0x10);


                            // Hex変換する
                            hexString += tmpHex.ToHex(2);

                            // 変換済みの文字列分削除
                            str = str.Remove(0, value.Count());

                            continue;
                        }
                        else if (value.ElementAtOrDefault(1) == "C")
                        {
                            // value[2] selects the group and the digits after it are the number
                            // within the group. For example, "[C205]" gives addition "05", and 5 +
                            // 0x5D = 0x62.
                            var addition = string.Join("", value.GetRange(3, value.Count - 4).ToArray());

                            switch (int.Parse(value[2]))
                            {
                                case 1:
                                    tmpHex = (byte)(byte.Parse(addition) + 0x35);
                                    break;

                                case 2:
                                    tmpHex = (byte)(byte.Parse(addition) + 0x5D);
                                    break;

                                case 3:
                                    tmpHex = (byte)(byte.Parse(addition) + 0x85);
                                    break;

                                case 4:
                                    tmpHex = (byte)(byte.Parse(addition) + 0xAD);
                                    // C4 numbers above 34 move into the 0xE0 run: 35 gives 0xE0
                                    // and 40 gives 0xE5, matching the decoder.
                                    if (byte.Parse(addition) > 34)
                                    {
                                        tmpHex = (byte)(byte.Parse(addition) + 0xE0 - 35);
                                    }
                                    break;
                            }

                            // Hex変換する
                            hexString += tmpHex.ToHex(2);

                            // 変換済みの文字列分削除
                            str = str.Remove(0, value.Count());

                            continue;
                        }
                    }

                    // Any other character, including an unmatched "[", is consumed one at a time
                    // and encoded with ToHex<byte>(2).
                    hexString += firstStr.ToHex<byte>(2);
                    str = str.Remove(0, 1);
                }
            }

            // 変換後の文字列を64文字までの後ろから0x00で埋めるようにする
            if (hexString.Length < 64)
            {
                // Pads on the right with '0' up to 64 characters. For example, "[L1]" becomes "11"
                // followed by 62 zeros. Longer results are not shortened.
                var addHex = new string('0', 64 - hexString.Length);

                hexString += addHex;
            }

            return hexString;
        }

        /// <summary>
        /// Keys are step identifiers: "1" to "6" for reading and "1" to "4" for writing. Write keys
        /// 1 to 3 use the same builders and parsers as read keys 1 to 3, so TEN and
        /// TerminalTypeForCommand are obtained the same way before the SDW writes under key "4".
        /// </summary>
        public CommandParser1060()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeReadPhonebookPhonebookRegisteredNumberOfDigitsCommand },
                { "5", MakeReadLineKeyOneTouchCommand },
                { "6", MakeReadLineKeyOneTouchContentCommand }
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", AnalyzeReadTerminalTypeExtResponse },
                { "4", ParseReadSignalNumberResult },
                { "5", AnalyzeReadLineKeyOneTouchResponse },
                { "6", AnalyzeReadLineKeyOneTouchContentResponse }
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadSourceExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeWriteOneTouchContentCommand }
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", AnalyzeReadTerminalTypeExtResponse },
                { "4", AnalyzeWriteOneTouchContentResponse }
            };
        }
    }
}
