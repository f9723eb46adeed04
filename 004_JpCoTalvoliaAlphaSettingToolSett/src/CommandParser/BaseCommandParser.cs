/*
 * Translates setting actions into batches of device commands and turns the raw response strings
 * back into ActionResult objects, with each builder and parser looked up by a sequence-number key.
 * Subclasses fill the six protected dictionaries, and the protected delegate fields below give
 * them ready-made builders and parsers to register. The public Convert methods pick the delegate
 * for a sequence number. Read and write builders throw when the key is absent, copy builders
 * return nothing, and result lookups return a failed result. Callers can feed each ActionResult to
 * AddActionResult and then merge them all with GetAggrecatedActionResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

using Properties = Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using static System.String;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser
{
/// <summary>
/// コマンドパーサーの抽象クラス
/// </summary>
public abstract class BaseCommandParser : ICommandParser
{
    /// <summary>読込コマンドのパーサー一覧</summary>
    protected Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
        _readCommandParsers { get; set; }

    /// <summary>書込コマンドのパーサー一覧</summary>
    protected Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
        _writeCommandParsers { get; set; }

    /// <summary>複製コマンドのパーサー一覧</summary>
    protected Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
        _copyCommandParsers { get; set; }

    /// <summary>読込の結果パーサー一覧</summary>
    protected Dictionary<string, Func<IEnumerable<string>, ActionResult>>
        _readResultParsers { get; set; }

    /// <summary>書込の結果パーサー一覧</summary>
    protected Dictionary<string, Func<IEnumerable<string>, ActionResult>>
        _writeResultParsers { get; set; }

    /// <summary>複製の結果パーサー一覧</summary>
    protected Dictionary<string, Func<IEnumerable<string>, ActionResult>>
        _copyResultParsers { get; set; }

    /// <summary>一時的に実行結果を保存する変数</summary>
    private readonly List<ActionResult> _aggrecatedResults;

    /*----------------------------------
     * readCommandParser
     *----------------------------------
     */
    /*=== 拡張番号  ===*/
    protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
        MakeReadSourceExtensionNumberCommand = (actionArgs, commandArgs) =>
        {
            // Only the "ExtensionNumber" action argument is used; commandArgs is ignored. The
            // value goes through ToDialExHex and becomes the first comma-joined field of an SDR
            // 401 command.
            string srcExtensionNumber = actionArgs.GetValue<string>("ExtensionNumber");
            return new List<CommandRequestBox> {
                new CommandRequestBox {
                    // Every builder in this class returns exactly one box, and each has
                    // IgnoreError set to false.
                    IgnoreError = false,
                    Commands = BuilderExtension.Container(new[]
                        {
                            // 送信元拡張番号を取得
                            (srcExtensionNumber.ToDialExHex(), "1-4", 1)
                                    .Chain(",")
                                    .WrapWith(Mnemonic.SDR, 401),
                        }
                    )
                }
            };
        };

    /// <summary>
    /// Builds the same SDR 401 command as the source builder; only the action-argument key
    /// ("DestinationExtensionNumber") differs.
    /// </summary>
    protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
        MakeReadDestinationExtensionNumberCommand = (actionArgs, commandArgs) =>
        {
            string dstExtensionNumber = actionArgs.GetValue<string>("DestinationExtensionNumber");
            return new List<CommandRequestBox> {
                new CommandRequestBox {
                    IgnoreError = false,
                    Commands = BuilderExtension.Container(new[]
                        {
                            // 送信先拡張番号を取得
                            (dstExtensionNumber.ToDialExHex(), "1-4", 1)
                                    .Chain(",")
                                    .WrapWith(Mnemonic.SDR, 401),
                        }
                    )
                }
            };
        };

    /*=== 電話帳  ===*/
    protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
        MakeReadPhonebookSpecialNumberSignalTypeCommand = (actionArgs, commandArgs) =>
            {
                // Phonebook builders read the "TEN" value from commandArgs entry "1", the same key
                // that ParseReadExtensionNumberResult puts in its Contents. commandArgs defaults
                // to null in the Convert methods, so these builders need a non-null dictionary
                // that holds key "1". Without it the indexer throws.
                string terminalNumber = commandArgs["1"].GetValue<string>("TEN");
                return new List<CommandRequestBox> {
                    new CommandRequestBox {
                        IgnoreError = false,
                        Commands = BuilderExtension.Container(new[]
                        {
                            (188, 1, terminalNumber).Chain(",").WrapWith(Mnemonic.SDR, 811)
                        })
                    }
                };
            };

    /// <summary>
    /// Unlike the extension-number builders, the terminal number is the third comma-joined field
    /// here. The first two fields are fixed.
    /// </summary>
    protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
        MakeReadPhonebookPhonebookNumberSignalTypeCommand = (actionArgs, commandArgs) =>
            {
                string terminalNumber = commandArgs["1"].GetValue<string>("TEN");
                return new List<CommandRequestBox> {
                    new CommandRequestBox {
                        IgnoreError = false,
                        Commands = BuilderExtension.Container(new[]
                        {
                            (1, 1, terminalNumber).Chain(",").WrapWith(Mnemonic.SDR, 136)
                        })
                    }
                };
            };

    /// <summary>
    /// Same SDR 136 command as the builder above, with different fixed leading fields.
    /// </summary>
    protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
        MakeReadPhonebookPhonebookRegisteredNumberOfDigitsCommand = (actionArgs, commandArgs) =>
            {
                string terminalNumber = commandArgs["1"].GetValue<string>("TEN");
                return new List<CommandRequestBox> {
                    new CommandRequestBox {
                        IgnoreError = false,
                        Commands = BuilderExtension.Container(new[]
                        {
                            (2, 29, terminalNumber).Chain(",").WrapWith(Mnemonic.SDR, 136)
                        })
                    }
                };
            };

    /*===============
     * 読込の結果
     *===============
     */
    /*=== 拡張番号  ===*/
    protected readonly Func<IEnumerable<string>, ActionResult> ParseReadExtensionNumberResult =
        (responses) =>
        {
            /*
             * Contents = {
             *   TEN,
             * }
             */

            string terminalNumber = Empty;

            // An empty response list is a generic read/write failure. Only the first response is
            // examined below; any later ones are ignored.
            if (Enumerable.Count(responses) == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            (bool result, Mnemonic cmd, string value) = Enumerable.FirstOrDefault(responses).Unwrap();

            // A failed first response is reported as ExtensionNumberIsNothing, not as the generic
            // failure used by the other parsers.
            if (! result)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ExtensionNumberIsNothing },
                };
            }

            // A reply tagged with any mnemonic other than SDR is treated as a generic failure.
            if (cmd != Mnemonic.SDR)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            // 基本の拡張番号でないとき
            if (! value.Unchain<string>("/").ElementAtOrDefault(1).ParseHex<uint>(Endian.Big).IsBasicExtensionNumber())
            {
                // The value is split on "/". Field index 1, read as big-endian hex, must pass
                // IsBasicExtensionNumber before the terminal number is taken.
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ExtensionNumberIsReservedNumber },
                };
            }

            // ElementAtOrDefault gives null when the split yields fewer than four fields. The
            // empty check below then turns that into ReadWriteFail.
            terminalNumber = value?.Unchain<string>("/")?.ElementAtOrDefault(3);

            if (IsNullOrEmpty(terminalNumber))
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            // The terminal field is read as little-endian hex, unlike field 1 above, and is stored
            // as a decimal string.
            terminalNumber = terminalNumber.ParseHex<int>(Endian.Little).ToString();

            // Contents is an anonymous object, so the property name TEN is what later consumers
            // read by name.
            return new ActionResult(true, null)
            {
                Contents = new { TEN = terminalNumber }
            };
        };

    /*=== 回線種別  ===*/
    protected readonly Func<IEnumerable<string>, ActionResult> ParseReadTypeOfTerminalResult =
        (responses) =>
        {
            /*
             * Contents = {
             *   terminalName,
             *   terminalType,
             * }
             */

            string terminalName = Empty;
            // Stays at the enum default until every validation step passes; failed results never
            // carry it.
            Constant.TerminalType terminalType = default(Constant.TerminalType);

            // Same guard sequence as the extension-number parser, but a failed first response
            // gives the generic ReadWriteFail.
            if (Enumerable.Count(responses) == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            (bool result, Mnemonic cmd, string value) = Enumerable.FirstOrDefault(responses).Unwrap();

            if (! result)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            if (cmd != Mnemonic.SDR)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            // An empty value is reported as TerminalTypeIsInvalid, the same error used when the
            // parsed number maps to no defined terminal type.
            if (IsNullOrEmpty(value))
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.TerminalTypeIsInvalid },
                };
            }

            // 回線種別が定義されていないとき
            if (! value.ParseHex<uint>(Endian.Big).ToTerminalType().IsExist())
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.TerminalTypeIsInvalid },
                };
            }

            // The value is parsed again for the type and for its display name. Each parse reads
            // the same string, so both describe the same type that was validated above.
            terminalType = value.ParseHex<uint>(Endian.Big).ToTerminalType();
            terminalName = value.ParseHex<uint>(Endian.Big).ToTerminalType().ToName();

            // Both the enum and its name are returned, so callers need not map the type
            // themselves.
            return new ActionResult(true, null)
            {
                Contents = new { terminalName, terminalType }
            };
        };

    /*=== 電話帳  ===*/
    protected readonly Func<IEnumerable<string>, ActionResult> ParseReadPhonebookSpecialNumberSignalTypeResult =
        (responses) =>
        {
            // On success this parser returns no Contents; only the Result flag matters.
            if (Enumerable.Count(responses) == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            (bool result, Mnemonic cmd, string value) = Enumerable.FirstOrDefault(responses).Unwrap();

            if (! result)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            if (cmd != Mnemonic.SDR)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            // The hex value is expanded into a sequence of bit checks in ascending order, and the
            // entry at index 7 must be true. If the sequence has fewer than eight entries,
            // ElementAt throws instead of returning a failed result.
            if (! value.ToChecksFromHex(BitOrder.Asc).ElementAt(7))
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.WebDataSettingIsBanned },
                };
            }

            // Contents is left unset, so aggregation adds no keys for this step.
            return new ActionResult(true, null);
        };

    /*=== 発番  ===*/
    protected readonly Func<IEnumerable<string>, ActionResult> ParseReadSignalNumberResult =
        (responses) =>
        {
            /*
            * Contents = {
            *   telephoneNumber,
            * }
            */

            string telephoneNumber = Empty;

            // Same three guards as the other parsers: an empty list, a failed first response or a
            // non-SDR reply all give ReadWriteFail.
            if (Enumerable.Count(responses) == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            (bool result, Mnemonic cmd, string value) = Enumerable.FirstOrDefault(responses).Unwrap();

            if (! result)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            if (cmd != Mnemonic.SDR)
            {
                return new ActionResult(false, null)
                {
                    Contents = new { ValidationError = Properties.Resources.ReadWriteFail },
                };
            }

            // The hex payload is decoded as Shift_JIS text. NUL characters are removed and
            // surrounding whitespace trimmed, so padding in the field does not reach
            // telephoneNumber.
            telephoneNumber = value.FromSJISCodes()
                            .Replace("\0", "")
                            .Trim();
            // Unlike the other parsers, an empty decoded number still counts as success.
            return new ActionResult(true, null)
            {
                Contents = new { telephoneNumber },
            };
        };

    /*----------------------------------
     * コンストラクタ
     *----------------------------------
     */
    public BaseCommandParser()
    {
        // Only the aggregation list is created here. The six parser dictionaries stay null until a
        // subclass assigns them, so they must be set before any Convert or count call.
        _aggrecatedResults = new List<ActionResult>();
    }

    /// <summary>
    /// Unlike result lookup, a missing read builder throws, with the sequence number in the
    /// message.
    /// </summary>
    public IEnumerable<CommandRequestBox> ConvertToReadCommand(
                        string sequenceNumber,
                        ActionArgs actionArgs,
                        IDictionary<string, CommandArgs> commandArgs = null)
    {
        if (! _readCommandParsers.ContainsKey(sequenceNumber) ||
            ! _readCommandParsers.TryGetValue(sequenceNumber, out var cmdParse))
        {
            throw new SettingToolSystemException($"{sequenceNumber}に対応する読込コマンドの定義がありません。");
        }
        return cmdParse(actionArgs, commandArgs);
    }

    /// <summary>
    /// A missing result parser does not throw; it yields a failed result with no Contents.
    /// </summary>
    public ActionResult ConvertToReadResult(string sequenceNumber, IEnumerable<string> response)
    {
        if (! _readResultParsers.ContainsKey(sequenceNumber) ||
            ! _readResultParsers.TryGetValue(sequenceNumber, out var ret))
        {
            return new ActionResult(false, null);
        }

        return ret(response);
    }

    /// <summary>
    /// Same lookup rules as reading: an unknown sequence number throws SettingToolSystemException.
    /// </summary>
    public IEnumerable<CommandRequestBox> ConvertToWriteCommand(
                        string sequenceNumber,
                        ActionArgs actionArgs,
                        IDictionary<string, CommandArgs> commandArgs = null)
    {
        if (! _writeCommandParsers.ContainsKey(sequenceNumber) ||
            ! _writeCommandParsers.TryGetValue(sequenceNumber, out var cmdParse))
        {
            throw new SettingToolSystemException($"{sequenceNumber}に対応する書出コマンドの定義がありません。");
        }
        return cmdParse(actionArgs, commandArgs);
    }

    /// <summary>
    /// Unknown sequence numbers give a failed ActionResult rather than an exception.
    /// </summary>
    public ActionResult ConvertToWriteResult(string sequenceNumber, IEnumerable<string> response)
    {
        if (! _writeResultParsers.ContainsKey(sequenceNumber) ||
            ! _writeResultParsers.TryGetValue(sequenceNumber, out var ret))
        {
            return new ActionResult(false, null);
        }
        return ret(response);
    }

    /// <summary>
    /// A missing copy builder returns an empty sequence instead of throwing, so a sequence number
    /// can have no copy step at all.
    /// </summary>
    public IEnumerable<CommandRequestBox> ConvertToCopyCommand(
                        string sequenceNumber,
                        ActionArgs actionArgs,
                        IDictionary<string, CommandArgs> commandArgs = null)
    {
        if (! _copyCommandParsers.ContainsKey(sequenceNumber) ||
            ! _copyCommandParsers.TryGetValue(sequenceNumber, out var cmdParse))
        {
            return Enumerable.Empty<CommandRequestBox>();
        }
        return cmdParse(actionArgs, commandArgs);
    }

    /// <summary>
    /// Behaves like the read and write result lookups: no parser means a failed result.
    /// </summary>
    public ActionResult ConvertToCopyResult(string sequenceNumber, IEnumerable<string> response)
    {
        if (! _copyResultParsers.ContainsKey(sequenceNumber) ||
            ! _copyResultParsers.TryGetValue(sequenceNumber, out var ret))
        {
            return new ActionResult(false, null);
        }
        return ret(response);
    }

    /// <summary>
    /// Only the counts of the two dictionaries are compared, not their keys. Equal counts with
    /// different keys pass, and a mismatch throws instead of returning a count.
    /// </summary>
    public int GetCountOfReadCommand()
    {
        int cmdParserNum = Enumerable.Count(_readCommandParsers);
        int resultParserNum = Enumerable.Count(_readResultParsers);
        if (cmdParserNum != resultParserNum)
        {
            throw new SettingToolSystemException($"readCommandParsers:readResultParsers={cmdParserNum}:{resultParserNum} 一致していません。");
        }
        return cmdParserNum;
    }

    /// <summary>
    /// Same count check as for reading, applied to the write dictionaries.
    /// </summary>
    public int GetCountOfWriteCommand()
    {
        int cmdParserNum = Enumerable.Count(_writeCommandParsers);
        int resultParserNum = Enumerable.Count(_writeResultParsers);
        if (cmdParserNum != resultParserNum)
        {
            throw new SettingToolSystemException($"writeCommandParserNum:writeResultParserNum={cmdParserNum}:{resultParserNum} 一致していません。");
        }
        return cmdParserNum;
    }

    /// <summary>
    /// Same count check for the copy dictionaries. When both are empty it returns 0.
    /// </summary>
    public int GetCountOfCopyCommand()
    {
        int cmdParserNum = Enumerable.Count(_copyCommandParsers);
        int resultParserNum = Enumerable.Count(_copyResultParsers);
        if (cmdParserNum != resultParserNum)
        {
            throw new SettingToolSystemException($"copyCommandParserNum:copyResultParserNum={cmdParserNum}:{resultParserNum} 一致していません。");
        }
        return cmdParserNum;
    }

    /// <summary>
    /// Results pile up for the life of the instance; nothing in this class clears the list.
    /// </summary>
    public void AddActionResult(ActionResult actionResult)
    {
        _aggrecatedResults.Add(actionResult);
    }

    /// <summary>
    /// Merges every stored result. One failed result makes the whole result false. With nothing
    /// stored, it returns true with empty contents.
    /// </summary>
    public ActionResult GetAggrecatedActionResult()
    {
        bool result = true;
        IDictionary<string, object> contents = new Dictionary<string, object>();

        // Example: stored results (true, {TEN:"5"}) and (false, {TEN:"7", terminalName:"A"}) merge
        // into false with {TEN:"5", terminalName:"A"}.
        _aggrecatedResults.ForEach(actionResult =>
            {
                if (! actionResult.Result)
                {
                    result = false;
                }
                // Keys already present are skipped, so the earliest result that supplies a key
                // decides its value.
                actionResult
                    .ContentsToDictionary()
                    .Where(keyValue => !contents.ContainsKey(keyValue.Key))
                    .ToList()
                    .ForEach(keyValue => contents.Add(keyValue));
            }
        );

        var ret = new ActionResult(result, null);
        // The merged dictionary is turned back into the Contents form that ActionResult carries.
        ret.Contents = ret.DictionaryToContents(contents);
        return ret;
    }
}
}
