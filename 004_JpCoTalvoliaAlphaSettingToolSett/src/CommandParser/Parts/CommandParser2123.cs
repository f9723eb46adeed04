/*
 * Builds device command batches for reading and writing a calendar's weekday pattern and its
 * mode-switch tables, and checks the replies. The constructor registers the generator and analyzer
 * delegates under keys "1" and "2" in the base class dictionaries. Read key "1" sends one SDR for
 * the weekday pattern, and read key "2" sends eight SDRs, one per mode pattern. Write key "1"
 * sends both kinds of data in a single request. The write builder slices the flat 80-entry
 * change-time and mode lists into eight blocks of ten in the same order the read analyzer rebuilds
 * them, so data read can be written back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.CollectionExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.HolidayModeExtension;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// カレンダ関数
    /// </summary>
    internal class CommandParser2123 : BaseCommandParser
    {
        #region フィールド

        /// <summary>
        /// 曜日パターンのコマンド生成関数
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadPatternEachWeekdayCommand = (actionArgs, commandArgs) =>
        {
            // One SDR for address "4,1-7,1"; its reply is expected to hold seven '/'-separated
            // entries, one per weekday, which AnalyzeReadPatternEachWeekdayResponse enforces.
            var commands = Container("4,1-7,1".WrapWith(Mnemonic.SDR));
            return new List<CommandRequestBox>() { new CommandRequestBox() { IgnoreError = false, Commands = commands } };
        };

        /// <summary>
        /// 切り替え時刻、モード、計画値使用パターンのコマンド生成関数
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadModePatternCommand = (actionArgs, commandArgs) =>
        {
            // Enumerable.Range(5, 8) yields 5 through 12, so this makes eight SDRs from ("5",
            // "1-10,1") to ("12", "1-10,1"), each returning ten entries.
            var commands = Enumerable.Range(5, 8).Select(x => (x, "1-10,1").Chain().WrapWith(Mnemonic.SDR)).ToList();
            // Unlike the other boxes this one sets IgnoreError to true; the analyzer still rejects
            // the result unless every reply unwraps as SDR and the total comes to 80 entries.
            return new List<CommandRequestBox>() { new CommandRequestBox() { IgnoreError = true, Commands = commands } };
        };

        /// <summary>
        /// 曜日パターンのコマンド生成関数
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteModePatternEachWeekdayCommand = (actionArgs, commandArgs) =>
        {
            // The list is expected to hold one entry per weekday in the order the read analyzer
            // returns them, so the write mirrors the read.
            var patternEachWeekday = actionArgs.GetValue<List<string>>("PatternEachWeekday");
            StringBuilder patternSb = new StringBuilder();
            patternEachWeekday.ForEach(p =>
            {
                patternSb.Append(p.ToHexModeWeekday());
                patternSb.Append("/");
            });
            // The loop appends a '/' after every entry, and TrimEnd drops the trailing one, so
            // ["a","b"] becomes "a/b" rather than "a/b/".
            string weekdayPattern = patternSb.ToString().TrimEnd('/');
            var changeTimes = actionArgs.GetValue<List<string>>("ChangeTimes");
            var systemModes = actionArgs.GetValue<List<string>>("SystemModes");
            // Each list must hold at least 80 entries, or GetRange throws ArgumentException. Block
            // k takes indices 10(k-1) to 10(k-1)+9; for example, modePattern3 uses 20 to 29.
            var modePattern1 = changeTimes.GetRange(0, 10).GetModePatternStr(systemModes.GetRange(0, 10));
            var modePattern2 = changeTimes.GetRange(10, 10).GetModePatternStr(systemModes.GetRange(10, 10));
            var modePattern3 = changeTimes.GetRange(20, 10).GetModePatternStr(systemModes.GetRange(20, 10));
            var modePattern4 = changeTimes.GetRange(30, 10).GetModePatternStr(systemModes.GetRange(30, 10));
            var modePattern5 = changeTimes.GetRange(40, 10).GetModePatternStr(systemModes.GetRange(40, 10));
            var modePattern6 = changeTimes.GetRange(50, 10).GetModePatternStr(systemModes.GetRange(50, 10));
            var modePattern7 = changeTimes.GetRange(60, 10).GetModePatternStr(systemModes.GetRange(60, 10));
            var modePattern8 = changeTimes.GetRange(70, 10).GetModePatternStr(systemModes.GetRange(70, 10));
            // Rows 5 to 12 receive modePattern1 to modePattern8 in order, the same rows
            // MakeReadModePatternCommand reads, with the weekday pattern first at row 4.
            var commands = Container(
                ("4,1-7,1", weekdayPattern).Chain().WrapWith(Mnemonic.SDW),
                ("5,1-10,1", modePattern1).Chain().WrapWith(Mnemonic.SDW),
                ("6,1-10,1", modePattern2).Chain().WrapWith(Mnemonic.SDW),
                ("7,1-10,1", modePattern3).Chain().WrapWith(Mnemonic.SDW),
                ("8,1-10,1", modePattern4).Chain().WrapWith(Mnemonic.SDW),
                ("9,1-10,1", modePattern5).Chain().WrapWith(Mnemonic.SDW),
                ("10,1-10,1", modePattern6).Chain().WrapWith(Mnemonic.SDW),
                ("11,1-10,1", modePattern7).Chain().WrapWith(Mnemonic.SDW),
                ("12,1-10,1", modePattern8).Chain().WrapWith(Mnemonic.SDW));
            // All nine SDWs go in one box with IgnoreError false.
            return new List<CommandRequestBox>() { new CommandRequestBox() { IgnoreError = false, Commands = commands.ToArray() } };
        };

        /// <summary>
        /// 曜日パターンの読み込みレスポンス解析関数
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadPatternEachWeekdayResponse = responses =>
        {
            // Each early exit returns a failed result carrying the same ReadWriteFail message, so
            // callers cannot tell which check failed.
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            // Only the first reply is examined; any further replies are ignored.
            var (isUnwrap, mnemonic, stringValue) = responses.ElementAt(0).Unwrap();
            if (!isUnwrap)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            var patternEachWeekday = new List<string>();
            // Each '/'-separated segment is mapped through ToPatternNumber, which turns the device
            // form back into the value the write path expects before ToHexModeWeekday.
            stringValue.Split('/').ToList().ForEach(m => patternEachWeekday.Add(m.ToPatternNumber()));
            // The count is checked after conversion, so a reply with six or eight segments is
            // rejected even if each segment converted.
            if (patternEachWeekday.Count != 7)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            return new ActionResult(true) { Contents = new { PatternEachWeekday = patternEachWeekday } };
        };

        /// <summary>
        /// 切り替え時刻、モード、計画値使用パターンの読み込みレスポンス解析関数
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadModePatternResponse = responses =>
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            var changeTimes = new List<string>();
            var systemModes = new List<string>();
            // Replies are processed in the order received, so their order decides where each block
            // of ten lands in the flat lists.
            foreach (var response in responses)
            {
                var (isUnwrap, mnemonic, mode) = response.Unwrap();
                if (!isUnwrap)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }
                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }
                mode.Split('/').ToList().ForEach(m =>
                {
                    // Each segment is read by position: characters 0 to 3 are the change time and
                    // character 5 is the mode, with character 4 skipped. A segment shorter than
                    // six characters makes Substring throw rather than return a failed result.
                    changeTimes.Add(m.Substring(0, 4));
                    systemModes.Add(m.Substring(5, 1));
                });
            }
            // Eighty entries means eight replies of ten segments each. A missing or short reply
            // fails here, since the segments are not counted per reply.
            if (changeTimes.Count != 80 || systemModes.Count != 80)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            return new ActionResult(true) { Contents = new { ChangeTimes = changeTimes, SystemModes = systemModes } };
        };

        /// <summary>
        /// 曜日パターンの書き込みレスポンス解析関数
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteModePatternEachWeekdayResponse = responses =>
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            // Every reply must unwrap and carry SDW; the payload is discarded, so an
            // acknowledgement is all that is checked.
            foreach (var response in responses)
            {
                var (isUnwrap, mnemonic, _) = response.Unwrap();
                if (!isUnwrap)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }
                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }
            }
            // A successful write returns no Contents.
            return new ActionResult(true);
        };
        #endregion

        #region structors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser2123()
        {
            // The keys are the action identifiers the base class uses to pick a generator, and
            // each generator's key must match the key of the analyzer that parses its replies.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                { "1", MakeReadPatternEachWeekdayCommand },
                { "2", MakeReadModePatternCommand },
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1", AnalyzeReadPatternEachWeekdayResponse },
                { "2", AnalyzeReadModePatternResponse },
            };
            // Only key "1" exists for writing, because one request writes both the weekday pattern
            // and all eight mode patterns.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                { "1", MakeWriteModePatternEachWeekdayCommand },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1", AnalyzeWriteModePatternEachWeekdayResponse },
            };
        }
        #endregion
    }
}
