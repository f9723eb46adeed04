/*
 * Builds the device command batches that read and write hold-sound settings, and checks the device
 * replies to each batch. A read sends one SDR 101 query, then 64 SDR 207 queries indexed 1 to 64,
 * then one SDR 206 query. The read analyzer depends on that exact order: it finds the 206 reply at
 * position 65 and keeps the first 207 reply at position 1. A write sends one SDW 206 command
 * followed by 64 SDW 207 commands, all built from caller values. The constructor registers each
 * builder and analyzer in the base class tables.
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
    internal class CommandParser2030 : BaseCommandParser
    {
        /// <summary>
        /// Position of the SDR 101 reply among the read replies; its status and mnemonic are
        /// checked, but its data is discarded.
        /// </summary>
        private const int SYSTEM_TYPE_CMD_NUM = 0;

        /// <summary>
        /// Position of the SDR 206 reply among the read replies, and also the exact reply count a
        /// write expects (1 + 64 = 65).
        /// </summary>
        private const int INTERNAL_HOLD_SOUND_CMD_NUM = 65;
        protected readonly
            Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadSoundHoldCommand
                = (actionArgs, commandArgs) =>
                {
                    var commands = new List<string>();
                    commands.Add("1,1,1".WrapWith(Mnemonic.SDR, 101));
                    // Adds one query per index 1 to 64, each made from the index chained with
                    // "1,1"; their replies land at positions 1 to 64.
                    commands.AddRange(
                        Enumerable.Range(1, 64).ToList().Select(x => $"{(x, "1,1").Chain(",")}".WrapWith(Mnemonic.SDR, 207)));
                    // Sent last so that its reply sits at position 65; moving it would break the
                    // position mapping in AnalyzeReadSoundHoldResponse.
                    commands.Add("1,1,1".WrapWith(Mnemonic.SDR, 206));
                    var boxes = new List<CommandRequestBox>
                    {
                        new()
                        {
                            IgnoreError = false,
                            Commands = commands
                        }
                    };
                    return boxes;
                };

        protected readonly
            Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
            MakeWriteSoundHoldCommand
                = (actionArgs, commandArgs) =>
                {
                    // HoryuSound goes only into the single 206 command, while SoundSource is
                    // repeated into all 64 of the 207 commands.
                    var horyuSoundItem = actionArgs.GetValue<string>("HoryuSound");
                    var soundSourceItem = actionArgs.GetValue<string>("SoundSource");
                    // Unlike the read batch, the 206 command comes first here; the write analyzer
                    // only counts and checks replies, so positions do not matter.
                    var commands = new List<string>
                    {
                        $"{("1,1,1", horyuSoundItem).Chain(",")}".WrapWith(Mnemonic.SDW,
                            206)
                    };
                    commands.AddRange(
                        Enumerable.Range(1, 64).ToList().Select(x => $"{(x, "1,1", soundSourceItem).Chain(",")}"
                            .WrapWith(Mnemonic.SDW, 207)));
                    var boxes = new List<CommandRequestBox>
                    {
                        new()
                        {
                            IgnoreError = false,
                            Commands = commands
                        }
                    };
                    return boxes;
                };


        private readonly Func<IEnumerable<string>, ActionResult>
            AnalyzeReadSoundHoldResponse = responses =>
            {
                // A read must return exactly 66 replies (65 + 1), one per command; any other count
                // fails before any reply is parsed.
                if (responses.Count() != (INTERNAL_HOLD_SOUND_CMD_NUM + 1))
                {
                    return new(false, null)
                    {
                        Contents = new ActionResult<string>(Resources.ReadWriteFail)
                    };
                }

                // Despite its name, this ends up holding the data of the reply at position 1, the
                // first 207 query; it stays empty if that data is missing.
                var systemType = string.Empty;
                // Receives the data of the 206 reply at position 65.
                var outerToneItem = string.Empty;
                // Pairs each reply with its zero-based position, so the switch can map it back to
                // the command that produced it.
                foreach (var (response, idx) in responses.Select((item, idx) =>
                     {
                         return (item, idx);
                     }))
                {
                    // Splits a reply into its success flag, its mnemonic and its data payload.
                    var (status, mnemonic, responseData) = response.Unwrap();
                    switch (idx)
                    {
                        case SYSTEM_TYPE_CMD_NUM:
                            if (!status) // 応答コードのエラーチェックをして異常が無いか
                            {
                                return new(false, null)
                                {
                                    Contents = new ActionResult<string>(Resources.ReadWriteFail)
                                };
                            }

                            if (mnemonic != Mnemonic.SDR) // 応答コードのニーモニックのチェックをして正しいか
                            {
                                return new(false, null)
                                {
                                    Contents = new ActionResult<string>(Resources.ReadWriteFail)
                                };
                            }

                            break;
                        case INTERNAL_HOLD_SOUND_CMD_NUM:
                            if (!status) // 応答コードのエラーチェックをして異常が無いか
                            {
                                return new(false, null)
                                {
                                    Contents = new ActionResult<string>(Resources.ReadWriteFail)
                                };
                            }

                            if (mnemonic != Mnemonic.SDR) // 応答コードのニーモニックのチェックをして正しいか
                            {
                                return new(false, null)
                                {
                                    Contents = new ActionResult<string>(Resources.ReadWriteFail)
                                };
                            }

                            // The data at position 65 becomes the first value of the successful
                            // result.
                            outerToneItem = responseData; // 内蔵保留音（外部）項目を確保
                            break;
                        default: // 内蔵保留音（内部）項目
                            // Positions 1 to 64 are the 207 replies. Each must pass the status and
                            // mnemonic checks and must not hold the external value, even though
                            // only the data at position 1 is kept.
                            if (!status) // 応答コードのエラーチェックをして異常が無いか
                            {
                                return new(false, null)
                                {
                                    Contents = new ActionResult<string>(Resources.ReadWriteFail)
                                };
                            }

                            if (mnemonic != Mnemonic.SDR) // 応答コードのニーモニックのチェックをして正しいか
                            {
                                return new(false, null)
                                {
                                    Contents = new ActionResult<string>(Resources.ReadWriteFail)
                                };
                            }

                            // 「自動アナウンス」（アナウンス番号 = 2）の場合はエラー
                            if (responseData.Equals(Constant.OuterHoldingTone.EXTERNAL.ToDecString(2)))
                            {
                                // Returns NotChangeExternalError instead of ReadWriteFail; a match
                                // in any one of the 64 replies stops the whole read.
                                return new(false, null)
                                {
                                    Contents = new ActionResult<string>(Resources.NotChangeExternalError)
                                };
                            }

                            if (idx == 1)
                            {
                                systemType = responseData; // 「内蔵保留音（内部）No.1」のデータを確保
                            }

                            break;
                    }
                }

                // Rejects replies that passed every check but carried empty data at position 1 or
                // position 65.
                if (string.IsNullOrEmpty(systemType) || string.IsNullOrEmpty(outerToneItem))
                {
                    return new(false, null)
                    {
                        Contents = new ActionResult<string>(Resources.ReadWriteFail)
                    };
                }

                // The result holds the 206 data first and the position-1 207 data second, so
                // callers must unpack them in that order.
                return new(true, null)
                {
                    Contents = new ActionResult<string, string>(outerToneItem, systemType)
                };
            };

        private readonly Func<IEnumerable<string>, ActionResult>
            AnalyzeWriteSoundHoldResponse = responses =>
            {
                // A write must return exactly 65 replies, one per SDW command; the constant is
                // reused here as that count.
                if (responses.Count() != (INTERNAL_HOLD_SOUND_CMD_NUM))
                {
                    return new(false, null)
                    {
                        Contents = new ActionResult<string>(Resources.ReadWriteFail)
                    };
                }

                // Every reply needs a good status and the SDW mnemonic; the write replies carry no
                // data that is used, so success returns an empty result.
                foreach (var response in responses)
                {
                    var (status, mnemonic, _) = response.Unwrap();
                    if (!status) // 応答コードのエラーチェックをして異常が無いか
                    {
                        return new(false, null)
                        {
                            Contents = new ActionResult<string>(Resources.ReadWriteFail)
                        };
                    }

                    if (mnemonic != Mnemonic.SDW)
                    {
                        return new(false, null)
                        {
                            Contents = new ActionResult<string>(Resources.ReadWriteFail)
                        };
                    }
                }

                return new(true, null)
                {
                    Contents = new EmptyActionResult()
                };
            };

        /// <summary>
        /// Registers the read and write handlers under the same key "1", so the base class can pair
        /// each command builder with the analyzer for its replies.
        /// </summary>
        public CommandParser2030()
        {
            _readCommandParsers = new() { { "1", MakeReadSoundHoldCommand } };
            _readResultParsers = new() { { "1", AnalyzeReadSoundHoldResponse } };
            _writeCommandParsers = new() { { "1", MakeWriteSoundHoldCommand } };
            _writeResultParsers = new() { { "1", AnalyzeWriteSoundHoldResponse } };
        }
    }
}
