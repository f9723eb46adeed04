/*
 * Builds the read commands for a 2090 series terminal setting and turns the device replies into
 * result lists. The constructor registers a command builder and a response parser for each of the
 * read steps "1", "2" and "3", and leaves the write tables empty. Step 1 reads terminal types in
 * six batches covering numbers 1 to 576. Its result keeps only the usable terminals as parallel
 * TerminalTypes and TEN lists. Steps 2 and 3 read a TEN list from the "1" entry of commandArgs and
 * send one command per terminal. Their parsers return one value per reply, in reply order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

/* 命令解析_2090シリーズ */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    internal class CommandParser2090: BaseCommandParser
    {
        /// <summary>
        /// Each key in the read tables pairs a builder with the parser for the same step, so the
        /// two tables must keep matching keys.
        /// </summary>
        public CommandParser2090() {
            /* 命令解析_2090シリーズ_参加者系設定 */
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {"1", MakeReadTerminalTypeLstCommand},
                {"2", MakeReadTerminalRegInfCommand},
                {"3", MakeReadIpKtAddressCommand}
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {"1", AnalyzeReadTerminalTypeLstResponse},
                {"2", AnalyzeReadTerminalRegInfResponse},
                {"3", AnalyzeReadIpKtAddressResponse}
            };

            // The write tables are created empty, so this series registers no write steps.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>();

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>();
        }

        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTerminalTypeLstCommand =
                (actionArgs, commandArgs) =>
                {
                    var commands = new List<string>();

                    // Five SDR commands cover numbers in blocks of one hundred, for example x = 2
                    // gives "201-300", which together make 1 to 500.
                    commands.AddRange(Enumerable.Range(0, 5).ToList()
                        .Select(x =>
                            ("1,1", $"{x * 100 + 1}-{x * 100 + 100}")
                                .Chain()
                                .WrapWith(Mnemonic.SDR, 0x88)));

                    // This last, shorter block ends at 576, so the six commands together cover
                    // numbers 1 to 576.
                    commands.Add(("1,1", "501-576")
                        .Chain()
                        .WrapWith(Mnemonic.SDR, 0x88));

                    return new List<CommandRequestBox> { new CommandRequestBox { IgnoreError = false, Commands = commands } };
                };

        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTerminalRegInfCommand =
                (actionArgs, commandArgs) =>
                {
                    // The terminal numbers come from step 1, the TEN list of the terminal type
                    // result.
                    var tenNumbers = commandArgs["1"].GetValue<List<string>>("TEN");
                    // An empty TEN list yields no request boxes, so no commands are sent for this
                    // step.
                    if(tenNumbers.Count() == 0)
                    {
                        return new List<CommandRequestBox>();
                    }

                    // This sends one ATE command per terminal number, in TEN order, which lets
                    // each reply be matched to its terminal by position.
                    var commands =tenNumbers.Select(t => t.WrapWith(Mnemonic.ATE, 0));

                    return new List<CommandRequestBox> { new CommandRequestBox { IgnoreError = false, Commands = commands } };
                };

        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadIpKtAddressCommand =
                (actionArgs, commandArgs) =>
                {
                    var tenNumbers = commandArgs["1"].GetValue<List<string>>("TEN");
                    // As in the registration step, an empty TEN list produces no commands.
                    if(tenNumbers.Count() == 0)
                    {
                        return new List<CommandRequestBox>();
                    }

                    // Each terminal number sits between the fixed "2,3,1,1" prefix and "5" in a
                    // PDR command, one command per terminal.
                    var commands =tenNumbers.Select(t => ("2,3,1,1", t, "5")
                                                                .Chain()
                                                                .WrapWith(Mnemonic.PDR, 0));

                    return new List<CommandRequestBox> { new CommandRequestBox { IgnoreError = false, Commands = commands } };
                };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeLstResponse =
                (responses) =>
                {
                    // Only this parser rejects an empty reply set. The step 2 and 3 parsers return
                    // success with empty lists instead.
                    if(responses.Count() == 0)
                    {
                        return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                    }

                    // tenNumber counts every entry across all replies, starting at 1, and advances
                    // even for entries that are filtered out. It therefore stays equal to the
                    // terminal number that the batch ranges asked for. For example, if the first
                    // reply holds 100 entries, the first entry of the second reply gets TEN "101".
                    var tenNumber = 1;
                    var tenNumbers = new List<string>();
                    var terminalTypes = new List<string>();
                    foreach (var (result, _) in responses.Select((item, idx) => (item, idx)))
                    {
                        var (isSuccess, mnemonic, str) = result.Unwrap();
                        // Any failed reply aborts the whole parse with ReadWriteFail, and the
                        // entries already collected are dropped.
                        if(!isSuccess)
                        {
                            return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                        }

                        if(mnemonic != Mnemonic.SDR)
                        {
                            return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                        }

                        // Each reply payload is a "/" separated list of hex-coded terminal types,
                        // one per terminal number.
                        str.Unchain("/").ToList().ForEach(
                            terminalType =>
                            {
                                // Only types usable on the "2090" view are kept. TerminalTypes and
                                // TEN are added together so that their indexes stay aligned.
                                if (terminalType.ParseHex<uint>().ToTerminalType().CanUseOnView("2090"))
                                {
                                    var name = terminalType.ParseHex<uint>().ToTerminalType().ToName();
                                    terminalTypes.Add(name);
                                    tenNumbers.Add(tenNumber.ToString());
                                }
                                tenNumber++;
                            });
                    }

                    return new ActionResult(true,null) { Contents = new { TerminalTypes = terminalTypes, TEN = tenNumbers } };
                };


        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalRegInfResponse =
                (responses) =>
                {
                    var dials = new List<string>();
                    var rings = new List<string>();
                    foreach (var (result, _) in responses.Select((item, idx) => (item, idx)))
                    {
                        var (isSuccess, mnemonic, str) = result.Unwrap();
                        if(!isSuccess)
                        {
                            return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                        }

                        if(mnemonic != Mnemonic.ATE)
                        {
                            return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                        }

                        // Empty fields are kept when the reply is split on commas, so field
                        // positions stay fixed. Zero-based field 11 is the dial. A null reply or a
                        // missing field gives null, which is still added so the list stays aligned
                        // with the TEN order.
                        var dial = str?.UnchainIncludingEmpty(",")?.ElementAtOrDefault(0x0B);
                        if(!string.IsNullOrEmpty(dial))
                        {
                            // Only non-empty dial fields go through FromDialBcd. Empty or null
                            // values are stored as they are.
                            dial = dial.FromDialBcd();
                        }

                        dials.Add(dial);

                        // Zero-based field 12 is stored raw, with null when it is absent.
                        var ring = str?.UnchainIncludingEmpty(",")?.ElementAtOrDefault(0x0C);
                        rings.Add(ring);
                    }

                    // The dial values are returned as ExtensionNumbers and the field 12 values as
                    // TerminalNames.
                    return new ActionResult(true,null) { Contents = new { ExtensionNumbers = dials, TerminalNames = rings } };
                };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadIpKtAddressResponse =
                (responses) =>
                {
                    var addresses = new List<string>();
                    foreach (var (result, _) in responses.Select((item, idx) => (item, idx)))
                    {
                        var (isSuccess, mnemonic, str) = result.Unwrap();
                        if(!isSuccess)
                        {
                            return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                        }

                        if(mnemonic != Mnemonic.PDR)
                        {
                            return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                        }

                        var address = $"{str.Substring(0, 2).ParseHex<uint>()}." +
                                      $"{str.Substring(2, 2).ParseHex<uint>()}." +
                                      $"{str.Substring(4, 2).ParseHex<uint>()}." +
                                      $"{str.Substring(6, 2).ParseHex<uint>()}";

                        addresses.Add(address);
                    }

                    return new ActionResult(true,null) { Contents = new { IPAddresses = addresses } };
                };
    }
}
