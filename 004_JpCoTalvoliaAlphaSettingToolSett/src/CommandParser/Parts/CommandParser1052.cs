/*
 * Builds command strings for one terminal model and parses the replies: group names are read with
 * SDR, and memory entries are read, written and copied with TLB. The constructor fills step-keyed
 * dictionaries for the read, write and copy flows, and each command builder has its result parser
 * under the same key. Reading memory sends 50 TLB requests of four entries each, from 801 to 1000,
 * and expects exactly 200 fixed-width records back. Writing sends one TLB per entry, and copying
 * packs four records into each TLB, all in the same 210-character layout the reader parses.
 * MakeReadMemoryInfCommand stores the registration kind in _registCountKind, and
 * AnalyzeReadMemoryInfResponse later reads it to number the entries, so the command must be built
 * on the same instance before its reply is parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using D = System.Collections.Generic.List<(System.String EntryNumber, System.String Name, System.String Registered, System.String MessageKind, System.String PoseDialNumber1, System.String PoseDialNumber2, System.String PoseDialNumber3, System.String PoseDialNumber4, System.String DialKind1, System.String DialKind2, System.String DialKind3, System.String DialKind4, System.String DialInterval1, System.String DialInterval2, System.String DialInterval3, System.String DialInterval4)>;
using C = System.Collections.Generic.Dictionary<System.String, System.Func<Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionArgs, System.Collections.Generic.IDictionary<System.String, Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.CommandArgs>, System.Collections.Generic.IEnumerable<Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto.CommandRequestBox>>>;
using R = System.Collections.Generic.Dictionary<System.String, System.Func<System.Collections.Generic.IEnumerable<System.String>, Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.ActionResult>>;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    using static Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants.Constant;
    using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.Mnemonic;
    using static Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties.Resources;

    /// <summary>
    /// Command Parser for Model 1052
    /// </summary>
    internal class CommandParser1052 : BaseCommandParser
    {
        /// <summary>
        /// Registration kind taken from the read action's arguments. A value of 1 makes read
        /// entries start at 19800, and any other value makes them start at 800. Only
        /// MakeReadMemoryInfCommand sets it, and only AnalyzeReadMemoryInfResponse reads it.
        /// </summary>
        private int _registCountKind;

        /// <summary>
        /// Extension Number Information management Register maximum count 1 (800 Registration)
        /// </summary>
        private static readonly Int32 REGIST_COUNT_800_ = 800;

        /// <summary>
        /// Extension Number Information management Register maximum count 2 (19,800 Registration)
        /// </summary>
        private static readonly Int32 REGIST_COUNT_19800_ = 19800;

        /// <summary>
        /// Hashtable of Dial symbol
        /// </summary>
        private static readonly IDictionary<string, string> DIAL_SYMBOL_MAP = new Dictionary<string, string>
        {
            {"0", "A"},
            {"*", "B"},
            {"#", "C"},
            {"P1s", "D1"},
            {"P2s", "D2"},
            {"P3s", "D3"},
            {"P4s", "D4"},
            {"P5s", "D5"},
            {"P6s", "D6"},
            {"P7s", "D7"},
            {"P8s", "D8"},
            {"P9s", "D9"}
        };


        /// <summary>
        /// Dial HEX character string or Pose character string
        /// </summary>
        private static readonly string RAW_DIAL_HEX_OR_POSE_CHARS = "0123456789*#P1sP2sP3sP4sP5sP6sP7sP8sP9s";

        /// <summary>
        /// character string of Dial HEX after encoding
        /// </summary>
        private static readonly string ENCODED_DIAL_HEX_OR_POSE_CHARS = "123456789ABCD1D2D3D4D5D6D7D8D9";


        /// <summary>
        /// convert from HEX to Dial and Pose.
        /// </summary>
        /// <param name="before">convert from HEX to Dial and Pose.</param>
        /// <returns>Forward conversion result</returns>
        private static string ConvertFromHexToDialWithPose(string before)
        {
            // check input value
            before.RequireValidEncodedDialBcd(ENCODED_DIAL_HEX_OR_POSE_CHARS);

            // Decodes by walking the map's encoded values and replacing each one with its source
            // key. For example, 12AD3 becomes 120P3s, because A maps back to 0 and D3 maps back to
            // P3s. Digits 1 to 9 are not in the map and pass through unchanged.
            var keyList = DIAL_SYMBOL_MAP.Values.ToList();
            for (var i = 0; i < keyList.Count; i++)
            {
                // Reverse lookup of the key for this value. The map's values are all distinct, so
                // the match is unique.
                var key = DIAL_SYMBOL_MAP.FirstOrDefault(k => k.Value == keyList[i]).Key;
                // A is replaced before the D codes. No replacement text (0, *, #, P1s to P9s)
                // contains another encoded code, so the order of replacement does not change the
                // result.
                before = before.Replace(keyList[i], key);
            }

            return before;
        }

        /// <summary>
        /// convert to HEX from Dial and Pose.
        /// </summary>
        /// <param name="before">convert before</param>
        /// <param name="digit">The length of the data to be cropped at the end. A negative value does not crop</param>
        /// <returns>Forward conversion result</returns>
        private static string ConvertToHexFromDialWithPose(string before, Int32 digit = Int32.MinValue)
        {
            // check input value
            before.RequireValidDialHexChars(RAW_DIAL_HEX_OR_POSE_CHARS);

            // Encodes a dial string into device form. For example, 0P2s5 becomes AD25: 0 maps to
            // A, the pause token P2s maps to D2, and 5 is kept.
            var result = new StringBuilder();

            for (var index = 0; index < before.Length; index++)
            {
                var current = before[index].ToString();

                // A P starts a three-character pause token such as P3s.
                if (before[index] == 'P')
                {
                    // The two pre-increments move index onto the token's last character, so the
                    // loop's own increment then steps past the whole token.
                    current = $"{before[index]}{before[++index]}{before[++index]}";
                }

                // A character that is outside the map and outside 1 to 9 adds nothing to the
                // output.
                result.Append(converter(current));
            }

            // The default digit is Int32.MinValue, so a caller that omits it gets the full
            // encoding. Callers in this class omit it and pad the result to 32 themselves.
            if (digit < 0)
            {
                return result.ToString();
            }

            // With digit 4, AD25D3 is cut to AD25, and AD2 is right-padded with '0' to AD20.
            if (result.Length > digit)
            {
                return result.ToString().Substring(0, digit);
            }

            if (result.Length < digit)
            {
                return result.ToString().PadRight(digit, '0');
            }

            return result.ToString();

            // internal local methods
            string converter(string n)
            {
                // Mapped symbols and pause tokens return their code, and anything else is parsed
                // as a single digit.
                if (!DIAL_SYMBOL_MAP.ContainsKey(n))
                {
                    // A 0 never reaches this check because it is in the map, so the check keeps
                    // exactly 1 to 9.
                    if (1 > int.Parse(n) || int.Parse(n) > 9)
                    {
                        return string.Empty;
                    }

                    return n;
                }

                return DIAL_SYMBOL_MAP[n] ?? "";
            }
        }

        // Grouped methods
        #region Read

        /// <summary>
        /// Generates a string representing an SDR command for reading out the registered information of the current extension.
        /// </summary>
        private readonly System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
            MakeReadGroupNamesCommand = (actionArgs, commandArgs) =>
            {
                // TEN is taken from the arguments stored under key 1. A null entry there yields a
                // null TEN instead of throwing.
                var ten = commandArgs["1"]?.GetValue<string>("TEN");
                // Returns one box holding a single SDR command with code 913, whose arguments are
                // 1, the range 1-10 and the TEN. The 1-10 range matches the exactly ten names the
                // group-name parser requires.
                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox()
                    {
                        // With IgnoreError false, an error in this command is not ignored. Every
                        // box built in this class uses the same setting.
                        IgnoreError = false,
                        Commands = BuilderExtension.Container<string>(new[]
                        {
                            ("1,1-10", ten).Chain(",").WrapWith(Mnemonic.SDR, 913)
                        })
                    }
                };
            };

        /// <summary>
        /// Generates a string representing an TLB command for reading out returned extension number information specified by Start number and End number.
        /// </summary>
        private IEnumerable<CommandRequestBox> MakeReadMemoryInfCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            // This is an instance method, unlike the lambda fields, which lets it assign this
            // field, since field initializers cannot refer to this. The value must be stored here
            // before AnalyzeReadMemoryInfResponse runs.
            this._registCountKind = actionArgs.GetValue<Int32>("RegistCountKind");
            var ten = commandArgs["1"]?.GetValue<string>("TEN");

            // Device entries are addressed from 801 in blocks of four.
            var startMemoryNumber = 801;
            var endMemoryNumber = 804;
            // Produces fifty blocks (801-804, 805-808, through 997-1000), 200 entries in all,
            // which is the count the parser requires. The Select updates the captured counters, so
            // ToList is needed to run it exactly once and in order; a second enumeration would
            // continue from 1001.
            var commands = Enumerable.Range(1, 50)
                .Select(_ =>
                {
                    var range = $"{startMemoryNumber}-{endMemoryNumber}";

                    startMemoryNumber = startMemoryNumber + 4;
                    endMemoryNumber = endMemoryNumber + 4;

                    // Each command carries 1,0, the range and the TEN, wrapped as TLB with code 0.
                    return ("1,0", range, ten).Chain(",").WrapWith(Mnemonic.TLB, 0);
                }).ToList();

            return new List<CommandRequestBox>()
            {
                new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = commands
                }
            };
        }

        /// <summary>
        /// Analyze the result of TLB command
        /// </summary>
        private ActionResult AnalyzeReadMemoryInfResponse(IEnumerable<string> responses)
        {
            // An empty response sequence fails at once. Every failure in this class reports the
            // same ReadWriteFail error.
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
            }

            var memoryList = new D();
            // Entries are labelled from 800, or from 19800 when the kind is 1, counting up by one
            // per record across all responses. So 200 records get labels 800 to 999 or 19800 to
            // 19999, one below the addresses 801 to 1000 that were requested. The writer adds that
            // 1 back.
            var memoryNum = REGIST_COUNT_800_;
            if (this._registCountKind == 1)
            {
                memoryNum = REGIST_COUNT_19800_;
            }
            // Any reply that failed or is not TLB fails the whole read, and entries already parsed
            // are discarded.
            foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
            {
                var (isSuccess, mnemonic, message) = item.Unwrap();
                
                if (!isSuccess)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }
                if (mnemonic != TLB)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }

                // A reply may hold several records separated by /. Each record is a fixed-width
                // block of at least 210 characters, parsed by offset.
                message.Unchain<string>("/").ToList().ForEach(p =>
                {
                    // Offsets 0-39 hold the name as Shift-JIS codes, with trailing NUL characters
                    // trimmed. Offsets 40-63 hold the registered text, handled the same way.
                    var name = p.Substring(0, 40).FromSJISCodes().TrimEnd("\0".ToCharArray());
                    var registered = p.Substring(40, 24).FromSJISCodes().TrimEnd("\0".ToCharArray());
                    // Offsets 64-65 hold the message kind.
                    var messagekind = p.Substring(64, 2).ToHex<Int32>(1);
                    // Offsets 66-193 hold four 32-character dial fields. Removing every '0' strips
                    // the padding, and no dialled digit is lost because digit 0 itself is encoded
                    // as A. An all-zero field becomes empty and stays empty instead of being
                    // decoded.
                    var dialNumber = p.Substring(66, 32).Replace("0", "");
                    var number1 = !string.IsNullOrEmpty(dialNumber)
                        ? ConvertFromHexToDialWithPose(dialNumber)
                        : string.Empty;

                    var poseDialNumber1 = p.Substring(98, 32).Replace("0", "");
                    var number2 = !string.IsNullOrEmpty(poseDialNumber1)
                        ? ConvertFromHexToDialWithPose(poseDialNumber1)
                        : string.Empty;

                    var poseDialNumber2 = p.Substring(130, 32).Replace("0", "");
                    var number3 = !string.IsNullOrEmpty(poseDialNumber2)
                        ? ConvertFromHexToDialWithPose(poseDialNumber2)
                        : string.Empty;

                    var poseDialNumber3 = p.Substring(162, 32).Replace("0", "");
                    var number4 = !string.IsNullOrEmpty(poseDialNumber3)
                        ? ConvertFromHexToDialWithPose(poseDialNumber3)
                        : string.Empty;

                    // Offsets 194-209 hold eight one-byte hex values, for example 0A becomes 10.
                    // Going by tuple position, 194-200 fill DialKind1 to DialKind4 and 202-208
                    // fill DialInterval1 to DialInterval4, whatever the local names say. This
                    // matches the writer's order of four kinds followed by four intervals.
                    var DialKind = Convert.ToInt32(p.Substring(194, 2), 16).ToString();
                    var DialInteval1 = Convert.ToInt32(p.Substring(196, 2), 16).ToString();
                    var PoseDialInteval1 = Convert.ToInt32(p.Substring(198, 2), 16).ToString();
                    var PoseDialInteval2 = Convert.ToInt32(p.Substring(200, 2), 16).ToString();
                    var PoseDialInteval3 = Convert.ToInt32(p.Substring(202, 2), 16).ToString();
                    var PoseDialInteval4 = Convert.ToInt32(p.Substring(204, 2), 16).ToString();
                    var PoseDialInteval5 = Convert.ToInt32(p.Substring(206, 2), 16).ToString();
                    var PoseDialInteval6 = Convert.ToInt32(p.Substring(208, 2), 16).ToString();

                    // EntryNumber is the running label, not a value read from the record.
                    var result = (memoryNum.ToString(), name, registered, messagekind, number1, number2, number3, number4,
                        DialKind, DialInteval1, PoseDialInteval1, PoseDialInteval2, PoseDialInteval3, PoseDialInteval4, PoseDialInteval5, PoseDialInteval6);
                    memoryList.Add(result);
                    memoryNum++;
                });
            }

            // Anything other than exactly 200 records fails, matching the 50 blocks of four that
            // were requested.
            if (memoryList.Count() != 200)
            {
                return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
            }

            // The kind is returned with the list, since five-digit labels such as 19850 depend on
            // it.
            return new ActionResult(true) { Contents = new { RegistCountKind = this._registCountKind, MemoryInfoList = memoryList } };
        }

        #endregion

        #region write

        /// <summary>
        /// Generated a string representing an TLB command used to write extended number information.
        /// </summary>
        private readonly System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
            MakeWriteMemoryInfCommand = (actionArgs, commandArgs) =>
            {
                var ten = commandArgs["1"]?.GetValue<string>("TEN");
                // The as-cast yields null if MemoryInfoList is not a list of this tuple type, and
                // the Select below then throws.
                var contents = actionArgs.GetValue("MemoryInfoList") as D;

                var commands = contents.Select(m =>
                {
                    // drop the two leading digits
                    var number = m.EntryNumber;
                    // Five-digit labels lose their first two digits, so 19850 becomes 850.
                    // Three-digit labels such as 850 are left as they are.
                    if (number.Length > 3)
                    {
                        number = number.Remove(0, 2);
                    }
                    var entryNumber = int.Parse(number);
                    // Adding 1 turns the read label back into the device address: label 800 is
                    // written to entry 801, and 999 to entry 1000.
                    entryNumber += 1;

                    // The name becomes 40 characters of Shift-JIS codes right-padded with '0', or
                    // all zeros when empty. Registered is handled the same way at 24 characters.
                    var name = !string.IsNullOrEmpty(m.Name)
                    ? m.Name.ToSJISCodes().PadRight(40, '0') : "0000000000000000000000000000000000000000";

                    var registered = !string.IsNullOrEmpty(m.Registered)
                        ? m.Registered.ToSJISCodes().PadRight(24, '0')
                        : "000000000000000000000000";

                    // Each dial is encoded and padded to 32 characters. An empty dial becomes 32
                    // zeros, which later marks the slot as unused.
                    var dialNumber1 = !string.IsNullOrEmpty(m.PoseDialNumber1)
                        ? ConvertToHexFromDialWithPose(m.PoseDialNumber1).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    var dialNumber2 = !string.IsNullOrEmpty(m.PoseDialNumber2)
                        ? ConvertToHexFromDialWithPose(m.PoseDialNumber2).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    var dialNumber3 = !string.IsNullOrEmpty(m.PoseDialNumber3)
                        ? ConvertToHexFromDialWithPose(m.PoseDialNumber3).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    var dialNumber4 = !string.IsNullOrEmpty(m.PoseDialNumber4)
                        ? ConvertToHexFromDialWithPose(m.PoseDialNumber4).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    // These are the defaults for an unused slot: kind 00 and interval 01.
                    var dialNumber5 = "00";
                    var dialNumber5Interval = "01";
                    var dialNumber6 = "00";
                    var dialNumber6Interval = "01";
                    var dialNumber7 = "00";
                    var dialNumber7Interval = "01";
                    var dialNumber8 = "00";
                    var dialNumber8Interval = "01";

                    // Only a used slot takes its kind and interval from the entry. They are parsed
                    // as decimal and written as two hex digits, so interval 10 becomes 0A.
                    if (!dialNumber1.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber5 = m.DialKind1.ParseDec<Int32>().ToHex(2);
                        dialNumber5Interval = m.DialInterval1.ParseDec<Int32>().ToHex(2);

                    }
                    if (!dialNumber2.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber6 = m.DialKind2.ParseDec<Int32>().ToHex(2);
                        dialNumber6Interval = m.DialInterval2.ParseDec<Int32>().ToHex(2);
                    }
                    if (!dialNumber3.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber7 = m.DialKind3.ParseDec<Int32>().ToHex(2);
                        dialNumber7Interval = m.DialInterval3.ParseDec<Int32>().ToHex(2);
                    }
                    if (!dialNumber4.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber8 = m.DialKind4.ParseDec<Int32>().ToHex(2);
                        dialNumber8Interval = m.DialInterval4.ParseDec<Int32>().ToHex(2);
                    }

                    // Each tuple pairs one 32-character dial with its kind and interval, so the
                    // three move together when slots are reordered.
                    var dialNumbers = new List<(string dialNumber, string dialKind, string dialInterval)>()
                    {
                       (dialNumber1, dialNumber5, dialNumber5Interval),
                       (dialNumber2, dialNumber6, dialNumber6Interval),
                       (dialNumber3, dialNumber7, dialNumber7Interval),
                       (dialNumber4, dialNumber8, dialNumber8Interval)
                    };
                    
                    // Used slots are moved to the front in their original order, and the rest are
                    // reset to the unused defaults. With dials only in slots 2 and 4, slot 1 gets
                    // dial 2, slot 2 gets dial 4, and slots 3 and 4 are cleared. ToList takes a
                    // copy before the loop overwrites dialNumbers.
                    var successDialData = dialNumbers.Where(t => !t.dialNumber.Equals("00000000000000000000000000000000")).ToList();
                    for (var i = 0; i < dialNumbers.Count; i++)
                    {
                        if (i > successDialData.Count - 1)
                        {
                            dialNumbers[i] = ("00000000000000000000000000000000", "00", "01");
                        }
                        else
                        {
                            dialNumbers[i] = successDialData[i];
                        }
                    }

                    // The record is name 40, registered 24, message kind 2, four dials of 32, four
                    // kinds of 2 and four intervals of 2 characters. That is 210 characters in
                    // all, at the same offsets the reader parses.
                    var sb = new StringBuilder();
                    sb.Append(name);
                    sb.Append(registered);
                    sb.Append(m.MessageKind.ToHex<Int32>(2));
                    sb.Append(dialNumbers[0].dialNumber);
                    sb.Append(dialNumbers[1].dialNumber);
                    sb.Append(dialNumbers[2].dialNumber);
                    sb.Append(dialNumbers[3].dialNumber);
                    sb.Append(dialNumbers[0].dialKind);
                    sb.Append(dialNumbers[1].dialKind);
                    sb.Append(dialNumbers[2].dialKind);
                    sb.Append(dialNumbers[3].dialKind);
                    sb.Append(dialNumbers[0].dialInterval);
                    sb.Append(dialNumbers[1].dialInterval);
                    sb.Append(dialNumbers[2].dialInterval);
                    sb.Append(dialNumbers[3].dialInterval);

                    // Produces one TLB command per entry with arguments 1,1, the entry address,
                    // the TEN and the record, wrapped with code 0.
                    return ("1,1", entryNumber, ten, sb.ToString()).Chain(",").WrapWith(TLB, 0);
                }).ToList();

                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox()
                    {
                        IgnoreError = false,
                        Commands = commands
                    }
                };
            };

        #endregion

        #region Copy

        /// <summary>
        /// Generated a string representing an TLB command used to copy extension number data.
        /// </summary>
        private readonly System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
            MakeCopyMemoryInfCommand = (actionArgs, commandArgs) =>
            {
                var ten = commandArgs["1"]?.GetValue<string>("TEN");
                // Records are encoded exactly as in the writer, but they are sent four to a
                // command.
                var systemValuesList = (actionArgs.GetValue("MemoryInfoList") as D);

                var contentsList = new List<string>();
                var contentsTotal = new List<string>();

                // index counts records from 1 so that every fourth record closes a block. minNum
                // is the first address of the next block.
                var index = 1;
                var minNum = 801;

                foreach (var currentMemories in systemValuesList)
                {
                    // drop the two leading digits
                    var number = currentMemories.EntryNumber;
                    // Same label trimming as in the writer. The entry number itself does not set
                    // the address here; minNum does.
                    if (number.Length > 3)
                    {
                        number = number.Remove(0, 2);
                    }

                    var entryNumber = int.Parse(number);

                    var name = !string.IsNullOrEmpty(currentMemories.Name)
                    ? currentMemories.Name.ToSJISCodes().PadRight(40, '0') : "0000000000000000000000000000000000000000";

                    var registered = !string.IsNullOrEmpty(currentMemories.Registered)
                        ? currentMemories.Registered.ToSJISCodes().PadRight(24, '0')
                        : "000000000000000000000000";

                    var dialNumber1 = !string.IsNullOrEmpty(currentMemories.PoseDialNumber1)
                        ? ConvertToHexFromDialWithPose(currentMemories.PoseDialNumber1).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    var dialNumber2 = !string.IsNullOrEmpty(currentMemories.PoseDialNumber2)
                        ? ConvertToHexFromDialWithPose(currentMemories.PoseDialNumber2).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    var dialNumber3 = !string.IsNullOrEmpty(currentMemories.PoseDialNumber3)
                        ? ConvertToHexFromDialWithPose(currentMemories.PoseDialNumber3).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    var dialNumber4 = !string.IsNullOrEmpty(currentMemories.PoseDialNumber4)
                        ? ConvertToHexFromDialWithPose(currentMemories.PoseDialNumber4).PadRight(32, '0')
                        : "00000000000000000000000000000000";

                    var dialNumber5 = "00";
                    var dialNumber5Interval = "01";
                    var dialNumber6 = "00";
                    var dialNumber6Interval = "01";
                    var dialNumber7 = "00";
                    var dialNumber7Interval = "01";
                    var dialNumber8 = "00";
                    var dialNumber8Interval = "01";

                    if (!dialNumber1.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber5 = currentMemories.DialKind1.ParseDec<Int32>().ToHex(2);
                        dialNumber5Interval = currentMemories.DialInterval1.ParseDec<Int32>().ToHex(2);

                    }
                    if (!dialNumber2.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber6 = currentMemories.DialKind2.ParseDec<Int32>().ToHex(2);
                        dialNumber6Interval = currentMemories.DialInterval2.ParseDec<Int32>().ToHex(2);
                    }
                    if (!dialNumber3.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber7 = currentMemories.DialKind3.ParseDec<Int32>().ToHex(2);
                        dialNumber7Interval = currentMemories.DialInterval3.ParseDec<Int32>().ToHex(2);
                    }
                    if (!dialNumber4.Equals("00000000000000000000000000000000"))
                    {
                        dialNumber8 = currentMemories.DialKind4.ParseDec<Int32>().ToHex(2);
                        dialNumber8Interval = currentMemories.DialInterval4.ParseDec<Int32>().ToHex(2);
                    }

                    var dialNumbers = new List<(string dialNumber, string dialKind, string dialInterval)>()
                    {
                       (dialNumber1, dialNumber5, dialNumber5Interval),
                       (dialNumber2, dialNumber6, dialNumber6Interval),
                       (dialNumber3, dialNumber7, dialNumber7Interval),
                       (dialNumber4, dialNumber8, dialNumber8Interval)
                    };

                    // Same slot compaction as in the writer: used dials move forward and the rest
                    // are reset to 00 and 01.
                    var successDialData = dialNumbers.Where(t => !t.dialNumber.Equals("00000000000000000000000000000000")).ToList();
                    for (var i = 0; i < dialNumbers.Count; i++)
                    {
                        if (i > successDialData.Count - 1)
                        {
                            dialNumbers[i] = ("00000000000000000000000000000000", "00", "01");
                        }
                        else
                        {
                            dialNumbers[i] = successDialData[i];
                        }
                    }

                    var sb = new StringBuilder();
                    sb.Append(name);
                    sb.Append(registered);
                    sb.Append(currentMemories.MessageKind.ToHex<Int32>(2));
                    sb.Append(dialNumbers[0].dialNumber);
                    sb.Append(dialNumbers[1].dialNumber);
                    sb.Append(dialNumbers[2].dialNumber);
                    sb.Append(dialNumbers[3].dialNumber);
                    sb.Append(dialNumbers[0].dialKind);
                    sb.Append(dialNumbers[1].dialKind);
                    sb.Append(dialNumbers[2].dialKind);
                    sb.Append(dialNumbers[3].dialKind);
                    sb.Append(dialNumbers[0].dialInterval);
                    sb.Append(dialNumbers[1].dialInterval);
                    sb.Append(dialNumbers[2].dialInterval);
                    sb.Append(dialNumbers[3].dialInterval);

                    // Completed records wait in contentsList until four have collected.
                    contentsList.Add(sb.ToString());
                    // A command is emitted only when a fourth record completes a block. It is
                    // addressed from minNum to minNum+3 regardless of the entries' own labels, so
                    // 200 entries give 50 commands covering 801 to 1000.
                    if (index % 4 == 0)
                    {
                        var range = $"{minNum}-{minNum + 3}";

                        // The header arguments 1,1, the range and the TEN are followed by the four
                        // buffered records, which ChainToString joins with its separators.
                        contentsTotal.Add(
                            ("1,1", range, ten)
                                .Chain(",")
                                .Buffer()
                                .ChainToString<string>(",", "/", contentsList.ToArray())
                                .WrapWith(TLB, 0)
                        );

                        // Clearing the buffer starts the next block of four.
                        contentsList.Clear();

                        minNum = minNum + 4;
                    }

                    index++;
                }

                return new List<CommandRequestBox>()
                {
                    new CommandRequestBox()
                    {
                        IgnoreError = false,
                        Commands = contentsTotal
                    }
                };
            };

        #endregion

        #region Common

        /// <summary>
        /// Analyze the result of SDR command
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadGroupNamesResponseResponse =
            responses =>
            {
                // An empty response sequence fails before anything is unwrapped.
                if (responses.Count() == 0)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }


                // Only the first response is examined, and any later ones are ignored.
                var (result, mnemonic, message) = responses.FirstOrDefault().Unwrap();

                if (!result)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }
                // A successful reply with any mnemonic other than SDR also fails.
                if (mnemonic != SDR)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }


                // Names are separated by /, decoded from Shift-JIS codes and stripped of trailing
                // NULs. An empty name is replaced by the default in GroupNames at the same
                // position, so the second empty name takes GroupNames[1].
                var list = message.Unchain<string>("/").ToList()
                    .Select(groupName => groupName.FromSJISCodes().TrimEnd("\0".ToCharArray()))
                    .Select((groupName, idx) => (!String.IsNullOrEmpty(groupName) ? groupName : GroupNames[idx]))
                    .ToList();

                // Exactly ten names are required, matching the 1-10 range the SDR command
                // requests.
                if (list.Count() != 10)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }

                return new ActionResult(true) { Contents = new { GroupNames = list } };


            };

        /// <summary>
        /// Analyze the result of command for writing
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult>
            AnalyzeWriteMemoryInfResponse = responses =>
            {
                // Succeeds only when there is at least one reply and every reply is a successful
                // TLB. On success no contents are returned.
                if (responses.Count() == 0)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }

                // The index from Select is not used in the checks; replies are checked in order,
                // and the first bad one ends the loop.
                foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
                {
                    var (isSuccess, mnemonic, message) = item.Unwrap();
                    if (!isSuccess)
                    {
                        return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                    }
                    if (mnemonic != TLB)
                    {
                        return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                    }
                }

                return new ActionResult(true);
            };

        /// <summary>
        /// Analyze the result of copy command
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult>
            AnalyzeCopyMemoryInfResponse = responses =>
            {
                // Applies the same checks as the write analysis, this time to the batched TLB
                // replies of a copy.
                if (responses.Count() == 0)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                }

                foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
                {
                    var (isSuccess, mnemonic, message) = item.Unwrap();
                    if (!isSuccess)
                    {
                        return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                    }
                    if (mnemonic != TLB)
                    {
                        return new ActionResult(false) { Contents = new { ValidationError = ReadWriteFail } };
                    }
                }

                return new ActionResult(true);
            };

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public CommandParser1052()
        {
            // In the read flow, steps 1 to 3 use the same builders as the write and copy flows,
            // step 4 reads group names, and step 5 reads the 200 memory entries. Each builder has
            // its result parser under the same key.
            this._readCommandParsers = new C()
            {
                ["1"] = MakeReadSourceExtensionNumberCommand,
                ["2"] = MakeReadPhonebookSpecialNumberSignalTypeCommand,
                ["3"] = MakeReadPhonebookPhonebookNumberSignalTypeCommand,
                ["4"] = MakeReadGroupNamesCommand,
                ["5"] = MakeReadMemoryInfCommand
            };
            // Step 5 here relies on _registCountKind having been set by the step 5 builder on this
            // same instance.
            this._readResultParsers = new R()
            {
                ["1"] = ParseReadExtensionNumberResult,
                ["2"] = ParseReadPhonebookSpecialNumberSignalTypeResult,
                ["3"] = ParseReadTypeOfTerminalResult,
                ["4"] = AnalyzeReadGroupNamesResponseResponse,
                ["5"] = AnalyzeReadMemoryInfResponse
            };

            // The write flow keeps steps 1 to 3 and makes step 4 a per-entry TLB write.
            this._writeCommandParsers = new C()
            {
                ["1"] = MakeReadSourceExtensionNumberCommand,
                ["2"] = MakeReadPhonebookSpecialNumberSignalTypeCommand,
                ["3"] = MakeReadPhonebookPhonebookNumberSignalTypeCommand,
                ["4"] = MakeWriteMemoryInfCommand
            };
            // Step 4's parser only checks that every reply is a successful TLB.
            this._writeResultParsers = new R()
            {
                ["1"] = ParseReadExtensionNumberResult,
                ["2"] = ParseReadPhonebookSpecialNumberSignalTypeResult,
                ["3"] = ParseReadTypeOfTerminalResult,
                ["4"] = AnalyzeWriteMemoryInfResponse
            };

            // For a copy, step 1 reads the destination extension number, and its reply gives the
            // TEN that the later steps address.
            this._copyCommandParsers = new C()
            {
                ["1"] = MakeReadDestinationExtensionNumberCommand,
                ["2"] = MakeReadPhonebookSpecialNumberSignalTypeCommand,
                ["3"] = MakeReadPhonebookPhonebookNumberSignalTypeCommand,
                ["4"] = MakeCopyMemoryInfCommand
            };
            // Copy results use the same parsers for steps 1 to 3 as the other flows, and step 4
            // checks the batched TLB replies.
            this._copyResultParsers = new R()
            {
                ["1"] = ParseReadExtensionNumberResult,
                ["2"] = ParseReadPhonebookSpecialNumberSignalTypeResult,
                ["3"] = ParseReadTypeOfTerminalResult,
                ["4"] = AnalyzeCopyMemoryInfResponse
            };
        }
    }
}
