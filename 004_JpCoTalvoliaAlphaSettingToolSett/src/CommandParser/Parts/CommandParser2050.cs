/*
 * Builds the device commands that read and write the calendar clock, and checks the device replies
 * to them. Each builder returns one request box holding one CLK command. Each analyzer looks only
 * at the first reply, which must carry a success status and the CLK type. The constructor puts the
 * four delegates under key "1" in the read and write tables of BaseCommandParser, pairing each
 * builder with the analyzer for the same direction. A read returns year, month, day, hour and
 * minute as strings, while a write returns only success or failure.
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
    /// <summary>
    /// CommandParser
    /// </summary>
    class CommandParser2050 : BaseCommandParser
    {
        /// <summary>
        /// Sends CLK with an empty payload, so the request carries no value; neither argument is
        /// used.
        /// </summary>
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>> MakeReadCalendarClockCommand = (actionArgs, commandArgs) =>
            {
                return new List<CommandRequestBox>
                {
                    new CommandRequestBox
                    {
                        IgnoreError = false,
                        Commands = new List<string>
                        {
                            "".WrapWith(Mnemonic.CLK),
                        }
                    }
                };
            };

        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>> MakeWriteCalendarClockCommand = (actionArgs, commandArgs) =>
            {
                // CalYear is used as a two-digit year, and the century comes from the system clock
                // below.
                var calYear = actionArgs.GetValue<int>("CalYear");
                var calMonth = actionArgs.GetValue<int>("CalMonth");
                var calDay = actionArgs.GetValue<int>("CalDay");
                var calHour = actionArgs.GetValue<int>("CalHour");
                var calMinute = actionArgs.GetValue<int>("CalMin");

                // Takes the first two characters of the current year and appends CalYear padded to
                // two digits, so century "20" and CalYear 5 give "2005". PadLeft never truncates,
                // so a CalYear of 100 or more is appended whole.
                var curYear = DateTime.Now.Year.ToString().Substring(0, 2) + calYear.ToString().PadLeft(2, '0');
                // Month and day are zero-padded and joined with hyphens, so 3 and 7 give "03" and
                // "07"; hour and minute are joined with a colon, so 9 and 5 give "09:05".
                var date = string.Join("-", curYear, calMonth.ToString().PadLeft(2, '0'), calDay.ToString().PadLeft(2, '0'));
                var time = string.Join(":", calHour.ToString().PadLeft(2, '0'), calMinute.ToString().PadLeft(2, '0'));

                return new List<CommandRequestBox>
                {
                    new CommandRequestBox
                    {
                        IgnoreError = false,
                        Commands = new List<string>
                        {
                            $"{date},{time}".WrapWith(Mnemonic.CLK),
                        }
                    }
                };
            };
        /// <summary>
        /// レスポンス解析部 (現在時刻読込み)
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadCalendarClockResponse = responses =>
        {
            // An empty reply list fails with the ReadWriteFail message instead of reaching
            // ElementAt(0) below, which would throw.
            if (responses.Count() == 0)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }

            var calYear = string.Empty;
            var calMonth = string.Empty;
            var calDay = string.Empty;
            var calHour = string.Empty;
            var calMinute = string.Empty;

            // Only the first reply is read; any further replies are ignored.
            var (status, type, value) = responses.ElementAt(0).Unwrap();
            if (!status)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }
            if (type != Mnemonic.CLK)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }
            // Hyphens and colons become spaces, so one split on spaces yields year, month, day,
            // hour and minute as parts 0 to 4. A reply with fewer than five parts, or with a first
            // part shorter than four characters, throws from ElementAt or Substring instead of
            // returning a failure result.
            var dateTimeArray = value.Replace("-", " ").Replace(":", " ").Split(' ');
            // Keeps only the last two digits of a four-digit year, so "2005" gives "05", the same
            // two-digit form that the write builder takes as CalYear.
            calYear = dateTimeArray.ElementAt(0).Substring(2, 2);
            calMonth = dateTimeArray.ElementAt(1);
            calDay = dateTimeArray.ElementAt(2);
            calHour = dateTimeArray.ElementAt(3);
            calMinute = dateTimeArray.ElementAt(4);

            // Catches empty parts, such as those produced by two separators in a row.
            if (string.IsNullOrEmpty(calYear) || string.IsNullOrEmpty(calMonth) || string.IsNullOrEmpty(calDay) || string.IsNullOrEmpty(calHour) || string.IsNullOrEmpty(calMinute))
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }

            // The values stay strings, in the order year, month, day, hour, minute.
            return new ActionResult(true){ Contents = new TOuple5Params<string, string, string, string, string>(calYear, calMonth, calDay, calHour, calMinute) };
        };


        /// <summary>
        /// レスポンス解析部 (現在時刻書込み)
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteCalendarClockResponse = responses =>
        {
            // An empty reply list fails here instead of reaching ElementAt(0) below, which would
            // throw.
            if (responses.Count() == 0)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }

            var (status, type, value) = responses.ElementAt(0).Unwrap();
            if (!status)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }
            if (type != Mnemonic.CLK)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }

            // A successful write carries no Contents, only the true status.
            return new ActionResult(true);
        };


        public CommandParser2050()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>>>()
            {
                {
                    "1",
                    MakeReadCalendarClockCommand
                }
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    AnalyzeReadCalendarClockResponse
                }
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>>>()
            {
                {
                    "1",
                    MakeWriteCalendarClockCommand
                }
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    AnalyzeWriteCalendarClockResponse
                }
            };

        }
    }
}
