/*
 * Builds the device read and write commands for the instant-message settings screen and turns
 * their responses into results, through four read steps and one write step that the constructor
 * registers by key. The read steps share state in instance fields and depend on running in key
 * order. Step 1 stores the entered password and collects the extension number of every slot, step
 * 2 collects each slot's terminal name and type, step 3 finds the one-based slot number (_ten) of
 * the chosen extension, and step 4 reads that slot's settings. Step 4's analysis checks the
 * password and a permission bit, then splits the usable terminals and groups 1 to 64 into
 * send-possible and destination lists. The write step encodes the chosen destinations, message and
 * display flag for one slot, and its analyzer only checks each response's state and mnemonic.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>メッセージ設定 ボタンコマンドパーサー</summary>
    internal class CommandParser1130 : BaseCommandParser
    {
        /// <summary>表示している内線番号を一覧取得するコマンド</summary>
        private IEnumerable<CommandRequestBox> MakeReadReadExtensionNumbersCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
             // Kept in a field because the step 4 analysis compares it with the value read from
             // the device, and that analysis has no access to these action arguments.
             _password = actionArgs.GetValue<string>("Password");

            var sb = new List<string>();
            // Five requests cover slots in blocks of 100: x = 0 gives "1-100" and x = 4 gives
            // "401-500". Each tuple is joined with commas and wrapped as an SDR read with code
            // 0x88.
            sb.AddRange(Enumerable.Range(0, 5).ToList().Select(x =>
                (2, 23, $"{x * 100 + 1}-{x * 100 + 100}")
                .Chain(",").WrapWith(Mnemonic.SDR, 0x88)));
            // The last block is only 76 slots wide, so slots 1 to 576 take six requests, which is
            // the count the step 1 analyzer requires.
            sb.Add((2, 23, "501-576").Chain(",").WrapWith(Mnemonic.SDR, 0x88));
            return new List<CommandRequestBox>
            {
                new()
                {
                    // All requests go in one box, and each response's state flag is checked
                    // afterwards by the matching Analyze method.
                    IgnoreError = true,
                    Commands = sb.ToArray().Container()
                }
            };
        }

        /// <summary>端末名称と端末種別を一覧取得するコマンド</summary>
        private IEnumerable<CommandRequestBox> MakeReadTerminalNamesAndTerminaltypesCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            // 57 requests of ten slots each read the terminal names with (2, 29): x = 0 gives
            // "1-10" and x = 56 gives "561-570".
            var sb = Enumerable.Range(0, 57).ToList().Select(x =>
                (2, 29, $"{10 * x + 1}-{10 * x + 10}")
                .Chain(",").WrapWith(Mnemonic.SDR, 0x88)).ToList();
            // The remaining six slots bring the name requests to 58. The analyzer treats response
            // indices 0 to 57 as names, so these must stay ahead of the type requests.
            sb.Add((2, 29, "571-576").Chain(",").WrapWith(Mnemonic.SDR, 0x88));
            
            // Terminal types are read with (1, 1) in the same 100-slot blocks as step 1.
            sb.AddRange(Enumerable.Range(0, 5).ToList().Select(x =>
                (1, 1, $"{100 * x + 1}-{100 * x + 100}")
                .Chain(",").WrapWith(Mnemonic.SDR, 0x88)));
            // This last block brings the list to 64 requests, matching the step 2 analyzer's count
            // check and its index range 58 to 63 for types.
            sb.Add((1, 1, "501-576").Chain(",").WrapWith(Mnemonic.SDR, 0x88));

            return new List<CommandRequestBox>
            {
                new()
                {
                    IgnoreError = true,
                    Commands = sb.ToArray().Container()
                }
            };
        }

        /// <summary>内線番号を読み取るコマンド</summary>
        private IEnumerable<CommandRequestBox> MakeReadExtensionNumberCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            var extensionNumber = actionArgs.GetValue<string>("ExtensionNumber");
            
            // Walks the list stored under step key "1" together with each item's zero-based index,
            // so the slot number is the index plus one. For example, ["201", "", "305"] with
            // extension "305" gives _ten = "3".
            foreach (var (n, ten) in commandArgs["1"].GetValue<List<string>>("ExtensionNumbers").Select((item, idx) => (item, idx)))
            {
                // Only the first matching entry is used; later duplicates are ignored.
                if (!n.Equals(extensionNumber)) continue;
                _ten = (ten + 1) + "";
                break;
            }

            var lst = new List<CommandRequestBox>();
            // When no slot was found, one SDR 401 request for the number itself lets the step 3
            // analyzer report why it is missing. When a slot was found, the list stays empty.
            if (string.IsNullOrEmpty(_ten))
            {
                lst.Add(new CommandRequestBox()
                {
                    IgnoreError = true,
                    Commands = new[] {
                        (extensionNumber.ToDialExHex(), "4,1").Chain(",").
                        WrapWith(Mnemonic.SDR, 401)
                    }.Container()
                });
            }

          return lst;
        }

        /// <summary>メッセージ設定デフォルトを読み取るコマンド</summary>
        private IEnumerable<CommandRequestBox> MakeReadSetInstantMessageCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            // Six reads for the slot in _ten, which step 3 must have set. The analyzer relies on
            // this order: the value compared with the password, the permission bits, destination
            // slots (entries 1-16), destination groups (entries 1-16), the default message, then
            // the display flag.
            var sb = new List<string>
            {
                (0x06, 5, _ten).Chain(",").WrapWith(Mnemonic.SDR, 0x32b),
                (0xbc, 1, _ten).Chain(",").WrapWith(Mnemonic.SDR, 0x32b),
                (0x0c, "1-16", _ten).Chain(",").WrapWith(Mnemonic.SDR, 0x349),
                (0x0d, "1-16", _ten).Chain(",").WrapWith(Mnemonic.SDR, 0x349),
                (0x0e, 1, _ten).Chain(",").WrapWith(Mnemonic.SDR, 0x349),
                (0x04, 32, _ten).Chain(",").WrapWith(Mnemonic.SDR, 0x349)
            };
            return new List<CommandRequestBox>
            {
                new()
                {
                    IgnoreError = true,
                    Commands = sb.ToArray().Container()
                }
            };
        }



        /// <summary>表示している内線番号を一覧取得するコマンドレスポンス</summary>
        private ActionResult AnalyzeReadMakeReadExtensionNumbersCommandResponse(IEnumerable<string> responses)
        {
            // Any count other than the six requests built by the step 1 command fails the read.
            if (responses.Count() != 6)
            {
                return new ActionResult(false, default)
                {
                    Contents = new ReadFail<string>(Resources.ReadWriteFail),
                };
            }
            foreach (var res in responses)
            {
                // A false state or a mnemonic other than SDR fails the step, but entries already
                // added from earlier responses stay in _extensionNumbers.
                var (state, mne, data) = res.Unwrap();
                if (!state)
                {
                    return new ActionResult(false, default)
                    {
                        Contents = new ReadFail<string>(Resources.ReadWriteFail),
                    };
                }
                if (mne != Mnemonic.SDR)
                {
                    return new ActionResult(false, default)
                    {
                        Contents = new ReadFail<string>(Resources.ReadWriteFail),
                    };
                }

                // Each response holds one '/'-separated field per slot, so the list keeps slot
                // order, with index 0 as slot 1. An all-zero field such as "0000" means no
                // extension and becomes ""; any field with a non-zero digit is decoded with
                // FromDialHex.
                data.Unchain("/").ToList().Select(x =>
                    string.IsNullOrEmpty(x.Replace("0", "")) ? string.Empty : x.FromDialHex()
                ).ToList().ForEach(x =>
                {
                    _extensionNumbers.Add(x);
                });

            }
            return new ActionResult(true, default)
            {
                Contents = new ResponsesWrapper<List<string>>(_extensionNumbers)
            };
        }

        /// <summary>端末名称と端末種別を一覧取得するコマンドレスポンス</summary>
        private ActionResult AnalyzeReadTerminalNamesAndTerminaltypesResponse(IEnumerable<string> responses)
        {
            // 64 responses are expected: 58 name reads followed by 6 type reads, in the order the
            // step 2 command builds them.
            if (responses.Count() != 64)
            {
                return new ActionResult(false, default)
                {
                    Contents = new ReadFail<string>(Resources.ReadWriteFail),
                };
            }

            foreach (var (res, idx) in responses.Select((x, idx) => (x, idx)))
            {
                var (state, mne, data) = res.Unwrap();
                if (!state)
                {
                    return new ActionResult(false, default)
                    {
                        Contents = new ReadFail<string>(Resources.ReadWriteFail),
                    };
                }

                if (idx >= 0 && idx < 58)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                    // Each non-zero field is decoded with FromSJISCodes, has its NUL padding
                    // removed and is trimmed. All-zero fields become empty names so that positions
                    // stay aligned with slots.
                    data.Unchain("/").Select(x =>
                        string.IsNullOrEmpty(x.Replace("0", "")) ? string.Empty : x.FromSJISCodes().Replace("\0", "").Trim()
                    ).ToList().ForEach(x =>
                    {
                        _terminalNames.Add(x);
                    });
                }

                // Indices 58 to 63 carry terminal types, in the same slot order as the names.
                if (idx >= 58 && idx < 64)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                    // A non-zero field is parsed as a big-endian hex number and mapped to a
                    // terminal type; an all-zero field becomes type value 0.
                    data.Unchain("/").Select(x =>
                        string.IsNullOrEmpty(x.Replace("0", "")) ? 0 : x.ParseHex<uint>(Endian.Big).ToTerminalType()
                    ).ToList().ForEach(x =>
                    {
                        _terminalTypes.Add(x);
                    });
                }
            }
            // The names and types stay in fields for step 4, so the result carries an empty
            // wrapper.
            return new ActionResult(true, default)
            {
                Contents = new ResponsesWrapper()
            };
        }

        /// <summary>対象内線が表示しているか取得するコマンドレスポンス</summary>
        private ActionResult AnalyzeReadExtensionNumberResponse(IEnumerable<string> responses)
        {
            // An empty response list means step 3 sent nothing because the extension was found in
            // a slot. This is the only success case here.
            if (responses.Count() == 0)
            {
                return new ActionResult(true, default);
            }
            // Only the first response is examined. Any response means the extension was not found
            // in a slot, and its content only selects which failure message is reported.
            var (state, mne, _) = responses.FirstOrDefault().Unwrap();
            // A failed device read is reported as the number not existing.
            if (!state)
            {
                return new ActionResult(false, default)
                {
                    Contents = new ReadFail<string>(Resources.ExtensionNumberIsNothing),
                }; ; //表示していない
            }
            if (mne != Mnemonic.SDR)
            {
                return new ActionResult(false, default)
                {
                    Contents = new ReadFail<string>(Resources.ReadWriteFail),
                };
            }
            // Even a successful SDR read of the number ends in failure, reported as a reserved
            // number.
            return new ActionResult(false, default)
            {
                Contents = new ReadFail<string>(Resources.ExtensionNumberIsReservedNumber),
            }; //予約番号
        }

        /// <summary>メッセージ設定デフォルトを読み取るコマンドレスポンス</summary>
        private ActionResult AnalyzeReadSetInstantMesssageResponse(IEnumerable<string> responses)
        {
            // Six responses are expected, in the order of the step 4 command.
            if (responses.Count() != 6)
            {
                return new ActionResult(false, default)
                {
                    Contents = new ReadFail<string>(Resources.ReadWriteFail),
                };
            }
            var sendPossibleExtensions = new List<string>();
            var destinationExtensions = new List<string>();
            var sendPossibleTerminalGroup = new List<string>();
            var destinationTerminalGroup = new List<string>();

            string deefaultMessageStr = string.Empty;
            bool deefaultDisplay = false;

            var destinationTens = new List<string>();
            var destinationGroups = new List<string>();
            
            foreach (var (res, idx) in responses.Select((x, idx) => (x, idx)))
            {
                var (state, mne, data) = res.Unwrap();
                if (!state)
                {
                    return new ActionResult(false, default)
                    {
                        Contents = new ReadFail<string>(Resources.ReadWriteFail),
                    };
                }

                if (idx == 0)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                    // The first response must decode to the password stored in step 1; a mismatch
                    // stops the read with PasswordIsIncorrect.
                    if (!_password.Equals(data.FromDialHex()))
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.PasswordIsIncorrect),
                        };
                    }
                 }
                if (idx == 1)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                    // Bit index 7 of the bits decoded in ascending order must be set, otherwise
                    // the read stops with WebDataSettingIsBanned.
                    if (!data.ToChecksFromHex(BitOrder.Asc).ElementAt(0x07))
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.WebDataSettingIsBanned),
                        };
                    }
                }
                if (idx == 2)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                    // Destination slot numbers: all-zero fields are dropped and the others are
                    // parsed as little-endian hex into decimal strings. These strings are later
                    // compared with slot numbers such as "12".
                    data.Unchain("/").Where(x => !string.IsNullOrEmpty(x.Replace("0", "")))
                        .Select(x => x.ParseHex<int>(Endian.Little).ToString()).ToList().ForEach(x =>
                        {
                            destinationTens.Add(x);
                        });
                }
                if (idx == 3)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                    // Destination group numbers are decoded the same way and later matched against
                    // the numbers 1 to 64.
                    data.Unchain("/").Where(x => !string.IsNullOrEmpty(x.Replace("0", "")))
                        .Select(x => x.ParseHex<int>(Endian.Little).ToString())
                        .ToList().ForEach(x =>
                    {
                        destinationGroups.Add(x);
                    });
                }
                if (idx == 4)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                    // The default message text, decoded with its NUL padding and surrounding
                    // spaces removed.
                    deefaultMessageStr = data.FromSJISCodes().Replace("\0", "").Trim();
                }
                if (idx == 5)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }

                    // Bit index 7 of this response becomes the default display flag.
                    deefaultDisplay = data.ToChecksFromHex(BitOrder.Asc).ElementAt(0x07);
                }
            }


            // The selected slot's own type is checked first. _ten is one-based, so slot "3" reads
            // index 2, and step 2 must already have filled _terminalTypes.
            var terminalType = _terminalTypes.ElementAt(_ten.ParseDec<int>() - 1);
            if (!terminalType.CanUseOnView("1130"))
            {
                return new ActionResult(false, default)
                {
                    Contents = new ReadFail<string>(Resources.TerminalTypeIsInvalid),
                }; //対象外
            }

            // Each slot lands in at most one list as the extension number, a space and the
            // terminal name. The write step takes the text before the first space as the
            // extension. All three field lists are indexed by the type's position, so they must
            // share slot order and be at least as long as _terminalTypes.
            foreach (var (terminal, id) in _terminalTypes.Select((x, idx) => (x, idx)))
            {
                // Slots without an extension, and slots whose type cannot be used on screen
                // "1130", are left out of both lists.
                if (string.IsNullOrEmpty(_extensionNumbers[id])) continue;
                var tmpTen = $"{id + 1}";
                if (!terminal.CanUseOnView("1130")) continue;
                // For example, destinationTens ["3"] puts slot 3 in destinationExtensions, and
                // every other usable slot goes to sendPossibleExtensions.
                if (destinationTens.Contains(tmpTen))
                {
                    destinationExtensions.Add(_extensionNumbers[id] + " " + _terminalNames[id]);
                }
                else
                {
                    sendPossibleExtensions.Add(_extensionNumbers[id] + " " + _terminalNames[id]);
                }
            }


            // Enumerable.Range takes a start and a count, so this yields groups 1 to 64. Each
            // group goes to the destination list when it was read as a destination group,
            // otherwise to the send-possible list.
            Enumerable.Range(TNG_MIN_SIZE, TNG_MAX_SIZE).ToList().ForEach(x =>
            {
                if (!destinationTerminalGroup.Contains(x + ""))
                {
                    if (destinationGroups.Contains(x + ""))
                    {
                        destinationTerminalGroup.Add(x + "");
                    }
                    else
                    {
                        sendPossibleTerminalGroup.Add(x + "");
                    }
                }
            });

            // The wrapper's order is four lists, then the message, the display flag and the slot
            // number.
            return new ActionResult(true, default)
            {
                Contents = new ResponsesWrapper<List<string>, List<string>, List<string>, List<string>, string, bool, string>(
                    sendPossibleExtensions, destinationExtensions, sendPossibleTerminalGroup, destinationTerminalGroup,
                    deefaultMessageStr, deefaultDisplay, _ten
                    )
            };
        }

        /// <summary>
        /// One-based slot number of the selected extension as a string. The step 3 command sets it
        /// and step 4 uses it; it is empty until a slot is found.
        /// </summary>
        private string _ten = string.Empty;
        private string _password = string.Empty;
        /// <summary>
        /// Filled by the step 1 analysis, with one entry per slot and an empty string where a slot
        /// has no extension.
        /// </summary>
        private readonly List<string> _extensionNumbers = new();
        /// <summary>
        /// Terminal names and types filled by the step 2 analysis, indexed in the same slot order
        /// as _extensionNumbers.
        /// </summary>
        private readonly List<string> _terminalNames = new();
        private readonly List<Constant.TerminalType> _terminalTypes = new();
        /// <summary>
        /// The first group number and the group count (1 + 63 = 64) passed to Enumerable.Range in
        /// step 4.
        /// </summary>
        private static readonly int TNG_MIN_SIZE = 1;
        private static readonly int TNG_MAX_SIZE = 1 + 63;

        /// <summary>メッセージ設定書き込み ボタンコマンドパーサー作成</summary>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteSetInstantMessageCommand = (actionArgs, commandArgs) =>
        {
            // This lambda is held in a field initializer, so it uses only its arguments and none
            // of the state gathered by the read steps.
            var extensionNumbers = actionArgs.GetValue<List<string>>("ExtensionNumbers");
            var destinationTerminal = actionArgs.GetValue<List<string>>("DestinationTerminal");
            var destinationTerminalGroup = actionArgs.GetValue<List<string>>("DestinationTerminalGroup");
            var ten = actionArgs.GetValue<string>("TEN");
            var defaultMessageStr = actionArgs.GetValue<string>("Message");
            var deefaultDisplay = actionArgs.GetValue<bool>("IsList");

            var sb = new List<string>();

            // Builds 16 '/'-separated fields for the destination terminals. Field x takes the x-th
            // chosen entry, keeps the text before its first space, and encodes that extension's
            // one-based position in extensionNumbers with ToHex(4, true); unused fields are
            // "0000". For example, ["201", "202"] with "202 Desk" encodes 2. Entries beyond 16 are
            // dropped.
            var commandParamData = Enumerable.Range(0, 0x10).ToList()
            .Select(x =>
            {
                if (destinationTerminal.Count > x)
                {
                    //対象内線番号の済位置を取得
                    var extensionNumber = destinationTerminal.ElementAt(x).Unchain(" ").ElementAt(0);
                    // Every matching position is encoded, and the matches are joined with '/'.
                    return extensionNumbers.Select((n, idx) => n.Equals(extensionNumber) ? (idx + 1).ToHex(4, true) : string.Empty)
                               .ToList().Where(exn => !string.IsNullOrEmpty(exn)).ToList()
                               .Chain("/");
                }
                return "0000";
            }).Chain("/");


            // Uses the same 16-field layout for destination groups: each chosen group number is
            // converted to int and encoded with ToHex(4, true), and the rest are "0000". For
            // example, ["3", "10"] fill two fields and leave fourteen as "0000".
            var commandParamData2 = Enumerable.Range(0, 0x10).ToList()
            .Select(x =>
            {
                if (destinationTerminalGroup.Count > x)
                {
                    return Convert.ToInt32(destinationTerminalGroup.ElementAt(x)).ToHex(4, true);
                }
                return "0000";
            }).Chain("/");

            // An empty message is replaced by a single space, so the message write always carries
            // at least one character.
            if (string.IsNullOrEmpty(defaultMessageStr)) defaultMessageStr = " ";
            
            // Index 0 is the same (0xbc, 1) SDR read that step 4 checks, and indices 1 to 4 are
            // SDW writes. The write analyzer's mnemonic rule follows this order.
            sb.Add((0xbc, 1, ten).Chain(",").WrapWith(Mnemonic.SDR, 0x32b));
            // The message, destination slots, destination groups and display flag are all written
            // for the slot given in TEN.
            sb.Add((0x0e, 1, ten, defaultMessageStr.ToSJISCodes()).Chain(",").WrapWith(Mnemonic.SDW, 0x349));
            sb.Add((0x0c, "1-16", ten, commandParamData).Chain(",").WrapWith(Mnemonic.SDW, 0x349));
            sb.Add((0x0d, "1-16", ten, commandParamData2).Chain(",").WrapWith(Mnemonic.SDW, 0x349));
            // The display flag is sent as "01" for true and "00" for false.
            sb.Add((0x04, 32, ten, deefaultDisplay ? "01" : "00").Chain(",").WrapWith(Mnemonic.SDW, 0x349));

            return new List<CommandRequestBox>
            {
                new()
                {
                    IgnoreError = true,
                    Commands = sb.ToArray().Container()
                }
            };
        };

        /// <summary>メッセージ設定書き込み ボタンコマンドレスポンス整形</summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteSetInstantMesssageResponse = (responses) =>
        {
            // Five responses are expected, one per request from the write command.
            if (responses.Count() != 5)
            {
                return new ActionResult(false, default)
                {
                    Contents = new ReadFail<string>(Resources.ReadWriteFail),
                };
            }

            foreach (var (res, idx) in responses.Select((x, idx) => (x, idx)))
            {
                var (state, mne, _) = res.Unwrap();
                if (!state)
                {
                    return new ActionResult(false, default)
                    {
                        Contents = new ReadFail<string>(Resources.ReadWriteFail),
                    };
                }
                // The first response comes from the SDR read and the rest from SDW writes, so the
                // expected mnemonic depends on the index. No response data is examined.
                if (idx == 0)
                {
                    if (mne != Mnemonic.SDR)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                }
                else
                {
                    if (mne != Mnemonic.SDW)
                    {
                        return new ActionResult(false, default)
                        {
                            Contents = new ReadFail<string>(Resources.ReadWriteFail),
                        };
                    }
                }

            }
            // A successful write returns no contents.
            return new ActionResult(true, default);
        };

        public CommandParser1130()
        {
            // Each step key pairs a command builder with the analyzer under the same key in
            // _readResultParsers. Through the shared fields, each read step depends on the ones
            // with lower keys having run first.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadReadExtensionNumbersCommand },
                { "2", MakeReadTerminalNamesAndTerminaltypesCommand },
                { "3", MakeReadExtensionNumberCommand },
                { "4", MakeReadSetInstantMessageCommand }
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzeReadMakeReadExtensionNumbersCommandResponse },
                { "2", AnalyzeReadTerminalNamesAndTerminaltypesResponse },
                { "3", AnalyzeReadExtensionNumberResponse },
                { "4", AnalyzeReadSetInstantMesssageResponse }
            };
            // The write has a single step, key "1", paired with its analyzer.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeWriteSetInstantMessageCommand }
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzeWriteSetInstantMesssageResponse }
            };
        }
    }
}
