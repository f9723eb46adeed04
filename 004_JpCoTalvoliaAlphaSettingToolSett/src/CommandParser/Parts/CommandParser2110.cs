/*
 * Reads and writes eight ringtone names as one device setting. Both builders send a single command
 * that begins with the same four fields: 145, 8, "1-8" and 1. The write also appends the names
 * joined by "/", converting each non-empty name with ToSJISCodes. The read analyzer splits the
 * reply data on "/" and converts each slot back with FromSJISCodes, while the write analyzer only
 * checks each reply's checksum flag and its SDW mnemonic. Only action key "1" is registered in
 * each table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    internal class CommandParser2110 : BaseCommandParser
    {

        // **************************

        // MELODY

        // **************************

        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadRingtoneCommand = (actionArgs, commandArgs) =>
        {
            // The tuple is joined with commas and wrapped with SDR; neither argument is used, so
            // every read sends the same command.
            var commands = new List<string>
            {
                (145, 8, "1-8", 1).Chain(",").WrapWith(Mnemonic.SDR)
            }.Container();

            return new List<CommandRequestBox>
            {
                new CommandRequestBox{ IgnoreError = false, Commands = commands}
            };
        };

        protected readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteRingtoneCommand = (actionArgs, commandArgs) =>
        {
            // The list must hold at least eight entries: indexes 0 to 7 are read directly, so a
            // shorter list throws ArgumentOutOfRangeException and entries after the eighth are
            // ignored. Empty names stay empty strings instead of going through ToSJISCodes.
            var melodyNames = actionArgs.GetValue<List<string>>("MelodyName");

            // 既存データを受け取っているため、8個分チェックに使用している
            var melody1 = melodyNames[0] != "" ? melodyNames[0].ToSJISCodes() : melodyNames[0];
            var melody2 = melodyNames[1] != "" ? melodyNames[1].ToSJISCodes() : melodyNames[1];
            var melody3 = melodyNames[2] != "" ? melodyNames[2].ToSJISCodes() : melodyNames[2];
            var melody4 = melodyNames[3] != "" ? melodyNames[3].ToSJISCodes() : melodyNames[3];
            var melody5 = melodyNames[4] != "" ? melodyNames[4].ToSJISCodes() : melodyNames[4];
            var melody6 = melodyNames[5] != "" ? melodyNames[5].ToSJISCodes() : melodyNames[5];
            var melody7 = melodyNames[6] != "" ? melodyNames[6].ToSJISCodes() : melodyNames[6];
            var melody8 = melodyNames[7] != "" ? melodyNames[7].ToSJISCodes() : melodyNames[7];

            // The eight values form one slash-separated field after the four fixed ones, and each
            // slot keeps its position even when empty; for example, if only the first two names A
            // and B are set, the field is the codes of A, "/", the codes of B, then six more
            // slashes.
            var commands = new List<string>
            {
                (145, 8, "1-8", 1, melody1 + "/" + melody2 + "/" + melody3 + "/" + melody4 + "/"+ melody5 + "/"+ melody6 + "/"+ melody7 + "/"+ melody8).Chain(",").WrapWith(Mnemonic.SDW)
            }.Container();

            return new List<CommandRequestBox>
            {
                new CommandRequestBox{ IgnoreError = false, Commands = commands}
            };
        };

        // **************************

        // Analyze

        // **************************
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadRingtoneResponse = (responses) =>
        {
            // An empty list fails here; ElementAt(0) below would otherwise throw.
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.ReadWriteFail)
                };
            }

            bool wrapResult = true;
            List<string> melodyNames = new List<string>();
            string temp = string.Empty;

            // Only the first reply is decoded, even when several arrive.
            var (isChecksumRead, mnemonic, data) = responses.ElementAt(0).Unwrap();

            if (!isChecksumRead)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.ReadWriteFail)
                };
            }

            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.ReadWriteFail)
                };
            }

            if (responses.Count() == 1)
            {
                wrapResult = true;
            }

            // Exactly eight names are produced, one per slot in order. Each pass splits the data
            // again, decodes slot i with FromSJISCodes and drops trailing NUL characters, so
            // padded names come back without their padding.
            for (int i = 0; i < 8; i++)
            {
                temp = data.Unchain("/").ElementAtOrDefault(i); // single string
                temp = temp.FromSJISCodes().TrimEnd("\0".ToCharArray());

                melodyNames.Add(temp);
            }

            // Reaching here reports success, with the eight names as GenericResult contents.
            return new ActionResult(wrapResult, null)
            {
                Contents = new GenericResult<List<string>>(melodyNames)
            };
        };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteRingtoneResponse = (responses) =>
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.ReadWriteFail)
                };
            }

            // Unlike the read analyzer, every reply is checked, and the first one with a false
            // checksum flag or a mnemonic other than SDW fails the whole write with ReadWriteFail.
            foreach (var x in responses)
            {
                var (isChecksumRead, mnemonic, _) = x.Unwrap();

                if (!isChecksumRead)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new StringResult(Common.Properties.Resources.ReadWriteFail)
                    };
                }

                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new StringResult(Common.Properties.Resources.ReadWriteFail)
                    };
                }
            }

            // Success carries no contents.
            return new ActionResult(true, null);
        };
        /// <summary>
        /// Each table holds only key "1": reads use the SDR builder and analyzer, and writes use
        /// the SDW builder and analyzer.
        /// </summary>
        public CommandParser2110()
        {
            // read
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // ************************* #2110 MELODY *************************
                { "1", MakeReadRingtoneCommand }, // ringtone 1,2,3,4,5,6,7,8 read
            };

            // read parse
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                // ************************* #2110 MELODY *************************
                { "1", AnalyzeReadRingtoneResponse }, // SDR,145,8,1-8,1,"Bell1/Bell2/Bell3/Bell4/Bell5/Bell6/Bell7/Bell8",V
            };


            // write
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // ************************* #2110 MELODY *************************
                { "1", MakeWriteRingtoneCommand }, // ringtone 1,2,3,4,5,6,7,8 write
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                // ************************* #2110 MELODY *************************
                { "1", AnalyzeWriteRingtoneResponse }, // SDW,145,8,1-8,1,"Mel1/Mel2/Mel3/Mel4/Mel5/Mel6/Mel7/Mel8",V
            };

        }
    }
}
