/*
 * Builds the device command batches for reading and writing a shared ringtone-and-lamp settings
 * group, and turns the device's replies back into an ActionResult. Reading sends four SDR commands
 * in one box. The read analyzer then assigns each reply by its position to group names, lamp
 * colors, melody names or ringtone colors. Writing takes three lists from the action arguments and
 * encodes them into three SDW commands. The constructor registers all four lambdas under key "1",
 * so each command builder is paired with the analyzer for the same operation.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommandArgs = System.Collections.Generic.IDictionary<string, Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.CommandArgs>;
using CommandRequestBoxes = System.Collections.Generic.IEnumerable<Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto.CommandRequestBox>;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    class CommandParser2041 : BaseCommandParser
    {
        /// <summary>
        /// Both arguments are ignored and the batch is fixed. The order of the four entries must
        /// stay aligned with the index switch in AnalyzeReadIndividualPhoneBookCommonResponse,
        /// which identifies each reply only by its position.
        /// </summary>
        private readonly Func<ActionArgs, CommandArgs, CommandRequestBoxes> MakeReadIndividualPhoneBookCommonCommand = (actionArgs, commandArgs) =>
        {
            var commands = new List<CommandRequestBox>();
            commands.Add(new CommandRequestBox()
            {
                IgnoreError = false,
                Commands = BuilderExtension.Container<string>(new[]
                {
                    "1,1-10,1".WrapWith(Mnemonic.SDR, 912),
                    "1,1-10,1".WrapWith(Mnemonic.SDR, 917),
                    "8,1-8,1".WrapWith(Mnemonic.SDR, 145),
                    "1,1-10,1".WrapWith(Mnemonic.SDR, 919),
                })
            });
            return commands;
        };

        private readonly Func<ActionArgs, CommandArgs, CommandRequestBoxes> MakeWriteIndividualPhoneBookCommonCommand = (actionArgs, commandArgs) =>
        {
            var groupNames = new List<string>();
            var lampColors = new List<int>();
            var ringtoneColors = new List<int>();

            // These assignments replace the empty lists created above, so the values come entirely
            // from the action arguments under these three keys.
            groupNames = actionArgs.GetValue<List<string>>("GroupNames");
            lampColors = actionArgs.GetValue<List<int>>("LampColors");
            ringtoneColors = actionArgs.GetValue<List<int>>("RingtoneColors");

            // 0:(null), 1:/
            var groupNamesSJISCodes_ = string.Empty;
            // Joins the SJIS-encoded names with "/" and puts no separator before the first one. An
            // empty name adds only its separator, so its slot stays in place: ["A", "", "B"] gives
            // code(A) + "//" + code(B). An empty list leaves the string empty.
            foreach (var (groupName, index) in groupNames.Select((item, idx) => (item, idx)))
            {
                var str = index == 0 ? "" : "/";
                groupNamesSJISCodes_ += str;
                if (!groupName.Equals(""))
                {
                    groupNamesSJISCodes_ += groupName.ToSJISCodes();
                }

            }

            var commands = new List<CommandRequestBox>();
            // Only three of the four read items are written; the melody-name item read with number
            // 145 has no write command here.
            commands.Add(new CommandRequestBox()
            {
                IgnoreError = true,
                Commands = BuilderExtension.Container<string>(new[]
                {
                    ("1,1-10,1", groupNamesSJISCodes_).Chain(",").WrapWith(Mnemonic.SDW, 912),
                    ($"1,1-10,1,{ lampColors.Select((x) => x.ToString().PadLeft(2, '0')).Chain("/")}").WrapWith(Mnemonic.SDW, 917),
                    ($"1,1-10,1,{ ringtoneColors.Select((x) => x.ToHex(2)).Chain("/")}").WrapWith(Mnemonic.SDW, 919),
                })
            });
            return commands;
        };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadIndividualPhoneBookCommonResponse = (responses) =>
        {
            // A batch with no replies counts as a failure rather than an empty success.
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                     Contents = new { ValidationError = Resources.ReadWriteFail },
                };
            }

            var groupNames = new List<string>();
            var lampColors = new List<int>();
            var ringtoneColors = new List<int>();
            var ringtoneMelodyNames = new List<string>();
            var ringtoneIds = new List<int>();

            // One failed reply, or one reply with a mnemonic other than SDR, rejects the whole
            // read, and any lists already filled are discarded.
            foreach (var (response, index) in responses.Select((item, idx) => (item, idx)))
            {
                // On success, the third element carries the reply's payload, and that payload is
                // what the switch below parses.
                var (result, mnemonic, errorMessage) = response.Unwrap();
                if (!result)
                {
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail },
                    };
                }
                else if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail },
                    };
                }

                // Replies past index 3 are ignored, and any reply that is missing leaves its list
                // empty in the result.
                switch (index)
                {
                    case 0:
                        // After decoding, trailing NUL characters are trimmed, so a name padded
                        // with NULs comes back as its plain text.
                        groupNames = errorMessage.Split('/')
                            .Select(groupName => groupName.FromSJISCodes().TrimEnd("\0".ToCharArray())).ToList();
                        break;
                    case 1:
                        lampColors = errorMessage.Split('/')
                            .Select(lampColor => int.Parse(lampColor)).ToList();
                        break;
                    case 2:
                        ringtoneMelodyNames = errorMessage.Split('/')
                            .Select(ringtoneMelodyName => ringtoneMelodyName.FromSJISCodes().TrimEnd("\0".ToCharArray())).ToList();
                        break;
                    case 3:
                        ringtoneColors = errorMessage.Split('/')
                            .Select(ringtoneColor => ringtoneColor.ParseHex<int>()).ToList();
                        // Each ringtone is given its zero-based position as its id, so three
                        // colors give ids [0, 1, 2].
                        ringtoneIds = Enumerable.Range(0, ringtoneColors.Count()).Select((s) => s).ToList();
                        break;
                }
            }

            return new ActionResult(true)
            {
                Contents = new { GroupNames = groupNames, LampColors = lampColors, RingtoneColors = ringtoneColors, ringtoneMelodyNames, ringtoneIds }
            };
        };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteIndividualPhoneBookCommonResponse = (responses) =>
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail },
                };
            }

            // Every reply must succeed and carry SDW. No payload is read.
            foreach (var response in responses)
            {
                var (result, mnemonic, errorMessage) = response.Unwrap();
                if (!result)
                {
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail },
                    };
                }
                else if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail },
                    };
                }
            }

            return new ActionResult(true);
        };

        /// <summary>
        /// All four dictionaries use the key "1", which links this command's read builder and read
        /// analyzer, and likewise its write pair.
        /// </summary>
        public CommandParser2041() : base()
        {
            // ■個別着信音-共通 読み込み
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, CommandArgs, CommandRequestBoxes>>() { { "1", MakeReadIndividualPhoneBookCommonCommand } };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>() { { "1", AnalyzeReadIndividualPhoneBookCommonResponse } };
            // ■個別着信音-共通 書き込み
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, CommandArgs, CommandRequestBoxes>>() { { "1", MakeWriteIndividualPhoneBookCommonCommand } };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>() { { "1", AnalyzeWriteIndividualPhoneBookCommonResponse } };
        }
    }
}
