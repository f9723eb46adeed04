/*
 * Builds the commands that read and set a scheduled system reboot, and checks the device replies
 * against the order in which those commands were sent. A read sends a CLK query and then a DLY
 * query, and returns the two reply values. A write sends either CLK plus a DLY carrying date and
 * time, or a DLY alone, depending on the ReservationStatus argument. The write analyzer tells
 * these two forms apart by how many replies arrive. The constructor registers the builders and
 * analyzers under key "1" in the read and write tables of BaseCommandParser.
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
    class CommandParser2060 : BaseCommandParser
    {
        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>> MakeReadSystemRebootSettingsCommand = (actionArgs, commandArgs) =>
            {
                // The order matters because the read analyzer takes reply 0 as the CLK answer and
                // reply 1 as the DLY answer.
                var commands = new List<string>
                {
                    "".WrapWith(Mnemonic.CLK),
                    "2".WrapWith(Mnemonic.DLY),
                };
                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox
                    {
                        IgnoreError = false,
                        Commands = commands
                    }
                };
            };


        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>> MakeWriteSystemRebootSettingsCommand = (actionArgs, commandArgs) =>
            {
                // A ReservationStatus of 0 selects the form that sends a date and time; any other
                // value sends only the status.
                var reservationType = actionArgs.GetValue<int>("ReservationStatus");
                var reservationDateTime = actionArgs.GetValue<string>("ReservationDateTime");

                // Both substrings are taken before the branch, so ReservationDateTime needs at
                // least 16 characters even when the status is not 0, or Substring throws.
                // Characters 0 to 9 become the date and 11 to 15 the time, skipping index 10, so
                // "YYYY-MM-DD hh:mm" gives "YYYY-MM-DD" and "hh:mm".
                var reservationDate = reservationDateTime.Substring(0, 10);
                var reservationTime = reservationDateTime.Substring(11, 5);

                // Both branches below replace this empty list.
                List<string> commands = new List<string>();
                if (reservationType == 0)
                {
                    // Status 0 sends two commands: an empty CLK query first, then DLY with status,
                    // date, time and RBT joined by commas, as in "0,YYYY-MM-DD,hh:mm,RBT".
                    commands = new List<string> {
                            "".WrapWith(Mnemonic.CLK),
                            $"{reservationType},{reservationDate},{reservationTime},RBT".WrapWith(Mnemonic.DLY),
                            
                        };
                }
                else
                {
                    // Other statuses leave the date and time fields empty, so status 1 gives
                    // "1,,,RBT". No CLK command is sent, so a single reply is expected.
                    var ch = $"{reservationType},,,RBT";
                    commands = new List<string> {
                            ch.WrapWith(Mnemonic.DLY),
                            
                        };
                }
                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox
                    {
                        IgnoreError = false,
                        Commands = commands
                    }
                };
            };


        /// <summary>
        /// レスポンス解析部 (システム再起動スケジュール)
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzReadSystemRebootSettingsResponse = responses =>
        {
            // An empty reply list fails with the ReadWriteFail message before any reply is
            // inspected.
            if (responses.Count() == 0)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }

            // Both stay empty if their reply is missing, so a single CLK reply still succeeds with
            // an empty ReservationStatus.
            string ReservationDateTime = string.Empty;
            string ReservationStatus = string.Empty;

            // Pairs each reply with its position so the switch can check it against the command
            // sent in that slot.
            foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
            {
                var (status, type, value) = item.Unwrap();
                // Replies past index 1 match no case and are ignored.
                switch (idx)
                {
                    case 0:
                        if (!status)
                        {
                            return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                        }
                        if (type != Mnemonic.CLK)
                        {
                            return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                        }
                        // The CLK value is stored as received, without parsing.
                        ReservationDateTime = value;
                        break;

                    case 1:
                        if (!status)
                        {
                            return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                        }
                        if (type != Mnemonic.DLY)
                        {
                            return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                        }
                        ReservationStatus = value;
                        break;
                }

            }

            // Contents holds the CLK value first, then the DLY value.
            return new ActionResult(true){ Contents = new TOuple2Params<string, string>(ReservationDateTime, ReservationStatus) };
        };


        /// <summary>
        /// レスポンス解析部 (システム再起動スケジュール)
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzWriteSystemRebootSettingsResponse = responses =>
        {
            // An empty reply list fails at once.
            if (responses.Count() == 0)
            {
                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
            }
            // A single reply means the non-zero status form was sent, which contains only the DLY
            // command.
            if (responses.Count() == 1)
            {
                var (status, type, value) = responses.FirstOrDefault().Unwrap();
                if (!status)
                {
                    return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                }
                if (type != Mnemonic.DLY)
                {
                    return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                }
            }
            else
            {
                // Two or more replies mean the status 0 form was sent, so reply 0 must be CLK and
                // reply 1 DLY. Any further replies are ignored.
                foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
                {
                    var (status, type, value) = item.Unwrap();
                    switch (idx)
                    {
                        case 0:
                            if (!status)
                            {
                                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                            }
                            if (type != Mnemonic.CLK)
                            {
                                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                            }
                            break;

                        case 1:
                            if (!status)
                            {
                                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                            }
                            if (type != Mnemonic.DLY)
                            {
                                return new ActionResult(false){ Contents = new TOuple1Params<string>(Resources.ReadWriteFail) };
                            }
                            break;
                    }
                }
            }

            // A successful write carries no Contents.
            return new ActionResult(true);
        };


        public CommandParser2060()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>>>()
            {
                {
                    "1",
                    MakeReadSystemRebootSettingsCommand
                }
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    AnalyzReadSystemRebootSettingsResponse
                }
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>,
            IEnumerable<CommandRequestBox>>>()
            {
                {
                    "1",
                    MakeWriteSystemRebootSettingsCommand
                }
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    AnalyzWriteSystemRebootSettingsResponse
                }
            };

        }
    }
}
