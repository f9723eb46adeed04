/*
 * Builds the device commands for Mode 2042 dial registration data and parses the device's replies.
 * It converts between the user-facing dial strings (digits, '*', '#' and the pause tokens "P1s" to
 * "P9s") and the encoded form the device stores. The constructor files each command builder and
 * its matching analyzer under the same key: read "1" fetches the ten group names with one SDR
 * command, read "2" fetches every memory record with TLB commands, and write "1" sends records
 * back with TLB commands. The memory read depends on call order, because building its commands
 * stores the count mode in _registCountKind and the analyzer later uses that mode to check how
 * many records came back. Every record has one fixed 210-character layout, which the writer builds
 * field by field and the reader cuts at the same offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;


namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    //<summary>
    // Mode.2042は ダイヤル登録データの設定に対応するクラスです。
    //</summary>
    internal class CommandParser2042 : BaseCommandParser
    {
        /// <summary>
        /// ダイヤル登録 - 登録件数区分
        /// </summary>
        private static readonly int REGIST_COUNT_800_ = 800;

        /// <summary>
        /// ダイヤル登録 - 登録件数区分
        /// </summary>
        private static readonly int REGIST_COUNT_19800_ = 19800;

        /*
         * ダイヤル登録（記号のみ）
         */
        private static readonly IDictionary<string, string> DIAL_SYMBOL_MAP
            = new Dictionary<string, string>
            {
                { "0", "A" }, { "*", "B" }, { "#", "C" }, { "P1s", "D1" }, { "P2s", "D2" }, { "P3s", "D3" },
                { "P4s", "D4" }, { "P5s", "D5" }, { "P6s", "D6" }, { "P7s", "D7" }, { "P8s", "D8" }, { "P9s", "D9" },
            };

        /// <summary>
        /// ダイヤル記号として使用できる文字
        /// </summary>
        private static readonly string RAW_DIAL_HEX_OR_POSE_CHARS = "0123456789*#P1sP2sP3sP4sP5sP6sP7sP8sP9s";

        /// <summary>
        /// HEXとして使用できる文字
        /// </summary>
        private static readonly string ENCODED_DIAL_HEX_OR_POSE_CHARS = "123456789ABCD1D2D3D4D5D6D7D8D9";


        // 登録件数区分
        private int _registCountKind;

        /// <summary>
        /// HEX⇒ダイヤル記号
        /// </summary>
        /// <param name="before"></param>
        /// <returns></returns>
        private static string ConvertFromHexToDialWithPose(string before)
        {
            // '0' is not among the encoded characters passed here, and the reader strips every '0'
            // before calling. A zero dial digit therefore travels as 'A', so it survives that
            // stripping.
            before.RequireValidEncodedDialBcd(ENCODED_DIAL_HEX_OR_POSE_CHARS);

            // Walks the encoded values of DIAL_SYMBOL_MAP and replaces each one with its raw key.
            // Digits 1 to 9 are not in the map, so they pass through unchanged.
            var keyList = DIAL_SYMBOL_MAP.Values.ToList();

            for (int i = 0; i < keyList.Count; i++)
            {
                // Reverse lookup of the raw symbol for this encoded value. The map's values are
                // all distinct, so exactly one key matches.
                var rawDial =
                    DIAL_SYMBOL_MAP
                        .FirstOrDefault(k => k.Value == keyList[i])
                        .Key;

                // Example: "1D3A" ends as "1P3s0", because 'A' becomes "0" and "D3" becomes "P3s".
                // Whole-string replacement gives the same result in any order, since no raw output
                // ("0", "*", "#", "P1s" to "P9s") contains an encoded token.
                before = before.Replace(keyList[i], rawDial);
            }

            return before;
        }

        /// <summary>
        /// ダイヤル記号⇒HEX
        /// 「P1s」のような複数文字は、「P」の後が1以上9以下の数値という前提でやる
        /// </summary>
        /// <param name="before"></param>
        /// <returns></returns>
        private static string ConvertToHexFromDialWithPose(string before, int digit = Int32.MinValue)
        {
            // Converts one raw token. Mapped symbols ('0', '*', '#' and the pause tokens) go
            // through DIAL_SYMBOL_MAP, digits 1 to 9 are kept as they are, and a number outside 1
            // to 9 yields an empty string.
            string Converter(string n)
            {
                if (!DIAL_SYMBOL_MAP.ContainsKey(n))
                {
                    if (1 > int.Parse(n) || int.Parse(n) > 9)
                    {
                        return string.Empty;
                    }
                    return "" + n;    
                }
    
                return DIAL_SYMBOL_MAP[n] ?? "";
            }
            

            before.RequireValidDialHexChars(RAW_DIAL_HEX_OR_POSE_CHARS);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < before.Length; i++)
            {
                string currentTar = "" + before[i];
                
                // A 'P' starts a three-character pause token such as "P4s". The index is advanced
                // past its other two characters, so the loop resumes after the token.
                if (before[i] == 'P')
                {
                    currentTar = "" + before[i] + before[++i] + before[++i];
                }

                // Example: "0*P2s5" produces "A", "B", "D2" and "5", giving "ABD25".
                sb.Append(Converter(currentTar));
            }

            // With the default digit of Int32.MinValue, the result is returned at its natural
            // length. No caller in this class passes digit.
            if (digit < 0)
            {
                return sb.ToString();
            }
            // A non-negative digit fixes the length. For example, digit 4 cuts "ABD25" to "ABD2"
            // and pads "AB" to "AB00".
            if (sb.Length > digit)
            {
                return sb.ToString().Substring(0, digit);
            }
            if (sb.Length < digit)
            {
                return sb.ToString().PadRight(digit, '0');
            }
            else
            {
                return sb.ToString();
            }
        }


        /// <summary>
        /// ダイヤル登録の登録件数 - Getコマンド者作成処理
        /// </summary>
        private IEnumerable<CommandRequestBox> MakeReadMemoryInfCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            // Stores the mode on the instance so AnalyzeReadMemoryInfResponse can check the record
            // count, so that analyzer must run after this method on the same instance. This is an
            // instance method rather than a lambda field because a field-initializer lambda cannot
            // reference instance members such as this field.
            _registCountKind = actionArgs.GetValue<int>("RegistCountKind");

            var startMemoryNumber = 1;
            var endMemoryNumber = 4;
            List<string> commands = new List<string>();


            
            // Only kind 1 selects the 19,800 mode; any other value falls back to the 800 mode.
            if(_registCountKind == 1){
            // 19,800件モードのメモリ番号は1～4,950
                commands = Enumerable.Range(1, 4950).Select(s => {
                    // Each command requests a block of four memory numbers, "1-4", "5-8" and so
                    // on, as the captured counters advance by four per command. In this branch the
                    // last block is "19797-19800", so 4,950 commands cover 19,800 records.
                    string data = startMemoryNumber + "-" + endMemoryNumber;
                    startMemoryNumber += 4;
                    endMemoryNumber += 4;
                    return ("0,0", data, "000").Chain(",").WrapWith(Mnemonic.TLB);
                }).ToList();
            }
            // 800件モードのメモリ番号は1～200
            else {
                    // Makes 200 blocks of four, ending with "797-800", which covers 800 records in
                    // all.
                    commands = Enumerable.Range(1, 200).Select(s => {
                    string data = startMemoryNumber + "-" + endMemoryNumber;
                    startMemoryNumber += 4;
                    endMemoryNumber += 4;
                    return ("0,0", data, "000").Chain(",").WrapWith(Mnemonic.TLB);
                }).ToList();
            }

            // All read commands go into a single box with IgnoreError set to false.
            return new List<CommandRequestBox> { new CommandRequestBox { IgnoreError = false, Commands = commands } };
        }

        /// <summary>
        /// メモリ情報取得コマンドのレスポンス解析
        /// </summary>
        /// <returns></returns>
        private ActionResult AnalyzeReadMemoryInfResponse(IEnumerable<string> responses)
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(result: false)
                {
                    Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                };
            }
            
            List<(string, string, string, string, string, string, string, string, string, string, string, string, string, string,
                string, string)>
                memoryList = new List<(string, string, string, string, string, string, string, string, string, string, string,
                    string, string, string, string, string)>();
            // memoryNum numbers the records from 0 in arrival order across all responses.
            // MakeWriteMemoryInfCommand adds one to turn this index back into a memory number.
            var memoryNum = 0;
            foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
            {
                // A failed reply, or one whose mnemonic is not TLB, fails the whole read, and no
                // partial list is returned.
                var (isSuccess, mnemonic, body) = item.Unwrap();
                if (!isSuccess)
                {
                    return new ActionResult(result: false)
                    {
                        Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                    };
                }
                if (mnemonic != Mnemonic.TLB)
                {
                    return new ActionResult(result: false)
                    {
                        Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                    };
                }

                // Each body holds records separated by "/". Every record is cut at fixed offsets,
                // so it must be at least 210 characters long or Substring throws.
                body.Unchain("/").ToList().ForEach(p => {
                        // The name is the first 40 characters and the type the next 24. Each is
                        // decoded with FromSJISCodes and then stripped of trailing NUL characters.
                        var memoryInfo = p.Substring(0,40).FromSJISCodes().TrimEnd("\0".ToCharArray());
                        var memoryType = p.Substring(40,24).FromSJISCodes().TrimEnd("\0".ToCharArray());
                        var memoryUseType = p.Substring(64,2).ToHex<Int32>(1);
                        // Each dial sits in a 32-character field padded with '0', and removing
                        // every '0' leaves only the encoded symbols. For example, "12A" followed
                        // by 29 zeros becomes "12A" and then "120". An all-zero field gives an
                        // empty dial.
                        var memoryData1 = p.Substring(66, 32).Replace("0", "");
                        var cMemoryData1 = !String.IsNullOrEmpty(memoryData1) ? ConvertFromHexToDialWithPose(memoryData1) : string.Empty; 
                        var memoryData2 = p.Substring(98, 32).Replace("0", "");
                        var cMemoryData2 = !String.IsNullOrEmpty(memoryData2) ? ConvertFromHexToDialWithPose(memoryData2) : string.Empty; 
                        var memoryData3 = p.Substring(130, 32).Replace("0", "");
                        var cMemoryData3 = !String.IsNullOrEmpty(memoryData3) ? ConvertFromHexToDialWithPose(memoryData3) : string.Empty; 
                        var memoryData4 = p.Substring(162, 32).Replace("0", "");
                        var cMemoryData4 = !String.IsNullOrEmpty(memoryData4) ? ConvertFromHexToDialWithPose(memoryData4) : string.Empty; 
                        // Eight two-character hex pause values occupy offsets 194 to 209, and each
                        // is converted to a decimal string, for example "0A" becomes "10". The
                        // first four are the first values for dials 1 to 4 and the last four the
                        // second values, the same order the writer appends them in.
                        var memoryPause1 = Convert.ToInt32(p.Substring(194, 2),16).ToString();
                        var memoryPause2 = Convert.ToInt32(p.Substring(196, 2),16).ToString();
                        var memoryPause3 = Convert.ToInt32(p.Substring(198, 2),16).ToString();
                        var memoryPause4 = Convert.ToInt32(p.Substring(200, 2),16).ToString();
                        var memoryPause5 = Convert.ToInt32(p.Substring(202, 2),16).ToString();
                        var memoryPause6 = Convert.ToInt32(p.Substring(204, 2),16).ToString();
                        var memoryPause7 = Convert.ToInt32(p.Substring(206, 2),16).ToString();
                        var memoryPause8 = Convert.ToInt32(p.Substring(208, 2),16).ToString();
                        (string, string, string, string, string, string, string, string, string, string, string, string, string, string, string, string) data
                            = (memoryNum.ToString(), memoryInfo, memoryType, memoryUseType, cMemoryData1, cMemoryData2,
                                cMemoryData3, cMemoryData4, memoryPause1, memoryPause2, memoryPause3, memoryPause4,
                                memoryPause5, memoryPause6, memoryPause7, memoryPause8);
                
                        // The tuple order is index, name, type, use type, four dials and then
                        // eight pause values. MakeWriteMemoryInfCommand expects exactly this shape
                        // back.
                        memoryList.Add(data);
                        memoryNum++;
                    }
                );
            }

            // The expected total matches the commands built: 4,950 blocks of four give 19,800
            // records in kind 1, and 200 blocks give 800 otherwise. Any other total fails the
            // read.
            var memoryCount = _registCountKind == 1 ? REGIST_COUNT_19800_ : REGIST_COUNT_800_;
            if (memoryList.Count != memoryCount)
            {
                return new ActionResult(result: false)
                {
                    Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                };
            }

            // The result carries the mode together with the list, so the receiver knows which size
            // applies.
            ActionResult actionResult = new ActionResult(result: true)
            {
                Contents = new ParsedDialRegisterDataContentWithRegistCountKind(_registCountKind, memoryList),
            };

            return actionResult;
        }

        /// <summary>
        /// ダイヤル登録グループ名取得-コマンド者作成処理
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
            MakeReadGroupNamesCommand =
                (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs) =>
                {
                    List<CommandRequestBox> commandRequestBoxList = new List<CommandRequestBox>();

                    // A single SDR request covering "1-10", which matches the ten names the
                    // analyzer requires. The 912 is passed to WrapWith as given.
                    string dialGroupName = "1,1-10,1";
                    commandRequestBoxList.Add(new CommandRequestBox
                        {
                            IgnoreError = false, Commands = new string[] { dialGroupName.WrapWith(Mnemonic.SDR, 912) }.Container()
                        });

                    return commandRequestBoxList;
                };


        /// <summary>
        /// ダイヤル登録グループ名取得コマンドのレスポンス解析
        /// </summary>
        /// <returns></returns>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadGroupNamesResponseResponse =
            (IEnumerable<string> responses) =>
            {
                if (responses.Count() == 0)
                {
                    return new ActionResult(result: false)
                    {
                        Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                    };
                }

                // Only the first response is examined, since the builder sends a single command.
                var (isSuccess, mnemonic, body) = responses.FirstOrDefault().Unwrap();
                if (!isSuccess)
                {
                    return new ActionResult(result: false)
                    {
                        Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                    };
                }

                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(result: false)
                    {
                        Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                    };
                }

                // The body is split on "/", and each name is decoded and stripped of trailing
                // NULs. An empty name is replaced by the entry in Constant.GroupNames at the same
                // position, so an empty third name takes GroupNames[2].
                var dialGroupNameList =
                    body.Unchain("/").ToList().Select(groupName => {
                        return groupName.FromSJISCodes().TrimEnd("\0".ToCharArray());
                    }
                    ).Select((groupName, idx) => {
                        return !String.IsNullOrEmpty(groupName) ? groupName : Common.Constants.Constant.GroupNames[idx];
                    }).ToList();

                //グループ名は10件分あるはずである
                if (dialGroupNameList.Count() != 10)
                {
                    return new ActionResult(result: false)
                    {
                        Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                    };
                }

                ActionResult actionResult = new ActionResult(result: true)
                {
                    Contents = new ParsedDialRegisterDataContent(dialGroupNameList),
                };

                return actionResult;
            };


        /// <summary>
        /// ダイヤル登録の内容 -Setコマンド作成処理
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>
            MakeWriteMemoryInfCommand = (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs) =>
            {
                List<CommandRequestBox> commandRequestBoxList = new List<CommandRequestBox>();

                // Expects the same 16-string tuple list that AnalyzeReadMemoryInfResponse
                // produces. The "as" cast yields null for any other type.
                var memoryInfoList = actionArgs.GetValue("MemoryInfoList") as
                    List<(string, string, string, string, string, string, string, string, string, string, string,
                        string, string, string, string, string)>;


                List<string> commands = memoryInfoList.Select(m => {
                    // Name and type are encoded to Shift-JIS codes and right-padded with '0' to 40
                    // and 24 characters. An empty value is written as all zeros.
                    var memoryInfo = !String.IsNullOrEmpty(m.Item2) ? m.Item2.ToSJISCodes().PadRight(40, '0') : "0000000000000000000000000000000000000000";
                    var memoryType = !String.IsNullOrEmpty(m.Item3) ? m.Item3.ToSJISCodes().PadRight(24, '0') : "000000000000000000000000";
                    // Each dial string is encoded and right-padded to 32 characters. For example,
                    // "120" encodes to "12A", followed by 29 zeros.
                    var memoryData1 = !String.IsNullOrEmpty(m.Item5) ? ConvertToHexFromDialWithPose(m.Item5).PadRight(32, '0') : "00000000000000000000000000000000";
                    var memoryData2 = !String.IsNullOrEmpty(m.Item6) ? ConvertToHexFromDialWithPose(m.Item6).PadRight(32, '0') : "00000000000000000000000000000000";
                    var memoryData3 = !String.IsNullOrEmpty(m.Item7) ? ConvertToHexFromDialWithPose(m.Item7).PadRight(32, '0') : "00000000000000000000000000000000";
                    var memoryData4 = !String.IsNullOrEmpty(m.Item8) ? ConvertToHexFromDialWithPose(m.Item8).PadRight(32, '0') : "00000000000000000000000000000000";
                    
                    // An empty dial gets the default pause pair "00" and "01". A set dial takes
                    // its first value from Items 9 to 12 and its second from Items 13 to 16,
                    // parsed as decimal and written as two hex digits.
                    var memoryPause1 = "00";
                    var memoryPause2 = "01";
                    if (!memoryData1.Equals("00000000000000000000000000000000"))
                    {
                        memoryPause1 = int.Parse(m.Item9).ToHex(2);
                        memoryPause2 = int.Parse(m.Item13).ToHex(2);
                    }
                    var memoryPause3 = "00";
                    var memoryPause4 = "01";
                    if (!memoryData2.Equals("00000000000000000000000000000000"))
                    {
                        memoryPause3 = int.Parse(m.Item10).ToHex(2);
                        memoryPause4 = int.Parse(m.Item14).ToHex(2);
                    }
                    var memoryPause5 = "00";
                    var memoryPause6 = "01";
                    if (!memoryData3.Equals("00000000000000000000000000000000"))
                    {
                        memoryPause5 = int.Parse(m.Item11).ToHex(2);
                        memoryPause6 = int.Parse(m.Item15).ToHex(2);
                    }
                    var memoryPause7 = "00";
                    var memoryPause8 = "01";
                    if (!memoryData4.Equals("00000000000000000000000000000000"))
                    {
                        memoryPause7 = int.Parse(m.Item12).ToHex(2);
                        memoryPause8 = int.Parse(m.Item16).ToHex(2);
                    }

                    List<(string, string, string)> memorys = new List<(string, string, string)>()
                        {
                            (memoryData1, memoryPause1, memoryPause2),
                            (memoryData2, memoryPause3, memoryPause4),
                            (memoryData3, memoryPause5, memoryPause6),
                            (memoryData4, memoryPause7, memoryPause8)
                        };


                    // Set dials move to the front in their original order, and the freed slots
                    // become empty defaults. For example, if only dials 2 and 4 are set, the slots
                    // become dial 2, dial 4, empty, empty, and each dial keeps its own pause pair.
                    List<(string, string, string)> configuredMemorys =
                        memorys
                            .Where(t => !t.Item1.Equals("00000000000000000000000000000000")).ToList();

                    for (int idx = 0; idx < memorys.Count; idx++)
                    {
                        if (idx > configuredMemorys.Count - 1)
                        {
                            memorys[idx] = ("00000000000000000000000000000000", "00", "01");
                            continue;
                        }
                    
                        memorys[idx] = configuredMemorys[idx];
                    }
                    

                    // The record is name 40 + type 24 + use type 2 + four dials 128 + four first
                    // pauses 8 + four second pauses 8, which totals 210 characters at the offsets
                    // the reader cuts at.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(memoryInfo);
                    sb.Append(memoryType);
                    sb.Append(m.Item4.ToHex<Int32>(2));
                    sb.Append(memorys[0].Item1);
                    sb.Append(memorys[1].Item1);
                    sb.Append(memorys[2].Item1);
                    sb.Append(memorys[3].Item1);
                    sb.Append(memorys[0].Item2);
                    sb.Append(memorys[1].Item2);
                    sb.Append(memorys[2].Item2);
                    sb.Append(memorys[3].Item2);
                    sb.Append(memorys[0].Item3);
                    sb.Append(memorys[1].Item3);
                    sb.Append(memorys[2].Item3);
                    sb.Append(memorys[3].Item3);
                    
                    // Item1 is the entry number as the read labels it, from 0, so the memory
                    // number is one more: the entry read as "0" goes back to memory 1.
                    return ("0,1", int.Parse(m.Item1) + 1, "000", sb.ToString()).Chain(",").WrapWith(Mnemonic.TLB);
                }).ToList();

                // All write commands go into a single box with IgnoreError set to false.
                commandRequestBoxList.Add(new CommandRequestBox { IgnoreError = false, Commands = commands });

                return commandRequestBoxList;
            };


        /// <summary>
        /// ダイヤル登録の内容設定コマンドのレスポンス解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteMemoryInfResponse =
            (IEnumerable<string> responses) =>
            {
                if (responses.Count() == 0)
                {
                    return new ActionResult(result: false)
                    {
                        Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                    };
                }

                // Every reply must succeed and carry the TLB mnemonic, and the first that does not
                // fails the write. A successful result carries no contents.
                foreach (var (item, idx) in responses.Select((item, idx) => (item, idx)))
                {
                    var (isSuccess, mnemonic, body) = item.Unwrap();
                    if (!isSuccess)
                    {
                        return new ActionResult(result: false)
                        {
                            Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                        };
                    }

                    if (mnemonic != Mnemonic.TLB)
                    {
                        return new ActionResult(result: false)
                        {
                            Contents = new ErrorMessageContent(Common.Properties.Resources.ReadWriteFail),
                        };
                    }
                }

                return new ActionResult(result: true);
            };


        /// <summary>
        /// C# のコンストラクタ
        /// </summary>
        public CommandParser2042()
        {
            // Each key pairs a command builder with the analyzer filed under the same key in the
            // matching result table. Read "1" covers group names, read "2" memory records and
            // write "1" memory records; group names have no write handler.
            _readCommandParsers =
                new Dictionary<string,
                    Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
                {
                    { "1", MakeReadGroupNamesCommand }, { "2", MakeReadMemoryInfCommand }
                };

            _readResultParsers =
                new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
                {
                    { "1", AnalyzeReadGroupNamesResponseResponse }, { "2", AnalyzeReadMemoryInfResponse }
                };

            _writeCommandParsers =
                new Dictionary<string,
                    Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
                {
                    { "1", MakeWriteMemoryInfCommand }
                };

            _writeResultParsers =
                new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
                {
                    { "1", AnalyzeWriteMemoryInfResponse }
                };
        }
    }
}
