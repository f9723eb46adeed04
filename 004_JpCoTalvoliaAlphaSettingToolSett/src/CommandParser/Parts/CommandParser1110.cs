/*
 * Builds and analyzes the read of a service-lock status. The request builder sends the component
 * code from command argument "1" as one SDR command, and the analyzer turns the first response
 * into a status list. The constructor registers this pair under key "3" in the read tables, next
 * to two other read pairs under "1" and "2", so one key picks both a builder and its analyzer.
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
    internal class CommandParser1110 : BaseCommandParser
    {
        /// <summary>
        /// The "TEN" value of the argument keyed "1" becomes the last field of the comma-joined SDR
        /// command; the dictionary indexer throws KeyNotFoundException if key "1" is absent.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadServiceLockCommand =
            (actionArgs, commandArgs) =>
            {
                #region AUTO GENERATED CODE

                var ComponentCode = commandArgs["1"].GetValue("TEN");

                var commandRequest = new List<CommandRequestBox>();
                commandRequest.Add(new CommandRequestBox() { IgnoreError = false, Commands = new[] { (811, 197, 1, ComponentCode).Chain(",").WrapWith(Mnemonic.SDR) }.Container() });
                return commandRequest;

                #endregion AUTO GENERATED CODE
            };

        protected readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadServiceLockResponse =
            responses =>
            {
                #region AUTO GENERATED CODE
                if (responses.Count() == 0)
                {
                    return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }

                var statusLists = new List<string>();
                #endregion AUTO GENERATED CODE

                {
                    // Only the first response is examined; the empty case has already returned, so
                    // FirstOrDefault yields an actual response here.
                    var (hasStatusCode, mnemonic, body) = responses.FirstOrDefault().Unwrap();
                    if (!hasStatusCode) { return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } }; };
                    if (mnemonic == Mnemonic.SDR)
                    {
                        // The hex body is expanded into check values in descending bit order, and
                        // only the first four are mapped to statuses; GetRange throws
                        // ArgumentException when fewer than four checks are produced.
                        statusLists = body.ToChecksFromHex(BitOrder.Desc).ToList().GetRange(0, 4).GetServiceLookStatusList();
                    }
                    else
                    {
                        return new ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                    }
                }

                // On success the statuses go back in Contents under the name statusLists.
                return new ActionResult(true, null) { Contents = new { statusLists } };
            };

        public CommandParser1110()
        {
                _readCommandParsers = new()
                {
                    { @"1", MakeReadSourceExtensionNumberCommand },
                    { @"2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                    { @"3", MakeReadServiceLockCommand },
                };
                _readResultParsers = new()
                {
                    { @"1", ParseReadExtensionNumberResult },
                    { @"2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                    { @"3", AnalyzeReadServiceLockResponse },
                };
        }
    }
}
