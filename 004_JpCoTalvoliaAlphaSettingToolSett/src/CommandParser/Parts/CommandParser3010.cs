/*
 * Builds the read and write command strings for a holiday list and interprets the device replies,
 * registering the four delegates under key "1" in the dictionaries inherited from
 * BaseCommandParser. A read sends one SDR command covering slots 1 to HolidaysCount and stores
 * DefaultYear in the static _year field. The read reply parser later prefixes that year to each
 * month-day entry, so the read command must be built before its reply is parsed. A write sends the
 * same slash-joined MMdd list twice, under suffixes 1 and 11, and succeeds only if every reply is
 * a successful SDW reply.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// Model3010 系 - 休日設定機種用のコマンド解析器
    /// </summary>
    internal class CommandParser3010 : BaseCommandParser
    {
        /// <summary>
        /// サービスコード
        /// </summary>
        private static readonly int CMD_CLASS_NUM = 208;

        /// <summary>
        /// 設定レコード通番
        /// </summary>
        private static readonly int CMD_KEY_NUM = 1;

        /// <summary>
        /// 設定レコード通番  接尾辞 1
        /// </summary>
        private static readonly int CMD_KEY_SUFFIX_1 = 1;

        /// <summary>
        /// 設定レコード通番  接尾辞 11
        /// </summary>
        private static readonly int CMD_KEY_SUFFIX_11 = 11;

        /// <summary>
        /// 年
        /// </summary>
        private static int _year = 0;

        /// <summary>
        /// 読み込みコマンドパーサー宣言
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadHolidaySettingInfCommand = (actionArgs, commandArgs)
            =>
        {
            // HolidaysCount sets the upper bound of the slot range, so a count of 5 gives the
            // range part "1-5".
            var count = actionArgs.GetValue<int>(nameof(SettingInfo.HolidaysCount));
            // Because the field is static, every instance of this parser shares the value and each
            // read command built overwrites it; AnalyzeReadHolidaySettingInfResponse reads it when
            // it parses the reply.
            _year = actionArgs.GetValue<int>(nameof(SettingInfo.DefaultYear));

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // This is a single command that joins the service code, record number, slot
                    // range and suffix with commas before wrapping them with SDR, giving for
                    // example 208,1,1-5,1 when the count is 5.
                    Commands = new List<string>
                    {
                        (
                            CMD_CLASS_NUM, CMD_KEY_NUM, // サービスコード, 設定レコード通番
                            (1, count).Chain("-"), // 最小値 - 最大値
                            CMD_KEY_SUFFIX_1 // 設定レコード通番接尾辞
                        )
                        .Chain(",")
                        .WrapWith(Mnemonic.SDR)
                    }
                }
            };
        };

        /// <summary>
        /// 書き込みコマンドパーサー宣言 
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteHolidaySettingInfCommand = (actionArgs, commandArgs)
            =>
        {
            // The count, not the length of the holidays list, decides how many slots are written.
            var count = actionArgs.GetValue<int>(nameof(SettingInfo.HolidaysCount));
            var holidays = actionArgs.GetValue<List<DateTime>>(nameof(SettingInfo.NationalHolidays));
            var invalidDateString = actionArgs.GetValue<string>(nameof(SettingInfo.InvalidDateString));
            // This lazy sequence yields one string per slot from 1 to count. Each of the two
            // commands below enumerates it separately and gets identical text.
            var batches = Enumerable.Range(1, count)
                .Select(i =>
                {
                    var index = i - 1;
                    var date = invalidDateString;

                    // A slot gets the invalid-date string when the list is shorter than the count
                    // or its entry is default(DateTime). For count 3 and holidays [1 January,
                    // default], the slots become "0101", the invalid string and the invalid
                    // string.
                    if (index < holidays.Count && holidays[index] != default(DateTime))
                    {
                        // Only the month and day are sent, so the year is not part of the written
                        // value.
                        date = holidays[index].ToString("MMdd");
                    }

                    return date;
                });

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // The two commands differ only in their suffix, 1 and then 11, so both record
                    // groups receive the same holiday values.
                    Commands = new List<string>
                    {
                        (
                            CMD_CLASS_NUM, CMD_KEY_NUM, // サービスコード, 設定レコード通番
                            (1, count).Chain("-"), // 最小値 - 最大値
                            CMD_KEY_SUFFIX_1, // 設定レコード通番接尾辞
                            batches.Chain("/") // バッチ
                        )
                        .Chain(",")
                        .WrapWith(Mnemonic.SDW),
                        (
                            CMD_CLASS_NUM, CMD_KEY_NUM, // サービスコード, 設定レコード通番
                            (1, count).Chain("-"), // 最小値 - 最大値
                            CMD_KEY_SUFFIX_11, // 設定レコード通番接尾辞
                            batches.Chain("/") // バッチ
                        )
                        .Chain(",")
                        .WrapWith(Mnemonic.SDW)
                    }
                }
            };
        };

        /// <summary>
        /// 読み取りレスポンス解析器
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadHolidaySettingInfResponse = responses =>
        {
            // An empty reply set is reported as a read/write failure.
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new Message<string>(Resources.ReadWriteFail)
                };
            }

            // Only the first reply is examined, and any further replies are ignored.
            var response = responses.FirstOrDefault();
            // Unwrap yields a success flag, the mnemonic and the payload. A failed reply, or one
            // not tagged SDR, ends with the same ReadWriteFail result.
            var (res, mnemonic, value) = response.Unwrap();

            if (!res)
            {
                return new ActionResult(false)
                {
                    Contents = new Message<string>(Resources.ReadWriteFail)
                };
            }

            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false)
                {
                    Contents = new Message<string>(Resources.ReadWriteFail)
                };
            }

            // 分解する
            var splitValue = value.Unchain<string>(",").ToList();
            // DateTime
            var holidays = splitValue[0].Unchain<string>("/")
                .Select(date =>
                {
                    // An empty entry or "0000" becomes default(DateTime), which is the same marker
                    // the write builder treats as an unset slot.
                    if (string.IsNullOrEmpty(date) || date == "0000")
                    {
                        return default(DateTime);
                    }
                    // fullDate
                    var fullDate = string.Format("{0:D4}{1}", _year, date);

                    // The year captured by the last read command is padded to four digits and
                    // prefixed. With _year 2024 and "0211" the text is "20240211", which gives 11
                    // February 2024. A date that does not exist, such as "0230", or a _year of 0,
                    // which pads to "0000", fails the exact parse and yields default(DateTime).
                    if (!DateTime.TryParseExact(fullDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var temp))
                    {
                        return default(DateTime);
                    }

                    return temp;
                })
                .ToList();

            // The list keeps one entry per slot in reply order, including unset or unparsable
            // slots, so its positions line up with the slots written by
            // MakeWriteHolidaySettingInfCommand.
            return new ActionResult(true)
            {
                Contents = new MessageHoliday<List<DateTime>>(holidays)
            };
        };

        /// <summary>
        /// 書き込みレスポンス解析器
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteHolidaySettingInfResponse = responses =>
        {
            // An empty reply set counts as a failure, not as a success.
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new Message<string>(Resources.ReadWriteFail)
                };
            }

            // Every reply of the two commands must succeed and be an SDW reply.
            foreach (var response in responses)
            {
                var (res, mnemonic, _) = response.Unwrap();

                if (!res)
                {
                    return new ActionResult(false)
                    {
                        Contents = new Message<string>(Resources.ReadWriteFail)
                    };
                }

                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false)
                    {
                        Contents = new Message<string>(Resources.ReadWriteFail)
                    };
                }
            }

            // Success carries no Contents, unlike the failure results.
            return new ActionResult(true);
        };

        /// <summary>
        /// 初期化
        /// </summary>
        public CommandParser3010()
        {
            // Each of the four dispatch tables has one entry under key "1". The read builder pairs
            // with the read reply parser, and the write builder pairs with the write reply parser.
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", this.MakeReadHolidaySettingInfCommand }
            };

            this._readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", this.AnalyzeReadHolidaySettingInfResponse }
            };

            this._writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", this.MakeWriteHolidaySettingInfCommand }
            };

            this._writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", this.AnalyzeWriteHolidaySettingInfResponse }
            };
        }
    }
}
