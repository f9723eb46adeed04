/*
 * Builds device commands and reads their replies, both to read a terminal's extension details and
 * to change its extension number. Each step is a pair of delegates keyed "1" to "4". The builder
 * turns the action's arguments and earlier steps' results into command boxes, and the analyzer
 * turns the replies into an ActionResult. Step 1 resolves the extension number to a TEN value that
 * later builders read back under key "1", and step 3 yields the TerminalCode the write step needs.
 * Builders for steps 2 to 4 send nothing when the step before them recorded a BusinessError, so
 * one rejection halts the rest.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <conceptArea>内線番号コマンド・レスポンスパーサー</conceptArea>
    internal class CommandParser2010
        : BaseCommandParser
    {

        /// <summary>
        /// Step 1 builder: sends one SDR 401 request joining the ToDialHex form of the extension
        /// number with the fixed "1-4,1" field. It reads no earlier results, so it can run first.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadExtensionNumberCommand = (actionArgs, commandArgs) =>
        {
            string extensionNumber = actionArgs?.GetValue<string>("ExtensionNumber");
            return new List<CommandRequestBox>
            {
                new CommandRequestBox {
                    IgnoreError = false,
                    Commands = 
                    new[] { (extensionNumber.ToDialHex(Int32.MinValue), "1-4,1").Chain(",").WrapWith(Mnemonic.SDR, 401) }.Container()
                }
            };
        };

        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadWebSettingCommand = (actionArgs, commandArgs) =>
        {
            // Indexing commandArgs by "1" throws KeyNotFoundException if step 1 left no entry; the
            // ?. covers only a null entry. Returning an empty sequence means no command is sent
            // for this step.
            if(!string.IsNullOrEmpty(commandArgs["1"]?.GetValue<string>("BusinessError")))
                return Enumerable.Empty<CommandRequestBox>();
            string terNo1TEN = commandArgs["1"]?.GetValue<string>("TEN");
            return new List<CommandRequestBox>
            {
                new CommandRequestBox {
                    IgnoreError = false,
                    Commands = 
                    new[] { ("188,1", terNo1TEN.PadLeft(3, '0')).Chain(",").WrapWith(Mnemonic.SDR, 811) }.Container()
                }
            };
        };

        /// <summary>
        /// Step 3 builder: skips when step 2 reported a BusinessError such as a banned web setting,
        /// and otherwise reads SDR 136 field "1,1" for the padded TEN.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTerminalTypeCommand = (actionArgs, commandArgs) =>
        {
            if (!string.IsNullOrEmpty(commandArgs["2"]?.GetValue<string>("BusinessError")))
                return Enumerable.Empty<CommandRequestBox>();
            string terNo1TEN = commandArgs["1"]?.GetValue<string>("TEN");
            return new List<CommandRequestBox>
            {
                new CommandRequestBox {
                    IgnoreError = false,
                    Commands =
                    new[] { ("1,1", terNo1TEN.PadLeft(3, '0')).Chain(",").WrapWith(Mnemonic.SDR, 136) }.Container()
                }
            };
        };

        /// <summary>
        /// Step 4 read builder: gated on step 3's BusinessError, it reads SDR 136 field "2,29".
        /// Unlike steps 2 and 3, it passes the TEN without zero padding.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTerminalNameCommand = (actionArgs, commandArgs) =>
        {
            if (!string.IsNullOrEmpty(commandArgs["3"]?.GetValue<string>("BusinessError")))
                return Enumerable.Empty<CommandRequestBox>();
            string terNo1TEN = commandArgs["1"]?.GetValue<string>("TEN");
            return new List<CommandRequestBox>
            {
                new CommandRequestBox {
                    IgnoreError = false,
                    Commands =
                    new[] { ("2,29", terNo1TEN).Chain(",").WrapWith(Mnemonic.SDR, 136) }.Container()
                }
            };
        };

        /// <summary>
        /// Step 4 write builder: gated on step 3, it combines the new number with step 1's TEN and
        /// step 3's TerminalCode into one ATE command.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteNewExtensionNumberCommand = (actionArgs, commandArgs) =>
        {
            if (!string.IsNullOrEmpty(commandArgs["3"]?.GetValue<string>("BusinessError")))
                return Enumerable.Empty<CommandRequestBox>();
            // Replace removes every '0' character, not only trailing ones, so "1200" becomes "12"
            // and "102" also becomes "12".
            string number = (actionArgs?.GetValue<string>("NewExtensionNumber")).ToDialHex(Int32.MinValue).Replace("0", "");
            string terNo1TEN = commandArgs["1"]?.GetValue<string>("TEN");
            string terNo3TerminalCode = commandArgs["3"]?.GetValue<string>("TerminalCode");
            return new List<CommandRequestBox>
            {
                new CommandRequestBox {
                    IgnoreError = false,
                    Commands =
                    new[] { (terNo1TEN.PadLeft(3, '0') + "," +terNo3TerminalCode + ",,,,,,,,,,"+number+",,,,,,,,,,").WrapWith(Mnemonic.ATE, 0) }.Container()
                }
            };
        };
        /// <summary>
        /// Step 1 analyzer, which inspects only the first reply. A missing reply counts as success
        /// carrying a BusinessError, which the step 2 builder finds under key "1" and so sends
        /// nothing.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadExtensionNumberResponse = responses =>
        {
            if (responses.Count() == 0)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            string extensionNumber = string.Empty;
            var (hasResponse, terNo0Command, terNo0Responses) = responses.FirstOrDefault().Unwrap();

            if(!hasResponse)
                return new ActionResult(true) { Contents = new { BusinessError = Resources.ExtensionNumberIsNothing } };

            if(terNo0Command != Mnemonic.SDR)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            // Field 1 of the "/"-split payload is parsed big-endian and must be a basic extension
            // number; otherwise the result fails with a reserved-number BusinessError.
            bool number = terNo0Responses.Unchain("/").ElementAtOrDefault(1).ParseHex<UInt32>(Endian.Big).IsBasicExtensionNumber();
            if(!number)
                return new ActionResult(false) { Contents = new { BusinessError = Resources.ExtensionNumberIsReservedNumber } };

            // ElementAtOrDefault yields null when the payload has fewer than four "/" fields, and
            // the next check turns that into ReadWriteFail.
            extensionNumber = terNo0Responses.Unchain("/").ElementAtOrDefault(3);
            if (string.IsNullOrEmpty(extensionNumber))
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            // The field is parsed little-endian and rendered as decimal text, which becomes the
            // TEN that later builders pad and reuse.
            extensionNumber = extensionNumber.ParseHex<Int32>(Endian.Little).ToString();

            return new ActionResult(true) { Contents = new { TEN = extensionNumber } };
        };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadWebSettingResponse = responses =>
        {
            if (responses.Count() == 0)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            var (hasResponse, terNo0Command, terNo0Responses) = responses.FirstOrDefault().Unwrap();
            if(!hasResponse)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            if(terNo0Command != Mnemonic.SDR)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            // The payload is expanded into bit flags in ascending order, and the eighth flag
            // (index 7) must be set. ElementAt throws if fewer than eight flags come back.
            if (!terNo0Responses.ToChecksFromHex(BitOrder.Asc).ElementAt(7))
                return new ActionResult(false) { Contents = new { BusinessError = Resources.WebDataSettingIsBanned } };

            return new ActionResult(true);
        };
        /// <summary>
        /// Step 3 analyzer: validates the terminal type and returns it as TerminalCode, which the
        /// write builder inserts into the ATE command.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeResponse = responses =>
        {
            if (responses.Count() == 0)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            string terType = string.Empty;
            var (hasResponse, terNo0Command, terNo0Responses) = responses.FirstOrDefault().Unwrap();

            if (!hasResponse)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            if (terNo0Command != Mnemonic.SDR)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            // An empty payload is reported as an invalid terminal type rather than as a read
            // failure.
            if(terNo0Responses.Equals(String.Empty))
                return new ActionResult(false) { Contents = new { BusinessError = Resources.TerminalTypeIsInvalid } };

            // The type decoded from the big-endian value must be accepted by CanUseOnView for
            // "2010".
            if (!terNo0Responses.ParseHex<UInt32>(Endian.Big)
                            .ToTerminalType()
                            .CanUseOnView("2010"))
                return new ActionResult(false) { Contents = new { BusinessError = Resources.TerminalTypeIsInvalid } };

            if (string.IsNullOrEmpty(terNo0Responses))
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            // Convert.ToInt32 with base 16 turns the hex payload into decimal text, so "1A"
            // becomes "26".
            terType = Convert.ToInt32(terNo0Responses, 16).ToString();
            return new ActionResult(true) { Contents = new { TerminalCode = terType } };
        };
        /// <summary>
        /// Step 4 read analyzer: decodes the payload with FromSJISCodes and returns it as
        /// TerminalName.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalNameResponse = responses =>
        {
            if (responses.Count() == 0)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            string terType = string.Empty;
            var (hasResponse, terNo0Command, terNo0Responses) = responses.FirstOrDefault().Unwrap();

            if (!hasResponse)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            if (terNo0Command != Mnemonic.SDR)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            if (string.IsNullOrEmpty(terNo0Responses))
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            // TrimEnd drops only trailing NUL characters, so "ABC\0\0" yields "ABC", while any NUL
            // inside the name is kept.
            terType = terNo0Responses.FromSJISCodes().TrimEnd("\0".ToCharArray());
            return new ActionResult(true) { Contents = new { TerminalName = terType } };
        };

        /// <summary>
        /// Step 4 write analyzer: success needs only a first reply whose command is ATE; the
        /// payload itself is not examined.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteNewExtensionNumberResponse = responses =>
        {
            if (responses.Count() == 0)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            var (hasResponse, terNo0Command, terNo0Responses) = responses.FirstOrDefault().Unwrap();
            if (!hasResponse)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            if (terNo0Command != Mnemonic.ATE)
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };

            return new ActionResult(true);
        };

        /// <summary>
        /// Field initializers run before this body, so every delegate is already assigned when the
        /// tables below take them.
        /// </summary>
        public CommandParser2010()
        {
            // These tables are inherited from BaseCommandParser. The read table ends with the
            // terminal-name read.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                { "1", MakeReadExtensionNumberCommand },
                { "2", MakeReadWebSettingCommand },
                { "3", MakeReadTerminalTypeCommand },
                { "4", MakeReadTerminalNameCommand },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1", AnalyzeReadExtensionNumberResponse},
                { "2", AnalyzeReadWebSettingResponse },
                { "3", AnalyzeReadTerminalTypeResponse},
                { "4", AnalyzeReadTerminalNameResponse },
            };

            // The write table reuses read steps 1 to 3 to check the current number, web setting
            // and terminal type before step 4 writes the new number.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                { "1", MakeReadExtensionNumberCommand },
                { "2", MakeReadWebSettingCommand },
                { "3", MakeReadTerminalTypeCommand },
                { "4", MakeWriteNewExtensionNumberCommand },
            };
            // The analyzers mirror the write builders key for key, so step 4's reply is checked as
            // an ATE acknowledgement.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1", AnalyzeReadExtensionNumberResponse },
                { "2", AnalyzeReadWebSettingResponse },
                { "3", AnalyzeReadTerminalTypeResponse },
                { "4", AnalyzeWriteNewExtensionNumberResponse },
            };
        }
    }
}
