/*
 * Reads and writes a Telop text held at one fixed parameter address. The read builder sends a PDR
 * command for that address, and its analyzer returns the response body as Telop. The write builder
 * sends PDW with the same address followed by the text, and its analyzer checks only the status
 * and the mnemonic. The constructor registers each builder and analyzer under key "1" in the
 * matching read or write table.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    internal class CommandParser1120 : BaseCommandParser
    {
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTelopCommand =
            (actionArgs, commandArgs) =>
            {
                #region AUTO GENERATED CODE

                var commandRequest = new List<CommandRequestBox>();
                // This address tuple matches the one in MakeWriteTelopCommand, so read and write
                // refer to the same value.
                commandRequest.Add(new CommandRequestBox() { IgnoreError = false, Commands = new[] { (1, 1, 2, 15, 1, 6).Chain(",").WrapWith(Mnemonic.PDR) }.Container() });
                return commandRequest;

                #endregion AUTO GENERATED CODE
            };

        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteTelopCommand =
            (actionArgs, commandArgs) =>
            {
                #region AUTO GENERATED CODE

                // The text comes from the action arguments under "Telop", not from the command
                // argument dictionary, which this builder does not read.
                var Telop = actionArgs.GetValue<string>("Telop");
                // A null or empty text is sent as a single space, so the command always carries a
                // non-empty value after the address; an empty Telop yields the address fields, a
                // comma and one space.
                if (string.IsNullOrEmpty(Telop))
                {
                    Telop = " ";
                }

                var commandRequest = new List<CommandRequestBox>();
                // The address fields are joined with commas, the text is appended after one more
                // comma, and the whole string is wrapped as PDW.
                commandRequest.Add(new CommandRequestBox() { IgnoreError = false, Commands = new[] { ((1, 1, 2, 15, 1, 6).Chain(",") + "," + Telop).WrapWith(Mnemonic.PDW) }.Container() });
                return commandRequest;

                #endregion AUTO GENERATED CODE
            };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTelopResponse =
            responses =>
            {
                #region AUTO GENERATED CODE
                if (responses.Count() == 0)
                {
                    return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }

                var Telop = string.Empty;
                #endregion AUTO GENERATED CODE

                {
                    // Only the first response is used, and its body is returned unchanged as
                    // Telop.
                    var (hasStatusCode, mnemonic, body) = responses.FirstOrDefault().Unwrap();
                    if (!hasStatusCode) { return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } }; };
                    if (mnemonic == Mnemonic.PDR)
                    {
                        Telop = body;
                    }
                    else
                    {
                        return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                    }
                }

                return new ActionResult(true, null) { Contents = new { Telop } };
            };

        /// <summary>
        /// Fails for no responses, a missing status code, or a mnemonic other than PDW. On success
        /// it returns no Contents.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteTelopResponse =
            responses =>
            {
                if (responses.Count() == 0)
                {
                    return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }

                var (hasStatusCode, mnemonic, body) = responses.FirstOrDefault().Unwrap();
                if (!hasStatusCode) { return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } }; }
                if (mnemonic != Mnemonic.PDW) { return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } }; }

                return new ActionResult(true, null);
            };

        public CommandParser1120()
        {
                _readCommandParsers = new()
                {
                    { @"1", MakeReadTelopCommand },
                };
                _readResultParsers = new()
                {
                    { @"1", AnalyzeReadTelopResponse },
                };
                _writeCommandParsers = new()
                {
                    { @"1", MakeWriteTelopCommand },
                };
                _writeResultParsers = new()
                {
                    { @"1", AnalyzeWriteTelopResponse },
                };
        }
    }
}
