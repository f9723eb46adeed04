/*
 * Builds the device command batches that read and write one terminal's SIP settings, and turns the
 * device's replies into an ActionResult. The constructor fills four lookup tables keyed by action
 * number; key "4" points at the SIP members declared here, and keys "1" to "3" use members from
 * BaseCommandParser. Each builder returns one CommandRequestBox with eight commands in a fixed
 * order. The read analyzer relies on that order, because it picks the field for each reply by its
 * position in the response list. The write analyzer checks only that every reply succeeded and
 * carries the SDW mnemonic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// Holds no state of its own beyond the four tables the constructor assigns; all the SIP logic
    /// lives in the four delegate fields below.
    /// </summary>
    internal class CommandParser1090 : BaseCommandParser
    {
        /// <summary>
        /// SIP端末設定 - 読込
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadSipTerminalCommand =
            (actionArgs, commandArgs) =>
            {
                // The extension number comes from the CommandArgs stored under key "1"; if that
                // entry is null, the null-conditional leaves tel null. The key itself must exist,
                // since an IDictionary indexer throws on a missing key.
                var tel = commandArgs["1"]?.GetValue<string>("TEN");

                // The first six commands use setting 811 and the last two use 154. The order here
                // must match the case numbers in AnalyzeReadSipTerminalResponse: index 0 is
                // "192,1", index 3 is "193,1", index 6 is "1,1", and so on.
                return new List<CommandRequestBox>
                {
                    new CommandRequestBox
                    {
                        IgnoreError = false,
                        Commands = new[]
                        {
                            ("192,1", tel).Chain(",").WrapWith(Mnemonic.SDR, 811),
                            ("192,3", tel).Chain(",").WrapWith(Mnemonic.SDR, 811),
                            ("192,4", tel).Chain(",").WrapWith(Mnemonic.SDR, 811),
                            ("193,1", tel).Chain(",").WrapWith(Mnemonic.SDR, 811),
                            ("193,2", tel).Chain(",").WrapWith(Mnemonic.SDR, 811),
                            ("192,2", tel).Chain(",").WrapWith(Mnemonic.SDR, 811),
                            ("1,1", tel).Chain(",").WrapWith(Mnemonic.SDR, 154),
                            ("1,2", tel).Chain(",").WrapWith(Mnemonic.SDR, 154)
                        }.Container()
                    }
                };
            };

        /// <summary>
        /// SIP端末設定 - 書込
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteiSipTerminalCommand =
            (actionArgs, commandArgs) =>
            {
                // Each integer flag from the action arguments becomes a hex string of width 2
                // before it is placed in a command body.
                var startHex = actionArgs.GetValue<int>("IsStart").ToHex(2);
                var targetHex = actionArgs.GetValue<int>("Target").ToHex(2);
                var typeHex = actionArgs.GetValue<int>("Type").ToHex(2);
                var isNoticeHex = actionArgs.GetValue<int>("IsNotice").ToHex(2);

                // Empty strings are sent as they are, without dial encoding. GetValue must not
                // return null here, because calling Equals on a null reference throws.
                var outline = actionArgs.GetValue<string>("Outline");
                if (!outline.Equals(string.Empty)) { outline = outline.ToDialHex(); }
                
                var inline = actionArgs.GetValue<string>("Inline");
                if (!inline.Equals(string.Empty)) { inline = inline.ToDialHex(); }

                // The user name and password are converted to Shift-JIS code text rather than dial
                // hex; empty values again skip the conversion.
                var userId = actionArgs.GetValue<string>("Username");
                if (!userId.Equals(string.Empty)) { userId = userId.ToSJISCodes(); }

                var pass = actionArgs.GetValue<string>("Password");
                if (!pass.Equals(string.Empty)) { pass = pass.ToSJISCodes(); }
                
                // Same lookup as the read builder, so the same null and missing-key rules apply.
                var tel = commandArgs["1"]?.GetValue<string>("TEN");

                // The commands are built in the same order as the read batch, so a write followed
                // by a read touches the same settings by index. The four free-text values are
                // appended with "+" instead of being passed to Chain. When outline is empty, the
                // body for "193,1" is the chained prefix followed by a lone trailing comma.
                return new List<CommandRequestBox>
                {
                    new CommandRequestBox
                    {
                        IgnoreError = false,
                        Commands = new[]
                        {
                            ("192,1", tel, startHex).Chain(",").WrapWith(Mnemonic.SDW, 811),
                            ("192,3", tel, targetHex).Chain(",").WrapWith(Mnemonic.SDW, 811),
                            ("192,4", tel, typeHex).Chain(",").WrapWith(Mnemonic.SDW, 811),
                            (("193,1", tel).Chain(",") + "," + outline).WrapWith(Mnemonic.SDW, 811),
                            (("193,2", tel).Chain(",") + "," + inline).WrapWith(Mnemonic.SDW, 811),
                            ("192,2", tel, isNoticeHex).Chain(",").WrapWith(Mnemonic.SDW, 811),
                            (("1,1", tel).Chain(",") + "," + userId).WrapWith(Mnemonic.SDW, 154),
                            (("1,2", tel).Chain(",") + "," + pass).WrapWith(Mnemonic.SDW, 154)
                        }.Container()
                    }
                };
            };

        /// <summary>
        /// SIP端末設定 - 読込取得結果
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadSipTerminalResponse =
            (responses) =>
            {
                // Count() enumerates the sequence once just to test it; an empty response list
                // fails with ReadWriteFail before any field is read.
                if (responses.Count() == 0) {
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }
                // Every field starts empty. If the device returns fewer than eight replies, the
                // missing fields stay empty and the result still reports success.
                var start = string.Empty;
                var target = string.Empty;
                var type = string.Empty;
                var outline = string.Empty;
                var inline = string.Empty;
                var useridLength = string.Empty;
                var userid = string.Empty;
                var pass = string.Empty;

                // Select pairs each reply with its zero-based position, and the switch uses that
                // position to choose the field. Replies beyond index 7 match no case and are
                // ignored.
                foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
                {
                    // Unwrap splits a raw reply into a success flag, its mnemonic and the payload
                    // text used below.
                    var (isCorrect, mnemonic, value) = item.Unwrap();
                    switch(idx)
                    {
                        // Every case repeats the same two guards: a reply marked incorrect, or one
                        // whose mnemonic is not SDR, ends parsing at once with ReadWriteFail. Any
                        // fields parsed before that point are discarded.
                        case 0:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            // The hex payload is parsed to an int and returned as decimal text, so
                            // the caller receives strings, not numbers.
                            start = value.ParseHex<int>().ToString();
                            break;

                        case 1:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            target = value.ParseHex<int>().ToString();
                            break;

                        case 2:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            type = value.ParseHex<int>().ToString();
                            break;

                        case 3:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            // The dial-number replies (indexes 3 and 4) are decoded with
                            // FromDialHex, the reverse of the ToDialHex call used when writing.
                            outline = value.FromDialHex();
                            break;

                        case 4:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            inline = value.FromDialHex();
                             break;

                        case 5:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            // Index 5 answers the "192,2" read and is stored under useridLength as
                            // a decimal string.
                            useridLength = value.ParseHex<int>().ToString();
                            break;

                        case 6:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            // Shift-JIS text is decoded, and trailing NUL characters are removed,
                            // so a fixed-width field padded with '\0' becomes just the text.
                            userid = value.FromSJISCodes().TrimEnd('\0');
                            break;

                        case 7:
                            if (!isCorrect) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            if (mnemonic != Mnemonic.SDR) {
                                return new ActionResult(false) {
                                    Contents = new { ValidationError = Resources.ReadWriteFail }
                                };
                            }
                            pass = value.FromSJISCodes().TrimEnd('\0');
                            break;
                    }

                }
                // The anonymous object's property names (start, target, type, outline, inline,
                // useridLength, userid, pass) form the shape the caller sees in Contents.
                var data = new { start, target, type, outline, inline, useridLength, userid, pass };
                return new ActionResult(true)
                {
                    Contents = data
                };
            };
            
        /// <summary>
        /// SIP端末設定 - 書込レスポンス確認
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteSipTerminalResponse =
            (responses) =>
            {
                // As with reading, an empty reply list counts as a failure rather than a
                // successful write.
                if (responses.Count() == 0) {
                    return new ActionResult(false) {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }
                // Replies are checked in order, and the first bad one stops the loop, so later
                // replies are never examined.
                foreach (var item in responses)
                {
                    var (isCorrect, mnemonic, value) = item.Unwrap();
                    if (!isCorrect)
                    {
                        var error = Resources.ReadWriteFail;
                        // Only the exact payload "ERR,172" gets the TerminalTypeIsInvalid message;
                        // any other failed reply gets the generic ReadWriteFail text.
                        if (value.Equals("ERR,172")) {
                            error = Resources.TerminalTypeIsInvalid;
                        }
                        return new ActionResult(false) {
                            Contents = new { ValidationError = error }
                        };
                    }
                    // A reply can succeed and still fail this check if its mnemonic is anything
                    // other than SDW.
                    if (mnemonic != Mnemonic.SDW) {
                        return new ActionResult(false) {
                            Contents = new { ValidationError = Resources.ReadWriteFail }
                        };
                    }
                }
                // Success carries no Contents; only failures include a ValidationError.
                return new ActionResult(true);
            };

        /// <summary>
        /// The base class uses these tables by action key. Each key must appear in both the command
        /// table and the matching result table so that a built batch has a parser for its replies.
        /// </summary>
        public CommandParser1090()
        {
            // Read key "4" pairs MakeReadSipTerminalCommand with AnalyzeReadSipTerminalResponse;
            // keys "1" to "3" use the base-class builders and parsers.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                ["1"] = MakeReadSourceExtensionNumberCommand,
                ["2"] = MakeReadPhonebookSpecialNumberSignalTypeCommand,
                ["3"] = MakeReadPhonebookPhonebookNumberSignalTypeCommand,
                ["4"] = MakeReadSipTerminalCommand
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                ["1"] = ParseReadExtensionNumberResult,
                ["2"] = ParseReadPhonebookSpecialNumberSignalTypeResult,
                ["3"] = ParseReadTypeOfTerminalResult,
                ["4"] = AnalyzeReadSipTerminalResponse
            };
        
            // In the write tables, keys "1" to "3" point at the same read builders and read
            // parsers as the read tables; only key "4" uses the SIP write builder and the write
            // analyzer.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                ["1"] = MakeReadSourceExtensionNumberCommand,
                ["2"] = MakeReadPhonebookSpecialNumberSignalTypeCommand,
                ["3"] = MakeReadPhonebookPhonebookNumberSignalTypeCommand,
                ["4"] = MakeWriteiSipTerminalCommand
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                ["1"] = ParseReadExtensionNumberResult,
                ["2"] = ParseReadPhonebookSpecialNumberSignalTypeResult,
                ["3"] = ParseReadTypeOfTerminalResult,
                ["4"] = AnalyzeWriteSipTerminalResponse
            };
        }
    }
}
