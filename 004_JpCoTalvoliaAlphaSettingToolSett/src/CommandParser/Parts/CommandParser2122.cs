/*
 * Reads and writes a table of seven items under the "3,1-7,1" prefix, wrapped as SDR or SDW, and
 * turns the replies into results. When reading, each item carries five two-character codes. The
 * analyzer spreads these codes into a flat 35-entry list, grouped by code position, with the item
 * index inside each group. Writing takes a flat list in that same layout, folds it back into seven
 * items and appends "00" to each. As a result, a list that is read and written back keeps every
 * code in its position, with codes other than "01" becoming "00". The constructor registers all
 * four functions under key "1".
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
    /// 曜日時刻設定パーサクラス
    /// </summary>
    class CommandParser2122 : BaseCommandParser
    {
        /// <summary>
        /// 曜日時刻設定を生成するコマンドをパースする
        /// </summary>
        /// <returns></returns>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadSetDayOfTheWeekCommand = (actionArgs, commandArgs) =>
        {
            #region 処理
            // mnemonic
            var mnemonic = "3,1-7,1".WrapWith(Mnemonic.SDR);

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
        /// 曜日時刻設定を生成するコマンドをパースする
        /// </summary>
        /// <returns></returns>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteSetDayOfTheWeekCommand = (actionArgs, commandArgs) =>
        {
            #region 処理
            // 曜日時刻（曜日）
            var _dayOfTheWeek = new List<string> { };
            // "DayOfWeekOff" is a flat list of two-character codes. Entry k goes to item k mod 7,
            // at code position k / 7. A 35-entry list from the read analyzer therefore maps back
            // to the same item and code position.
            var _dayOfTheWeekOff = actionArgs.GetValue<List<string>>("DayOfWeekOff");

            // The seven items start empty, so an item that receives no entries is sent as just
            // "00". An empty list gives "3,1-7,1,00/00/00/00/00/00/00".
            for (int i = 0; i < 7; i++)
            {
                _dayOfTheWeek.Add("");
            }

            var idx = 0;
            // Example: with 14 entries, entries 0 and 7 both go to day 0, giving that day "0101"
            // when both are "01".
            foreach (var item in _dayOfTheWeekOff.Select((item, index) => new { item, index }))
            {
                // An entry takes the unit's code that the read side returns: "01" is written as
                // "01" and any other value as "00".
                _dayOfTheWeek[idx] += item.item == "01" ? "01" : "00";

                idx++;

                // Wrapping back to the first item after the seventh spreads the entries
                // round-robin.
                if (idx == 7)
                {
                    idx = 0;
                }
            }

            // Each item gets a trailing "00" before the items are joined with "/". With 35
            // entries, each item is five codes plus "00", which makes twelve characters.
            var mnemonic = ("3,1-7,1," + _dayOfTheWeek.Select(x => $"{x}00").Chain("/")).WrapWith(Mnemonic.SDW);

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
        /// 曜日時刻設定を解析する
        /// </summary>
        /// <returns></returns>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadSetDayOfTheWeekResponse = (responses) =>
        {
            // 曜日時刻読込成功失敗判定
            if (responses.Count() == 0)
            {
                // With no reply, the result is a failure that carries the ReadWriteFail text.
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            var isComplete = false;
            var _dayOfTheWeek = new List<string>();

            // 35 = (5 * 7)
            for (int i = 0; i < 35; i++)
            {
                _dayOfTheWeek.Add("");
            }



            // Only the first reply is inspected; Unwrap gives a check flag, the mnemonic and the
            // payload.
            var (checkResult, mnemonic, data) = StringConvertExtension.Unwrap(responses.ElementAt(0));
            if (!checkResult)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }

            // Completion is reported only when exactly one reply came back; with more, the first
            // reply is still parsed, but the result is false.
            if (responses.Count() == 1)
            {
                isComplete = true;
            }

            // Item d's codes at offsets 0, 2, 4, 6 and 8 go to indices d, 7+d, 14+d, 21+d and
            // 28+d. Each item therefore needs at least ten characters, and there may be at most
            // seven items, since an eighth would reach index 35. Fewer items leave "" entries
            // behind. Example: item 2 "0100000001" sets index 2 to "01", indices 9, 16 and 23 to
            // "00", and index 30 to "01".
            foreach (var item in data.Split('/').Select((item, idx) => new { item, idx }))
            {
                _dayOfTheWeek[item.idx] = item.item.Substring(0, 2);
                _dayOfTheWeek[(7 + item.idx)] = item.item.Substring(2, 2);
                _dayOfTheWeek[(14 + item.idx)] = item.item.Substring(4, 2);
                _dayOfTheWeek[(21 + item.idx)] = item.item.Substring(6, 2);
                _dayOfTheWeek[(28 + item.idx)] = item.item.Substring(8, 2);
            }

            return new ActionResult(isComplete) { Contents = new ReadCompleted<List<string>>(_dayOfTheWeek) };
        };

        /// <summary>
        /// 曜日時刻設定を解析する
        /// </summary>
        /// <returns></returns>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteSetDayOfTheWeekResponse = (responses) =>
        {
            // 曜日時刻書込成功失敗判定
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            var isComplete = false;

            // The payload is discarded; success depends only on the check flag and the mnemonic.
            var (checkResult, mnemonic, _) = StringConvertExtension.Unwrap(responses.ElementAt(0));
            if (!checkResult)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }
            if (mnemonic != Mnemonic.SDW)
            {
                return new ActionResult(false) { Contents = new RetraySend<string>(SettingToolControlResources.ReadWriteFail) };
            }

            // Completion is reported only when exactly one reply came back.
            if (responses.Count() == 1)
            {
                isComplete = true;
            }

            return new ActionResult(isComplete) { Contents = new SendCompleted() };
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser2122()
        {
            #region 実処理

            // Each of the four tables maps key "1" to its function, so the read builder and
            // analyzer pair up under the same key, and so do the write pair.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1" , MakeReadSetDayOfTheWeekCommand },
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1" , AnalyzeReadSetDayOfTheWeekResponse },
            };
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1" , MakeWriteSetDayOfTheWeekCommand },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1" , AnalyzeWriteSetDayOfTheWeekResponse },
            };
            #endregion
        }
    }
}
