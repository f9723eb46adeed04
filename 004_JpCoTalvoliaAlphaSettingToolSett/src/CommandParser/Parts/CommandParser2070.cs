/*
 * Reads and writes one two-state value on the device at address 201,28,1,1. The read builder sends
 * an SDR command, and its analyzer turns the reply parameter "00" or "01" into a bool. The write
 * builder maps a bool from ActionArgs to "00" or "01" and sends it with SDW. Its analyzer only
 * confirms the SDW echo. The constructor registers these four lambdas in the base class's read and
 * write tables, so the base class can look up a builder and the analyzer for its reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.CollectionExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// カレンダー設定・取得を行うコマンドパーサー
    /// Function ID：2070
    /// </summary>
    class CommandParser2070 : BaseCommandParser
    {
        #region Read

        /// <summary>
        /// カレンダー・時計の取得コマンド
        /// </summary>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadCalendarClockCommand =
            (actionArgs, commandArgs) =>
        {
            var request = new List<CommandRequestBox>();

            // Returns one box holding one SDR command addressed by the tuple 201,28,1,1. The write
            // builder below uses the same four leading fields, so both target the same item.
            request.Add(new CommandRequestBox()
            {
                IgnoreError = false,
                Commands = new List<string> {
                    (201, 28, 1, 1)
                        .Chain(",")
                        .WrapWith(Mnemonic.SDR)
                }.Container()
            });
            return request;
        };

        /// <summary>
        /// カレンダー・時計の取得コマンド結果の解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadCalendarClockResponse = responses =>
        {
            // Count() enumerates the responses. Only the first one is examined below, and any
            // further entries are ignored.
            if (responses.Count() == 0) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            // Unwrap splits the first reply into a match flag, the mnemonic and the parameter
            // text. Every failure path returns the same ReadWriteFail message, so a caller cannot
            // tell which check failed.
            var (isMatched, command, parameter) = responses.ElementAt(0).Unwrap();

            if (!isMatched) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            // A reply that parsed but carries another mnemonic, such as an SDW echo, is rejected.
            if (command != Mnemonic.SDR) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            bool AutomaticGrantFlg;
            // Only the exact strings "00" and "01" are accepted. String.Equals is ordinal, so "1"
            // or " 01" falls through to the failure branch.
            if (parameter.Equals("00"))
            {
                AutomaticGrantFlg = false;
            }
            else if (parameter.Equals("01"))
            {
                AutomaticGrantFlg = true;
            }
            else
            {
                return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };
            }

            // On success Contents carries the decoded flag; for example, a reply parameter of "01"
            // yields true.
            return new ActionResult(true)
            {
                Contents = new SystemRebootSetting<bool>(AutomaticGrantFlg)
            };
        };
        #endregion

        #region Write

        /// <summary>
        /// システム再起動設定コマンド
        /// </summary>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteSystemRebootSettingsCommand =
            (actionArgs, commandArgs) =>
            {
                string autoGrant = "00"; //Command setting automation : 00: Manual 01: Auto
                // Only true under the key AutomaticGrantFlg switches the value to "01". False
                // keeps "00", so both written values are ones the read analyzer accepts.
                if (actionArgs.GetValue<bool>("AutomaticGrantFlg"))
                {
                    autoGrant = "01";
                }

                var request = new List<CommandRequestBox>();

                // The value goes in as a fifth field after the same address the read uses, giving
                // one SDW command in one box.
                request.Add(new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = new List<string> {
                        (201, 28, 1, 1, autoGrant)
                            .Chain(",")
                            .WrapWith(Mnemonic.SDW)
                    }.Container()
                });
                return request;
            };
        /// <summary>
        /// システム再起動設定コマンド結果の解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzWriteSystemRebootSettingsResponse = responses =>
        {
            // Only the mnemonic of the first reply is checked. Its parameter is ignored, so any
            // matched SDW echo counts as success.
            if (responses.Count() == 0) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            var (isMatched, command, parameter) = responses.ElementAt(0).Unwrap();

            if (!isMatched) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            if (command != Mnemonic.SDW) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            return new ActionResult(true);
        };
        #endregion


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser2070()
        {
            // Each table gets one entry under key "1", which replaces whatever the base class
            // fields held before. The read builder shares its key with the analyzer for its SDR
            // reply, and the write pair likewise for SDW.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadCalendarClockCommand },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzeReadCalendarClockResponse },
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeWriteSystemRebootSettingsCommand },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzWriteSystemRebootSettingsResponse },
            };
        }
    }
}
