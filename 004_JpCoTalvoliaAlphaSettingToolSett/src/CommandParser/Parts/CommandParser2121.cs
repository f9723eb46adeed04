/*
 * Reads and writes a fixed 60-entry table of four-character holiday codes, and turns the replies
 * into results. Each builder returns one request box with IgnoreError set, holding a single
 * command. The read and write commands both use the "2,1-60,1" prefix, wrapped as SDR for a read
 * and SDW for a write. The analyzers check only the first reply's wrap and mnemonic. The
 * constructor registers all four functions under key "1" in the inherited lookup tables.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using SettingToolControlResources = Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties.Resources;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 休日設定パーサクラス
    /// </summary>
    class CommandParser2121 : BaseCommandParser
    {
        /// <summary>
        /// 休日設定を生成するコマンドをパースする
        /// </summary>
        /// <returns></returns>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadSetHolidayCommand = (actionArgs, commandArgs) =>
        {
            #region 処理
            // mnemonic
            var mnemonic = "2,1-60,1".WrapWith(Mnemonic.SDR);

            // The result is a one-element list holding the single wrapped read command.
            var commandRequestBoxes = new List<CommandRequestBox>();
            commandRequestBoxes.Add(new CommandRequestBox()
            {
                IgnoreError = true,
                Commands = mnemonic.Container()
            });

            return commandRequestBoxes;
            #endregion
        };

        /// <summary>
        /// 休日設定を生成するコマンドをパースする
        /// </summary>
        /// <returns></returns>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteSetHolidayCommand = (actionArgs, commandArgs) =>
        {
            #region 処理
            // Each entry is sent as given, so it should be in the four-digit form that the read
            // analyzer splits into month then day.
            var _holidays = actionArgs.GetValue<List<string>>("Holidays");

            // Fixes the list at exactly 60 entries: entries past the 60th are dropped and a
            // shorter list is padded with "0000". Example: ["0101","0505"] yields those two
            // followed by 58 "0000" entries.
            Func<List<string>> holidays = () =>
            {
                // 休日メニューは 60行固定
                var _holidays_work = new List<string> { };
                for (int i = 0; i < 60; i++)
                {
                    if (_holidays.Count > i)
                    {
                        _holidays_work.Add(_holidays[i]);
                    }
                    else
                    {
                        _holidays_work.Add("0000");
                    }
                }

                return _holidays_work;
            };

            // Entries are joined with "/" after the prefix and a comma, e.g.
            // "2,1-60,1,0101/0505/0000/.../0000", and the whole string is then wrapped as SDW.
            var mnemonic = ("2,1-60,1," + holidays().Select(x => x).Chain("/")).WrapWith(Mnemonic.SDW);

            var commandRequestBoxes = new List<CommandRequestBox>();
            commandRequestBoxes.Add(new CommandRequestBox()
            {
                IgnoreError = true,
                Commands = mnemonic.Container()
            });

            return commandRequestBoxes;
            #endregion
        };

        /// <summary>
        /// 休日設定を解析する
        /// </summary>
        /// <returns></returns>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadSetHolidayResponse = (responses) =>
        {
            // 休日読込成功失敗判定
            if (responses.Count() == 0)
            {
                // With no reply at all, the result is false and carries RetraySend content holding
                // the ReadWriteFail resource text, the same as every other failure branch here.
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            var isComplete = false;
            var holidayMonths = new List<int>();
            var holidayDays = new List<int>();

            // Only the first reply is inspected; Unwrap splits it into a check flag, the mnemonic
            // and the payload.
            var (checkResult, mnemonic, data) = StringConvertExtension.Unwrap(responses.ElementAt(0));
            if (!checkResult)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            // A well-formed reply to a different command also counts as a failure.
            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }

            // Completion is reported only when exactly one reply came back; with more, the first
            // reply is still parsed and returned, but the result is false.
            if (responses.Count() == 1)
            {
                isComplete = true;
            }

            // Each "/"-separated item must start with four digits: the first two become the month
            // and the next two the day. For example, "1231" gives 12 and 31, and a padding "0000"
            // gives 0 and 0. The two lists stay parallel, so index i of each comes from item i.
            foreach (var item in data.Split('/'))
            {
                holidayMonths.Add(int.Parse(item.Substring(0, 2)));
                holidayDays.Add(int.Parse(item.Substring(2, 2)));
            }

            return new ActionResult(isComplete) { Contents = new ReadCompleted<List<int>, List<int>>(holidayMonths, holidayDays) };
        };

        /// <summary>
        /// 休日設定を解析する
        /// </summary>
        /// <returns></returns>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteSetHolidayResponse = (responses) =>
        {
            // 休日書込成功失敗判定
            if (responses.Count() == 0)
            {
                // With no reply, the result is a failure that carries the ReadWriteFail text.
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            var isComplete = false;
            var holidays = new List<string>();

            // Only the first reply's check flag and mnemonic decide success; the payload is kept
            // but not parsed.
            var (checkResult, mnemonic, data) = StringConvertExtension.Unwrap(responses.ElementAt(0));
            if (!checkResult)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            if (mnemonic != Mnemonic.SDW)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }

            holidays.Add(data);

            // The list holds only this one payload, so once the checks pass the result is always
            // complete, however many replies arrived.
            if (holidays.Count == 1)
            {
                isComplete = true;
            }
            return new ActionResult(isComplete) { Contents = new SendCompleted() };
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser2121()
        {
            #region 実処理

            // Each of the four tables maps key "1" to its function, so the read builder and
            // analyzer pair up under the same key, and so do the write pair.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1" , MakeReadSetHolidayCommand },
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1" , AnalyzeReadSetHolidayResponse },
            };
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1" , MakeWriteSetHolidayCommand },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1" , AnalyzeWriteSetHolidayResponse },
            };
            #endregion
        }
    }
}
